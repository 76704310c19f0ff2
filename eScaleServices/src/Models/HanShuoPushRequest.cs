/*
 * Push body that carries a HanShuoCommodity array together with store codes and batch fields.
 */
namespace eScaleServices.Models
{
    public class HanShuoPushRequest
    {
        public string storeCode { get; set; }
        public string customerStoreCode { get; set; }
        /// <summary>
        /// batchSize and batchNo are strings, not numbers.
        /// </summary>
        public string batchSize { get; set; }
        public string batchNo { get; set; }
        public HanShuoCommodity[] items { get; set; }
    }
}
