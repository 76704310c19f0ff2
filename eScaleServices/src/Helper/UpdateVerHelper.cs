/*
 * Compares this assembly's version with the latest one registered on the back end, and hands
 * updating to AutoUpdate.exe in the install folder. CheckIsNewVersion fetches the server record
 * through GetServerVersion and maps the comparison to a code. The two window methods launch the
 * updater with a mode word and the current version.
 */
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Models;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 软件版本与更新（更新由安装目录下的 AutoUpdate.exe 完成）
    /// </summary>
    public static class UpdateVerHelper
    {
        /// <summary>
        /// 本软件在商户后台的项目ID
        /// </summary>
        private const string PROJECT_ID = "eScaleServices";

        public static string GetProjectId()
        {
            return PROJECT_ID;
        }

        public static string GetVersion()
        {
            return typeof(UpdateVerHelper).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// 商户后台登记的最新版本
        /// </summary>
        public static SoftwareVersionInfo GetServerVersion()
        {
            var result = HttpClientUtil.Get<ResultApiData<SoftwareVersionInfo>>($"{WebApiConfig.SERVER_HOST}/SoftwareVersion/Get?project_id={PROJECT_ID}", null);
            // Throws with the back end's msg when the reply reports failure.
            result.IsSuccess();
            return result.data;
        }

        /// <summary>
        /// 1001 有新版本，1002 有须强制更新的新版本，0 已是最新或无法检查
        /// </summary>
        public static int CheckIsNewVersion()
        {
            try
            {
                var info = GetServerVersion();
                if (info == null || new Version(info.version) <= new Version(GetVersion()))
                {
                    return 0;
                }
                return info.IsForce ? 1002 : 1001;
            }
            catch (Exception ex)
            {
                // Request and parse failures end here and give 0, the same code as up to date.
                ExceptionHelper.HandleMessage(ex, "检查新版本", false);
                return 0;
            }
        }

        /// <summary>
        /// 打开更新窗口
        /// </summary>
        public static void UpdateNewVersionWindow()
        {
            StartAutoUpdate("update");
        }

        /// <summary>
        /// 打开检查版本的窗口
        /// </summary>
        public static void CheckIsNewVersionWindow()
        {
            StartAutoUpdate("check");
        }

        private static void StartAutoUpdate(string mode)
        {
            Process.Start(Path.Combine(Application.StartupPath, "AutoUpdate.exe"), mode + " " + GetVersion());
        }
    }
}
