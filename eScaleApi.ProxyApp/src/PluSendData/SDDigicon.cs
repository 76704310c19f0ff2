/*
 * Exports the goods list to a CSV file and builds a command line for an external console tool that
 * names each scale's address and model. It runs that command through cmd.exe, then turns the
 * tool's success and failure logs into result lines. ExecuteTask fixes the order: Execute needs
 * the command that WriteDevice stores in _dos_command, and QueryStatus expects the tool to have
 * exited. Exceptions such as an over-limit price or missing logs propagate to the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace eScaleApi.ProxyApp.PluSendData
{
    /// <summary>
    /// Digicon电子秤PLU发送
    /// </summary>
    public class SDDigicon : BaseSendData
    {

        private string _goodsInputPath;

        /// <summary>
        /// Only WriteDevice sets this; while it is null, Execute runs nothing and returns an empty
        /// string.
        /// </summary>
        private string _dos_command;


        public SDDigicon(string taskDir) : base(taskDir)
        {

        }

        public override void ExecuteTask()
        {
            WriteGoods();

            WriteDevice();

            // The command names plu_import.csv as a relative path, so it resolves against the
            // working directory given here, while WriteGoods writes the file under
            // GetExecutiveProgramPath().
            Execute(_dos_command, AppDomain.CurrentDomain.BaseDirectory);

            QueryStatus();
        }

        /// <summary>
        /// 写入商品数据
        /// </summary>
        protected void WriteGoods()
        {
            var sb = new StringBuilder();
            // A price of 10000 or more aborts the export before the file is written, so no partial
            // list is produced.
            foreach (var item in ReadGoods())
            {
                //商品价钱不能超过10000元
                if (Convert.ToDecimal(item.PushPrice) >= 10000)
                {
                    throw new Exception($"{item.plu}:{item.PushPrice.ToString()}价格异常");
                }

                //subtypenameA PLU, subtypenameB 商品条码, Name 商品名, GrName 商品组名, UnitPrice 单价, Taxrate 税率,
                sb.Append(item.plu);
                sb.Append(",");

                sb.Append(item.plu);
                sb.Append(",");


                sb.Append(item.spmc);
                sb.Append(",");


                sb.Append(item.spmc);
                sb.Append(",");

                sb.Append("");
                sb.Append(",");

                sb.Append("");
                sb.Append(",");

                //UnitPrice

                sb.Append(item.PushPrice);
                sb.Append(",");


                //PriceType

                sb.Append(item.sxjjfs);
                // The identifier bit and barcode format that follow come from the first line of
                // config.txt, which is re-read for each of those fields on each item.
                sb.Append(",");

                //IdentifierBit

                sb.Append(ReadConfig().IdentifierBit);
                sb.Append(",");

                //Barcodeformat

                sb.Append(ReadConfig().barcodeFormatCode);
                sb.Append(",");

                //SaleDateOffset

                if (item.bzqts == null)
                {
                    sb.Append("");
                }
                else
                {
                    // Shelf-life days with more than two digits are capped at "99": 7 gives "7",
                    // 30 gives "30" and 365 gives "99". A null bzqts leaves the column empty.
                    sb.Append(item.bzqts.ToString().Length > 2 ? "99" : item.bzqts.ToString());
                }
                sb.Append(",");

                //UseByDateOffset
                sb.Append("0");
                sb.Append(",");

                //Ltwice
                sb.Append("0");
                sb.Append(",");

                //Sku
                sb.Append("17");
                sb.Append(",");

                //AutoConvFlag
                sb.Append("997");
                sb.Append(",");

                //AutoConvInterval
                sb.Append("");

                sb.Append(",");

                //AutoPrintNumber
                sb.Append("");
                sb.Append(",");

                //LabelFormatAntiColor
                sb.Append("");
                sb.Append(",");

                //MessageNo
                sb.Append("");
                sb.Append(",");

                //Message1
                sb.Append("");
                sb.Append(",");

                //Message2
                sb.Append("");
                sb.Append(",");

                //Message3
                sb.Append("");
                sb.Append(",");

                //MessageNo2
                sb.Append("");
                sb.Append(",");

                //MessageNo3
                sb.Append("");
                sb.Append(",");

                //subtypeA
                sb.Append("1");
                sb.Append(",");

                //subtypeB
                sb.Append("0");
                sb.Append(",");

                //subtypeD
                sb.Append("0");
                sb.Append(",");

                //subtypenameD
                sb.Append("EAN");

                //换行
                sb.Append("\r\n");



            }

            // The CSV has no header row, replaces any earlier file and is encoded as GBK.
            _goodsInputPath = GetExecutiveProgramPath() + "\\plu_import.csv";

            File.WriteAllText(_goodsInputPath, sb.ToString(), Encoding.GetEncoding("gbk"));
        }

        /// <summary>
        /// 写入电子秤信息
        /// </summary>
        protected void WriteDevice()
        {
            var ips = from item in ReadDevs() select item.Address + ":" + item.Model;

            // Double quotes and percent signs are stripped because the list sits inside a quoted
            // argument run by cmd.exe. There, a quote would end the argument and % starts variable
            // expansion.
            var ip = string.Join(",", ips).Replace("\"", "").Replace("%", "");
            _dos_command = $"digicon.exe -P -s \"{ip}\" -i plu_import.csv -m \"{GetExecutiveProgramPath()}\\plu_template.json\"";
        }


        /// <summary>
        /// Result lines come only from the two logs, so a scale named in neither gets no line. Log
        /// lines are matched to devices by exact address text, with no octet normalisation.
        /// </summary>
        public void QueryStatus()
        {
            var failed = GetExecutiveProgramPath() + "\\digicon_failed_scale.log";

            var succeeded = GetExecutiveProgramPath() + "\\digicon_succeeded_scale.log";


            // The tool has exited by now; if it wrote neither log soon after, it failed to start or
            // crashed, and every scale fails with this message.
            var waited = Stopwatch.StartNew();
            while (true)
            {
                if (File.Exists(failed) || File.Exists(succeeded))
                {
                    break;
                }
                // Polls every 10 ms and gives up after about 10 seconds; Program catches the
                // exception and records its message in error.txt.
                if (waited.Elapsed.TotalSeconds > 10)
                {
                    throw new Exception("Digicon程序未返回发送结果");
                }
                Thread.Sleep(10);
            }

            var sb = new StringBuilder();


            var failedLines = File.Exists(failed) ? File.ReadAllLines(failed) : new string[0];

            foreach (var dev in failedLines)
            {
                // dev.txt is re-read for each log line. SingleOrDefault throws if two devices
                // share the address, and unknown addresses are skipped.
                var lastDev = ReadDevs().SingleOrDefault(item => item.Address == dev);
                if(lastDev == null)
                {
                    continue;
                }
                sb.AppendLine($"{lastDev.Id}\t{0}\tFail\t电子秤连接错误");
            }

            var succeededLines = File.Exists(succeeded) ? File.ReadAllLines(succeeded) : new string[0];

            foreach (var dev in succeededLines)
            {
                var lastDev= ReadDevs().SingleOrDefault(item => item.Address == dev);
                if (lastDev == null)
                {
                    continue;
                }
                sb.AppendLine($"{lastDev.Id}\t{ReadGoods().Count}\tSuccess\t成功");
            }

            WriteResult(sb);
        }

        /// <summary>
        /// Runs a command through cmd /C with a hidden window and returns its standard output. It
        /// returns an empty string when the command is null or empty, or when starting or reading
        /// fails. Exceptions are swallowed, so a tool that cannot run shows up only as missing logs
        /// in QueryStatus.
        /// </summary>
        public static string Execute(string command, string workingDirectory)
        {

            string output = "";

            if (command != null && !command.Equals(""))
            {
                using (Process process = new Process())
                {
                    try
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.FileName = "cmd.exe";
                        startInfo.WorkingDirectory = workingDirectory;
                        startInfo.Arguments = "/C " + command;
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        startInfo.UseShellExecute = false;
                        startInfo.RedirectStandardOutput = true;
                        startInfo.CreateNoWindow = true;
                        process.StartInfo = startInfo;


                        if (process.Start())
                        {
                            // Read before the wait, so output larger than the pipe cannot stall it.
                            output = process.StandardOutput.ReadToEnd();
                            process.WaitForExit();
                        }
                    }
                    catch
                    {

                    }

                    finally
                    {
                        if (process != null)
                            process.Close();
                    }
                }
            }

            return output;
        }
    }
}
