/*
 * Sends the goods list to scales through a native library that works from two files in the
 * executable directory. WriteGoods writes one 41-column comma-separated line per item to
 * Plu_HuiHong.txt. WriteDevice writes ScaleAddress.ini with one section per scale, and ExecuteTask
 * passes the comma-joined device ids and the data file path to SendDataToScale. QueryStatus then
 * reads ScaleAddress.ini back and maps each section's RESULT= value to a result line, so this
 * order of write, send and read must be kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace eScaleApi.ProxyApp.PluSendData
{
    /// <summary>
    /// HuiHong电子秤PLU发送
    /// </summary>
    public class SDHuiHong : BaseSendData
    {
        /// <summary>
        /// Strings are marshalled as ANSI with the stdcall convention. The return value is not
        /// examined; per-scale outcomes are read from the ini file instead.
        /// </summary>
        [DllImport("TransferScale.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int SendDataToScale(string ScaleNoList, int DataType, string DataFileName, int DataFormat);

        public SDHuiHong(string taskDir) : base(taskDir)
        {

        }

        public override void ExecuteTask()
        {
            WriteGoods();

            WriteDevice();

            // The ids must match the section names WriteDevice writes; both come from the same
            // dev.txt column.
            var idsList = string.Join(",", ReadDevs().Select(item => item.Id));


            SendDataToScale(idsList, 1207, GetExecutiveProgramPath() + "\\Plu_HuiHong.txt", 0);

            QueryStatus();
        }

        public void QueryStatus()
        {

            var results = new Dictionary<string, string> { };

            var filePath = GetExecutiveProgramPath() + "\\ScaleAddress.ini";

            var lines = File.ReadAllLines(filePath);

            var key = string.Empty;

            foreach (var line in lines)
            {
                if (line == "")
                {
                    continue;
                }

                if (line.Trim() == "[CONFIG]")
                    continue;

                // Any other bracketed line starts a section keyed by its text without brackets,
                // and a repeated section name makes Dictionary.Add throw.
                if (line.Substring(0, 1) == "[" && line.Substring(line.Length - 1, 1) == "]")
                {
                    var val = line.Replace("[", "").Replace("]", "");
                    results.Add(val, "");
                    key = val;
                }
                else
                {
                    // RESULT= lines before the first section are ignored, and a later RESULT= in a
                    // section overwrites an earlier one. WriteDevice writes no RESULT= lines, so a
                    // section that gains none keeps an empty value and lands in the default
                    // branch.
                    if (line.StartsWith("RESULT=") && !string.IsNullOrEmpty(key))
                        results[key] = line.Replace("RESULT=", "");
                }
            }


            var list = ReadDevs();

            var buffer = new StringBuilder();

            foreach (var item in results)
            {
                // device is dereferenced directly, so a section whose name is not an Id in dev.txt
                // throws NullReferenceException.
                var device = list.FirstOrDefault(row => row.Id == item.Key);

                // Codes 0, 3, 4 and 5 get their own messages; any other value, including an empty
                // one, is reported as a connection error.
                switch (item.Value)
                {
                    case "0":
                        buffer.AppendLine($"{device.Id}\t{ReadGoods().Count}\tSuccess\t成功");
                        break;
                    case "3":
                        buffer.AppendLine($"{device.Id}\t{0}\tFail\t文件打开失败");
                        break;
                    case "4":
                        buffer.AppendLine($"{device.Id}\t{0}\tFail\t电子秤连接错误");
                        break;
                    case "5":
                        buffer.AppendLine($"{device.Id}\t{0}\tFail\t传输失败");
                        break;
                    default:
                        buffer.AppendLine($"{device.Id}\t{0}\tFail\t电子秤连接错误");
                        break;
                }
            }

            WriteResult(buffer);

        }

        /// <summary>
        /// 写入电子秤信息
        /// </summary>
        protected void WriteDevice()
        {
            var list = ReadDevs();

            var buffer = new StringBuilder();
            buffer.AppendLine("[CONFIG]");
            buffer.AppendLine("MEDIA=1");
            buffer.AppendLine("COMPORT=1");
            buffer.AppendLine("");

            for (int i = 0; i < list.Count; i++)
            {
                buffer.AppendLine("[" + list[i].Id + "]");
                buffer.AppendLine("NAME=" + list[i].Name);
                buffer.AppendLine("IP=" + list[i].Address);
                // A null Port prints as an empty value, giving "PORT=".
                buffer.AppendLine("PORT=" + list[i].Port.ToString());

            }

            //写入配置文件（系统 ANSI 编码，无 BOM，与商品文件相同，供厂商库读取）
            var filePath = GetExecutiveProgramPath() + "\\ScaleAddress.ini";

            File.WriteAllText(filePath, buffer.ToString(), Encoding.Default);
        }

        protected void WriteGoods()
        {

            var goodsList = ReadGoods();

            var buffer = new StringBuilder();

            // One array is reused for every row, and all 41 slots are reassigned per item, so no
            // value carries over between rows.
            var rowData = new string[41];

            for (int i = 0; i < goodsList.Count; i++)
            {
                rowData[0] = goodsList[i].plu;




                /// 条码
                rowData[1] = "0000000000000" + goodsList[i].plu;

                // Keeps the last 13 characters of the zero-padded plu: "1234567" becomes
                // "0000001234567", and a plu longer than 13 characters loses its leading
                // characters.
                rowData[1] = rowData[1].Substring(rowData[1].Length - 13, 13);

                /// 商品代码
                rowData[2] = "0";


                //自定义条码
                rowData[3] = "0";



                /// 商品描述
                rowData[4] = goodsList[i].spmc.Length > 28 ? goodsList[i].spmc.Substring(0, 28) : goodsList[i].spmc;

                /// 商品单价
                rowData[5] = goodsList[i].PushPrice.ToString("F2");

                /// 价格类型 0 计重单价 1 计数单价 2 定量单价
                rowData[6] = "0";

                /// 特价类型 0 非特价 1折扣 2 特价 
                rowData[7] = "0";

                /// 标签版本
                rowData[8] = "0";

                /// 增减次数
                rowData[9] = "0";

                /// 折扣
                rowData[10] = "0";

                /// 商品密码
                rowData[11] = "0";

                rowData[12] = "0";

                /// 交货方式
                rowData[13] = goodsList[i].sxjjfs;

                ///保质期天次
                rowData[14] = "0";

                /// 推送标志
                rowData[15] = "0";

                /// 保存条件
                rowData[16] = "0";

                /// 包装规格
                rowData[17] = "pcs";

                /// 操作者1
                rowData[18] = "1";

                /// 操作者2
                rowData[19] = "0";

                /// 操作者3
                rowData[20] = "0";

                /// 秤配置时间
                rowData[21] = "2018-6-5 12:21:23";


                //编辑2
                /// 操作者1
                rowData[22] = "1";

                /// 操作者2
                rowData[23] = "0";

                /// 操作者3
                rowData[24] = "0";

                /// 秤配置时间
                rowData[25] = "2018-6-5 12:21:23";


                //编辑3
                /// 操作者1
                rowData[26] = "1";

                /// 操作者2
                rowData[27] = "0";

                /// 操作者3
                rowData[28] = "0";

                /// 秤配置时间
                rowData[29] = "2018-6-5 12:21:23";





                /// 操作者1
                rowData[30] = "0";

                /// 操作者2
                rowData[31] = "0";

                /// 秤配置时间
                rowData[32] = "2018-6-5 12:21:23";
                /// 二次编辑时间
                rowData[33] = "2018-6-5 12:21:23";

                /// 操作者2
                rowData[34] = "0";

                /// 操作者3
                rowData[35] = "0";

                /// 操作者2
                rowData[36] = "0";

                /// 操作者3
                rowData[37] = "0"; ;

                ///
                   ///打印模板ID
                   rowData[38] = "1";


                ///
                   ///标签输出方式
                   rowData[39] = "0";

                // The last column repeats the full name, while column 4 keeps at most its first 28
                // characters.
                rowData[40] = goodsList[i].spmc;

                //换行
                buffer.AppendLine(string.Join(",", rowData));
            }

            // FileMode.Create truncates any earlier file, so only this run's goods remain.
            string path = GetExecutiveProgramPath() + "/Plu_HuiHong.txt";

            var bytes = Encoding.Default.GetBytes(buffer.ToString());

            Stream stream = new FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
            stream.Write(bytes, 0, bytes.Length);

            stream.Close();
        }
    }
}
