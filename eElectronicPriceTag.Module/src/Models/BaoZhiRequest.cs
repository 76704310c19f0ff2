namespace eElectronicPriceTag.Module.Models
{
    /// <summary>
    /// Request body for this vendor; data holds one page of goods as produced by CommodityConvert.
    /// </summary>
    public class BaoZhiRequest
    {
        /// <summary>
        /// 场景唯一标识
        /// </summary>
        public string scenarioKey { get; set; }
        /// <summary>
        /// 消息签名
        /// </summary>
        public string secret { get; set; }
        /// <summary>
        /// 门店Code
        /// </summary>
        public string storeCodes { get; set; }
        /// <summary>
        /// 消息唯一标识
        /// </summary>
        public string requestId { get; set; }
        /// <summary>
        /// 数据对象
        /// </summary>
        public BaoZhiCommodity[] data { get; set; }
    }
}
