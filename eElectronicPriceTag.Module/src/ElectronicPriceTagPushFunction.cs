namespace eElectronicPriceTag.Module
{
    /// <summary>
    /// 电子标签推送功能集
    /// </summary>
    public abstract class ElectronicPriceTagPushFunction
    {
        /// <summary>
        /// 发送商品
        /// </summary>
        /// <param name="commodities"></param>
        /// <returns></returns>
        public abstract ESLResponseResult SendGoods(ElectronicPriceTagCommodity[] commodities);


    }
}
