using DALRIRIA.Utils.Utils;
using eElectronicPriceTag.Module.Helper;
using eScaleServices;
using eScaleServices.Configs;
using eScaleServices.DataBase;
using eScaleServices.Models;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace eScale.Tests
{
    /// <summary>
    /// 商户后台替身（stubs/BackOffice）在本进程内启动；服务地址指向它，并以 admin 登录
    /// </summary>
    internal static class Office
    {
        internal const int Port = 18180;
        internal static readonly BackOffice.Server Server = new BackOffice.Server(Port, Path.Combine(Application.StartupPath, "..", "stubs", "BackOffice", "data.json"));

        static Office()
        {
            Server.Start();
            AppConfigSettings.SetAppConfig(new AppConfig { ServerUrl = $"http://127.0.0.1:{Port}" });
            Session.UserInfo = HttpClientUtil.PostJson<ResultApiData<UserInfoDto>>(WebApiConfig.SERVER_HOST + "/Token/Login",
                new { user_id = "admin", user_pwd = Md5Helper.GetMD5("2023qqw123456").ToLower() }).data;
            Tables.SynchronizationTable();
        }

        /// <summary>
        /// Calling this empty method is enough to run the static constructor and its setup.
        /// </summary>
        internal static void Login() { }

        /// <summary>
        /// Polls done every 200 ms and returns false once the given seconds pass without it
        /// holding.
        /// </summary>
        internal static bool WaitFor(Func<bool> done, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(200);
            }
            return true;
        }
    }
}
