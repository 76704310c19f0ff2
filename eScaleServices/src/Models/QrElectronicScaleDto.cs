namespace eScaleServices.Models
{
    /// <summary>
    /// 电子秤分页查询
    /// </summary>
    public class QrElectronicScaleDto
    {
        public int currentPage { get; set; }
        public int pageSize { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        public string lsdh { get; set; }
        /// <summary>
        /// 状态 1启用
        /// </summary>
        public string r_state { get; set; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string dev_id { get; set; }
    }
}
