using System.Collections.Generic;

namespace eElectronicPriceTag.Module.Models
{
    /// <summary>
    /// Attr is an open dictionary, so keys and value types are not checked at compile time.
    /// </summary>
    public class EJTCommodityEx
    {
        public Dictionary<string, object> Attr { get; set; }
        /// <summary>
        /// 最佳食用日期
        /// </summary>
        public string best_before { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string Brand { get; set; }
        /// <summary>
        /// 产地
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// 定制码
        /// </summary>
        public string Custom { get; set; }
        /// <summary>
        /// 等级
        /// </summary>
        public string Level { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string Spec { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public string Supplier { get; set; }
    }

    /// <summary>
    /// Price fields are nullable, so an unset price stays null instead of 0.
    /// </summary>
    public class EJTCommodity
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string bar_code { get; set; }
        /// <summary>
        /// 是否删除，0表示添改，负数表示删除
        /// </summary>
        public long? Del { get; set; }
        /// <summary>
        /// 活动结束时间
        /// </summary>
        public string End { get; set; }
        
        /// <summary>
        /// Extra descriptive fields kept apart from the price fields.
        /// </summary>
        public EJTCommodityEx Extend { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? Price1 { get; set; }
        /// <summary>
        /// 活动价格
        /// </summary>
        public decimal? Price2 { get; set; }
        /// <summary>
        /// SKU值，唯一，相同的值进行更新
        /// </summary>
        public string Sku { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string spec_desc { get; set; }
        /// <summary>
        /// 活动开始时间
        /// </summary>
        public string Start { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public double? Stock { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 价格使用情况，0原价，1原价与会员价,2如果有活动则原价与活动价（如果没有则不显示，注意和没有活动引起的价格判断显示），3原价加会员价加活动价,0x2是不显示活动价（即划线价）
        /// </summary>
        public int? UsePrice { get; set; }
    }
}
