using System.Net.NetworkInformation;

namespace eScaleServices.Models
{
    /// <summary>
    /// 电子称信息Dto
    /// </summary>
    public class ElectronicScaleInfoDto
    {
        /// <summary>
        /// 电子称唯一标识
        /// </summary>  
        public string id { get; set; } = string.Empty;
        /// <summary>
        /// 电子秤名称
        /// </summary>
        public string name { get; set; } = string.Empty;
        /// <summary>
        /// 电子称所在档口
        /// </summary>
        public string address { get; set; } = string.Empty;
        /// <summary>
        /// 品牌
        /// </summary>
        public string brand { get; set; } = string.Empty;
        /// <summary>
        /// 型号
        /// </summary>
        public string model { get; set; } = string.Empty;
        /// <summary>
        /// 通讯端口
        /// </summary>
        public int? port { get; set; }
        /// <summary>
        /// 电子称编号
        /// </summary>
        public string lsdh { get; set; } = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string bz { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string r_state { get; set; } = string.Empty;
        /// <summary>
        /// 连接状态 0 失败 1 成功
        /// </summary>
        public string online_status { get; set; }
        /// <summary>
        /// 类别
        /// </summary>
        public string lbbm { get; set; }

        /// <summary>
        /// Pings the scale's address with the default timeout; any exception, such as an empty or
        /// unresolvable address, is reported as TimedOut so callers only need to compare with
        /// Success.
        /// </summary>
        public IPStatus Ping()
        {
            try//捕捉异常
            {
                using (Ping ping = new Ping())
                {
                    PingReply reply = ping.Send(address);
                    return reply.Status;
                }
            }
            catch
            {
                return IPStatus.TimedOut;
            }
        }
    }

}
