using System.Collections.Generic;

namespace eScaleServices.Models
{
    /// <summary>
    /// Request naming the devices and goods codes to send, with source and task id.
    /// </summary>
    public class NSSendElectronicScaleDto
    {
        /// <summary>
        /// 电子的设备编号
        /// </summary>
        public List<string> devIdList { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public List<string> goodsCodeList { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string source { get; set; }
        /// <summary>
        /// 任务号
        /// </summary>
        public string taskId { get; set; }



    }
}
