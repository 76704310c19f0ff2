/*
 * Logs a user in against the web API and opens the main window. Window_Loaded checks for a new
 * version in the background and, when auto-login is enabled and saved credentials exist, fills the
 * fields and calls onUserLogin directly. onUserLogin validates input and posts the hashed password
 * from a worker thread. On success it switches back to the UI thread to compare the previous local
 * session user with the new one: a different merchant clears local data and tasks, and service
 * restarts depend on whether the merchant, the user or nothing was stored before. Saved
 * credentials and Session.UserInfo are set before MainWindow opens and this window closes.
 */
using DALRIRIA.Utils;
using eElectronicPriceTag.Module.Helper;
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace eScaleServices.Views
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Defaults to true, so the parameterless constructor auto-logs in when credentials are
        /// saved; the other constructor lets callers turn that off.
        /// </summary>
        private readonly bool _isAutoLogin = true;
        public LoginWindow()
        {
            InitializeComponent();
        }

        public LoginWindow(bool isAutoLogin) : this()
        {
            _isAutoLogin = isAutoLogin;
        }

        /// <summary>
        /// Enter in the account box moves focus to the password box, but only once an account has
        /// been typed.
        /// </summary>
        private void text_userAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && text_userAccount.Text.Length > 0)
            {
                text_userPwd.Focus();
            }
        }

        /// <summary>
        /// Enter in the password box submits; this checks the account text, and onUserLogin itself
        /// rejects an empty password.
        /// </summary>
        private void text_userPwd_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && text_userAccount.Text.Length > 0)
            {
                onUserLogin(sender, e);
            }
        }

        /// <summary>
        /// Called from UI events and from Window_Loaded with null sender and args; neither argument
        /// is read.
        /// </summary>
        private void onUserLogin(object sender, RoutedEventArgs e)
        {
            string account = text_userAccount.Text;
            string pwd = text_userPwd.Password;

            if (account.Length == 0)
            {
                MessageBox.Show("请输入账号");
                return;
            }
            if (pwd.Length == 0)
            {
                MessageBox.Show("请输入密码");
                return;
            }

            // Shown until the finally block hides it, whatever the outcome.
            loadLoginBox.Visibility = Visibility.Visible;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The password is sent as the lowercase MD5 of a fixed prefix plus the typed
                    // text.
                    string md5Pwd = Md5Helper.GetMD5("2023qqw" + pwd).ToLower();
                    var res = HttpClientUtil.PostJson<ResultApiData<UserInfoDto>>($"{WebApiConfig.SERVER_HOST}/Token/Login", new
                    {
                        user_id = account,
                        user_pwd = md5Pwd,
                        app_id = Session.App_Id,
                        version = Session.Version
                    });
                    if (res.success)
                    {
                        // Read before the new user is stored, so it still holds the previous
                        // login, or null on a first login.
                        UserInfoDto lastUser = UserInfoDto.GetLocalSessionUser();

                        this.Dispatcher.Invoke(() =>
                        {
                            try
                            {
                                if (lastUser != null)
                                {
                                    // Switching merchant needs confirmation; answering No returns
                                    // before anything is saved, leaving the session unchanged and
                                    // this window open.
                                    if (!lastUser.mer_id.Equals(res.data.mer_id))
                                    {
                                        if (MessageBox.Show($"确定更换商户登录吗？\r\n更换商户登录将清除当前商户的本地数据。这将导致您失去工作进度和设置。您确定要继续吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.No)
                                        {
                                            return;
                                        }
                                        // Removes the old merchant's session folder, deletes all
                                        // request tasks and stops the service; it is started again
                                        // below once the new user is stored.
                                        System.IO.Directory.Delete(AppConfigSettings.SessionConfigPath, true);
                                        RequestTaskHelper.DeleteTaskALL();
                                        WinServiceHelper.StopService();
                                    }
                                }
                                // Stores the typed password, not the hash, because Window_Loaded
                                // refills the password box from it for auto-login.
                                LocalLoginUserSettings.Set(new LocalLoginUserSettings.LoginUserInfo()
                                {
                                    user_id = account,
                                    user_pwd = pwd,
                                    mer_id = res.data.mer_id,
                                });

                                // Both the in-memory session and the local copy are updated; the
                                // next login reads the local copy as lastUser.
                                Session.UserInfo = res.data;
                                UserInfoDto.SetLocalSessionUser(res.data);

                                // Cases: a new merchant starts the service stopped above, a
                                // different user stops and starts it, and a first login also stops
                                // then starts it. A new merchant with a new user gets a start
                                // followed by a stop and start.
                                if (lastUser != null)
                                {
                                    if (!lastUser.mer_id.Equals(res.data.mer_id))
                                    {
                                        WinServiceHelper.StartService();
                                    }
                                    //切换账号
                                    if (lastUser.user_id != res.data.user_id)
                                    {
                                        WinServiceHelper.StopService();
                                        WinServiceHelper.StartService();
                                    }
                                }
                                else
                                {
                                    //第一次登录
                                    WinServiceHelper.StopService();
                                    WinServiceHelper.StartService();
                                }

                                // For a login with the same user and merchant this is the only
                                // service call.
                                WinServiceHelper.IsStoppedStartService();//安全起见 启动服务，如果服务没有启动则启动

                                var mainWindow = new MainWindow();
                                mainWindow.Show();
                                Close();
                            }
                            catch (Exception ex)
                            {
                                // Errors in the UI-thread part are handled here before Close is
                                // reached, so the login window stays open.
                                ExceptionHelper.HandleMessage(ex);
                            }
                        });
                    }
                    else
                    {
                        // An unsuccessful response shows the server's msg and leaves the window
                        // open for another attempt.
                        this.Dispatcher.Invoke(() =>
                        {
                            MessageBox.Show(res.msg);
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the request are handled on the UI thread.
                    this.Dispatcher.Invoke(() =>
                    {
                        ExceptionHelper.HandleMessage(ex);
                    });
                }
                finally
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        loadLoginBox.Visibility = Visibility.Hidden;
                    });
                }
            });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The title shows the current version text.
            Title = $"登录(版本:{UpdateVerHelper.GetVersion()})";

            text_userAccount.Focus();
            Task.Factory.StartNew(() =>
            {
                // 1001 asks the user before opening the update window, 1002 opens it without
                // asking, and any other result does nothing.
                int cur = UpdateVerHelper.CheckIsNewVersion();
                if (cur == 1001)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        if (MessageBox.Show("检查到新版本是否更新?\r\n", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            UpdateVerHelper.UpdateNewVersionWindow();
                        }
                    });
                }
                else if (cur == 1002)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        UpdateVerHelper.UpdateNewVersionWindow();
                    });
                }
            });

            // The version check runs in parallel with auto-login, so the login may start before
            // any update prompt appears.
            if (_isAutoLogin)
            {
                var user = LocalLoginUserSettings.Get();
                if (user != null)
                {
                    text_userAccount.Text = user.user_id;
                    // Filling both boxes lets onUserLogin read them exactly as for a manual login.
                    text_userPwd.Password = user.user_pwd;
                    //自动登录
                    onUserLogin(null, null);
                }
            }

        }

        private void ConfigSet_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opened modally with this window as owner, so the login window is blocked until it
            // closes.
            var child = new ConfigWindow(0);
            child.Owner = this;
            child.ShowDialog();
        }
    }
}
