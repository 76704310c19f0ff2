namespace eScaleServices.Models
{
    /// <summary>
    /// 商品增量信息
    /// </summary>
    public class GoodsInfoIncrementDto : GoodsInfoDto
    {
        /// <summary>
        /// 最大唯一ID
        /// </summary>
        public long maxId { get; set; }
    }
}
