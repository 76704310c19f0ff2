/*
 * Starts the desktop client: it runs setup, synchronizes tables and installs the Windows service,
 * then stops if another client instance is running, hooks global exception logging and opens the
 * login window. An exception during these steps is shown in full and ends the application.
 * Exceptions after startup are written to the error log.
 */
using System.Windows;
using System.Windows.Threading;
using DALRIRIA.Utils.Utils;
using eScaleServices.DataBase;
using eScaleServices.Helper;
using eScaleServices.Models;
using System;
using System.Runtime.ExceptionServices;
using eScaleApi.Module;
using eScaleServices.Configs;
using eScaleServices.Views;

namespace eScaleServices
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            try
            {
                // Setup, table sync and service install all run before the single-instance check,
                // so a second launch still performs them before it shuts down.
                InitialConfig.DesktopInitial();

                Tables.SynchronizationTable();

                WinServiceHelper.InstallService();

                // A count above one is taken to mean another client process is already running.
                if (ProcessUtil.IsRunningCount("eScaleServicesClient") > 1)
                {
                    MessageBox.Show("请在任务栏托盘处打开程序!");
                    Application.Current.Shutdown();
                    // Returning here skips handler registration and the login window.
                    return;
                }

                if(!InitialConfig.DesktopInitial())
                {
                    MessageBox.Show("SDK初始化失败！");
                }

                // The handlers are attached only after the startup steps, so failures before this
                // point reach the catch block rather than the log.
                Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;

                LoginWindow loginWindow = new LoginWindow();
                loginWindow.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("系统运行错误：" + ex.ToString());
                Application.Current.Shutdown();
            }
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the application running after a UI-thread
            // exception, which is then only logged.
            e.Handled = true;
            LogHelper.Write("error", "全局UI线程异常：" + e.Exception.ToString());
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be a non-Exception object; such objects are skipped without
            // logging.
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                LogHelper.Write("error", "全局线程异常：" + exception.ToString());
            }
        }

        /// <summary>
        /// This fires for every thrown exception, including ones caught later, and each one is
        /// logged at error level.
        /// </summary>
        private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
            var exception = e.Exception;
            if (exception != null)
            {
                LogHelper.Write("error", "FirstChanceException：" + exception.ToString()); 
            }
        }
    }
}
