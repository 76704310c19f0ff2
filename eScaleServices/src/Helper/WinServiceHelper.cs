/*
 * Manages the Windows service entry for eScaleServices.exe in the install folder. InstallService
 * registers it once with sc.exe. The start and stop methods drive it through ServiceController and
 * block up to 30 seconds for the target state. MonitorChanges polls its status and reports
 * changes. The name must stay equal to the ServiceName set in WinService.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 客户端管理的 Windows 服务 eScaleServices（安装目录下的 eScaleServices.exe）
    /// </summary>
    public static class WinServiceHelper
    {
        private const string ServiceName = "eScaleServices";
        private static readonly string ServicePath = Path.Combine(Application.StartupPath, "eScaleServices.exe");

        /// <summary>
        /// 服务状态变化时触发
        /// </summary>
        public static event Action<ServiceControllerStatus> OnStatusChange;

        /// <summary>
        /// Enumerates every installed service and matches the name exactly.
        /// </summary>
        private static bool IsInstalled() => ServiceController.GetServices().Any(s => s.ServiceName == ServiceName);

        /// <summary>
        /// 未安装时安装为自动启动的服务
        /// </summary>
        public static void InstallService()
        {
            if (IsInstalled()) return;
            // sc.exe needs the space after binPath= and start=; the path is quoted so an install
            // folder with spaces stays one argument.
            using (var process = Process.Start(new ProcessStartInfo("sc.exe", $"create {ServiceName} binPath= \"{ServicePath}\" start= auto")
            {
                CreateNoWindow = true,
                UseShellExecute = false
            }))
            {
                // Waiting for sc.exe to exit lets a following StartService find the service
                // registered.
                process.WaitForExit();
            }
        }

        public static void StartService()
        {
            using (var service = new ServiceController(ServiceName))
            {
                // Any state other than Running, pending states included, leads to Start. On a
                // service that is not installed, reading Status throws InvalidOperationException.
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    // Throws System.ServiceProcess.TimeoutException if Running is not reached
                    // within 30 seconds.
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }

        public static void StopService()
        {
            using (var service = new ServiceController(ServiceName))
            {
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
        }

        public static void RestartService()
        {
            // StopService blocks until Stopped, so the start that follows never meets a stopping
            // service.
            StopService();
            StartService();
        }

        /// <summary>
        /// 服务已停止时启动
        /// </summary>
        public static void IsStoppedStartService()
        {
            using (var service = new ServiceController(ServiceName))
            {
                // Only exactly Stopped triggers a start; pending states are left alone.
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    StartService();
                }
            }
        }

        /// <summary>
        /// 每 3 秒查看一次服务状态，有变化时触发 OnStatusChange
        /// </summary>
        public static void MonitorChanges()
        {
            Task.Factory.StartNew(() =>
            {
                // Starting from null makes the first poll always raise the event, so subscribers
                // get the initial state.
                ServiceControllerStatus? last = null;
                while (true)
                {
                    // A service that is not installed throws InvalidOperationException on Status
                    // and is reported as Stopped.
                    var status = ServiceControllerStatus.Stopped;
                    try
                    {
                        using (var service = new ServiceController(ServiceName))
                        {
                            status = service.Status;
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    if (status != last)
                    {
                        last = status;
                        OnStatusChange?.Invoke(status);
                    }
                    // The event fires on this background thread, and each MonitorChanges call
                    // starts another loop.
                    System.Threading.Thread.Sleep(3000);
                }
            }, TaskCreationOptions.LongRunning);
        }
    }
}
