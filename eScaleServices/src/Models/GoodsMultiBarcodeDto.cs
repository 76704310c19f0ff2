/*
 * Holds a single barcode string.
 */
namespace eScaleServices.Models
{
    public class GoodsMultiBarcodeDto
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string tm { get; set; }
    }
}
