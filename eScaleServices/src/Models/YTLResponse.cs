/*
 * Reply with an integer RspCode, a description, a string array body, and a timestamp string.
 */
namespace eScaleServices.Models
{
    /// <summary>
    /// 商品返回
    /// </summary>
    public class YTLResponse
    {
        public int RspCode { get; set; }
        public string RspDesc { get; set; }
        public string[] RspBody { get; set; }
        public string TimeStamp { get; set; }
    }


}
