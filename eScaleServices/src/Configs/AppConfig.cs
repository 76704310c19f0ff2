namespace eScaleServices.Configs
{
    /// <summary>
    /// 客户端与服务共用的设置
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// 商户后台的服务地址
        /// </summary>
        public string ServerUrl { get; set; }
    }
}
