/*
 * Four string settings: YTL_HOST, YTL_UID, YTL_PWD and YTL_CID.
 */
namespace eScaleServices.Models
{
    public class YTLConfig
    {
        public string YTL_HOST { get; set; }
        public string YTL_UID { get; set; }
        public string YTL_PWD { get; set; }
        public string YTL_CID { get; set; }
    }
}
