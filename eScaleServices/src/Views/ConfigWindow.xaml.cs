/*
 * Edits the application and web service settings through bindings to this window, optionally
 * showing just one tab. Saving checks the server address, writes both setting groups and restarts
 * the local Windows service.
 */
using eScaleServices.Configs;
using eScaleServices.Helper;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using eScaleServices.Models;

namespace eScaleServices.Views
{
    /// <summary>
    /// ConfigWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigWindow : Window
    {
        public AppConfig appConfig { get; set; } = new AppConfig();
        public WebServiceConfig webServiceConfig { get; set; } = new WebServiceConfig();

        public ConfigWindow()
        {
            InitializeComponent();

            // The window is its own binding source, so bindings read the appConfig and
            // webServiceConfig properties, which are loaded from stored settings.
            DataContext = this;
            appConfig = AppConfigSettings.GetAppConfig();
            webServiceConfig = AppConfigSettings.GetWebServiceConfig();
        }

        /// <summary>
        /// Collapses every tab except the one at tabIndex and selects that one. For example,
        /// tabIndex 1 with three tabs hides tabs 0 and 2. An index out of range hides them all.
        /// </summary>
        public ConfigWindow(int tabIndex) : this()
        {
            for (int i = 0; i < TabPage.Items.Count; i++)
            {
                if (TabPage.Items[i] is TabItem item)
                {
                    if(tabIndex != i)
                    {
                        item.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        TabPage.SelectedIndex = i;
                    }
                }
            }
        }

        private void onSaveConfig(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(appConfig.ServerUrl))
                {
                    MessageBox.Show("请配置服务地址!");
                    return;
                }
                if (!Uri.TryCreate(appConfig.ServerUrl, UriKind.Absolute, out var uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    MessageBox.Show("服务地址不合法!");
                    return;
                }
                AppConfigSettings.SetAppConfig(appConfig);
                AppConfigSettings.SetWebConfig(webServiceConfig);
                // The service restarts only after both settings groups are written. Any failure
                // goes to the exception handler and skips the success message.
                WinServiceHelper.RestartService();
                MessageBox.Show("保存成功");
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleMessage(ex, true);
            }
        }

        private void TextIntranetPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled blocks typed text that TextBoxHelper.IsTextAllowed refuses.
            e.Handled = !TextBoxHelper.IsTextAllowed(e.Text); ;
        }
    }
}
