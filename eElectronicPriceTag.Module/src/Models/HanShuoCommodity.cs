/*
 * Item and batch-request models for one push: HanShuoPushRequest carries store codes and batch
 * fields as strings, with the goods in items. Only the two prices are numeric. price1 is a
 * non-nullable decimal, so it is always present and is 0 when unset, while price2 can be left
 * null.
 */
namespace eElectronicPriceTag.Module.Models
{
    public class HanShuoCommodity
    {
        public string sku { get; set; } //: "0010000459", 
        public string customerStoreCode { get; set; } //: "0010", 
        public string itemName { get; set; } //: "散称哈密瓜24", 
        public decimal price1 { get; set; } //: 200, 
        public string freshItemCode { get; set; } //: "0010000459", 
        public string ean { get; set; } //: "123456789101", 
        public string itemStatus { get; set; } //: "1", 
        public string saleMode { get; set; } //: "0", 
        public string packSize { get; set; } //: "60",不限制长度 
        public string level3CategoryCode { get; set; } //: "1", 
        public string level3CategoryName { get; set; } //: "1", 
        public string inventory { get; set; } //17"库存量 (目前传$null) 
        public string unit { get; set; } //: "PCS", 
        public string grade { get; set; } //: "A", 
        public string placeOfOrigin { get; set; } //: "China", 
        public decimal? price2 { get; set; } //: "150", 
        public string promoDateFrom { get; set; } //: "20150815", 
        public string promoDateTo { get; set; } //: "20150915" 
    }

    public class HanShuoPushRequest
    {
        public string storeCode { get; set; }
        public string customerStoreCode { get; set; } // : "", 
        /// <summary>
        /// batchSize and batchNo are strings, so the caller must format any numbers it puts into
        /// them.
        /// </summary>
        public string batchSize { get; set; } // : "", 
        public string batchNo { get; set; } // : "", 
        public HanShuoCommodity[] items { get; set; }
    }
}
