/*
 * Request body that carries client, token and user ids with a list of YTLCommodity entries.
 */
using System.Collections.Generic;

namespace eScaleServices.Models
{
    /// <summary>
    /// 下发接口类
    /// </summary>
    public class YTLRequestCommodity
    {
        public string ClientID { get; set; }
        public string Token { get; set; }
        public string UserID { get; set; }
        public List<YTLCommodity> EntityList { get; set; }
    }
}
