/*
 * Request model: YTLRequestCommodity pairs ClientID, Token and UserID with EntityList, an array of
 * items. Each item has a single BARCODE plus a UPC list, so several codes can travel with one
 * item; every other item field is a string.
 */
using System.Collections.Generic;

namespace eElectronicPriceTag.Module.Models
{
    public class YTLCommodityItem
    {
        public string SHOP_CODE { get; set; }
        public string GOODS_ID { get; set; }
        public List<string> UPC { get; set; }
        public string GOODS_NAME { get; set; }
        public string TEMP_TYPE { get; set; }
        public string BARCODE { get; set; }
        public string F_0 { get; set; }
        public string F_1 { get; set; }
        public string F_2 { get; set; }
        public string F_3 { get; set; }
        public string F_4 { get; set; }
        public string F_5 { get; set; }
        public string F_6 { get; set; }
        public string F_7 { get; set; }
        public string F_8 { get; set; }
        public string F_13 { get; set; }
    }
    public class YTLRequestCommodity
    {
        public string ClientID { get; set; }
        public string Token { get; set; }
        public string UserID { get; set; }
        public YTLCommodityItem[] EntityList { get; set; }
    }
}
