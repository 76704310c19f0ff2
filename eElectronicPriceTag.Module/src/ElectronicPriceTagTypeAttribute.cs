using System;

namespace eElectronicPriceTag.Module
{
    /// <summary>
    /// 电子标签类型列表接口
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ElectronicPriceTagTypeAttribute : Attribute
    {
        /// <summary>
        /// 每页商品数量
        /// </summary>
        public int PageCount { get; set; } = 2000;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">参数ID</param>
        /// <param name="name">参数描述名称</param>
        public ElectronicPriceTagTypeAttribute(string id, string name)
        {
            // Id must equal the ToString form of the config's vendor value for the factory to
            // select this class.
            Id = id;
            Name = name;
        }

        /// <summary>
        /// 唯一码
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 描述名称
        /// </summary>
        public string Name { get; set; }
    }
}
