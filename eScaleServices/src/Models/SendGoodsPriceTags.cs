using eScaleApi.Module;

namespace eScaleServices.Models
{
    /// <summary>
    /// SendGoods extended with origin, brand and sweetness text for price tags.
    /// </summary>
    public class SendGoodsPriceTags : SendGoods
    {
        /// <summary>
        /// 产地 格式：产地:汕头
        /// </summary>
        public string sccd { get; set; }

        /// <summary>
        /// 品牌名称 格式：品名:
        /// </summary>
        public string ppmc { get; set; }

        /// <summary>
        /// 甜度
        /// </summary>
        public string sugar { get; set; }
    }
}
