/*
 * Runs a scale-sending job in a separate helper process. The constructor builds a per-task folder,
 * copies into it the helper executable and the files that scale type T lists, then writes
 * tab-separated config, goods and device input files. Start launches the helper with T's name and
 * the folder path and returns without waiting. Query then polls the folder and copies either an
 * error message or per-device result lines into each device's Status. Query returns only after the
 * helper writes its error or result file, so it must follow Start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace eScaleApi.Module.Helper
{
    /// <summary>
    /// T is the scale type. Its public static string[] CopyFiles gives source paths relative to the
    /// startup directory, each starting with a separator, and its type name is passed to the
    /// helper.
    /// </summary>
    public class ProxyAppHelper<T>
    {

        private readonly string _sdType;
        private readonly string _taskPath;
        private readonly string _taskPathErrorFile;
        private readonly string _taskPathResultFile;
        private readonly List<ScaleDevice> _scaleDevice;
        private readonly List<SendGoods> _sendGoods;
        private readonly DevParConfig _devParConfig;
        /// <summary>
        /// Runs once for each closed type T, so the shared task root exists before any instance
        /// creates a task folder inside it.
        /// </summary>
        static ProxyAppHelper()
        {
            if (!Directory.Exists(ProxyAppConfig.ProxyAppTaskPath))
            {
                Directory.CreateDirectory(ProxyAppConfig.ProxyAppTaskPath);
            }

        }

        /// <summary>
        /// File.Copy is called without overwrite, so if task_id names a folder that already holds
        /// these files, the constructor throws; each task therefore needs a fresh id.
        /// </summary>
        public ProxyAppHelper(string task_id, List<ScaleDevice> scaleDevice, List<SendGoods> sendGoods, DevParConfig devParConfig)
        {
            _scaleDevice = scaleDevice;
            _sendGoods = sendGoods;
            _devParConfig = devParConfig;
            _sdType = typeof(T).Name;
            _taskPath = ProxyAppConfig.ProxyAppTaskPath + "\\" + task_id;
            _taskPathErrorFile = _taskPath + "\\error.txt";
            _taskPathResultFile = _taskPath + "\\ProxyReuslt.txt";


            var copyFiles = new List<string>();
            //需要将进程用到的文件都复制过去 获取某个类中的传参CopyFiles的值 作为复制目标
            var copyFilesField = typeof(T).GetField("CopyFiles", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (copyFilesField == null)
            {
                throw new Exception(_sdType + "未定义CopyFiles");
            }

            // A null CopyFiles value, or one that is not a string array, makes AddRange throw
            // ArgumentNullException.
            var copyFile = copyFilesField.GetValue(null) as string[];
            copyFiles.AddRange(copyFile);
            // The helper executable is always added, so it runs from the task folder beside its
            // input files.
            copyFiles.Add(@"\ProxyApp\eScaleApi.ProxyApp.exe");
            if (!Directory.Exists(_taskPath))
            {
                Directory.CreateDirectory(_taskPath);
            }
            foreach (string sourceFile in copyFiles)
            {
                // Only the file name is kept, so two sources with the same name from different
                // folders collide in the flat task folder.
                var copyAt = _taskPath + "\\" + Path.GetFileName(sourceFile);
                File.Copy(Application.StartupPath + sourceFile, copyAt);
            }


            // The input files are written after the copies, so the folder is complete before Start
            // can run.
            WriteConfig();
            WriteGoods();
            WriteDevs();

        }

        private void WriteGoods()
        {
            string _goodsTxt = _taskPath + "\\goods.txt";
            var stringBuilder = new StringBuilder();
            foreach (var sendGood in _sendGoods)
            {
                // Writes one line per goods item with eight tab-separated columns. The (int?) cast
                // writes sxjjfs as a number, or as an empty column when it is null. A tab or line
                // break inside a field would shift the columns the helper reads.
                stringBuilder.AppendLine($"{sendGood.plu}\t{sendGood.spmc}\t{sendGood.PushPrice}\t{sendGood.bzqts}\t{sendGood.bzgg}\t{sendGood.describe_goods}\t{sendGood.bctj}\t{(int?)sendGood.sxjjfs}");
            }

            File.WriteAllText(_goodsTxt, stringBuilder.ToString());
        }

        private void WriteDevs()
        {
            string _goodsTxt = _taskPath + "\\dev.txt";
            var stringBuilder = new StringBuilder();
            foreach (var scaleDevice in _scaleDevice)
            {
                // Columns: Id, Name, Address, Port, Brand, Model, as BaseSendData.ReadDevs reads them.
                stringBuilder.AppendLine($"{scaleDevice.Id}\t{scaleDevice.Name}\t{scaleDevice.Address}\t{scaleDevice.Port}\t{scaleDevice.Brand}\t{scaleDevice.Model}");
            }
            File.WriteAllText(_goodsTxt, stringBuilder.ToString());
        }

        private void WriteConfig()
        {
            string _configTxt = _taskPath + "\\config.txt";
            var stringBuilder = new StringBuilder();
            // Writes a single line with the four settings separated by tabs.
            stringBuilder.AppendLine($"{_devParConfig.cwbm}\t{_devParConfig.IdentifierBit}\t{_devParConfig.barcodeFormatCode}\t{_devParConfig.barcodeLength}");

            File.WriteAllText(_configTxt, stringBuilder.ToString());
        }


        /// <summary>
        /// Returns as soon as the helper starts. Disposing the Process object does not stop the
        /// helper, and results are read later by Query from files.
        /// </summary>
        public void Start()
        {
            using (var process = new System.Diagnostics.Process())
            {

                var startInfo = new System.Diagnostics.ProcessStartInfo();
                //代理程序由自身路径得出 StartupPath，路径用本系统的分隔符（Windows 上不变）
                var taskPath = _taskPath.Replace('\\', Path.DirectorySeparatorChar);
                startInfo.FileName = Path.Combine(taskPath, "eScaleApi.ProxyApp.exe"); //设定需要执行的命令
                startInfo.WorkingDirectory = _taskPath;
                // The helper receives two arguments: T's type name, then the task folder.
                startInfo.Arguments = _sdType + " " + taskPath;
                startInfo.UseShellExecute = false; //不使用系统外壳程序启动
                startInfo.RedirectStandardInput = false; //不重定向输入
                startInfo.RedirectStandardOutput = true; //重定向输出
                startInfo.CreateNoWindow = true; //不创建窗口
                startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                process.StartInfo = startInfo;
                process.Start();

            }
        }

        /// <summary>
        /// Blocks the calling thread and has no time limit. It returns only when the error file
        /// appears or when no device is left InProgress after a result file has been read.
        /// </summary>
        public void Query()
        {
            while (true)
            {
                // The error file ends the task: its whole text becomes every device's message, and
                // every device is marked Fail.
                if (File.Exists(_taskPathErrorFile))
                {
                    string message = File.ReadAllText(_taskPathErrorFile);
                    foreach (var scaleDevice in _scaleDevice)
                    {
                        scaleDevice.Status.Message = message;
                        scaleDevice.Status.Status = ScaleDevice.SendStatus.Fail;
                    }
                    return;
                }

                if (File.Exists(_taskPathResultFile))
                {
                    // Each line has four tab-separated fields (Id, progress, state, message). The
                    // helper may still be writing, so the file is opened with write sharing and a
                    // last line without its line break is left for the next poll.
                    string text;
                    using (var reader = new StreamReader(new FileStream(_taskPathResultFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        text = reader.ReadToEnd();
                    }
                    // Example: for text "a\t50\tProgress\tx\r\nb\t1", only the text up to the last
                    // '\n' is kept, so only device a's line is processed. If the text has no '\n',
                    // LastIndexOf returns -1 and the substring is empty.
                    var results = text.Substring(0, text.LastIndexOf('\n') + 1).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in results)
                    {
                        var items = s.Split('\t');
                        // A line whose Id matches no device is skipped. A line with fewer than
                        // four fields makes the indexing throw.
                        var scaleDevice = _scaleDevice.FirstOrDefault(row => row.Id == items[0]);
                        if (scaleDevice == null) continue;
                        scaleDevice.Status.Message = items[3];
                        // Blank progress counts as 0. A non-numeric value makes Convert.ToInt32
                        // throw out of Query.
                        scaleDevice.Status.Progress = string.IsNullOrWhiteSpace(items[1]) ? 0 : Convert.ToInt32(items[1]);
                        // Only the exact words Progress and Success are recognised; any other
                        // state, for example "Error", marks the device Fail.
                        scaleDevice.Status.Status = items[2] == "Progress" ? ScaleDevice.SendStatus.InProgress :
                            items[2] == "Success" ? ScaleDevice.SendStatus.Success : ScaleDevice.SendStatus.Fail;
                    }

                    // Devices that the file never mentions keep their earlier status, and that
                    // status decides whether polling continues.
                    if (!_scaleDevice.Any(row => row.Status.Status == ScaleDevice.SendStatus.InProgress))
                        return;
                }
                // Sleeps briefly between polls, and each poll re-reads the whole result file.
                Thread.Sleep(1);
            }
        }

    }
}
