/*
 * Handles multi-barcode change rows. It takes their spbm codes, reloads the goods records for
 * those codes, and sends the reloaded goods whose sxjjfs is "0" or "1" to the scales of every
 * store. It also sends all reloaded goods to price tags for stores with a tag configuration, then
 * waits until those sends complete.
 */
using DALRIRIA.Utils.Utils;
using eElectronicPriceTag.Module;
using eScaleApi.Module;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using Newtonsoft.Json;
using System.Linq;

namespace eScaleServices.ServiceChange.Changes
{
    public class MultipleBarcodeChange : DataChange<MultipleBarCodeIncrementDto>
    {
        public MultipleBarcodeChange():base("/Commodity/MultiBarCode/Incremental", "多条码变动")
        {

        }

        public override void BusinessProcessing(MultipleBarCodeIncrementDto[] datas)
        {
            // Duplicate spbm codes are passed on as they are.
            var goodsData = datas.Select(row => row.spbm).ToArray();
            var storeList = SendScaleHelper.GetStores();
            // Both scales and tags receive these reloaded goods records, not the barcode change
            // rows themselves.
            var carts = SendScaleHelper.GetGoodsList(goodsData);
            var changeData = carts.Where(row => row.sxjjfs == "0" || row.sxjjfs == "1").ToArray();
            if (changeData.Length > 0)
            {
                SendScaleHelper.SendScale(storeList, changeData, _source);
            }

            // 实现电子价签同步
            ESLConfig[] configs = ElectronicPriceTagHelper.GetStoreConfigs(storeList);
            if (configs.Length > 0)
            {
                var factories = ElectronicPriceTagHelper.Send(_source, configs, carts, true);
                if (factories.Count > 0)
                {
                    // Waits in 100 ms steps, which holds the DataChange polling thread until every
                    // tag send has finished.
                    while (!factories.All(row => row.IsTaskComplete))
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
        }
    }
}
