/*
 * Builds an NLog configuration from file and console descriptions, installs it as the global
 * configuration, and returns a wrapper that writes level-tagged messages. Each Add call registers
 * a target under the given name, plus a rule that sends loggers matching that name, at Debug and
 * above, to that target. Build must come after all Add calls, because only Build assigns the
 * configuration to LogManager. QNlog keeps no state: each call looks up a logger by name, so its
 * output follows whatever configuration was installed last.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NLog.Config;
using System.IO;
using NLog.Targets;
using NLog;
using System.Threading.Tasks;

namespace QClientLog
{
    public class QNlogBuilder
    {
        /// <summary>
        /// Built up across all Add calls and shared by them until Build installs it.
        /// </summary>
        private LoggingConfiguration _configuration;
        private int _maxArchiveDays { get; set; }
        /// <summary>
        /// Stored in bytes using decimal megabytes, so the default 200 becomes 200,000,000.
        /// </summary>
        private int _archiveAboveSize { get; set; }
        /// <summary>
        /// Passed unchanged to MaxArchiveFiles on each file target.
        /// </summary>
        private int _maxArchiveFiles { get; set; }

        public QNlogBuilder(int maxArchiveDays = 15, int archiveAboveSize = 200, int maxArchiveFiles = 0)
        {
            _configuration = new LoggingConfiguration();
            _maxArchiveDays = maxArchiveDays;
            // Arguments above 2147 exceed the int range, and under default unchecked arithmetic
            // the product wraps.
            _archiveAboveSize = archiveAboveSize * 1000000;
            _maxArchiveFiles = maxArchiveFiles;
        }

        /// <summary>
        /// 添加文件记录
        /// </summary>
        /// <param name="fileLog">文件Log配置</param>
        public QNlogBuilder AddFileLog(QFileLog fileLog)
        {
            var fileTarget = new FileTarget();
            _configuration.AddTarget(fileLog.Name, fileTarget);
            // Creates the folder before any event is written, so the file target has an existing
            // directory.
            if (!Directory.Exists(fileLog.FilePath))
            {
                Directory.CreateDirectory(fileLog.FilePath);
            }
            // NLog expands ${shortdate} to the current date for each event, so a new file starts
            // each day; the path is joined with a backslash.
            fileTarget.FileName = fileLog.FilePath + "\\" + "${shortdate}.txt";
            fileTarget.Layout = fileLog.Layout;
            fileTarget.MaxArchiveDays = _maxArchiveDays;
            fileTarget.MaxArchiveFiles = _maxArchiveFiles;
            // When the current file passes this byte size, it is archived with a sequence number,
            // and archives are pruned by day and file count.
            fileTarget.ArchiveAboveSize = _archiveAboveSize;
            fileTarget.ArchiveNumbering = ArchiveNumberingMode.Sequence;
            // The rule's name pattern is the log name, so only loggers with that name (or all
            // loggers, for the pattern "*") reach this target, at Debug and above.
            var rule = new LoggingRule(fileLog.Name, LogLevel.Debug, fileTarget);
            _configuration.LoggingRules.Add(rule);
            return this;
        }

        /// <summary>
        /// 批量添加文件记录
        /// </summary>
        public QNlogBuilder AddFileLogs(IEnumerable<QFileLog> logs)
        {
            foreach (var item in logs)
            {
                // Each item is configured independently and in order; a null sequence throws when
                // the loop starts.
                AddFileLog(item);
            }
            return this;
        }

        /// <summary>
        /// 添加控制台记录
        /// </summary>
        /// <param name="consoleLog">控制台Log配置</param>
        public QNlogBuilder AddConsoleLog(QConsoleLog consoleLog)
        {
            var consoleTarget = new ColoredConsoleTarget();
            _configuration.AddTarget(consoleLog.Name, consoleTarget);
            consoleTarget.Layout = consoleLog.Layout;
            // Applies the same name-pattern and Debug-minimum routing as the file rule.
            var rule = new LoggingRule(consoleLog.Name, LogLevel.Debug, consoleTarget);
            _configuration.LoggingRules.Add(rule);
            return this;
        }

        /// <summary>
        /// 批量添加控制台记录
        /// </summary>
        public QNlogBuilder AddConsoleLogs(IEnumerable<QConsoleLog> logs)
        {
            foreach (var item in logs)
            {
                AddConsoleLog(item);
            }
            return this;
        }

        /// <summary>
        /// 创建一个日志类
        /// </summary>
        public QNlog Build()
        {
            // Targets or rules added to this builder after this call take effect only if Build is
            // called again.
            LogManager.Configuration = _configuration;
            return new QNlog();
        }
    }

    /// <summary>
    /// 控制台Log类
    /// </summary>
    public class QConsoleLog
    {
        /// <summary>
        /// 日志名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 日志格式
        /// </summary>
        public string Layout { get; set; } = "${message}";
    }

    /// <summary>
    /// 文件Log类
    /// </summary>
    public class QFileLog
    {
        /// <summary>
        /// 创建一个文件Log实例
        /// </summary>
        /// <param name="name">日志名称</param>
        /// <param name="filePath">日志路径</param>
        public QFileLog(string name, string filePath)
        {
            Name = name;
            FilePath = filePath;
        }
        /// <summary>
        /// 日志名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 日志存储路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 日志格式
        /// </summary>
        internal string Layout { get; set; } = "${message}";
    }

    /// <summary>
    /// Log 实现类
    /// </summary>
    public class QNlog
    {
        /// <summary>
        /// 异步追踪(墙裂不推荐异步输出日志，会丢失信息)
        /// </summary>
        public Task TraceAsync(string msg, string logName = "*") =>
            Task.Factory.StartNew(() => Trace(msg, logName));
        //调试
        public Task DebugAsync(string msg, string logName = "*") =>
            Task.Factory.StartNew(() => Debug(msg, logName));
        /// <summary>
        /// 异步信息(墙裂不推荐异步输出日志，会丢失信息)
        /// </summary>
        public Task InfoAsync(string msg, string logName = "*") =>
            Task.Factory.StartNew(() => Info(msg, logName));
        /// <summary>
        /// 异步警告(墙裂不推荐异步输出日志，会丢失信息)
        /// </summary>
        public Task WarnAsync(string msg, string logName = "*") =>
            Task.Factory.StartNew(() => Warn(msg, logName));
        /// <summary>
        /// 异步错误(墙裂不推荐异步输出日志，会丢失信息)
        /// </summary>
        public Task ErrorAsync(string msg, string logName = "*") =>
            Task.Factory.StartNew(() => Error(msg, logName));
        /// <summary>
        /// Each async variant queues the synchronous call on the thread pool, so calls made in
        /// sequence may be written out of order.
        /// </summary>
        public Task ErrorAsync(Exception exception, string logName = "*") =>
            Task.Factory.StartNew(() => Error(exception, logName));
        /// <summary>
        /// 异步致命(墙裂不推荐异步输出日志，会丢失信息)
        /// </summary>
        public Task FatalAsync(string msg, string logName = "*") =>
            Task.Factory.StartNew(() => Fatal(msg, logName));

        /// <summary>
        /// 追踪
        /// </summary>
        public void Trace(string msg, string logName = "*")
        {
            // With the default name "*", the logger is literally named "*" and matches only rules
            // whose pattern is "*". Trace sits below the Debug minimum of the builder's rules, so
            // those rules do not pass it.
            var logger = LogManager.GetLogger(logName);
            logger.Trace(Message("Trace", msg));
        }
        //调试
        public void Debug(string msg, string logName = "*")
        {
            var logger = LogManager.GetLogger(logName);
            logger.Debug(Message("Debug", msg));
        }
        /// <summary>
        /// 信息
        /// </summary>
        public void Info(string msg, string logName = "*")
        {
            var logger = LogManager.GetLogger(logName);
            logger.Info(Message("Info", msg));
        }
        /// <summary>
        /// 警告
        /// </summary>
        public void Warn(string msg, string logName = "*")
        {
            var logger = LogManager.GetLogger(logName);
            logger.Warn(Message("Warn", msg));
        }
        /// <summary>
        /// 错误
        /// </summary>
        public void Error(string msg, string logName = "*")
        {
            var logger = LogManager.GetLogger(logName);
            logger.Error(Message("Error", msg));
        }
        public void Error(Exception exception, string logName = "*")
        {
            var logger = LogManager.GetLogger(logName);
            // The exception's ToString text, which includes its type, message and stack trace,
            // becomes the message body.
            logger.Error(Message("Error", exception.ToString()));
        }
        /// <summary>
        /// 致命
        /// </summary>
        public void Fatal(string msg, string logName = "*")
        {
            var logger = LogManager.GetLogger(logName);
            logger.Fatal(Message("Fatal", msg));
        }

        /// <summary>
        /// Produces three newline-terminated lines (level, local time to the second, and the
        /// message). With the default "${message}" layout, this block is written as it is.
        /// Subclasses can override it to change every level's format at once.
        /// </summary>
        protected virtual string Message(string level, string msg)
        {
            var sb = new StringBuilder();
            sb
                .AppendLine($"等级：{level}")
                .AppendLine($"时间：{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}")
                .AppendLine($"消息：{msg}");
            return sb.ToString();
        }
    }
}
