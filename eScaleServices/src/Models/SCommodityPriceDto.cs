using System;

namespace eScaleServices.Models
{
    /// <summary>
    /// 门店商品价格与库存
    /// </summary>
    public class SCommodityPriceDto
    {
        public int LineNumber { get; set; }
        public string cwbm { get; set; }
        public string cwmc { get; set; }
        public string spbm { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal sj { get; set; }
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? hyj { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public decimal sl { get; set; }
        /// <summary>
        /// 电子秤优惠价格
        /// </summary>
        public decimal? sddz_sj { get; set; }
        /// <summary>
        /// 折扣开始时间
        /// </summary>
        public DateTime? sddz_stime { get; set; }
        /// <summary>
        /// 折扣结束时间
        /// </summary>
        public DateTime? sddz_etime { get; set; }
        /// <summary>
        /// 门店修改时间
        /// </summary>
        public DateTime? mdtime { get; set; }
    }
}
