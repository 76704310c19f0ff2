/*
 * Describes the logged-in user and saves it as a protobuf file, so the Windows service can reuse
 * the client's login. SetLocalSessionUser writes the file, GetLocalSessionUser reads it back, and
 * GetHeaderAuthorization turns the token into the header sent with back-end requests.
 */
using eScaleServices.Configs;
using eScaleServices.Helper;
using ProtoBuf;
using System.Collections.Generic;
using System.IO;

namespace eScaleServices.Models
{
    /// <summary>
    /// 登录用户；本地保存的登录供 Windows 服务使用
    /// </summary>
    [ProtoContract]
    public class UserInfoDto
    {
        /// <summary>
        /// Member numbers identify fields in the saved file; changing them puts fields of existing
        /// files into the wrong properties or drops them.
        /// </summary>
        [ProtoMember(1)]
        public string user_id { get; set; }
        [ProtoMember(2)]
        public string user_name { get; set; }
        [ProtoMember(3)]
        public string mer_id { get; set; }
        /// <summary>
        /// 登录令牌
        /// </summary>
        [ProtoMember(4)]
        public string token { get; set; }

        private static readonly string SessionUserPath = AppConfigSettings.SessionConfigPath + "\\SessionUser.dat";

        /// <summary>
        /// 请求商户后台的认证头
        /// </summary>
        public Dictionary<string, string> GetHeaderAuthorization()
        {
            // The token goes out as the whole Authorization value, with no scheme prefix.
            return new Dictionary<string, string> { { "Authorization", token } };
        }

        /// <summary>
        /// 读取本地保存的登录，没有时为 null
        /// </summary>
        public static UserInfoDto GetLocalSessionUser()
        {
            // A missing file gives null, which WinService treats as "not logged in".
            if (!File.Exists(SessionUserPath)) return null;
            return SerializeCls.Deserialize<UserInfoDto>(SessionUserPath);
        }

        public static void SetLocalSessionUser(UserInfoDto userInfo)
        {
            // Creates the session folder before writing; the call does nothing when the folder
            // already exists.
            Directory.CreateDirectory(AppConfigSettings.SessionConfigPath);
            SerializeCls.Serialize(userInfo, SessionUserPath);
        }
    }
}
