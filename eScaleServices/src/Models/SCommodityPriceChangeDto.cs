/*
 * Carries cwbm, spbm and a long maxId that describe a change to a store's goods.
 */
namespace eScaleServices.Models
{
    /// <summary>
    /// 门店商品变动
    /// </summary>
    public class SCommodityPriceChangeDto
    {
        public string cwbm { get; set; }
        public string spbm { get; set; }
        public long maxId { get; set; }
    }
}
