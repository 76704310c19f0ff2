/*
 * Manages the folder that holds per-task helper copies under the startup directory. The folder is
 * created if it is missing, and any task subfolder whose creation time is more than three minutes
 * from now is deleted with its contents.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace eScaleApi.Module.Helper
{
    public class ProxyAppConfig
    {
        internal static readonly string ProxyAppTaskPath = Application.StartupPath + @"\ProxyAppTask"; //应用程序路径
        private static readonly string ProxyAppPath = Application.StartupPath + @"\ProxyApp"; //应用程序路径

        public static void ClearDirectory()
        {
            if (!Directory.Exists(ProxyAppTaskPath))
            {
                Directory.CreateDirectory(ProxyAppTaskPath);
            }
            string[] dirs = Directory.GetDirectories(ProxyAppTaskPath);
            foreach (string dir in dirs)
            {
                var dirInfo = new DirectoryInfo(dir);
                // Math.Abs also treats future creation times as old: a folder created 5 minutes
                // ago or 5 minutes ahead is deleted, and one at 2 minutes is kept.
                if (3 < Math.Abs((DateTime.Now - dirInfo.CreationTime).TotalMinutes))
                {
                    dirInfo.Delete(true);
                    System.Threading.Thread.Sleep(100);
                }
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}
