namespace eScaleServices.Models
{
    /// <summary>
    /// 电子秤在线状态
    /// </summary>
    public class SynchOnlineStatusDto
    {
        /// <summary>
        /// 电子秤ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 1在线 0离线
        /// </summary>
        public string onlineStatus { get; set; }
    }
}
