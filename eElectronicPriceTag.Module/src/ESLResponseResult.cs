/*
 * Outcome of one push; after a caught exception, ResponseString holds the full exception text.
 */
namespace eElectronicPriceTag.Module
{
    public class ESLResponseResult
    {
        public bool IsSuccess { get; set; }
        public bool HasException { get; set; }
        public string Message { get; set; }
        public string ResponseString { get; set; }
    }
}
