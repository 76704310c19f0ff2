namespace eScaleApi.Module
{
    /// <summary>
    /// 计价方式
    /// </summary>
    public enum PricingMethodType
    {
        /// <summary>
        /// 称重计价
        /// </summary>
        Weighing = 0,

        /// <summary>
        /// 计件计价
        /// </summary>
        PieceCounting = 1,

        /// <summary>
        /// 通用计价
        /// </summary>
        General = 2,
    }

    /// <summary>
    /// 文件下发类型
    /// </summary>
    public enum SendType
    {
        /// <summary>
        /// 描述
        /// </summary>
        Description = 1,

        /// <summary>
        /// 商品
        /// </summary>
        Goods = 2,
    }
}
