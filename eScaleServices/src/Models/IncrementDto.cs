/*
 * Query for incremental data: a limit, a maxId, and an IsPlu flag.
 */
namespace eScaleServices.Models
{
    /// <summary>
    /// 增量Dto
    /// </summary>
    public class IncrementDto
    {
        public int limit { get; set; }

        public long maxId { get; set; }

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool IsPlu { get; set; } = false;
    }
}
