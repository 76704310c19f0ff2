/*
 * Pushes price tags for the brand registered under type "4" as a signed JSON array. Initialize
 * requires an http(s) host, app_secret and app_id. CommodityConvert returns a flat array with one
 * entry per barcode. SendHttpRequest signs the serialized array with an MD5 over the secret plus
 * the JSON, sends the signature and app_id as headers, and reads "success" from the reply.
 */
using eElectronicPriceTag.Module.Helper;
using eElectronicPriceTag.Module.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;

namespace eElectronicPriceTag.Module.Brands
{
    /// <summary>
    /// 易捷通
    /// </summary>
    [ElectronicPriceTagType("4", "易捷通")]
    public class YiJieTongElectronicPriceTag : ElectronicPriceTagBase<EJTCommodity[]>
    {

        public YiJieTongElectronicPriceTag(ESLConfig config) : base(config)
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
            if (string.IsNullOrEmpty(Config.app_secret))
            {
                throw new Exception("请在ERP后台配置app_secret");
            }
            if (string.IsNullOrEmpty(Config.app_id))
            {
                throw new Exception("请在ERP后台配置app_id");
            }
        }


        /// <summary>
        /// Each extra barcode becomes one entry's Sku, while bar_code stays spbm throughout. For
        /// example, ["A","B"] yields two entries with Sku A and B, and an empty list yields one
        /// entry whose Sku is spbm.
        /// </summary>
        public override EJTCommodity[] CommodityConvert(ElectronicPriceTagCommodity[] electronicPriceTagCommodities)
        {
            var goodslist = new List<EJTCommodity>();
            foreach (var item in electronicPriceTagCommodities)
            {
                string[] bcList = item.multiple_barCodes.ToArray();
                // Unlike the type "2" brand, spbm is added only when there are no extra barcodes,
                // so it is never sent alongside them.
                if (item.multiple_barCodes.Count == 0)
                {
                    bcList = bcList.Concat(new string[] { item.spbm }).ToArray();
                }

                foreach (var barCode in bcList)
                {
                    // UsePrice picks which price the tag shows and defaults to 3 (promotion) when
                    // use_price is unset. A non-numeric setting makes Convert.ToInt32 throw a
                    // FormatException.
                    goodslist.Add(new EJTCommodity
                    {
                        bar_code = item.spbm,
                        End = item.promotion_end_time?.ToString("yyyy-MM-dd HH:mm:ss"),
                        Start = item.promotion_start_time?.ToString("yyyy-MM-dd HH:mm:ss"), //促销开始日期
                        Name = item.spmc,
                        Sku = barCode,
                        spec_desc = item.ggxh,
                        Stock = Convert.ToDouble(item.sl),
                        Unit = item.jldw,
                        Price = item.sj,
                        Price2 = item.promotion_price,
                        Price1 = item.hyj,
                        UsePrice = Convert.ToInt32(Config.use_price ?? "3"),//1:原价 2:会员价 3:促销
                        Extend = new EJTCommodityEx()
                        {
                            best_before = item.bcts?.ToString(),
                            Brand = item.ppmc,
                            Spec = item.ggxh,
                            Supplier = item.csmc,
                            City = item.sccd
                        }
                    });
                }
            }
            return goodslist.ToArray();
        }

        /// <summary>
        /// 推送http请求
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public override ESLResponseResult SendHttpRequest(EJTCommodity[] request)
        {
            // This setting is process-wide and changes the allowed TLS versions for every later
            // ServicePointManager connection, not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(request);
            //计算json的MD5
            var sign = Md5Helper.GetMD5(this.Config.app_secret + jsonString).ToLower();

            var rp = HttpClientHelper.PostJson<Newtonsoft.Json.Linq.JObject>(Config.hs_host, new Dictionary<string, string>
            {
                {"app-id", Config.app_id },
                {"sign",sign }
            }, request);
            return new ESLResponseResult()
            {
                IsSuccess = rp.Value<bool>("success"),
                Message = rp.Value<bool>("success") ? "推送成功" : "推送失败：" + rp.Value<string>("msg"),
                ResponseString = rp.ToString()
            };
        }

    }
}
