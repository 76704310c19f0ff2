using System.Collections.Generic;

namespace eScaleServices.Models
{
    /// <summary>
    /// Request naming the stalls and goods codes to send price tags for, with source and task id.
    /// </summary>
    public class NSSendElectronicPriceDto
    {
        /// <summary>
        /// 档口编号
        /// </summary>
        public List<string> lsdhList { get; set; }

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
