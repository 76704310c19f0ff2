namespace eScaleServices.Models
{
    /// <summary>
    /// 商户后台登记的本软件的最新版本
    /// </summary>
    public class SoftwareVersionInfo
    {
        public string version { get; set; }
        /// <summary>
        /// 是否强制更新
        /// </summary>
        public bool IsForce { get; set; }
        /// <summary>
        /// 安装包下载地址
        /// </summary>
        public string url { get; set; }
    }
}
