using eScaleServices;

namespace DeScaleServices.Models
{
    /// <summary>
    /// 补码中心
    /// 查询
    /// </summary>
    public class BMZXTMQueryDto
    {
        /// <summary>
        /// 服务号ID
        /// </summary>
        public string mer_id { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string spbm { get; set; }
    }
}
