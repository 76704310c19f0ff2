/*
 * A single shared SoftwareConfig compares the version registered on the server, fetched through
 * UpdateVerHelper, with the version set at startup.
 */
using eScaleServices.Helper;
using eScaleServices.Models;
using System;

namespace AutoUpdate
{
    /// <summary>
    /// 要更新的软件：安装目录下的客户端与服务
    /// </summary>
    public static class CurrentSoftware
    {
        public static readonly SoftwareConfig SoftwareConfig = new SoftwareConfig();
    }

    public class SoftwareConfig
    {
        /// <summary>
        /// 商户后台登记的版本比当前版本新
        /// </summary>
        public bool VerifyUpdate()
        {
            // Each call asks the server again, and both strings are parsed as System.Version, so a
            // null or malformed version throws. For example, server 1.2.10 beats current 1.2.9
            // numerically.
            return new Version(GetSoftwareServerVersion().version) > new Version(CommandLineArgsHelper.Version);
        }

        public SoftwareVersionInfo GetSoftwareServerVersion()
        {
            return UpdateVerHelper.GetServerVersion();
        }
    }
}
