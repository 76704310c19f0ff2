using eElectronicPriceTag.Module;
using eScaleServices.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace eScale.Tests
{
    /// <summary>
    /// 电子价签：ElectronicPriceTagFactory 按 esl_pp 选择厂商，推送到厂商接口的替身（stubs/BackOffice 的 /esl/）
    /// </summary>
    public class PriceTagTests
    {
        /// <summary>
        /// Forces Office's setup before any test here talks to the server.
        /// </summary>
        static PriceTagTests()
        {
            Office.Login();
        }

        /// <summary>
        /// Fails the test unless every factory reports IsTaskComplete within Office.WaitFor's
        /// default 60 seconds.
        /// </summary>
        private static List<ElectronicPriceTagFactory> Wait(List<ElectronicPriceTagFactory> factories)
        {
            Assert.True(Office.WaitFor(() => factories.All(f => f.IsTaskComplete)));
            return factories;
        }

        [Fact]
        public void EachVendorGetsTheStoreGoodsAndPrices()
        {
            // PriceTags is shared by every test in the process, so only items added after this
            // count are checked.
            var start = Office.Server.PriceTags.Count;
            var goods = SendScaleHelper.GetGoodsList(new[] { "100002", "400001" });
            var configs = ElectronicPriceTagHelper.GetStoreConfigs("0001", "0002");
            var factories = Wait(ElectronicPriceTagHelper.Send("价签测试", configs, goods));

            // Stores 0001 and 0002 together hold one config per vendor code, returned in this
            // order.
            Assert.Equal(new[] { 0, 3, 2, 4, 1 }, configs.Select(c => c.esl_pp));
            Assert.All(configs.Where(c => c.esl_pp != 1), c => Assert.True(c.Status.Status == SendStatus.Success, c.esl_pp + ":" + c.Status.Message));
            var xiaofei = configs.Single(c => c.esl_pp == 1);
            Assert.Equal(SendStatus.Fail, xiaofei.Status.Status);
            Assert.Equal("暂不支持客户端推送电子价签", xiaofei.Status.Message);

            var pushed = Office.Server.PriceTags.Skip(start).ToList();
            Func<string, IEnumerable<Newtonsoft.Json.Linq.JToken>> items = vendor => pushed.Where(p => (string)p["vendor"] == vendor).Select(p => p["item"]);
            // 中心店 0001：香蕉售价 7.5，电子秤优惠价为促销价
            Assert.Equal(new[] { 7.5m, 22.5m }, items("HangShuo").Select(i => (decimal)i["price1"]));
            Assert.Equal(new[] { "100002", "400001" }, items("HangShuo").Select(i => (string)i["sku"]));
            Assert.Equal(new[] { "SAL", "SAL" }, items("YiTaiLe").Select(i => (string)i["TEMP_TYPE"]));
            // 东门店 0002：保资每个条码一条并加商品编码；易捷通有多条码时只用多条码
            Assert.Equal(new[] { "100002", "6900000400013", "6900000400020", "400001" }, items("BaoZi").Select(i => (string)i["item_code"]));
            Assert.Equal(new[] { "8.25", "24.75", "24.75", "24.75" }, items("BaoZi").Select(i => (string)i["normal_price"]));
            Assert.Equal(new[] { "100002", "6900000400013", "6900000400020" }, items("YiJieTong").Select(i => (string)i["Sku"]));
            // 推送结果作为电子价签日志（log_type 1）上传
            Assert.True(Office.WaitFor(() => Office.Server.Logs.Count(l => (string)l["oper_source"] == "价签测试" && (string)l["log_type"] == "1") == 5));
        }

        [Fact]
        public void FailedGoodsLoadAndStopEndTheSend()
        {
            var config = ElectronicPriceTagHelper.GetStoreConfigs("0002").Single(c => c.esl_pp == 2);
            // A goods loader that throws ends the send with the exception message as the config's
            // status.
            var failed = new ElectronicPriceTagFactory("价签测试", config, progress => throw new Exception("价格获取失败"));
            failed.SendDataAsync();
            Assert.True(Office.WaitFor(() => failed.IsTaskComplete));
            Assert.Equal(SendStatus.Fail, config.Status.Status);
            Assert.Equal("价格获取失败", config.Status.Message);

            // 分页推送中停止：推送线程被中止，不再被推送成功覆盖
            var goods = SendScaleHelper.GetGoodsList(new[] { "100002" }).ToElectronicPriceTagGoods("0002", null);
            // Ten thousand copies keep the paged push running long enough for Stop to land in the
            // middle of it.
            var many = Enumerable.Repeat(goods[0], 10000).ToList();
            var sending = new ElectronicPriceTagFactory("价签测试", config, progress => many);
            sending.SendDataAsync();
            Assert.True(System.Threading.SpinWait.SpinUntil(() => config.Status.Progress > 0, 60000));
            sending.Stop();
            Assert.True(Office.WaitFor(() => sending.IsTaskComplete));
            Assert.Equal("用户取消", config.Status.Message);
            // Progress short of the item count shows that pushing stopped before the end.
            Assert.True(config.Status.Progress < many.Count);
        }

        [Fact]
        public void VendorRefusalsReachStatusMessage()
        {
            var configs = ElectronicPriceTagHelper.GetStoreConfigs("0001", "0002");
            var yiJieTong = configs.Single(c => c.esl_pp == 4);
            yiJieTong.app_secret = "wrong";
            var baoZi = configs.Single(c => c.esl_pp == 2);
            baoZi.app_secret = "wrong";
            var yiTaiLe = configs.Single(c => c.esl_pp == 3);
            yiTaiLe.app_secret = "wrong";
            Wait(ElectronicPriceTagHelper.Send("价签测试", new[] { yiJieTong, baoZi, yiTaiLe }, SendScaleHelper.GetGoodsList(new[] { "100002" })));

            Assert.All(new[] { yiJieTong, baoZi, yiTaiLe }, c => Assert.Equal(SendStatus.Fail, c.Status.Status));
            Assert.Equal("推送失败：签名错误", yiJieTong.Status.Message);
            Assert.Equal("推送失败：scenarioKey 或 secret 错误", baoZi.Status.Message);
            Assert.Equal("易泰勒获取token返回：账号或密钥错误", yiTaiLe.Status.Message);
        }
    }
}
