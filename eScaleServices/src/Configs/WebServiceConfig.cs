namespace eScaleServices.Configs
{
    /// <summary>
    /// 本机 HTTP 服务（HairBalanceService）的设置
    /// </summary>
    public class WebServiceConfig
    {
        /// <summary>
        /// 内网端口
        /// </summary>
        public int IntranetPort { get; set; } = 8090;
    }
}
