
using System;

namespace eScaleApi.Module
{
    /// <summary>
    /// 要发送的PLU实体对象
    /// </summary>
    public class SendGoods
    {
        /// <summary>
        /// PLU
        /// </summary>
        public string plu { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string spbm { get; set; }
        /// <summary>
        /// 账务编码
        /// </summary>
        public string cwbm { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string spmc { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal PushPrice { get; set; }
        /// <summary>
        /// 保质期
        /// </summary>
        public decimal? bzqts { get; set; }

        /// <summary>
        /// 称重计价方式
        /// </summary>
        public PricingMethodType? sxjjfs { get; set; }

        /// <summary>
        /// 包装规格
        /// </summary>
        public string bzgg { get; set; }

        public string jldw { get; set; }

        /// <summary>
        /// 类别编码
        /// </summary>
        public string lbbm { get; set; }

        public string describe_goods { get; set; }

        /// <summary>
        /// 标准条码
        /// </summary>
        public string bctj { get; set; }

        /// <summary>
        /// 系统价格
        /// </summary>
        public CommodityPrice SysPrice { get; set; }

        /// <summary>
        /// 门店修改时间
        /// </summary>
        public DateTime? mdtime { get; set; }

        /// <summary>
        /// 折扣开始时间
        /// </summary>
        public DateTime? sddz_stime { get; set; }

        /// <summary>
        /// 折扣结束时间
        /// </summary>
        public DateTime? sddz_etime { get; set; }
        /// <summary>
        /// Quantity; not nullable, so it reads 0 when not set.
        /// </summary>
        public decimal sl { get; set; }
        /// <summary>
        /// Member price kept on the goods as well as in SysPrice.hyj.
        /// </summary>
        public decimal? hyj { get; set; }

    }
    /// <summary>
    /// 价格模型
    /// </summary>
    public class CommodityPrice
    {
        /// <summary>
        /// 销售价格
        /// </summary>
        public decimal sj { get; set; }
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? hyj { get; set; }

        /// <summary>
        /// 电子秤优惠价格
        /// </summary>
        public decimal? sddz_sj { get; set; }

    }

}
