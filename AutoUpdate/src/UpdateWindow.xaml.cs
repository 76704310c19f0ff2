/*
 * Once the window has loaded, a background task fetches the server's version info and downloads
 * the package into the temp folder while updating the progress bar. It then starts the downloaded
 * file and shuts the app down. Any failure shows a message and also shuts the app down.
 */
using eElectronicPriceTag.Module.Helper;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace AutoUpdate
{
    /// <summary>
    /// 下载商户后台登记的新版本安装包，下载完成后运行它并退出
    /// </summary>
    public partial class UpdateWindow : Window
    {
        public UpdateWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The work runs off the UI thread, so every access to the UI goes through
            // Dispatcher.Invoke.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var info = CurrentSoftware.SoftwareConfig.GetSoftwareServerVersion();
                    // The file name is the last segment of the URL path; for example,
                    // .../pkg/setup.exe becomes %TEMP%\setup.exe.
                    var file = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(info.url).LocalPath));
                    // File.Create overwrites an existing file, and the using block closes the file
                    // before Process.Start runs it.
                    using (var stream = File.Create(file))
                    {
                        HttpClientHelper.DownloadFile(info.url, stream, percent => Dispatcher.Invoke(() => progress.Value = percent));
                    }
                    Process.Start(file);
                    Dispatcher.Invoke(() => Application.Current.Shutdown());
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("更新失败:" + ex.Message);
                        Application.Current.Shutdown();
                    });
                }
            });
        }
    }
}
