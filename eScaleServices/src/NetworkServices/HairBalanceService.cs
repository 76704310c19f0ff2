/*
 * HTTP endpoints that start pushing goods to scales or to electronic price tags, and let callers
 * poll progress. Each send checks that the taskId is new, resolves the target devices or stores
 * and the goods, registers the task, and returns true at once. A background task then starts one
 * worker per group: scales grouped by CWBM, stores grouped by cwmc. The per-task progress lists in
 * RequestTaskHelper stay available for 180 seconds. QueryProgress returns the same ScaleDevice
 * objects whose Status the workers update.
 */
using eScaleApi.Module;
using eScaleServices.Helper;
using eScaleServices.Models;
using Service.CustomHttpServer.Attributes;
using Service.CustomHttpServer.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace eScaleServices.NetworkServices
{
    public class HairBalanceService : CBaseService
    {
        /// <summary>
        /// 发送电子秤
        /// </summary>
        [CHttpPost]
        public bool SendElectronicScale([CJsonBody] NSSendElectronicScaleDto electronicScaleDto)
        {
            // Rejects a reused taskId before any lookup or registration.
            if (RequestTaskHelper.IsExistTask(electronicScaleDto.taskId))
            {
                throw new Exception("请求ID重复！");
            }

            // Removes duplicate ids, so ["A","A","B"] becomes ["A","B"]. An empty list reaches
            // devIdList[0] in the else branch and throws, so at least one id is needed.
            electronicScaleDto.devIdList = electronicScaleDto.devIdList.GroupBy(row => row).Select(row => row.Key).ToList();
            List<ScaleDevice> devList;
            // For several ids, loads all scales once and picks out the matches. Ids with no
            // matching scale are skipped without error.
            if (electronicScaleDto.devIdList.Count > 1)
            {
                devList = new List<ScaleDevice>();
                List<ScaleDevice> elecList = SendScaleHelper.GetElectronicScale("", "");
                foreach (string devid in electronicScaleDto.devIdList)
                {
                    ScaleDevice dev = elecList.FirstOrDefault(row => row.Id == devid);
                    if (null == dev)
                    {
                        continue;
                    }
                    devList.Add(dev);
                }
            }
            else
            {
                devList = SendScaleHelper.GetElectronicScale("", electronicScaleDto.devIdList[0]);
            }
            // Throws only when none of the requested ids matched.
            if (devList.Count == 0)
            {
                throw new Exception("未找到设备信息！");
            }
            // Each group of scales sharing a CWBM gets its own worker task.
            IGrouping<string, ScaleDevice>[] storeGroup = devList.GroupBy(row => row.CWBM).ToArray();

            GoodsInfoDto[] goodsInfo = SendScaleHelper.GetGoodsList(electronicScaleDto.goodsCodeList.ToArray(), true);
            if (goodsInfo.Length == 0)
            {
                throw new Exception("未找到商品信息");
            }

            // Registration happens only after every validation has passed, so a rejected request
            // does not use up its taskId.
            RequestTaskHelper.AddTask(electronicScaleDto);
            // Stores the same list the workers mutate, so progress queries see live status
            // changes.
            RequestTaskHelper.TASK_DEVS.Add(electronicScaleDto.taskId, devList);
            // Returns before any sending starts; callers follow progress through QueryProgress.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                System.Threading.Tasks.Task[] tasks = new System.Threading.Tasks.Task[storeGroup.Count()];
                for (int i = 0; i < storeGroup.Count(); i++)
                {
                    IGrouping<string, ScaleDevice> item = storeGroup[i];
                    System.Threading.Tasks.Task asks = System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            SendScaleHelper.AutoSendScale(item.Key,item.ToList(), goodsInfo, electronicScaleDto.source, isSynchcLocal: false, isSynchcServer: true, successfulSynch: false);
                        }
                        catch (System.Net.WebException ex)
                        {
                            foreach (ScaleDevice dev in item)
                            {
                                dev.Status.Status = ScaleDevice.SendStatus.Fail;
                                dev.Status.Message = "网络请求失败：" + ex.Message;
                            }
                        }
                        catch (Exception ex)
                        {
                            foreach (ScaleDevice dev in item)
                            {
                                dev.Status.Status = ScaleDevice.SendStatus.Fail;
                                dev.Status.Message = "系统异常:" + ex.Message;
                            }
                        }
                    });
                    tasks[i] = asks;
                }
                // Progress stays queryable for 180 s (3 minutes) after the workers start. It is
                // then removed whether or not they have finished. WaitAll afterwards only joins
                // the workers.
                System.Threading.Thread.Sleep(180000);

                RequestTaskHelper.TASK_DEVS.Remove(electronicScaleDto.taskId);

                System.Threading.Tasks.Task.WaitAll(tasks);
            });
            return true;
        }

        [CHttpPost]
        [CHttpGet]
        public List<ScaleDevice> QueryProgress([CQueryString] string taskId)
        {
            // An unknown or expired taskId gives an empty list rather than an error.
            if (RequestTaskHelper.TASK_DEVS.ContainsKey(taskId))
            {
                return RequestTaskHelper.TASK_DEVS[taskId];
            }
            return new List<ScaleDevice>();
        }

        /// <summary>
        /// 发送电子价签
        /// </summary>
        [CHttpPost]
        public bool SendElectronicPrice([CJsonBody] NSSendElectronicPriceDto electronicPriceDto)
        {
            if (RequestTaskHelper.IsExistTask(electronicPriceDto.taskId))
            {
                throw new Exception("请求ID重复！");
            }
            // At least one store code is required.
            if (electronicPriceDto.lsdhList.Count == 0)
            {
                throw new Exception("未传入门店");
            }
            electronicPriceDto.lsdhList = electronicPriceDto.lsdhList.GroupBy(row => row).Select(row => row.Key).ToList();
            List<Store> storeList = new List<Store>();
            // Goods are checked before stores. A request with no known goods throws before it is
            // registered.
            GoodsInfoDto[] goodsInfo = SendScaleHelper.GetGoodsList(electronicPriceDto.goodsCodeList.ToArray(), false);
            if (goodsInfo.Length == 0)
            {
                throw new Exception("未找到商品信息");
            }
            // Each code is looked up on its own. A null result is skipped, and only the first
            // store of a non-null result is kept.
            for (int i = 0; i < electronicPriceDto.lsdhList.Count(); i++)
            {
                List<Store> storeinfo = SendScaleHelper.GetStoresBylsdh(electronicPriceDto.lsdhList[i]);
                if (storeinfo != null)
                {
                    storeList.Add(storeinfo[0]);
                }
            }

            // Stores sharing a cwmc are sent together, passing their cwbm codes as one batch.
            IGrouping<string, Store>[] storeGroup = storeList.GroupBy(row => row.cwmc).ToArray();
            RequestTaskHelper.AddTask(electronicPriceDto);
            // Kept in TASK_Md, which QueryProgress does not read.
            RequestTaskHelper.TASK_Md.Add(electronicPriceDto.taskId, storeList);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                System.Threading.Tasks.Task[] tasks = new System.Threading.Tasks.Task[storeGroup.Count()];
                for (int i = 0; i < storeGroup.Count(); i++)
                {
                    IGrouping<string, Store> item = storeGroup[i];
                    System.Threading.Tasks.Task asks = System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            var factories = ElectronicPriceTagHelper.Send(electronicPriceDto.source, item.Select(row => row.cwbm).ToArray(), goodsInfo);
                            // Polls every 100 ms until every returned factory reports that its
                            // task is complete.
                            while (!factories.All(row => row.IsTaskComplete))
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                        }
                        catch (System.Net.WebException ex)
                        {
                            foreach (Store dev in item)
                            {
                                dev.Status.Status = Store.SendStatus.Fail;
                                dev.Status.Message = "网络请求失败：" + ex.Message;
                            }
                        }
                        catch (Exception ex)
                        {
                            foreach (Store dev in item)
                            {
                                dev.Status.Status = Store.SendStatus.Fail;
                                dev.Status.Message = "系统异常:" + ex.Message;
                            }
                        }
                    });
                    tasks[i] = asks;
                }
                // Uses the same 180-second window as the scale send.
                System.Threading.Thread.Sleep(180000);

                RequestTaskHelper.TASK_Md.Remove(electronicPriceDto.taskId);

                System.Threading.Tasks.Task.WaitAll(tasks);
            });
            return true;
        }
    }
}
