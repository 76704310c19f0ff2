/*
 * Three string settings: HS_KHBM, HS_HOST and PEM.
 */
namespace eScaleServices.Models
{
    public class HangShuoConfig
    {
        public string HS_KHBM { get; set; }
        public string HS_HOST { get; set; }
        public string PEM { get; set; }
    }
}
