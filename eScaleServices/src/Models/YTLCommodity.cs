/*
 * Commodity entry placed in YTLRequestCommodity.EntityList, with every field held as a string.
 */
using System.Collections.Generic;

namespace eScaleServices.Models
{
    /// <summary>
    /// 商品类
    /// </summary>
    public class YTLCommodity
    {
        public string SHOP_CODE { get; set; }
        public string GOODS_ID { get; set; }
        /// <summary>
        /// A list, so one goods item can carry several UPC codes.
        /// </summary>
        public List<string> UPC { get; set; }
        public string GOODS_NAME { get; set; }
        public string TEMP_TYPE { get; set; }
        public string BARCODE { get; set; }
        /// <summary>
        /// The F_ properties run from F_0 to F_8, followed by F_13.
        /// </summary>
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
}
