namespace eScaleServices.Configs
{
    /// <summary>
    /// 商户后台接口
    /// </summary>
    public static class WebApiConfig
    {
        /// <summary>
        /// 商户后台地址，取自设置中的服务地址
        /// </summary>
        public static string SERVER_HOST => AppConfigSettings.GetAppConfig().ServerUrl?.TrimEnd('/');
    }
}
