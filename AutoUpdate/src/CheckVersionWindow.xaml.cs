/*
 * Shows a window that, once loaded, checks the update configuration and asks for the server's
 * version info, then picks a path. If the check fails, NoneVersionPage is shown in the frame. A
 * forced update opens UpdateWindow when running as administrator, or else relaunches this program
 * elevated. A non-forced update shows NewVersionPage, whose buttons reach Button_Click. Any
 * exception shows a message box and shuts down the whole application.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Input;
using DALRIRIA.Utils.Utils;
using eScaleServices.Models;

namespace AutoUpdate
{
    /// <summary>
    /// CheckVersionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CheckVersionWindow : Window
    {
        public CheckVersionWindow()
        {
            InitializeComponent();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs synchronously inside the Loaded handler on the UI thread, so the frame's page
            // is chosen before the user can interact.
            GetServerVersion();
        }

        private void Label_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Uses the clicked element's caption to decide: only "立即更新" opens UpdateWindow, and
            // every other button just closes this window.
            var button = (System.Windows.Controls.Button)e.OriginalSource;
            if (button.Content.ToString() == "立即更新")
            {
                UpdateWindow ud = new UpdateWindow();
                ud.Show();
            }
            this.Close();
        }

        private void GetServerVersion()
        {
            try
            {
                //校验参数配置是否正确
                if (CurrentSoftware.SoftwareConfig.VerifyUpdate())
                {
                    // Only reached once VerifyUpdate has passed; IsForce on the result selects the
                    // branch below.
                    SoftwareVersionInfo info = CurrentSoftware.SoftwareConfig.GetSoftwareServerVersion();
                    //需要强制更新
                    if (info.IsForce)
                    {
                        #region 强制更新代码
                        if (ProcessUtil.IsRunAsAdmin())
                        {
                            //直接打开更新程序进行更新
                            UpdateWindow wd = new UpdateWindow();
                            wd.Show();
                            // UpdateWindow is shown before this window closes, so the application
                            // still has an open window.
                            this.Close();
                        }
                        else
                        {
                            //以管理员的身份重新启动一个检查实例
                            ProcessStartInfo startInfo = new ProcessStartInfo();
                            startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + @"AutoUpdate.exe";
                            startInfo.Verb = "runas";
                            // The elevated instance receives "check" plus the version read from
                            // this process's command line.
                            startInfo.Arguments = @"check " + CommandLineArgsHelper.Version;
                            // The checker restarts itself elevated with the "check" argument and
                            // the current version, so the new instance repeats this check with
                            // administrator rights. If the elevation prompt is declined,
                            // Process.Start throws and the general handler below shows the error
                            // and shuts down. Once it has started, this unelevated instance exits.
                            Process.Start(startInfo);
                            App.Current.Shutdown();
                        }
                        #endregion
                    }
                    else
                    {
                        #region 非强制更新流程代码
                        // Unlike the forced path, this window stays open so the user can choose on
                        // the page.
                        NewVersionPage page = new NewVersionPage();
                        this.frame.Navigate(page);
                        #endregion
                    }
                }
                else
                {
                    NoneVersionPage page = new NoneVersionPage();
                    this.frame.Navigate(page);
                    page.Focus();
                    return;
                }
            }
            catch(System.Net.WebException wex)
            {
                // GetServerVersion runs on the UI thread, so Invoke executes this at once.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show("请求异常:" + wex.Message);
                    App.Current.Shutdown();
                }));
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show("异常报错:" + ex.Message);
                    App.Current.Shutdown();
                }));
            }
        }
    }
}
