/*
 * Sets the client version for the session, then opens the version-check window when the first
 * argument is "check", and the update window for any other argument or for no arguments.
 */
using eScaleServices.Helper;
using System.Windows;

namespace AutoUpdate
{
    /// <summary>
    /// "check &lt;版本&gt;" 打开检查版本窗口，其他打开更新窗口
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // A second argument overrides the version that UpdateVerHelper would supply.
            CommandLineArgsHelper.Version = e.Args.Length > 1 ? e.Args[1] : UpdateVerHelper.GetVersion();
            if (e.Args.Length > 0 && e.Args[0] == "check")
            {
                new CheckVersionWindow().Show();
            }
            else
            {
                new UpdateWindow().Show();
            }
        }
    }
}
