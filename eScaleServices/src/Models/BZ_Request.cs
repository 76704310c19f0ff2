/*
 * Request body that wraps a BZ_Item array with a scenario key, secret, store codes and request id.
 */
namespace eScaleServices.Models
{
    public class BZ_Request
    {
        public string scenarioKey { get; set; }
        public string secret { get; set; }
        public string storeCodes { get; set; }
        public string requestId { get; set; }
        public BZ_Item[] data { get; set; }
    }
}
