/*
 * Two JSON settings files in the startup folder are read and written whole. A missing file reads
 * as a new default object, and each setter overwrites its file with the serialized object.
 */
using Newtonsoft.Json;
using System.IO;
using System.Windows.Forms;

namespace eScaleServices.Configs
{
    /// <summary>
    /// 设置保存在安装目录下，客户端与服务共用
    /// </summary>
    public static class AppConfigSettings
    {
        /// <summary>
        /// 当前商户的本地数据（登录、同步进度），更换商户时整个删除
        /// </summary>
        public static readonly string SessionConfigPath = Application.StartupPath + "\\Session";
        private static readonly string AppConfigPath = Application.StartupPath + "\\AppConfig.json";
        private static readonly string WebServiceConfigPath = Application.StartupPath + "\\WebServiceConfig.json";

        public static AppConfig GetAppConfig() => Read<AppConfig>(AppConfigPath);

        public static void SetAppConfig(AppConfig config) => File.WriteAllText(AppConfigPath, JsonConvert.SerializeObject(config));

        /// <summary>
        /// A missing file, or JSON that omits IntranetPort, leaves the initializer default of 8090.
        /// </summary>
        public static WebServiceConfig GetWebServiceConfig() => Read<WebServiceConfig>(WebServiceConfigPath);

        public static void SetWebConfig(WebServiceConfig config) => File.WriteAllText(WebServiceConfigPath, JsonConvert.SerializeObject(config));

        private static T Read<T>(string path) where T : new()
        {
            // Only existence is checked: invalid JSON throws, and a file that is empty or holds
            // "null" yields null rather than a default.
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
        }
    }
}
