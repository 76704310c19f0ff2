/*
 * Commodity record for the EJT format. Its numeric fields are nullable, so an unset value stays
 * null rather than becoming zero. Extra details sit in a separate EJTCommodityEx object.
 */
using System.Collections.Generic;

namespace eScaleServices.Models
{
    public class EJTCommodity
    {
        public string BarCode { get; set; }
        /// <summary>
        /// Nullable long, so null and 0 are distinct values.
        /// </summary>
        public long? Del { get; set; }
        /// <summary>
        /// Start and End are strings, with no date type enforced.
        /// </summary>
        public string End { get; set; }
        public EJTCommodityEx Extend { get; set; }
        public string Name { get; set; }
        public double? Price { get; set; }
        public double? Price1 { get; set; }
        public double? Price2 { get; set; }
        public string Sku { get; set; }
        public string SpecDesc { get; set; }
        public string Start { get; set; }
        public double? Stock { get; set; }
        public string Unit { get; set; }
        public int? UsePrice { get; set; }
    }

    public class EJTCommodityEx
    {
        /// <summary>
        /// Free-form map from attribute name to any object value; its default is null, not an empty
        /// map.
        /// </summary>
        public Dictionary<string, object> Attr { get; set; }
        public string BestBefore { get; set; }
        public string Brand { get; set; }
        public string City { get; set; }
        public string Custom { get; set; }
        public string Level { get; set; }
        public string Spec { get; set; }
        public string Supplier { get; set; }
    }
}
