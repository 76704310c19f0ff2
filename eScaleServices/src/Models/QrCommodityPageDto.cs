/*
 * Holds paging and filter values for a goods page query to the back end.
 */
namespace eScaleServices.Models
{
    /// <summary>
    /// 商品分页查询
    /// </summary>
    public class QrCommodityPageDto
    {
        public int currentPage { get; set; }
        public int pageSize { get; set; }
        public string lbbm { get; set; }
        public string[] spbmList { get; set; }
        /// <summary>
        /// PLU过滤,null全部
        /// </summary>
        public bool? isPlu { get; set; }
        public string unifyCode { get; set; }
        public string unite_code { get; set; }
    }
}
