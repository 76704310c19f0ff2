/*
 * Once a minute, pings every scale node found in the store tree and reports to the server only
 * those scales whose ping result differs from their recorded online status. Start runs Handle on a
 * background thread, and Stop aborts that thread. An exception anywhere in a pass is handled and
 * logged, and the loop then sleeps and tries again.
 */
using eScaleServices.ServiceChange;
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace eScaleServices.LocalServices
{
    /// <summary>
    /// 上传秤的在线状态
    /// </summary>
    public class DevsStatusService : ITask
    {
        /// <summary>
        /// Created by Start and aborted by Stop.
        /// </summary>
        private System.Threading.Thread _thread;
        /// <summary>
        /// One minute in milliseconds (60,000); the pause between passes.
        /// </summary>
        private const int TaskInterval = 1000 * 60;
        public void Handle()
        {
            while (true)
            {
                try
                {
                    Tuple<List<StoreDto>, ElectronicScaleInfoDto[]> potion = DataConvertHelper.GetStoreAndDevList();
                    TreeNode[] tree = DataConvertHelper.GetTreeNodes(potion, 0);
                    // Takes the nodes two levels below the first root node and reads each one as a
                    // scale through ElectronicScale.
                    TreeNode[] devTrees = tree[0].Children.SelectMany(row => row.Children).ToArray();
                    List<SynchOnlineStatusDto> statusList = new List<SynchOnlineStatusDto>();
                    foreach (TreeNode node in devTrees)
                    {
                        //判断在线状态
                        var ret = node.ElectronicScale.Ping();
                        // Scales whose ping agrees with the stored status ("1" online, "0"
                        // offline) are skipped. A scale that answers but is stored as "0" is
                        // reported as "1". Any stored value other than "1" or "0" is always
                        // reported.
                        if (ret == IPStatus.Success && node.ElectronicScale.online_status == "1")
                        {
                            continue;
                        }
                        if (ret != IPStatus.Success && node.ElectronicScale.online_status == "0")
                        {
                            continue;
                        }
                        statusList.Add(new SynchOnlineStatusDto 
                        { 
                            id = node.ElectronicScale.id, 
                            onlineStatus = ret == IPStatus.Success ? "1":"0",
                        });
                    }
                    // No request is sent in a pass where nothing changed.
                    if (statusList.Count > 0)
                    {
                        var result = HttpClientUtil.PostJson<ResultApiData<bool>>(WebApiConfig.SERVER_HOST + "/ElectronicScale/synch/online-status", Session.UserInfo.GetHeaderAuthorization(), statusList);
                        result.IsSuccess(false);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleMessage(ex, false);
                }
                // Sleeps after every pass, whether it succeeded or failed.
                System.Threading.Thread.Sleep(TaskInterval);
            }
        }

        public void Start()
        {
            _thread = new System.Threading.Thread(() =>
            {
                Handle();
            })
            {
                // A background thread does not keep the process alive on exit.
                IsBackground = true
            };
            _thread.Start();
        }

        public void Stop()
        {
            try
            {
                _thread.Abort();
            }
            catch
            {

            }
        }
    }
}
