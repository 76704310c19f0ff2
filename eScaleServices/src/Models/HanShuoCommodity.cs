/*
 * Goods item pushed in HanShuoPushRequest.items, with string codes and decimal prices.
 */
namespace eScaleServices.Models
{
    public class HanShuoCommodity
    {
        public string sku { get; set; }
        public string customerStoreCode { get; set; }
        public string itemName { get; set; }
        /// <summary>
        /// price1 is a non-nullable decimal that defaults to 0, while price2 below may stay null.
        /// </summary>
        public decimal price1 { get; set; }
        public string freshItemCode { get; set; }
        public string ean { get; set; }
        public string itemStatus { get; set; }
        public string saleMode { get; set; }
        public string packSize { get; set; }
        public string level3CategoryCode { get; set; }
        public string level3CategoryName { get; set; }
        /// <summary>
        /// Inventory is a string, not a number.
        /// </summary>
        public string inventory { get; set; }
        public string unit { get; set; }
        public string grade { get; set; }
        public string placeOfOrigin { get; set; }
        public decimal? price2 { get; set; }
        public string promoDateFrom { get; set; }
        public string promoDateTo { get; set; }
    }
}
