namespace eScaleServices.Models
{
    /// <summary>
    /// 分页数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PageDataDto<T>
    {
        /// <summary>
        /// 总页数
        /// </summary>

        public int PageCount { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int currentPage { get; set; }
        /// <summary>
        /// 查询的总个数
        /// </summary>
        public int count { get; set; }
        /// <summary>
        /// 当前数据
        /// </summary>
        public T[] rows { get; set; }

        /// <summary>
        /// Write-only alias so a reply that names the field "current" still fills currentPage.
        /// </summary>
        public int current
        {
            set { currentPage = value; }
        }

        /// <summary>
        /// Write-only alias so "page" fills PageCount.
        /// </summary>
        public int page { set { PageCount = value; } }
    }
}
