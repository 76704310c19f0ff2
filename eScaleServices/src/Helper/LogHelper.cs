/*
 * Each new log name is added to a shared set under a lock. The QNlog instance is then rebuilt to
 * cover every name seen so far, and the message is written under its name.
 */
using QClientLog;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 文本日志：每个名称一个目录 Log\名称\，按日期分文件
    /// </summary>
    public static class LogHelper
    {
        private static readonly HashSet<string> _names = new HashSet<string>();
        private static QNlog _log;

        public static void Write(string name, string message)
        {
            lock (_names)
            {
                // 新的日志名称加入后重新生成配置
                if (_names.Add(name))
                {
                    _log = new QNlogBuilder().AddFileLogs(_names.Select(n => new QFileLog(n, Application.StartupPath + "\\Log\\" + n))).Build();
                }
            }
            // The write runs outside the lock and uses whichever instance is current at that
            // moment.
            _log.Info(message, name);
        }
    }
}
