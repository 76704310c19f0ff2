using System;

namespace eScaleApi.Module
{
    /// <summary>
    /// 电子秤类型
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ScaleTypeAttribute:Attribute
    {
        /// <summary>
        /// 执行顺序
        /// </summary>
        public int ExecutionSequence { get; set; } = 2;
        /// <summary>
        /// 电子秤类型
        /// </summary>
        public ScaleTypeAttribute(string scaleTypeName, params string[] scaleTypeId)
        {
            // ScaleTypeId lists the brand codes this driver handles, matched exactly against
            // ScaleDevice.Brand.
            ScaleTypeId = scaleTypeId;
            ScaleTypeName = scaleTypeName;
        }
        /// <summary>
        /// 编码
        /// </summary>
        public string[] ScaleTypeId { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string ScaleTypeName { get; set; }
    }
}
