/*
 * Holds paging values, a log_type code, string filters and a nullable date range for a
 * transmission log query, so either end of the range can stay unset.
 */
using System;

namespace eScaleServices.Models
{
    /// <summary>
    /// 传秤日志查询
    /// </summary>
    public class QrAppMessageListDto
    {
        public int currentPage { get; set; }
        public int pageSize { get; set; }
        /// <summary>
        /// 0电子秤 1电子价签
        /// </summary>
        public string log_type { get; set; }
        public string user_id { get; set; }
        public string spbm { get; set; }
        public DateTime? sdate { get; set; }
        public DateTime? edate { get; set; }
        public string lsdh { get; set; }
        public string dev_id { get; set; }
    }
}
