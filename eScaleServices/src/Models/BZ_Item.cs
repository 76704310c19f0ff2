/*
 * Goods line sent inside BZ_Request.data, with every field held as a string.
 */
namespace eScaleServices.Models
{
    public class BZ_Item
    {
        public string item_code { get; set; }
        public string item_name { get; set; }
        public string barcode { get; set; }
        public string qr_code { get; set; }
        /// <summary>
        /// The three prices are strings, so any number format is left to whoever fills them in.
        /// </summary>
        public string normal_price { get; set; }
        public string promotion_price { get; set; }
        public string membership_price { get; set; }
        public string unit { get; set; }
        public string specification { get; set; }
        public string grade { get; set; }
        public string origin { get; set; }
        public string brand { get; set; }
        /// <summary>
        /// The promotion and vip price periods are also plain strings, with no date parsing in this
        /// type.
        /// </summary>
        public string promotion_start_time { get; set; }
        public string promotion_end_time { get; set; }
        public string vip_price_start_date { get; set; }
        public string vip_price_end_date { get; set; }
        /// <summary>
        /// The Remark fields are named one, two, five and nine, with no others in this type.
        /// </summary>
        public string Remarkone { get; set; }
        public string Remarktwo { get; set; }
        public string Remarkfive { get; set; }
        public string Remarknine { get; set; }

        public string inventory { get; set; }
        public string td { get; set; }
        public string chucun { get; set; }
        public string chucuntime { get; set; }
        public string shangshi { get; set; }
        public string md1 { get; set; }
        public string md2 { get; set; }
        public string md3 { get; set; }

    }
}
