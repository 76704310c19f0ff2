/*
 * Pushes price tags for the brand registered under type "0" over a client-certificate connection.
 * Initialize validates the host, certificate password, certificate location and customer code. It
 * then downloads the certificate and stores it through CertificateHelper, keeping the resulting
 * path in certPath. SendHttpRequest reads that path, so Initialize must run first. Commodities map
 * one-to-one to HanShuoCommodity items in one batch, and the result code 1001 means success.
 */
using eElectronicPriceTag.Module.Helper;
using eElectronicPriceTag.Module.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace eElectronicPriceTag.Module.Brands
{
    /// <summary>
    /// 汉朔
    /// </summary>
    [ElectronicPriceTagType("0", "汉朔")]
    public class HangShuoElectronicPriceTag : ElectronicPriceTagBase<HanShuoPushRequest>
    {
        /// <summary>
        /// Set only by Initialize. It stays empty until a certificate download has succeeded.
        /// </summary>
        private string certPath = string.Empty;
        public HangShuoElectronicPriceTag(ESLConfig config) : base(config)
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
                throw new Exception("请在ERP后台配置证书密码");
            }
            if (string.IsNullOrEmpty(Config.pempath))
            {
                throw new Exception("请在ERP后台配置证书");
            }
            if (string.IsNullOrEmpty(Config.userid))
            {
                throw new Exception("请在ERP后台配置客户代码");
            }
            // Any download or file-write error is rethrown with a certificate-download prefix, and
            // the inner exception's message is kept in the text.
            try
            {
                if (!string.IsNullOrEmpty(Config.pempath))
                {
                    var bs = HttpClientHelper.DownloadFile(Config.pempath);
                    // The stored file is named after the last path segment of pempath.
                    this.certPath = CertificateHelper.CreateFile(Path.GetFileName(Config.pempath), bs);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("证书下载失败：" + ex.Message);
            }

        }

        /// <summary>
        /// Produces exactly one item per commodity. Unlike the other brands, multiple_barCodes is
        /// not expanded. Both freshItemCode and ean take tm. sxjjfs "0" maps to weighed sale (称重)
        /// and anything else to per-piece (计件). price2 becomes 0 when there is no promotion, and
        /// promotion dates carry only the day.
        /// </summary>
        public override HanShuoPushRequest CommodityConvert(ElectronicPriceTagCommodity[] electronicPriceTagCommodities)
        {
            var items = electronicPriceTagCommodities.Select(goods =>
            {
                return new HanShuoCommodity()
                {
                    sku = goods.spbm,
                    customerStoreCode = Config.userid,
                    itemName = goods.spmc,
                    price1 = goods.sj,
                    freshItemCode = goods.tm,
                    ean = goods.tm,
                    itemStatus = "1",//可用
                    saleMode = goods.sxjjfs == "0" ? "称重" : "计件",
                    packSize = "0",//小包装规格
                    level3CategoryCode = goods.lbbm,
                    level3CategoryName = goods.lbmc,
                    inventory = goods.sl.ToString(),
                    unit = goods.jldw,
                    placeOfOrigin = goods.sccd,
                    price2 = goods.promotion_price ?? 0,
                    promoDateFrom = goods.promotion_start_time?.ToString("yyyy-MM-dd"),
                    promoDateTo = goods.promotion_end_time?.ToString("yyyy-MM-dd"),
                    grade = "合格"
                };
            }).ToList();
            // batchNo is cwbm plus the time of day, so cwbm "001" at 14:05:09 gives "001_140509".
            // Two pushes in the same second share a number. batchSize is the item count as text.
            return new HanShuoPushRequest()
            {
                items = items.ToArray(),
                batchSize = items.Count.ToString(),
                batchNo = Config.cwbm + "_"+ DateTime.Now.ToString("HHmmss"),
                customerStoreCode = Config.userid,
                storeCode = string.IsNullOrEmpty(Config.dsfcwbm) ? Config.cwbm : Config.dsfcwbm,
            };
        }

        public override ESLResponseResult SendHttpRequest(HanShuoPushRequest request)
        {
            var certFile = this.certPath;
            var pwd = this.Config.app_secret;
            // MachineKeySet keeps the private key in the machine key store rather than the user
            // profile. Both the certificate and the client are disposed after the single request.
            using (X509Certificate2 certificate = new X509Certificate2(certFile, pwd, X509KeyStorageFlags.MachineKeySet))
            using (var wb = new CertificateWebClient(certificate))
            {
                wb.Headers.Add("Content-Type", "application/json;charset=utf-8");
                // The store code is appended directly to hs_host with no separator. hs_host must
                // therefore end where the code belongs: a host ending in "/" plus code "001" gives
                // ".../001".
                Byte[] inArray = wb.UploadData(Config.hs_host+(string.IsNullOrEmpty(Config.dsfcwbm) ? Config.cwbm : Config.dsfcwbm), "POST", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request)));
                var data = Encoding.UTF8.GetString(inArray);
                var result = JsonConvert.DeserializeObject<JObject>(data);
                // Only resultCode 1001 counts as success. The message is passed through unchanged
                // whether or not the push worked.
                var code = result.Value<int>("resultCode");
                return new ESLResponseResult()
                {
                    IsSuccess = code == 1001,
                    Message = result.Value<string>("message"),
                    ResponseString = data
                };
            }
        }
    }
}
