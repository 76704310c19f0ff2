using System;

namespace eScaleServices.DataBase
{
    /// <summary>
    /// 商户资料下载状态（表 DownLoadResource）
    /// </summary>
    public class DownLoadResource
    {
        /// <summary>
        /// 资源名称，ALL 为全部商品
        /// </summary>
        public string ResourceName { get; set; }
        /// <summary>
        /// 1 下载中，0 已完成
        /// </summary>
        public string IsDowning { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
