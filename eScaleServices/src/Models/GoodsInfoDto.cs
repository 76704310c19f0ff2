using System;

namespace eScaleServices.Models
{
    /// <summary>
    /// 商户后台的商品
    /// </summary>
    public class GoodsInfoDto
    {
        public int LineNumber { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string spbm { get; set; }
        /// <summary>
        /// PLU
        /// </summary>
        public string plu { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string spmc { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string tm { get; set; }
        /// <summary>
        /// 类别编码
        /// </summary>
        public string lbbm { get; set; }
        /// <summary>
        /// 类别名称
        /// </summary>
        public string lbmc { get; set; }
        /// <summary>
        /// 计价方式 0称重 1计件
        /// </summary>
        public string sxjjfs { get; set; }
        /// <summary>
        /// 计量单位
        /// </summary>
        public string jldw { get; set; }
        /// <summary>
        /// 规格型号
        /// </summary>
        public string ggxh { get; set; }
        /// <summary>
        /// 包装规格
        /// </summary>
        public string bzgg { get; set; }
        /// <summary>
        /// 保质期天数
        /// </summary>
        public decimal? bzqts { get; set; }
        /// <summary>
        /// 产地
        /// </summary>
        public string sccd { get; set; }
        /// <summary>
        /// 厂商编码
        /// </summary>
        public string csbm { get; set; }
        /// <summary>
        /// 厂商名称
        /// </summary>
        public string csmc { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string ppmc { get; set; }
        /// <summary>
        /// 保存条件
        /// </summary>
        public string bctj { get; set; }
        /// <summary>
        /// 商品描述
        /// </summary>
        public string describe_goods { get; set; }
        /// <summary>
        /// 糖度
        /// </summary>
        public string sugar { get; set; }
        /// <summary>
        /// 上市时间
        /// </summary>
        public DateTime? list_time { get; set; }
        /// <summary>
        /// 图片标题
        /// </summary>
        public string pic_title { get; set; }
        public string pic_1 { get; set; }
        public string pic_2 { get; set; }
        public string pic_3 { get; set; }
        /// <summary>
        /// 多条码
        /// </summary>
        public string[] multiple_barCodes { get; set; } = new string[0];
    }
}
