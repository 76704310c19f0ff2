/*
 * Reads the tab-separated task files in one task directory into objects, and appends per-scale
 * result lines to a result file. The constructor fixes the paths to dev.txt, goods.txt and
 * config.txt. ReadDevs, ReadGoods and ReadConfig re-read their file on every call, so subclasses
 * can call them repeatedly and see the current contents. Subclasses override ExecuteTask to
 * prepare input files, trigger a send and report through WriteResult, which appends so that
 * several calls in one run accumulate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace eScaleApi.ProxyApp
{
    /// <summary>
    /// 基础任务执行类
    /// </summary>
    public abstract class BaseSendData
    {

        private readonly string _taskDir;
        private readonly string _devPath;
        private readonly string _goodsPath;
        private readonly string _configPath;

        public BaseSendData(string taskDir)
        {
            _taskDir = taskDir;

            // Paths are joined with a backslash, so taskDir is expected without a trailing
            // separator.
            _devPath = _taskDir + "\\dev.txt";
            _goodsPath = _taskDir + "\\goods.txt";
            _configPath = _taskDir + "\\config.txt";
        }
        /// <summary>
        /// 读取电子秤参数
        /// </summary>
        /// <returns></returns>
        public DevParConfig ReadConfig()
        {
            // Only the first line is used because the loop returns on its first pass; an empty
            // file gives null. A line with fewer than three tab fields throws
            // IndexOutOfRangeException.
            var lines = File.ReadAllLines(_configPath);

            foreach (var item in lines)
            {
                var fields = item.Split('\t');
                string cwbm = fields[0];
                var identifierBit = fields[1];
                string barcodeFormatCode = fields[2];

                return new DevParConfig
                {
                    barcodeFormatCode = barcodeFormatCode,
                    cwbm = cwbm,
                    IdentifierBit = identifierBit
                };
            }
            return null;
        }


        /// <summary>
        /// 读取电子秤信息
        /// </summary>
        /// <returns></returns>
        public List<ScaleDevice> ReadDevs()
        {
            var list = new List<ScaleDevice>() { };

            // Each line needs six tab-separated columns in the order read below. Fewer throw
            // IndexOutOfRangeException, and a blank line counts as fewer.
            var lines = File.ReadAllLines(_devPath);

            foreach (var item in lines)
            {
                var fields = item.Split('\t');

                var id = fields[0];
                var name = fields[1];
                var address = fields[2];
                var port = fields[3];
                var brand = fields[4];
                var model = fields[5];

                var device = new ScaleDevice
                {
                    Id = id,
                    Address = address,
                    Brand = brand,
                    Model = model,
                    Name = name
                };

                // An empty port column leaves Port null, while a non-numeric one makes
                // Convert.ToInt32 throw FormatException.
                if (!string.IsNullOrEmpty(port))
                {
                    device.Port = Convert.ToInt32(port);
                }

                list.Add(device);

            }
            return list;
        }

        public List<SendGoods> ReadGoods()
        {
            var list = new List<SendGoods>() { };

            // Each line needs eight tab-separated columns. The price column is required: an empty
            // or unparsable price makes Convert.ToDecimal throw. An empty shelf-life column leaves
            // bzqts null.
            var lines = File.ReadAllLines(_goodsPath);

            foreach (var item in lines)
            {
                var fields = item.Split('\t');

                var plu = fields[0];
                //商品名称
                var spmc = fields[1];
                //商品价格
                var sale_price = fields[2];
                //保质期天数
                var bzqts = fields[3];
                /// 包装规格
                var bzgg = fields[4];
                /// 商品描述
                var describe_goods = fields[5];
                ///保存条件
                var bctj = fields[6];
                //称重计价方式
                var sxjjfs = fields[7];


                var goods = new SendGoods
                {
                    plu = plu,
                    bctj = bctj,
                    bzgg = bzgg,
                    describe_goods = describe_goods,
                    PushPrice = Convert.ToDecimal(sale_price),
                    spmc = spmc,
                    sxjjfs = sxjjfs,
                };
                if (!string.IsNullOrEmpty(bzqts))
                {
                    goods.bzqts = Convert.ToInt32(bzqts);
                }

                list.Add(goods);
            }
            return list;
        }


        public void WriteResult(StringBuilder stringBuilder)
        {
            // The text is written as UTF-8 without a BOM. FileMode.Append creates the file on the
            // first call and extends it on later calls. FileShare.ReadWrite lets other processes
            // open it while it is being written.
            var bytes = Encoding.UTF8.GetBytes(stringBuilder.ToString());
            //追加写入：大华按秤型分组多次查询，每台秤的结果都要保留
            using (Stream stream = new FileStream(_taskDir + "/ProxyReuslt.txt", System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
        }

        /// <summary>
        /// 获取执行脚本路径
        /// </summary>
        /// <returns></returns>
        public string GetExecutiveProgramPath()
        {
            // Subclasses put their device input and status files here, apart from _taskDir; the
            // two coincide when the constructor receives Application.StartupPath.
            return Application.StartupPath;
        }

        /// <summary>
        /// 执行发送任务
        /// </summary>
        public virtual void ExecuteTask() { }

    }

    /// <summary>
    /// Holds the fields of config.txt's first line; every property defaults to an empty string
    /// instead of null.
    /// </summary>
    public class DevParConfig
    {

        public string cwbm { get; set; } = string.Empty;

        public string IdentifierBit { get; set; } = string.Empty;

        public string barcodeFormatCode { get; set; } = string.Empty;
    }

}
