namespace eScaleServices.Models
{
    /// <summary>
    /// 门店
    /// </summary>
    public class StoreDto
    {
        /// <summary>
        /// 门店财务编码
        /// </summary>
        public string cwbm { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string cwmc { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string cwdd { get; set; }
        /// <summary>
        /// 负责人
        /// </summary>
        public string fzr { get; set; }
        public string mobile { get; set; }
        /// <summary>
        /// 电子价签品牌
        /// </summary>
        public string esl_pp { get; set; }
    }
}
