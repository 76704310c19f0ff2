using System;
using System.Collections.Generic;

namespace eElectronicPriceTag.Module
{
    /// <summary>
    /// Neutral product record passed to every vendor adapter; each adapter maps these fields into
    /// its own request model.
    /// </summary>
    public class ElectronicPriceTagCommodity
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string spbm { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string spmc { get; set; }

        /// <summary>
        /// 适用价格方式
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
        /// 品牌
        /// </summary>
        public string ppmc { get; set; }

        /// <summary>
        /// 类别编码
        /// </summary>
        public string lbbm { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string lbmc { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string tm { get; set; }

        /// <summary>
        /// 商品销售数量
        /// </summary>
        public decimal sl { get; set; }

        /// <summary>
        /// 商品售价
        /// </summary>
        public decimal sj { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? hyj { get; set; }

        /// <summary>
        /// 整件起批价
        /// </summary>
        public decimal? minPackSj { get; set; }

        /// <summary>
        /// 活动开始时间 -- 格式:(yyyy-MM-dd HH:mm:ss)  请携带秒;格式错误 终端解析报错！
        /// </summary>
        public DateTime? promotion_start_time { get; set; }

        /// <summary>
        /// 活动结束时间 -- 格式:(yyyy-MM-dd HH:mm:ss)  请携带秒;格式错误 终端解析报错！
        /// </summary>
        public DateTime? promotion_end_time { get; set; }

        /// <summary>
        /// 活动价格
        /// </summary>
        public decimal? promotion_price { get; set; }

        /// <summary>
        /// 标记内容
        /// </summary>
        public string sugar { get; set; }

        /// <summary>
        /// 标价条(参加过货架展示的商品填0,否则一律填1；不能出现null)
        /// </summary>
        public string bctj { get; set; }    

        /// <summary>
        /// 补充条(需要展示促销时促销数据；不能出现null，无为''空字符)
        /// </summary>
        public string bcts { get; set; }    

        /// <summary>
        /// 新品标记
        /// </summary>
        public string list_time { get; set; }   
        
        /// <summary>
        /// 商品短名称;无为''空字符
        /// </summary>
        public string pic_title { get; set; }    

        /// <summary>
        /// 描述content;无为''空字符
        /// </summary>
        public string describe_goods { get; set; }  
        
        /// <summary>
        /// 商品图1;无为''空字符
        /// </summary>
        public string pic_1 { get; set; }

        /// <summary>
        /// 商品图2;无为''空字符
        /// </summary>
        public string pic_2 { get; set; }

        /// <summary>
        /// 商品图3;无为''空字符
        /// </summary>
        public string pic_3 { get; set; }

        /// <summary>
        /// 其它条码;[]为无
        /// </summary>
        public List<string> multiple_barCodes { get; set; }= new List<string>();
      

    }
}
