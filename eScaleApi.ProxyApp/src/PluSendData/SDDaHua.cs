/*
 * Pushes the goods list to networked scales through a native library, one scale model at a time.
 * WriteDevice groups the devices from dev.txt by Model and writes that group's addresses to
 * dhip.ini. It then calls one of three builders, which format every item into a line, write the
 * data file and two small ini files that point at it, and call the native send. After each send,
 * QueryStatus reads Return.txt from the executable directory and appends one line per recognised
 * scale. The result file therefore grows by one batch per model group.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace eScaleApi.ProxyApp.PluSendData
{
    /// <summary>
    /// 大华电子秤PLU发送
    /// </summary>
    public class SDDaHua : BaseSendData
    {

        /// <summary>
        /// Takes no arguments: the native call finds its input only through the files written just
        /// before it. Its return value is not examined, and outcomes are read from Return.txt
        /// instead.
        /// </summary>
        [DllImport("DhScalePluNet.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int dhSendPluDefault();


        public SDDaHua(string taskDir) : base(taskDir)
        {

        }

        public override void ExecuteTask()
        {

            WriteDevice();

        }

        public void QueryStatus()
        {
            var sb = new StringBuilder();

            // If the status file is absent, every device in dev.txt is reported as failed with a
            // library-call error, not only the current model group.
            if (File.Exists(GetExecutiveProgramPath() + "\\Return.txt") == false)
            {
                foreach (var item in ReadDevs())
                {
                    sb.AppendLine($"{item.Id}\t{0}\tFail\tdll调用异常");

                }
                WriteResult(sb);
                return;
            }


            // CRLF pairs become '|' so the split gives one entry per line; the empty entry left by
            // a trailing newline is skipped below.
            var errString = File.ReadAllText(GetExecutiveProgramPath() + "\\Return.txt").Replace("\r\n", "|");

            var errstrlines = errString.Split('|');

            foreach (var errLine in errstrlines)
            {
                if (string.IsNullOrEmpty(errLine))
                {
                    continue;
                }

                var lines = errLine.Split('\t');

                var ip = string.Join(".", lines[0].Split('.').Select(i => int.Parse(i)));


                //get ips
                var device = ReadDevs().Where(it => string.Join(".", it.Address.Split('.').Select(i => int.Parse(i))) == ip).FirstOrDefault();

                // Status lines whose address matches no device are skipped; dev.txt is re-read for
                // every status line.
                if (device == null)
                {
                    continue;
                }
                // Codes other than those listed add nothing, so such a scale gets no result line.
                // On success, the reported count is the number of goods lines in goods.txt, not a
                // figure returned by the scale.
                switch (lines[1])
                {
                    case "0":
                        sb.AppendLine($"{device.Id}\t{ReadGoods().Count}\tSuccess\t成功");
                        break;
                    case "-1":
                        sb.AppendLine($"{device.Id}\t{0}\tFail\t电子秤连接错误");
                        break;
                    case "-2":
                        sb.AppendLine($"{device.Id}\t{0}\tFail\t发送后,未收到秤返回信息(可能秤型号不对,对发送信息未作出响应)");
                        break;
                    case "-3":
                        sb.AppendLine($"{device.Id}\t{0}\tFail\t读SOCKET缓冲区失败");
                        break;
                    case "-4":
                        sb.AppendLine($"{device.Id}\t{0}\tFail\tIP地址转换失败");
                        break;
                    case "-10":
                        sb.AppendLine($"{device.Id}\t{0}\tFail\t发送后未收到正确的返回信息[0d0a03结束标志] (为了排除网络不稳定因素.共发3次)");

                        break;
                }

            }


            WriteResult(sb);
        }


        /// <summary>
        /// 写入电子秤信息
        /// </summary>
        protected void WriteDevice()
        {
            //将数据进行分组

            var group = ReadDevs().GroupBy(s => s.Model);

            foreach (var item in group)
            {

                // type is the same for every device in the group, because the group key is the
                // model it comes from. Models not named in GetType fall to TaskTMA07.
                var type = GetType(item.Key);

                var devices = item.ToArray();
                //写入电子称
                var sb = new StringBuilder();
                sb.Append("IP地址\t称型\r\n");

                foreach (var dev in devices)
                    sb.Append(dev.Address + "\t" + GetType(dev.Model) + "\r\n");


                // dhip.ini is overwritten for each group, so each native send sees only the
                // devices of the current model.
                File.WriteAllText(GetExecutiveProgramPath() + "\\dhip.ini", sb.ToString());


                switch (type)
                {
                    case "1": TaskTMBZ_5(); break;
                    case "2": TaskTMBZ_6(); break;
                    default: TaskTMA07(); break;
                }


                QueryStatus();
            }

        }

        protected void TaskTMA07()
        {
            var content = new StringBuilder();

            var index = 1;

            ReadGoods().ForEach(e =>
            {
                // The price becomes whole cents, left-padded with zeros so fixed-width tails can
                // be cut. For example, 12.50 gives "0000001250", and its last six characters
                // "001250" form the price field. A price of 10000.00 or more has seven cent
                // digits, and its leading digit is cut off.
                string nameNum = "0000" + index.ToString();
                //商品四位长度
                string money = "000000" + (Convert.ToDouble(e.PushPrice) * 100).ToString("F0");
                // Six pad zeros make the 4- and 7-character tails exist for any non-empty plu. For
                // example, "1234567" yields "4567" as the item number and "1234567" as the
                // barcode. An empty plu leaves six characters, and the 7-character Substring
                // throws.
                string barcode = "000000" + e.plu;
                // A null bzqts prints as an empty string, so shelf life becomes "000". 7 days
                // gives "0007" and the field "007". Values above 999 keep only their last three
                // digits.
                string shelflife = "000" + e.bzqts.ToString();

                var builder = new StringBuilder();

                /* 数据类型 取值:1P */
                builder.Append("1P");
                /* 4位 PLU商品的编号(5) 取值:PLU的商品编号 后4位(如PLU 商品编号是01234567地址为0123)*/
                builder.Append(barcode.Substring(barcode.Length - 4, 4));
                /* 1位 数据分隔符(10) 取值  A*/
                builder.Append("A");
                /* 7位 PLU商品条码(11) 取值:PLU的商品条码 */
                builder.Append(barcode.Substring(barcode.Length - 7, 7));
                /* 6位 PLU商品定价(18)*/
                builder.Append(money.Substring(money.Length - 6, 6));

                // The pricing-mode text is inserted as read, with no padding, so its length shifts
                // the position of every later field.
                builder.Append(e.sxjjfs);

                /* 2位 PLU外形直径(24)*/
                builder.Append("00");
                /* 2位 PLU外形高(26)*/
                builder.Append("00");
                /* 2位 PLU标签格式(28)*/
                builder.Append("00");

                /* 3位 保质期(30)*/
                builder.Append(shelflife.Substring(shelflife.Length - 3, 3));

                // config.txt is re-read for each item, and its IdentifierBit is inserted unpadded.
                builder.Append(ReadConfig().IdentifierBit);

                /* 2位 保质月(33)*/
                builder.Append("00");

                /* 13位 备用1 (35)*/
                builder.Append("0000000000000");

                /* 5位 备用2 (48)*/
                builder.Append("00000");

                /* 2位 影响第1打印区域数据(53)*/
                builder.Append("00");
                /* 2位 影响第2打印区域数据(55)*/
                builder.Append("01");
                /* 2位 影响第3打印区域数据(57)*/
                builder.Append("00");
                /* 2位 影响第4打印区域数据(59)*/
                builder.Append("00");
                /* 2位 影响第5打印区域数据(61)*/
                builder.Append("00");
                /* 2位 影响第6打印区域数据(63)*/
                builder.Append("00");
                /* 2位 影响第7打印区域数据(65)*/
                builder.Append("00");
                /* 2位 影响第8打印区域数据(67)*/
                builder.Append("00");
                /* 2位 影响第9打印区域数据(69)*/
                builder.Append("00");
                /* 2位 影响第10打印区域数据(71)*/
                builder.Append("00");


                /* 2位第11打印区域数据(73)*/
                builder.Append("00");
                /* 2位第12打印区域数据(75)*/
                builder.Append("00");
                /* 2位第13打印区域数据(77)*/
                builder.Append("00");
                /* 2位第14打印区域数据(79)*/
                builder.Append("00");
                /* 2位第15打印区域数据(81)*/
                builder.Append("00");
                /* 2位第16打印区域数据(83)*/
                builder.Append("00");

                /* 2位数据分隔符(85)*/
                builder.Append("##");

                /* 依第1打印区域数据对应的打印内容 取值(87) */
                builder.Append(e.spmc);


                /* 2位数据分隔符 */
                builder.Append("##");

                /* 依第2打印区域数据对应的打印内容 */
                builder.Append(e.spmc);

                /* 2位数据分隔符 */
                builder.Append("##");

                /* 依第3打印区域数据对应的打印内容 */
                builder.Append(e.spmc);

                // Each item becomes one CRLF-terminated line, and the three trailing print areas
                // all carry the goods name between "##" separators.
                content.Append(builder.ToString() + "\r\n");

                builder.Clear();

                index++;
            });


            // The version file, data file and path file are written in the system default encoding
            // before the native call reads them. The version value differs per builder, and the
            // path file names dhsend.txt as the data file.
            File.WriteAllText(GetExecutiveProgramPath() + "\\dhpluversion.ini", "PLU_VERSION\t3", Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\dhsend.txt", content.ToString(), Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\dhplupathname.ini", "_PLU_PATH_\t" + GetExecutiveProgramPath() + "\\dhsend.txt", Encoding.Default);

            var a = dhSendPluDefault();

        }


        private void TaskTMBZ_5()
        {

            var content = new StringBuilder();

            var index = 1;

            ReadGoods().ForEach(e =>
            {
                string nameNum = "0000" + index.ToString();
                //商品四位长度
                string money = "000000" + (Convert.ToDouble(e.PushPrice) * 100).ToString("F0");
                string barcode = "000000" + e.plu;
                string shelflife = "000" + e.bzqts;

                var builder = new StringBuilder();

                // Per item, the line holds the last four plu characters, then the first six
                // characters of the padded plu, which are always the six pad zeros. Next come a
                // five-digit cents price, the pricing mode, a three-digit shelf life and the
                // identifier bit. Fixed filler follows, then the name between the A and B markers.
                builder.Append(barcode.Substring(barcode.Length - 4, 4));
                builder.Append(barcode.Substring(0, 6));
                // The five-character cut drops leading digits from prices of 1000.00 or more, e.g.
                // 1234.56 becomes "123456" and then "23456".
                builder.Append(money.Substring(money.Length - 5, 5));

                builder.Append(e.sxjjfs);
                builder.Append(shelflife.Substring(shelflife.Length - 3, 3));
                builder.Append(ReadConfig().IdentifierBit);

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


            File.WriteAllText(GetExecutiveProgramPath() + "\\dhpluversion.ini", "PLU_VERSION\t1", Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\dhsend.txt", content.ToString(), Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\dhplupathname.ini", "_PLU_PATH_\t" + GetExecutiveProgramPath() + "\\\\dhsend.txt", Encoding.Default);

            var a = dhSendPluDefault();
        }

        /// <summary>
        /// Uses the same layout as TaskTMBZ_5, except that the price keeps six cents digits (12.50
        /// gives "001250") and the version file holds 2.
        /// </summary>
        private void TaskTMBZ_6()
        {
            var content = new StringBuilder();

            var index = 1;
            ReadGoods().ForEach(e =>
            {
                string nameNum = "0000" + index.ToString();
                //商品四位长度
                string money = "000000" + (Convert.ToDouble(e.PushPrice) * 100).ToString("F0");
                string barcode = "000000" + e.plu;
                string shelflife = "000" + e.bzqts;

                var builder = new StringBuilder();

                builder.Append(barcode.Substring(barcode.Length - 4, 4));
                builder.Append(barcode.Substring(0, 6));
                builder.Append(money.Substring(money.Length - 6, 6));

                builder.Append(e.sxjjfs);
                builder.Append(shelflife.Substring(shelflife.Length - 3, 3));

                builder.Append(ReadConfig().IdentifierBit);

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


            File.WriteAllText(GetExecutiveProgramPath() + "\\dhpluversion.ini", "PLU_VERSION\t2", Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\dhsend.txt", content.ToString(), Encoding.Default);

            File.WriteAllText(GetExecutiveProgramPath() + "\\dhplupathname.ini", "_PLU_PATH_\t" + GetExecutiveProgramPath() + "\\\\dhsend.txt", Encoding.Default);

            var a = dhSendPluDefault();
        }
        /// <summary>
        /// Maps a model name to the builder selector. Only the two exact model strings are
        /// recognised; anything else, including null, returns "3".
        /// </summary>
        private string GetType(string xh)
        {

            switch (xh)
            {
                case "TMBZ-5位单价":
                    return "1";
                case "TMBZ-6位单价":
                    return "2";
                default: return "3";
            }
        }
    }
}
