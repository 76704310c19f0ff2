/*
 * Handles store-level goods changes. It keeps the rows whose cwbm belongs to a local store, groups
 * them by cwbm, and runs one task per store. Each task reloads the goods, sends those with sxjjfs
 * "0" or "1" to that store's scales, and sends all of them to its price tags. An exception in any
 * task is logged and rethrown, so WaitAll throws. DataChange then skips saving maxId, and the same
 * batch is fetched again on the next poll.
 */
using DALRIRIA.Utils.Utils;
using eElectronicPriceTag.Module;
using eScaleApi.Module;
using eScaleServices.Helper;
using eScaleServices.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace eScaleServices.ServiceChange.Changes
{
    public class StoreCommodityChange : DataChange<SCommodityPriceChangeDto>
    {
        public StoreCommodityChange() : base("/store_commodity/Increment","门店商品变动")
        {

        }

        public override void BusinessProcessing(SCommodityPriceChangeDto[] datas)
        {
            // An empty batch returns early, before the store list is fetched.
            if (datas.Length == 0)
            {
                return;
            }
            var cwbmList = SendScaleHelper.GetStores();
            // Rows for stores outside GetStores are dropped. With local stores {"01","02"} and
            // rows with cwbm "01","03","01", there is one group, "01", holding two rows.
            var cwbmGroup = datas.Where(row => cwbmList.Any(cw => cw == row.cwbm)).GroupBy(row => row.cwbm).ToArray();
            List<Task> tasks = new List<Task>();
            foreach (var cwbm in cwbmGroup)
            {
                // The foreach variable is a fresh variable each iteration, so each task works only
                // on its own store group.
                var t = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        var goodsData = cwbm.Select(row => row.spbm).ToArray();
                        var carts = SendScaleHelper.GetGoodsList(goodsData);
                        var changeData = carts.Where(row => row.sxjjfs == "0" || row.sxjjfs == "1").ToArray();
                        if (changeData.Length > 0)
                        {
                            // Sends to this single store only.
                            SendScaleHelper.SendScale(new string[] { cwbm.Key }, changeData, _source);
                        }

                        // 实现电子价签同步
                        ESLConfig[] configs = ElectronicPriceTagHelper.GetStoreConfigs(new string[] { cwbm.Key });
                        if (configs.Length > 0)
                        {
                            var factories = ElectronicPriceTagHelper.Send(_source, configs, carts, true);
                            if (factories.Count > 0)
                            {
                                while (!factories.All(row => row.IsTaskComplete))
                                {
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleMessage(ex, false);
                        // Rethrown so the failure reaches Task.WaitAll and stops maxId from
                        // advancing.
                        throw ex;
                    }
                });
                tasks.Add(t);
            }
            // Blocks the polling thread until every store's task has finished or faulted.
            Task.WaitAll(tasks.ToArray());
        }
    }
}
