using System;

namespace Service.CustomHttpServer.Attributes
{
    /// <summary>
    /// 方法接受 POST
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CHttpPostAttribute : Attribute
    {
    }

    /// <summary>
    /// 方法接受 GET
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CHttpGetAttribute : Attribute
    {
    }

    /// <summary>
    /// 参数取自 JSON 请求体
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class CJsonBodyAttribute : Attribute
    {
    }

    /// <summary>
    /// 参数取自同名的查询字符串
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class CQueryStringAttribute : Attribute
    {
    }
}
