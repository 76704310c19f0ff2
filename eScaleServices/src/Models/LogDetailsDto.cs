/*
 * Paged request for log entries, filtered by one guid.
 */
namespace eScaleServices.Models
{
    /// <summary>
    /// 日志请求
    /// </summary>
    public class LogDetailsDto
    {
        public int currentPage { get; set; }

        public int pageSize { get; set; }

        public string guid { get; set; }
    }
}
