/*
 * Sends PLU data to scales by writing input files into the folder from GetExecutiveProgramPath,
 * and reads per-scale results back from Return.txt in that folder. WriteDevice groups the scales
 * by model and writes their addresses to dhip.ini. It then writes the goods to dhsend.txt in one
 * of three fixed-width record formats chosen by model, along with dhpluversion.ini and
 * dhplupathname.ini. Finally it reads Return.txt and deletes it. ExecuteTask hands the run to a
 * ProxyAppHelper built from the same task id, devices, goods and config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using eScaleApi.Module.Helper;

namespace eScaleApi.Module.PluSendData
{
    [ScaleType("大华", new[] { "大华", "0012", "0021", "0020" })]
    public class SDDaHua : BaseScale
    {
        // Built once in the constructor and used by ExecuteTask; it receives the same task id,
        // devices, goods and config as this instance.
        readonly ProxyAppHelper<SDDaHua> _proxyAppHelper;

        public SDDaHua(DevParConfig devParConfig, List<SendGoods> sendGoods, List<ScaleDevice> scaleDevices) : base(devParConfig, sendGoods, scaleDevices)
        {
            _proxyAppHelper = new ProxyAppHelper<SDDaHua>(_taskId, scaleDevices, sendGoods, devParConfig);
        }

        public override void ExecuteTask()
        {
            // base.ExecuteTask is not called here; the helper's Start is followed by its Query.
            _proxyAppHelper.Start();
            _proxyAppHelper.Query();
        }

        // Model parameter files and libraries for these scales, each given as a path that starts
        // with a backslash.
        public static string[] CopyFiles = new string[]
        {
        //秤型号的参数文件
        @"\ScaleModule\SDDaHua\dhbz5obj.txt",
        @"\ScaleModule\SDDaHua\dhbz6obj.txt",
        @"\ScaleModule\SDDaHua\DHDATASEND.dll",
        @"\ScaleModule\SDDaHua\dhplunet.dll",
        @"\ScaleModule\SDDaHua\DhScalePluNet.dll",
        @"\ScaleModule\SDDaHua\dhtma07obj.txt",
    };

        public override void QueryStatus()
        {
            // With no Return.txt there is no result to read, so every scale is marked failed with
            // the same message.
            if (!File.Exists(GetExecutiveProgramPath() + "\\" + "Return.txt"))
            {
                foreach (var item in ScaleDevices)
                {
                    item.Status.Message = "dll调用异常";
                    item.Status.Status = ScaleDevice.SendStatus.Fail;
                }
            }
            else
            {
                // Each CRLF-ended line becomes a '|'-separated entry; each line is read as an
                // address, a tab and a result code.
                var str = File.ReadAllText(GetExecutiveProgramPath() + "\\" + "Return.txt").Replace("\r\n", "|");

                var strArray = str.Split('|');

                foreach (var item in strArray)
                {
                    // The trailing CRLF leaves an empty last entry, which is skipped here.
                    if (string.IsNullOrEmpty(item))
                    {
                        continue;
                    }

                    var items = item.Split('\t');

                    var ip = String.Join(".", items[0].Split('.').Select(i => int.Parse(i)));

                    // Each device address is normalised the same way; the first match is used, and
                    // lines for addresses that match no device are ignored.
                    var device = ScaleDevices.Where(it => String.Join(".", it.Address.Split('.').Select(i => int.Parse(i))) == ip).FirstOrDefault();

                    if (device == null)
                    {
                        continue;
                    }

                    // Codes not listed below leave the device's status as it was; a line without a
                    // tab makes items[1] throw.
                    switch (items[1])
                    {
                        case "0":
                            device.Status.Message = "成功";
                            device.Status.Status = ScaleDevice.SendStatus.Success;
                            // Success sets progress to the full goods count, since no per-record
                            // progress is read from the file.
                            device.Status.Progress = this.SendGoods.Count;
                            break;

                        case "-1":
                            device.Status.Message = "电子秤连接错误";
                            device.Status.Status = ScaleDevice.SendStatus.Fail;
                            break;

                        case "-2":
                            device.Status.Message = "发送后,未收到秤返回信息(可能秤型号不对,对发送信息未作出响应)";
                            device.Status.Status = ScaleDevice.SendStatus.Fail;
                            break;

                        case "-3":
                            device.Status.Message = "读SOCKET缓冲区失败";
                            device.Status.Status = ScaleDevice.SendStatus.Fail;
                            break;

                        case "-4":
                            device.Status.Message = "IP地址转换失败";
                            device.Status.Status = ScaleDevice.SendStatus.Fail;
                            break;

                        case "-10":
                            device.Status.Message = "发送后未收到正确的返回信息[0d0a03结束标志] (为了排除网络不稳定因素.共发3次)";
                            device.Status.Status = ScaleDevice.SendStatus.Fail;
                            break;
                    }
                }
            }
        }

        // Builds one fixed-width line per goods item in the format used for any model other than
        // the two TMBZ names, and tags it as version 3. For PLU "12", price 5.5 and shelf life 30:
        // pluNo is "00000012", giving "0012" and "0000012". The price becomes 550 cents, padded to
        // "000000550" and cut to "000550". The shelf life gives "030".
        protected void TaskTMA07()
        {
            StringBuilder content = new StringBuilder();

            int index = 1;

            this.SendGoods.ToList().ForEach(e =>
            {
                string sxh = "0000" + index;
                // The price in cents is padded here and cut to its last 6 digits below, so it fits
                // values up to 9999.99.
                string pluPrice = "000000" + (Convert.ToDouble(e.PushPrice) * 100).ToString("F0");
                string pluNo = "000000" + (e.plu);
                // A null shelf life counts as 0 and is written as "000".
                string bzqs = "000" + e.bzqts.GetValueOrDefault();
                StringBuilder builder = new StringBuilder();

                builder.Append("1P");

                // Last 4 digits of the padded PLU number, so "12" becomes "0012".
                builder.Append(pluNo.Substring(pluNo.Length - 4, 4));

                builder.Append("A"); //A标志  固定

                // The last 7 digits of the padded PLU. A longer PLU is cut. An empty or null PLU
                // leaves only 6 characters, so Substring throws.
                builder.Append(pluNo.Substring(pluNo.Length - 7, 7));

                builder.Append(pluPrice.Substring(pluPrice.Length - 6, 6));

                // 0 marks weighed goods and 1 marks per-piece goods.
                builder.Append(e.sxjjfs == PricingMethodType.Weighing ? "0" : "1");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append(bzqs.Substring(bzqs.Length - 3, 3));

                // A value from the device config, inserted as is without padding, so its length
                // shifts every field after it.
                builder.Append(Config.IdentifierBit);

                builder.Append("00");

                builder.Append("0000000000000");

                builder.Append("00000");//存储方式

                builder.Append("00");

                builder.Append("01");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                builder.Append("00");

                // The name follows three times, each time preceded by "##".
                builder.Append("##");

                builder.Append(e.spmc);

                builder.Append("##");

                builder.Append(e.spmc);

                builder.Append("##");

                builder.Append(e.spmc);

                // Every record, the last one included, ends with CRLF.
                content.Append(builder.ToString() + "\r\n");
                builder.Clear();
                index++;
            });

            // Version 3 identifies this record format; the other two builders write 1 and 2 to the
            // same file.
            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhpluversion.ini", "PLU_VERSION\t3", Encoding.Default);

            // dhsend.txt is overwritten on each call, so it holds the goods for the current group
            // only.
            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhsend.txt", content.ToString(), Encoding.Default);

            // Gives the full path of dhsend.txt, joined here with a single backslash.
            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhplupathname.ini"
                                        , "_PLU_PATH_\t" + GetExecutiveProgramPath() + "\\" + "dhsend.txt"
                                        , Encoding.Default);
        }

        protected override void WriteDevice()
        {
            // Scales are handled one model group at a time, because each group gets its own record
            // format while every group reuses the same file names.
            var groups = ScaleDevices.GroupBy(s => s.Model);
            foreach (var group in groups)
            {
                var type = GetType(group.Key);
                var array = group.ToArray();
                StringBuilder sb = new StringBuilder();
                sb.Append("IP地址\t称型\r\n");
                foreach (var item in array)
                {
                    // The second column holds the type code from GetType, not the model name.
                    sb.Append(item.Address + "\t" + GetType(item.Model) + "\r\n");
                }
                // Rewritten for each group, so the file lists only the current group's addresses.
                File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhip.ini", sb.ToString());

                // Types "1" and "2" select the 5- and 6-digit-price formats; any other type uses
                // TaskTMA07.
                switch (type)
                {
                    case "1":
                        TaskTMBZ_5();
                        break;

                    case "2":
                        TaskTMBZ_6();
                        break;

                    default:
                        TaskTMA07();
                        break;
                }
                // Reads whatever Return.txt holds at this point into the statuses of the scales
                // whose addresses appear in it.
                QueryStatus();
                // Deleting the file keeps the next group from reading this group's results.
                if (File.Exists(GetExecutiveProgramPath() + "/" + "Return.txt"))
                {
                    File.Delete(GetExecutiveProgramPath() + "/" + "Return.txt");//有时候调用dll时,该文件被占用, 这里作处理
                }
            }
        }


        // Left empty: the goods file is written per model group inside WriteDevice.
        protected override void WriteGoods()
        {
        }

        // Builds records for "TMBZ-5位单价" scales and tags them as version 1. For PLU "12" and price
        // 5.5, a record starts "0012", then "000000", then "00550".
        void TaskTMBZ_5()
        {
            StringBuilder content = new StringBuilder();

            int index = 1;

            this.SendGoods.ForEach(e =>
            {
                string sxh = "0000" + index;
                string pluPrice = "000000" + (Convert.ToDouble(e.PushPrice) * 100).ToString("F0");
                string pluNo = "000000" + (e.plu);
                string bzqs = "000" + e.bzqts.GetValueOrDefault();
                StringBuilder builder = new StringBuilder();

                builder.Append(pluNo.Substring(pluNo.Length - 4, 4));

                // pluNo always starts with its six padding zeros, so this appends "000000"
                // whatever the PLU is.
                builder.Append(pluNo.Substring(0, 6));

                // Only the last 5 price digits are kept, which fits prices up to 999.99.
                builder.Append(pluPrice.Substring(pluPrice.Length - 5, 5));

                builder.Append(e.sxjjfs == PricingMethodType.Weighing ? "0" : "1");//0是按重量，1是件数

                // Shelf life as 3 digits; for example, 7 becomes "007".
                builder.Append(bzqs.Substring(bzqs.Length - 3, 3));

                builder.Append(Config.IdentifierBit);

                builder.Append("00000");

                builder.Append("1");

                builder.Append("A");

                builder.Append(e.spmc);

                builder.Append("B");

                builder.Append("0");

                content.Append(builder.ToString() + "\r\n");
                builder.Clear();
                index++;
            });

            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhpluversion.ini", "PLU_VERSION\t1", Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhsend.txt", content.ToString(), Encoding.Default);

            // The literal "\\\\" puts two backslash characters between the folder and the file
            // name.
            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhplupathname.ini"
                                        , "_PLU_PATH_\t" + GetExecutiveProgramPath() + "\\\\" + "dhsend.txt"
                                        , Encoding.Default);
        }

        // Same layout as TaskTMBZ_5, except that the price has 6 digits (fitting up to 9999.99)
        // and the version is 2.
        void TaskTMBZ_6()
        {
            StringBuilder content = new StringBuilder();
            int index = 1;
            this.SendGoods.ForEach(e =>
            {
                string sxh = "0000" + index;
                string pluPrice = "000000" + (Convert.ToDouble(e.PushPrice) * 100).ToString("F0");
                string pluNo = "000000" + (e.plu);
                // bzqts is concatenated directly; a null value adds nothing, so the result is
                // "000", the same as 0 gives in the other builders.
                string bzqs = "000" + e.bzqts;
                StringBuilder builder = new StringBuilder();
                builder.Append(pluNo.Substring(pluNo.Length - 4, 4));
                builder.Append(pluNo.Substring(0, 6));
                builder.Append(pluPrice.Substring(pluPrice.Length - 6, 6));
                builder.Append(e.sxjjfs == PricingMethodType.Weighing ? "0" : "1");//0是按重量，1是件数
                builder.Append(bzqs.Substring(bzqs.Length - 3, 3));
                builder.Append(Config.IdentifierBit);
                builder.Append("00000");
                builder.Append("1");
                builder.Append("A");
                builder.Append(e.spmc);
                builder.Append("B");
                builder.Append("0");

                content.Append(builder.ToString() + "\r\n");
                builder.Clear();
                index++;
            });

            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhpluversion.ini", "PLU_VERSION\t2", Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhsend.txt", content.ToString(), Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\" + "dhplupathname.ini"
                                         , "_PLU_PATH_\t" + GetExecutiveProgramPath() + "\\\\" + "dhsend.txt"
                                         , Encoding.Default);
        }

        // Maps a model name to the type code written to dhip.ini and used to choose the record
        // format: "1" and "2" for the two TMBZ names, and "3" for any other value, null included.
        string GetType(string xh)
        {
            switch (xh)
            {
                case "TMBZ-5位单价":
                    return "1";

                case "TMBZ-6位单价":
                    return "2";

                default:
                    return "3";
            }
        }
    }
}
