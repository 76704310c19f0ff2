/*
 * Builds and sends a JSON price-tag push for the brand registered under type "2". Initialize only
 * checks the configuration: it needs an http(s) host, app_id and app_secret. CommodityConvert
 * expands each commodity into one entry per barcode and wraps them in a single request that
 * carries the store code and the credentials. SendHttpRequest posts that request to hs_host and
 * reads the boolean "state" field as the outcome.
 */
using eElectronicPriceTag.Module.Helper;
using eElectronicPriceTag.Module.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace eElectronicPriceTag.Module.Brands
{
    /// <summary>
    /// 保资
    /// </summary>
    [ElectronicPriceTagType("2", "保资")]
    public class BaoZiElectronicPriceTag : ElectronicPriceTagBase<BaoZhiRequest>
    {
        public BaoZiElectronicPriceTag(ESLConfig config) : base(config)
        {
        }

        public override void Initialize()
        {
            if (string.IsNullOrEmpty(Config.hs_host))
            {
                throw new Exception("请在ERP后台配置接口地址");
            }
            if (!IsHttpOrHttps(Config.hs_host))
            {
                throw new Exception("请在ERP后台配置正确的接口地址");
            }
            if (string.IsNullOrEmpty(Config.app_id))
            {
                throw new Exception("请在ERP后台配置app_idt");
            }
            if (string.IsNullOrEmpty(Config.app_secret))
            {
                throw new Exception("请在ERP后台配置app_secret");
            }
        }

        /// <summary>
        /// Emits one BaoZhiCommodity per barcode, so a commodity with multiple_barCodes ["A","B"]
        /// and spbm "S" produces three entries with item_code A, B and S. Every entry keeps barcode
        /// = spbm. No deduplication is done, so an spbm that also appears in multiple_barCodes is
        /// sent twice.
        /// </summary>
        public override BaoZhiRequest CommodityConvert(ElectronicPriceTagCommodity[] electronicPriceTagCommodities)
        {
            var goodslist = new List<BaoZhiCommodity>();
            foreach (var item in electronicPriceTagCommodities)
            {
                // spbm is always appended after the extra barcodes. An empty multiple_barCodes
                // therefore still yields exactly one entry.
                var bcList = item.multiple_barCodes.Concat(new string[] { item.spbm });

                foreach (var barCode in bcList)
                {
                    // promotion_price falls back to the regular price sj when no promotion is set.
                    // Remarkone holds the sj − hyj discount: sj 10 and hyj 8.5 give "1.50", equal
                    // prices give an empty string, and a missing price gives null.
                    var goods = new BaoZhiCommodity()
                    {
                        item_code = barCode,
                        item_name = item.spmc,
                        barcode = item.spbm,
                        unit = item.jldw,
                        specification = item.ggxh,
                        origin = item.sccd,
                        brand = item.ppmc,
                        vip_price_start_date = null,
                        vip_price_end_date = null,
                        promotion_start_time = item.promotion_start_time?.ToString("yyyy-MM-dd HH:mm:ss"),
                        promotion_end_time = item.promotion_end_time?.ToString("yyyy-MM-dd HH:mm:ss"),
                        promotion_price = item.promotion_price == null ? Convert.ToString(item.sj) : Convert.ToString(item.promotion_price),
                        membership_price = Convert.ToString(item.hyj),
                        qr_code = string.Empty,
                        grade = "一级",
                        td = item.sugar,
                        chucun = item.bctj,
                        chucuntime = item.bcts,
                        shangshi = item.list_time,
                        Remarknine = item.pic_title,
                        Remarkfive = item.describe_goods,
                        normal_price = item.sj.ToString(),
                        inventory = item.sl.ToString(),
                        Remarkone = item.sj - item.hyj == 0 ? string.Empty : (item.sj - item.hyj)?.ToString("F2"),
                        Remarktwo = item.minPackSj?.ToString(),
                        md1 = item.pic_1,
                        md2 = item.pic_2,
                        md3 = item.pic_3
                    };
                    goodslist.Add(goods);
                }
            }
            // The third-party store code dsfcwbm takes precedence over cwbm when it is set.
            // requestId is a new GUID in "N" format (32 hex digits, no hyphens) on every call.
            return new BaoZhiRequest()
            {
                storeCodes = string.IsNullOrEmpty(Config.dsfcwbm) ? Config.cwbm : Config.dsfcwbm,
                requestId = Guid.NewGuid().ToString("N"),
                scenarioKey = Config.app_id,
                secret = Config.app_secret,
                data = goodslist.ToArray()
            };
        }

        public override ESLResponseResult SendHttpRequest(BaoZhiRequest request)
        {
            // The credentials travel inside the body, not as headers. Success is the response's
            // "state" flag, and the failure text is taken from "message".
            var rp = HttpClientHelper.PostJson<JObject>(Config.hs_host, request);
            return new ESLResponseResult()
            {
                IsSuccess = rp.Value<bool>("state"),
                Message = rp.Value<bool>("state") ? "推送成功" : "推送失败：" + rp.Value<string>("message"),
                ResponseString = rp.ToString()
            };
        }
    }



}
