/*
 * Handles batches of goods master changes from "/Commodity/Incremental". Rows with sxjjfs "0" or
 * "1" go to the scales of every store from GetStores. The whole batch goes to price tags for
 * stores that have a tag configuration. Because DataChange calls this on its polling thread, the
 * next poll waits until the tag sends finish.
 */
using eElectronicPriceTag.Module;
using eScaleApi.Module;
using eScaleServices.Helper;
using eScaleServices.Models;
using System.Linq;
using System.Threading;

namespace eScaleServices.ServiceChange.Changes
{
    public class CommodityChange : DataChange<GoodsInfoIncrementDto>
    {
        public CommodityChange():base("/Commodity/Incremental","商品主档变动")
        {

        }

        public override void BusinessProcessing(GoodsInfoIncrementDto[] datas)
        {
            string[] cwbmList = SendScaleHelper.GetStores();
            // 实现电子秤同步
            var changeList = datas.Where(row => row.sxjjfs == "0" || row.sxjjfs == "1").ToArray();
            if (changeList.Length > 0)
            {
                SendScaleHelper.SendScale(cwbmList, changeList, _source);
            }

            // 实现电子价签同步
            ESLConfig[] configs = ElectronicPriceTagHelper.GetStoreConfigs(cwbmList);
            if (configs.Length > 0)
            {
                // Price tags receive every row of the batch, not only the sxjjfs-filtered rows
                // sent to scales.
                var factories = ElectronicPriceTagHelper.Send(_source, configs, datas, true);
                if (factories.Count > 0)
                {
                    // Blocks in 100 ms steps until every tag send reports complete.
                    while (!factories.All(row => row.IsTaskComplete))
                    {
                        Thread.Sleep(100);
                    }
                }
            }
        }
    }
}
