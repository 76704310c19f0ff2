namespace eScaleApi.ProxyApp
{
    /// <summary>
    /// Plain data holder for one goods record. Only the shelf-life day count is nullable; unset
    /// strings stay null and an unset price reads as zero.
    /// </summary>
    public class SendGoods
    {
        /// <summary>
        /// 商品条码 
        /// </summary>
        public string plu { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string spmc { get; set; }


        /// <summary>
        /// 推送价格
        /// </summary>
        public decimal PushPrice { get; set; }


        /// <summary>
        /// 交货方式
        /// </summary>
        public string sxjjfs { get; set; }

        /// <summary>
        /// 保质期天数 
        /// </summary>
        public int? bzqts { get; set; }

        /// <summary>
        /// 包装规格 
        /// </summary>
        public string bzgg { get; set; }

        /// <summary>
        /// 描述 
        /// </summary>
        public string describe_goods { get; set; }

        /// <summary>
        /// 保存条件 
        /// </summary>
        public string bctj { get; set; }
    }
}
