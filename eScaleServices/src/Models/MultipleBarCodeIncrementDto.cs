namespace eScaleServices.Models
{
    /// <summary>
    /// One barcode row of an incremental sync; maxId gives the position to resume from.
    /// </summary>
    public class MultipleBarCodeIncrementDto
    {
        /// <summary>
        /// 多条码编号
        /// </summary>
        public string spbm { get; set; } = string.Empty;

        /// <summary>
        /// 条码
        /// </summary>
        public string tm { get; set; } = string.Empty;

        /// <summary>
        /// 唯一Id
        /// </summary>
        public long maxId { get; set; }
    }
}
