/*
 * Holds process-wide state: the current user, which WinService fills from the saved login, and the
 * app id and version read once.
 */
using eScaleServices.Helper;
using eScaleServices.Models;

namespace eScaleServices
{
    public static class Session
    {
        public static UserInfoDto UserInfo;
        public static readonly string App_Id = UpdateVerHelper.GetProjectId();
        public static readonly string Version = UpdateVerHelper.GetVersion();
    }
}
