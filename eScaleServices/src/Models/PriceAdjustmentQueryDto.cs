using System;

namespace eScaleServices.Models
{
    /// <summary>
    /// 调价单表Dto
    /// </summary>
    public class PriceAdjustmentQueryDto
    {
        /// <summary>
        /// 调价单单号
        /// </summary>
        public string tjdh { get; set; }
        /// <summary>
        /// 调价单档口编号
        /// </summary>
        public string lsdh { get; set; }

        /// <summary>
        /// 调价生效时间 开始
        /// </summary>
        public DateTime sdate { get; set; }
        /// <summary>
        /// 调价生效时间 结束
        /// </summary>
        public DateTime edate { get; set; }

        /// <summary>
        /// 当前页数>= 1
        /// </summary>
        public int currentPage { get; set; }
        /// <summary>
        /// 分页大小 0 &lt; pageSize &lt; 100
        /// </summary>
        public int pageSize { get; set; }


        /// <summary>
        /// 状态 0 未执行 1 执行成功 -1 执行失败 其他：null
        /// </summary>
        public string r_state { get; set; }

        /// <summary>
        /// 是否生效 true 生效  false 未生效
        /// </summary>
        public bool isPlu { get; set; }


        /// <summary>
        /// 查询类型 null 全部 0 调价开始时间 1 调价结束时间
        /// </summary>
        public QueryDateStatusType queryDateType { get; set; }
    }
}
