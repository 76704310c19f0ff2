/*
 * Ties an spbm code to a tm value under a mer_id.
 */
namespace eScaleServices.Models
{
    public class BmzxTMInfo
    {
        public string mer_id { get; set; }
        public string spbm { get; set; }
        public string tm { get; set; }
    }
}
