/*
 * Plain settings bag that DeviceFactory passes unchanged to every driver it creates; the strings
 * default to empty and isPlan defaults to true.
 */
using eScaleApi.Module.Helper;

namespace eScaleApi.Module
{
    /// <summary>
    /// 动态参数
    /// </summary>
    public class DevParConfig
    {
        /// <summary>
        /// 商户编号
        /// </summary>
        public string mer_id { get; set; } = string.Empty;

        /// <summary>
        /// plu对应的code
        /// </summary>
        public string cwbm { get; set; } = string.Empty;

        public string IdentifierBit { get; set; } = string.Empty;

        public string barcodeFormatCode { get; set; } = string.Empty;

        /// <summary>
        /// Kept as a string; nothing here parses it as a number.
        /// </summary>
        public string barcodeLength { get; set; } = string.Empty;

        /// <summary>
        /// 是否为定价称
        /// </summary>
        public bool isPlan { get; set; } = true;


    }
}
