namespace Service.CustomHttpServer.Services
{
    /// <summary>
    /// HTTP 服务基类：子类的每个公共方法发布为 /{类名}/{方法名}
    /// </summary>
    public abstract class CBaseService
    {
    }
}
