/*
 * Process-wide holder for the client version, filled in at startup.
 */
namespace AutoUpdate
{
    public static class CommandLineArgsHelper
    {
        /// <summary>
        /// 客户端当前的版本（启动参数的第二项）
        /// </summary>
        public static string Version { get; set; }
    }
}
