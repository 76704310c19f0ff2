/*
 * Saves and loads one login record as LoginUser.dat in the startup folder through SerializeCls.
 * ProtoBuf attributes give each field a fixed number.
 */
using ProtoBuf;
using System.IO;
using System.Windows.Forms;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 自动登录用的账号，加密保存在安装目录下
    /// </summary>
    public static class LocalLoginUserSettings
    {
        private static readonly string LoginUserPath = Application.StartupPath + "\\LoginUser.dat";

        [ProtoContract]
        public class LoginUserInfo
        {
            /// <summary>
            /// The member numbers identify the fields in stored data, so changing them makes
            /// existing files read into the wrong fields.
            /// </summary>
            [ProtoMember(1)]
            public string user_id { get; set; }
            [ProtoMember(2)]
            public string user_pwd { get; set; }
            [ProtoMember(3)]
            public string mer_id { get; set; }
        }

        /// <summary>
        /// 没有保存过时为 null
        /// </summary>
        public static LoginUserInfo Get()
        {
            // Only the file's existence is checked before reading.
            return File.Exists(LoginUserPath) ? SerializeCls.Deserialize<LoginUserInfo>(LoginUserPath) : null;
        }

        public static void Set(LoginUserInfo userInfo)
        {
            SerializeCls.Serialize(userInfo, LoginUserPath);
        }
    }
}
