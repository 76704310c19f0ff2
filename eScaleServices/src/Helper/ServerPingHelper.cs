/*
 * Checks whether the back-end host can be reached, on a dedicated background thread that never
 * ends. Every 10 seconds it sends one ping with a 3 second timeout and reports the result through
 * OnConnectResult, which therefore fires off the UI thread. Each Start call adds another such
 * loop.
 */
using eScaleServices.Configs;
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 每 10 秒 ping 一次商户后台的主机
    /// </summary>
    public class ServerPingHelper
    {
        /// <summary>
        /// 每次 ping 的结果，true 为连接成功
        /// </summary>
        public event Action<bool> OnConnectResult;

        public void Start()
        {
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    bool connected;
                    try
                    {
                        // Only the host part of SERVER_HOST is pinged; a malformed address or a
                        // failed name lookup throws and is reported as false.
                        connected = new Ping().Send(new Uri(WebApiConfig.SERVER_HOST).Host, 3000).Status == IPStatus.Success;
                    }
                    catch
                    {
                        connected = false;
                    }
                    OnConnectResult?.Invoke(connected);
                    System.Threading.Thread.Sleep(10000);
                }
            }, TaskCreationOptions.LongRunning);
        }
    }
}
