using System;

namespace eScaleServices.Models
{
    /// <summary>
    /// 特价表Dto
    /// </summary>
    public class PluSpecialOfferDto
    {
        /// <summary>
        /// 当前页数>= 1
        /// </summary>
        public int currentPage { get; set; }
        /// <summary>
        /// 分页大小 0 &lt; pageSize &lt; 100
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 特价档口编号
        /// </summary>
        public string lsdh { get; set; }
        /// <summary>
        /// 特价编号
        /// </summary>
        public string plan_id { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime sdate { get; set; }
        /// <summary>
        /// 结束时间 
        /// </summary>
        public DateTime edate { get; set; }

        /// <summary>
        /// 是否生效 null 全部,1 生效 -1 未生效
        /// </summary>
        public bool? isPlu { get; set; }

        /// <summary>
        /// 特价状态 
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// 特价类型
        /// </summary>
        public string[] plan_lx { get; set; }


        /// <summary>
        /// 查询类型 null 全部 0 特价日期 1 失效日期
        /// </summary>
        public QueryDateStatusType queryDateType { get; set; }
    }
}
