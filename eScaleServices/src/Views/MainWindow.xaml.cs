/*
 * Main window shown after login. It displays the logged-in user and merchant and shows live server
 * and local-service status. A side menu switches between cached pages and opens dialogs. Status
 * updates come from a ping helper and a static service-status event, and both are routed through
 * the dispatcher onto the UI thread. The service-status handler is kept in a field so that closing
 * the window can detach exactly that delegate. The commodity-sending page is created on load, and
 * the other pages are created on first selection and reused after that.
 */
using System;
using System.ComponentModel;
using System.Windows;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Views.ElectronicPriceTags;
using eScaleServices.Views.SideMenuPages;
using HandyControl.Controls;
using HandyControl.Data;
using SideMenuItem = HandyControl.Controls.SideMenuItem;
using MessageBox = System.Windows.MessageBox;
using Window = System.Windows.Window;

namespace eScaleServices.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ServerPingHelper _serverPing = new ServerPingHelper();
        private Action<System.ServiceProcess.ServiceControllerStatus> _onStatusChange;
        public MainWindow()
        {
            InitializeComponent();
            this.Title = "传输工具(版本:" + UpdateVerHelper.GetVersion() + ")";
            // Session.UserInfo is dereferenced here, so it must be set before this window is
            // constructed.
            this.lableUserName.Content = "管理员：" + Session.UserInfo.user_name;
            this.lableMerName.Content = "商户：" + Session.UserInfo.mer_id;
            IniTask();
        }
        
        private void IniTask()
        {
            AppConfig appConfig = AppConfigSettings.GetAppConfig();
            // The connection result is applied through Dispatcher.Invoke so the label is updated
            // on the UI thread.
            _serverPing.OnConnectResult += connectStatus => {
                this.Dispatcher.Invoke(new Action(() => this.lable_connState.Content = "服务器状态：" + (connectStatus ? "连接成功" : "连接失败")));
            };

            // This subscribes to a static event; OnClosed unsubscribes, so a window closed after
            // switching accounts is no longer updated.
            WinServiceHelper.OnStatusChange += _onStatusChange = connectStatus =>
            {
                // Any status other than Running, such as Stopped or StartPending, is shown as not
                // started.
                this.Dispatcher.Invoke(new Action(() => this.lable_webconnState.Content = "本地服务状态：" + (connectStatus == System.ServiceProcess.ServiceControllerStatus.Running ? "运作中" : "未启动")));
            };
            // Monitoring and pinging start only after both handlers are attached.
            WinServiceHelper.MonitorChanges();
            _serverPing.Start();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The same stored delegate has to be removed, because a new lambda would not match the
            // subscribed one.
            WinServiceHelper.OnStatusChange -= _onStatusChange;
            base.OnClosed(e);
        }

        //在通知栏区域双击鼠标左键
        private void NotifyIcon_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            this.Show();
        }

        //关闭系统
        private void OnCloseWindow(object sender, RoutedEventArgs e)
        {
            // Closing goes through OnClosed, which detaches the service-status handler.
            this.Close();
        }

        //打开系统
        private void OnShowMainWindow(object sender, RoutedEventArgs e)
        {
            this.Show();
        }
        /// <summary>
        /// These page fields cache the pages after first creation, so navigating back shows the
        /// same instance with its state intact.
        /// </summary>
        private SendCommodityPage _sendCommodityPage;
        private LogPage _logPage;
        private EptSendCommodity _electronicPriceTags;
        private EpPriceLogPage _ePriceLogPage;
        private void SideMenu_SelectionChanged(object sender, FunctionEventArgs<object> e)
        {
            // A Win32Exception raised by any menu action is swallowed without a message; other
            // exceptions show their message.
            try
            {
                SideMenuItem menuItem = (SideMenuItem)e.Info;
                // Cases match on the header text. A header not listed falls to default and does
                // nothing.
                switch (menuItem.Header)
                {
                    case "设置":
                        // Settings opens as a modal dialog owned by this window, showing only tab
                        // 1. The page title is left unchanged.
                        ConfigWindow loginWindow=new ConfigWindow(1);
                        loginWindow.Owner = this;
                        loginWindow.ShowDialog();
                        break;
                    case "软件更新":
                        UpdateVerHelper.CheckIsNewVersionWindow();
                        break;
                    case "传秤":

                        if (_sendCommodityPage==null)
                        {
                            _sendCommodityPage=new SendCommodityPage();
                        }
                        frame.Navigate(_sendCommodityPage);
                        Tab_Title.Content = menuItem.Header;
                        break;
                    case "传秤日志":

                        if (_logPage==null)
                        {
                            _logPage=new LogPage();
                        }
                        frame.Navigate(_logPage);
                        Tab_Title.Content = menuItem.Header;
                        break;
                    case "切换账号":
                        if(MessageBox.Show("确定切换账号?","提示",MessageBoxButton.OKCancel)==MessageBoxResult.OK){
                            // The login window is created before this window closes and is shown
                            // afterwards.
                            var login = new LoginWindow(false);
                            this.Close();
                            login.Show();
                        }
                        break;
                    case "电子价签":
                        if (_electronicPriceTags==null)
                        {
                            _electronicPriceTags=new EptSendCommodity();
                        }
                        frame.Navigate(_electronicPriceTags);
                        Tab_Title.Content = menuItem.Header;
                        break;
                    case "价签日志":
                        if (_ePriceLogPage==null)
                        {
                            _ePriceLogPage = new EpPriceLogPage();
                        }
                        frame.Navigate(_ePriceLogPage);
                        Tab_Title.Content = menuItem.Header;
                        break;
                    default:
                        break;
                }
            }
            catch (Win32Exception) { }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // This assignment replaces any cached instance, so a later menu selection of 传秤 reuses
            // the page created here.
            _sendCommodityPage=new SendCommodityPage();
            frame.Navigate(_sendCommodityPage);
        }
    }
}
