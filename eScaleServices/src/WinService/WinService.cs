/*
 * Runs the back-end side as a Windows service or, when started from a console, as a plain process.
 * OnStart prepares tables and configuration and loads the login saved by the client into
 * Session.UserInfo. Only when that login exists does it start the local HTTP server and the
 * background tasks. OnStop undoes only that second part.
 */
using eScaleApi.Module;
using eScaleServices;
using eScaleServices.Configs;
using eScaleServices.DataBase;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.NetworkServices;
using eScaleServices.ServiceChange;
using Service.CustomHttpServer;
using System;
using System.ServiceProcess;
using System.Threading;

namespace Ql.WinService
{
    /// <summary>
    /// Windows 服务 eScaleServices：本机 HTTP 服务与后台任务，使用客户端保存的登录
    /// </summary>
    public class WinService : ServiceBase
    {
        private CHttpServer _httpServer;

        public WinService()
        {
            // This must match the name WinServiceHelper installs and controls.
            ServiceName = "eScaleServices";
        }

        protected override void OnStart(string[] args)
        {
            // These two steps run even without a login, before the check below.
            Tables.SynchronizationTable();
            InitialConfig.WindowsServiceInitial();
            Session.UserInfo = UserInfoDto.GetLocalSessionUser();
            // 客户端未登录过，没有可用的登录，什么都不启动
            if (Session.UserInfo == null)
            {
                LogHelper.Write("error", "服务未启动：本地没有登录信息，请先在客户端登录");
                // Returning normally still leaves the service reported as running, with nothing
                // active.
                return;
            }
            _httpServer = new CHttpServer(AppConfigSettings.GetWebServiceConfig().IntranetPort, new HairBalanceService());
            _httpServer.Start();
            RequestTaskHelper.TimedCleaningTasks();
            LocalServicesFactory.Start();
            ServiceChangeFactory.Start();
            DownloadMerDataHelper.DownLoadDataAsync();
        }

        protected override void OnStop()
        {
            // Without a login nothing was started, and _httpServer is still null.
            if (Session.UserInfo == null) return;
            _httpServer.Stop();
            LocalServicesFactory.Stop();
            ServiceChangeFactory.Stop();
        }

        /// <summary>
        /// 由服务管理器启动时作为 Windows 服务运行；从控制台启动时运行同样的启动，按 Enter 或 Ctrl+C 停止
        /// </summary>
        private static void Main()
        {
            var service = new WinService();
            // Mono 没有 Windows 服务管理器，与控制台启动相同
            if (!Environment.UserInteractive && Type.GetType("Mono.Runtime") == null)
            {
                // Hands control to the Service Control Manager, which calls OnStart and OnStop;
                // Run returns once the service stops.
                Run(service);
                return;
            }
            service.OnStart(null);
            if (Session.UserInfo == null)
            {
                Console.WriteLine("服务未启动：本地没有登录信息");
                return;
            }
            Console.WriteLine($"服务已启动，端口 {AppConfigSettings.GetWebServiceConfig().IntranetPort}，按 Enter 停止");
            // 没有控制台输入时（后台运行）一直运行
            if (Console.ReadLine() == null)
            {
                // Console.ReadLine returns null when input is redirected or closed, so the process
                // keeps serving and OnStop is never reached.
                Thread.Sleep(Timeout.Infinite);
            }
            service.OnStop();
        }
    }
}
