using eScaleApi.Module;

namespace eScaleServices.Models
{
    /// <summary>
    /// One goods line of an upload log, keyed by log GUID and sequence number.
    /// </summary>
    public class PluLogDetailsDto : SendGoods
    {
        /// <summary>
        /// 日志唯一标识 txId
        /// </summary>
        public string guid { get; set; }

        /// <summary>
        /// 从1开始的下发编号
        /// </summary>
        public int xh { get; set; }
    }
}
