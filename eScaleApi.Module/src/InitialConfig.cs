/*
 * Startup setup for the process: starts the TaskTemp sweep and then calls the scale SDK
 * initializers one after another. Each method returns false if any step throws. The service
 * variant leaves out the first SDK initializer that the desktop variant calls.
 */
using eScaleApi.Module.PluSendData;


namespace eScaleApi.Module
{
    /// <summary>
    /// 初始化配置
    /// </summary>
    public static class InitialConfig
    {
        /// <summary>
        /// 桌面程序初始化
        /// </summary>
        /// <returns></returns>
        public static bool DesktopInitial()
        {
            try
            {
                // Each call starts another endless sweep, so only one of these initializers should
                // run, and only once.
                BaseScale.ClearDirectory();
                SDYiHeng.SDK_Initialize();
                SDHuiHong.SDK_Initialize();
                SDAclas.AclasSDK_Initialize(null);
                SDYiJiaYi.SDK_Initialize(null);
                return true;
            }
            catch
            {
                // A throw stops the SDK initializers that come after it, while the sweep that has
                // already started keeps running.
                return false;
            }
        }

        /// <summary>
        /// Windows服务初始化
        /// </summary>
        /// <returns></returns>
        public static bool WindowsServiceInitial()
        {
            try
            {
                BaseScale.ClearDirectory();
                SDHuiHong.SDK_Initialize();
                SDAclas.AclasSDK_Initialize(null);
                SDYiJiaYi.SDK_Initialize(null);
                return true;
            }
            catch
            {
                // As in the desktop variant, the sweep keeps running even though later
                // initializers were skipped.
                return false;
            }
        }
    }
}
