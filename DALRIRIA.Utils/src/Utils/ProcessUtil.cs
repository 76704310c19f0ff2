/*
 * Answers two process questions: how many processes share a given name, and whether the current
 * Windows identity is in the Administrators role.
 */
using System.Diagnostics;
using System.Security.Principal;

namespace DALRIRIA.Utils.Utils
{
    public static class ProcessUtil
    {
        /// <summary>
        /// 同名进程的个数（含当前进程）
        /// </summary>
        public static int IsRunningCount(string processName)
        {
            // The name is given without the .exe extension.
            return Process.GetProcessesByName(processName).Length;
        }

        /// <summary>
        /// 当前进程是否以管理员身份运行
        /// </summary>
        public static bool IsRunAsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
