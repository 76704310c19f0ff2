/*
 * Defines a background job that the service can start and stop.
 */
namespace eScaleServices.ServiceChange
{
    /// <summary>
    /// 后台任务
    /// </summary>
    public interface ITask
    {
        void Start();
        void Stop();
    }
}
