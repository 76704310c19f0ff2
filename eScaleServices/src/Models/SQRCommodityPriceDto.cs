/*
 * Holds paging values plus a store code and a list of spbm values for a store price query.
 */
namespace eScaleServices.Models
{
    /// <summary>
    /// 门店价格查询
    /// </summary>
    public class SQRCommodityPriceDto
    {
        public int currentPage { get; set; }
        public int pageSize { get; set; }
        /// <summary>
        /// 门店财务编码，空为全部门店
        /// </summary>
        public string cwbm { get; set; }
        public string[] spbmList { get; set; }
    }
}
