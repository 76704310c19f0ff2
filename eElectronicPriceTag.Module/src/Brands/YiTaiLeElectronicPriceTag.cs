/*
 * Pushes price tags for the brand registered under type "3" in two calls. Initialize requires the
 * host, app_secret, app_id and userid. CommodityConvert builds the entity list, leaves Token empty
 * and switches promoted items to the sale template. SendHttpRequest first obtains a token from
 * "/manage_hello" and writes it into the request. It then posts to "/manage_goods", where RspCode
 * "0" means success. Each push fetches a fresh token.
 */
using eElectronicPriceTag.Module.Helper;
using eElectronicPriceTag.Module.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace eElectronicPriceTag.Module.Brands
{
    /// <summary>
    /// 易泰勒
    /// </summary>
    [ElectronicPriceTagType("3", "易泰勒")]
    public class YiTaiLeElectronicPriceTag : ElectronicPriceTagBase<YTLRequestCommodity>
    {
        public YiTaiLeElectronicPriceTag(ESLConfig config) : base(config)
        {
        }

        public override void Initialize()
        {
            if (string.IsNullOrEmpty(Config.hs_host))
            {
                throw new Exception("请在后台配置接口地址");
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
            if (string.IsNullOrEmpty(Config.userid))
            {
                throw new Exception("请在ERP后台配置用户ID ");
            }

        }

        /// <summary>
        /// sxjjfs "0" marks weighed goods: every price is halved and F_5 becomes "500g". With sj
        /// 12, F_0 and F_1 are "6.00"; a piece item keeps "12.00" and its own unit.
        /// Convert.ToDecimal turns a null promotion or member price into "0.00".
        /// </summary>
        public override YTLRequestCommodity CommodityConvert(ElectronicPriceTagCommodity[] electronicPriceTagCommodities)
        {
            var goodslist = electronicPriceTagCommodities.Select(goods =>
            {
                return new YTLCommodityItem()
                {
                    BARCODE = goods.tm,
                    GOODS_ID = goods.spbm,//货号
                    GOODS_NAME = goods.spmc,//商品名称
                    TEMP_TYPE = "REG",//模板类型
                    F_0 = goods.sxjjfs.ToString() == "0" ? (Convert.ToDecimal(goods.sj) / 2).ToString("F2") : Convert.ToDecimal(goods.sj).ToString("F2"),
                    F_1 = goods.sxjjfs.ToString() == "0" ? ((Convert.ToDecimal(goods.sj) / 2)).ToString("F2") : Convert.ToDecimal(goods.sj).ToString("F2"),
                    F_2 = goods.sxjjfs.ToString() == "0" ? (Convert.ToDecimal(goods.promotion_price) / 2).ToString("F2") : Convert.ToDecimal(goods.promotion_price).ToString("F2"),
                    F_3 = goods.sxjjfs.ToString() == "0" ? (Convert.ToDecimal(goods.hyj) / 2).ToString("F2") : Convert.ToDecimal(goods.hyj).ToString("F2"),
                    F_4 = goods.sccd,
                    F_5 = goods.sxjjfs.ToString() == "0" ? "500g" : goods.jldw,
                    F_6 = goods.bzgg,
                    F_7 = "",
                    F_8 = goods.ppmc,
                    SHOP_CODE = string.IsNullOrEmpty(Config.dsfcwbm) ? Config.cwbm : Config.dsfcwbm
                };
            }).ToList();

            // Runs after formatting, so F_2 is already the halved value for weighed goods. A
            // promotion of 8 on a weighed item gives F_2 "4.00", the template "SAL" and F_0
            // "4.00". F_1 keeps the regular price "6.00".
            foreach (var item in goodslist)
            {
                if (Convert.ToDecimal(item.F_2) > 0)
                {
                    item.TEMP_TYPE = "SAL";
                    item.F_0 = item.F_2;
                }
            }

            return new YTLRequestCommodity()
            {
                ClientID = Config.app_id,
                EntityList = goodslist.ToArray(),
                Token = "",
                UserID = Config.userid
            };
        }

        public override ESLResponseResult SendHttpRequest(YTLRequestCommodity request)
        {
            // The token call must succeed, or it throws and the push is skipped.
            request.Token = GetRequestToken();
            // The path is appended to hs_host as given, so hs_host should not end with "/".
            var rp = HttpClientHelper.PostJson<JObject>(Config.hs_host + "/manage_goods", request);
            return new ESLResponseResult()
            {
                IsSuccess = rp.Value<string>("RspCode") == "0",
                Message = rp.Value<string>("RspCode") == "0" ? "推送成功" : "推送失败：" + rp.Value<string>("RspDesc"),
                ResponseString = rp.ToString()
            };
        }

        /// <summary>
        /// Posts userid, app_secret as ticket and app_id as tokenid, together with a fixed loopback
        /// IP. On RspCode "0" it returns RspBody.Token. Otherwise, or when the call itself fails,
        /// it throws with the RspDesc or the exception message.
        /// </summary>
        protected string GetRequestToken()
        {
            try
            {
                var rp = HttpClientHelper.PostJson<JObject>(Config.hs_host + "/manage_hello", new
                {
                    id = Config.userid,
                    ticket = Config.app_secret,
                    tokenid = Config.app_id,
                    ip = "127.0.0.1"
                });

                if (rp.Value<string>("RspCode") == "0")
                {
                    return rp.Value<JObject>("RspBody").Value<string>("Token");
                }
                else
                {
                    throw new Exception(rp.Value<string>("RspDesc"));
                }


            }
            catch (Exception ex)
            {
                // The non-zero RspCode exception thrown above is caught here too, so every failure
                // gets this single prefix.
                throw new Exception($"易泰勒获取token返回：" + ex.Message);
            }

        }
    }
}
