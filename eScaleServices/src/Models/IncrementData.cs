using Newtonsoft.Json;

namespace eScaleServices.Models
{
    /// <summary>
    /// 增量数据
    /// </summary>
    public class IncrementData<T>
    {
        /// <summary>
        /// 最大唯一ID
        /// </summary>
        public long maxId { get; set; }

        /// <summary>
        /// 增量数据
        /// </summary>
        public T[] incrementData { get; set; } = new T[0];
    }
}
