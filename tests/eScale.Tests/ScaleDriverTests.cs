using eScaleApi.Module;
using eScaleApi.Module.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Proxy = eScaleApi.ProxyApp.PluSendData;

namespace eScale.Tests
{
    /// <summary>
    /// 电子秤驱动：DeviceFactory 按品牌调用驱动，大华/汇宏/Digicon 经代理程序 eScaleApi.ProxyApp 发送到秤的替身
    /// </summary>
    public class ScaleDriverTests
    {
        /// <summary>
        /// Shared device parameters for every send in this class, all for store 0001.
        /// </summary>
        internal static readonly DevParConfig Config = new DevParConfig { cwbm = "0001", IdentifierBit = "2", barcodeFormatCode = "13", barcodeLength = "18" };

        /// <summary>
        /// Two goods: 1001 is weighed, at the given price with 7 shelf-life days, and 1002 is
        /// counted per piece, at 6 with 3 days. The price argument lets a test push an out-of-range
        /// price.
        /// </summary>
        internal static List<SendGoods> Goods(decimal price = 12.5m) => new List<SendGoods>
        {
            new SendGoods { plu = "1001", spbm = "200001", spmc = "苹果", PushPrice = price, bzqts = 7, sxjjfs = PricingMethodType.Weighing, bzgg = "kg", describe_goods = "红富士", bctj = "冷藏" },
            new SendGoods { plu = "1002", spbm = "200002", spmc = "面包", PushPrice = 6m, bzqts = 3, sxjjfs = PricingMethodType.PieceCounting, bzgg = "个", describe_goods = "全麦", bctj = "常温" },
        };

        /// <summary>
        /// The address also names the folder under ScaleModule/received that Received reads, so
        /// each test uses addresses of its own.
        /// </summary>
        internal static ScaleDevice Scale(string id, string ip, string brand, string model = "") =>
            new ScaleDevice { Id = id, Name = "秤" + id, Address = ip, Port = 4001, Brand = brand, Model = model, CWBM = "0001" };

        /// <summary>
        /// 秤的替身收到的文件；每次发送前清空该秤的目录
        /// </summary>
        internal static string Received(string ip, string file, Encoding encoding = null)
        {
            var path = Path.Combine(Application.StartupPath, "ScaleModule", "received", ip, file);
            // Gives null when the file is missing, which the failure tests use to show nothing was
            // sent.
            return File.Exists(path) ? File.ReadAllText(path, encoding ?? Encoding.UTF8) : null;
        }

        internal static void Send(List<SendGoods> goods, params ScaleDevice[] scales)
        {
            foreach (var scale in scales)
            {
                var dir = Path.Combine(Application.StartupPath, "ScaleModule", "received", scale.Address);
                // Deleting old output first keeps a file from an earlier run from passing as this
                // send's result.
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            var factory = new DeviceFactory(Config, scales.ToList(), progress => goods);
            // The goods callback ignores its progress argument and returns the given list; a send
            // longer than two minutes fails the test.
            Assert.True(factory.SendPluDataAsync().Wait(TimeSpan.FromMinutes(2)), "发送超时");
        }

        [Fact]
        public void DaHua_EachModelGroupReachesItsScales()
        {
            var tmbz5 = Scale("dh1", "127.0.0.2", "0012", "TMBZ-5位单价");
            var tma07 = Scale("dh2", "127.0.0.3", "大华", "TMA07");
            var goods = Goods();
            // A two-digit PLU checks zero padding. With 12.5 the weighed row reads 1001, 000000,
            // 01250, 0 for weighing and 007 days; the piece row reads 0012, 000000, 00600, 1 and
            // 003.
            goods[1].plu = "12";
            Send(goods, tmbz5, tma07);

            Assert.All(new[] { tmbz5, tma07 }, s => Assert.True(s.Status.Status == ScaleDevice.SendStatus.Success, s.Status.Message));
            // Progress ends at 2, the number of goods sent.
            Assert.Equal(2m, tmbz5.Status.Progress);
            // TMBZ-5：PLU后4位+前6位、5位单价、计价方式（称重0/计件1）、3位保质期
            var tmbz5Data = Received("127.0.0.2", "dhsend.txt");
            Assert.Contains("1001000000012500007", tmbz5Data);
            Assert.Contains("0012000000006001003", tmbz5Data);
            // TMA07：不足4位的PLU补零
            Assert.StartsWith("1P1001A0001001001250", Received("127.0.0.3", "dhsend.txt"));
            Assert.Contains("1P0012A0000012000600", Received("127.0.0.3", "dhsend.txt"));
        }

        [Fact]
        public void HuiHong_SendsPluFileToScale()
        {
            var scale = Scale("hh1", "127.0.0.4", "汇宏");
            Send(Goods(), scale);

            Assert.True(scale.Status.Status == ScaleDevice.SendStatus.Success, scale.Status.Message);
            // Read with Encoding.Default so the Chinese name compares equal; splitting on both
            // break characters drops empty entries.
            var rows = Received("127.0.0.4", "Plu_HuiHong.txt", Encoding.Default).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "1001", "0000000001001", "0", "0", "苹果", "12.50", "0" }, rows[0].Split(',').Take(7));
            // Column 14 of the bread row, the piece-counted good, is expected to be 1.
            Assert.Equal("1", rows[1].Split(',')[13]);
        }

        [Fact]
        public void Digicon_SendsCsvToScale_AndRejectsPriceOver10000()
        {
            var scale = Scale("dg1", "127.0.0.5", "Digicon", "SM-5300");
            Send(Goods(), scale);
            Assert.True(scale.Status.Status == ScaleDevice.SendStatus.Success, scale.Status.Message);
            // Read as GBK; the price appears as 12.5 here, without the two decimals the HuiHong
            // and Aclas files use.
            var csv = Received("127.0.0.5", "plu_import.csv", Encoding.GetEncoding("gbk"));
            Assert.StartsWith("1001,1001,苹果,苹果,,,12.5,0,2,13,7,", csv);

            // 代理程序抛出的异常写入 error.txt，每台秤都以该消息失败
            var expensive = Scale("dg2", "127.0.0.6", "Digicon", "SM-5300");
            // A price of 10000 is refused inside the proxy app, so the scale fails with its
            // message and no CSV is written.
            Send(Goods(10000m), expensive);
            Assert.Equal(ScaleDevice.SendStatus.Fail, expensive.Status.Status);
            Assert.Equal("1001:10000价格异常", expensive.Status.Message);
            Assert.Null(Received("127.0.0.6", "plu_import.csv"));

            // 工具没有写出结果日志就退出（缺少模板）：任务结束，秤以失败返回
            var noResult = Scale("dg4", "127.0.0.8", "Digicon", "SM-5300");
            var taskId = Guid.NewGuid().ToString("N");
            var helper = new ProxyAppHelper<eScaleApi.Module.PluSendData.SDDigicon>(taskId, new List<ScaleDevice> { noResult }, Goods(), Config);
            // The helper's constructor has already written the task folder; removing
            // plu_template.json from it before Start is what leaves the run without a result.
            File.Delete(Path.Combine(Application.StartupPath, "ProxyAppTask", taskId, "plu_template.json"));
            helper.Start();
            // Query runs on its own task, so a hang shows up as a one-minute timeout instead of
            // blocking the test run.
            Assert.True(System.Threading.Tasks.Task.Run(() => helper.Query()).Wait(TimeSpan.FromMinutes(1)), "查询未结束");
            Assert.Equal(ScaleDevice.SendStatus.Fail, noResult.Status.Status);
            Assert.Equal("Digicon程序未返回发送结果", noResult.Status.Message);
        }

        [Fact]
        public void DeviceFactory_EndsWithoutOnlineScaleOrGoods_AndStopCancelsSend()
        {
            // A null address fails as a connection error, and an online scale given an empty goods
            // list fails with the no-goods message. Both runs must still complete and raise
            // OnExecutionComplete.
            var offline = Scale("off", null, "0010");
            var noGoods = Scale("ng", "127.0.0.21", "0010");
            foreach (var run in new[] { new { scale = offline, goods = Goods() }, new { scale = noGoods, goods = new List<SendGoods>() } })
            {
                var factory = new DeviceFactory(Config, new List<ScaleDevice> { run.scale }, progress => run.goods);
                var completed = false;
                factory.OnExecutionComplete += g => completed = true;
                Assert.True(factory.SendPluDataAsync().Wait(TimeSpan.FromMinutes(1)));
                Assert.True(factory.IsTaskComplete && completed);
                Assert.Equal(ScaleDevice.SendStatus.Fail, run.scale.Status.Status);
            }
            Assert.Equal("电子秤连接错误", offline.Status.Message);
            Assert.Equal("分店信息无商品", noGoods.Status.Message);

            // 经代理程序发送时停止：发送线程被中止，秤显示用户取消，不再被结果覆盖
            var scale = Scale("dg5", "127.0.0.9", "Digicon", "SM-5300");
            var sending = new DeviceFactory(Config, new List<ScaleDevice> { scale }, progress => Goods());
            var task = sending.SendPluDataAsync();
            // Waiting for CurrentRunMethod to be set makes Stop hit a send already under way
            // rather than one not yet started.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => scale.Status.CurrentRunMethod != null, 30000));
            sending.Stop();
            Assert.True(task.Wait(TimeSpan.FromMinutes(1)));
            Assert.Equal(ScaleDevice.SendStatus.Fail, scale.Status.Status);
            Assert.Equal("用户取消", scale.Status.Message);
        }

        [Fact]
        public void Aclas_SendsTaskFileToScale()
        {
            var scale = Scale("ac1", "127.0.0.21", "0010");
            var changes = 0;
            // Counts StateChanged events to show the scale reports status changes while sending.
            scale.StateChanged += (s, e) => changes++;
            Send(Goods(), scale);
            Assert.True(scale.Status.Status == ScaleDevice.SendStatus.Success, scale.Status.Message);
            Assert.True(changes > 0);
            Assert.Equal(2m, scale.Status.Progress);
            // Rows are split on CRLF only, and row 0 is the header line.
            var rows = Received("127.0.0.21", "AclasSDK.txt", Encoding.Default).Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.StartsWith("ID\tItemCode\t", rows[0]);
            Assert.StartsWith("1001\t1001\t01\t1\t苹果\t\t\t12.50\t4\t", rows[1]);
            Assert.StartsWith("1002\t1002\t01\t1\t面包\t\t\t6.00\t10\t", rows[2]);
        }

        [Fact]
        public void YiJiaYi_SendsTaskFile_AndFailsOnNonNumericPlu()
        {
            var scale = Scale("yj1", "127.0.0.22", "0013");
            Send(Goods(), scale);
            Assert.True(scale.Status.Status == ScaleDevice.SendStatus.Success, scale.Status.Message);
            Assert.StartsWith("1001\t1001\t1\t苹果\t", Received("127.0.0.22", "SyncSDK.txt", Encoding.Default).Split('\n')[1]);

            var bad = Scale("yj2", "127.0.0.24", "壹佳一");
            var goods = Goods();
            // A non-numeric PLU makes the send fail, and no task file reaches the scale.
            goods[0].plu = "A1";
            Send(goods, bad);
            Assert.Equal(ScaleDevice.SendStatus.Fail, bad.Status.Status);
            Assert.Null(Received("127.0.0.24", "SyncSDK.txt"));
        }

        [Fact]
        public void MettlerToledo_SendsDescriptionsThenGoods()
        {
            var scale = Scale("mt1", "127.0.0.23", "0001", "bPlus");
            var goods = Goods();
            // XML-special characters check that the text comes back from ExtraText.xml unchanged
            // after parsing.
            goods[0].bctj = "冷藏<4℃&避光";
            Send(goods, scale);
            Assert.True(scale.Status.Status == ScaleDevice.SendStatus.Success, scale.Status.Message);
            Assert.Equal("成功", scale.Status.Message);
            var texts = System.Xml.Linq.XDocument.Parse(Received("127.0.0.23", "ExtraText.xml")).Descendants("ETText").Select(t => t.Value);
            Assert.Equal(new[] { "红富士", "冷藏<4℃&避光" }, texts.Take(2));
            Assert.Contains("<PLU>1002</PLU>", Received("127.0.0.23", "Item.xml"));
            // 任务结果写到该任务的 Output 目录
            var data = new DirectoryInfo(Path.Combine(Application.StartupPath, "ScaleModule", "SDMettlerToledo", "Data"));
            // Only the two newest task directories by creation time are checked, and each must
            // hold exactly one xml file under Output.
            Assert.All(data.GetDirectories().OrderByDescending(d => d.CreationTime).Take(2), d => Assert.Single(d.GetFiles("Output/*.xml")));
        }

        [Fact]
        public void ProxyAppTaskFiles_KeepEveryColumn()
        {
            var taskId = Guid.NewGuid().ToString("N");
            // Constructing the helper is enough to write the task files; the proxy-side SDDigicon
            // then reads them back from the same folder.
            new ProxyAppHelper<eScaleApi.Module.PluSendData.SDDigicon>(taskId, new List<ScaleDevice> { Scale("dg3", "127.0.0.7", "Digicon", "SM-120") }, Goods(), Config);
            var proxy = new Proxy.SDDigicon(Path.Combine(Application.StartupPath, "ProxyAppTask", taskId));

            var goods = proxy.ReadGoods();
            // sxjjfs comes back as text: 0 for the weighed good, 1 for the piece-counted one.
            Assert.Equal(new[] { "红富士", "冷藏", "0" }, new[] { goods[0].describe_goods, goods[0].bctj, goods[0].sxjjfs });
            Assert.Equal("1", goods[1].sxjjfs);
            Assert.Equal("SM-120", proxy.ReadDevs()[0].Model);
        }

        [Fact]
        public void ProxyAppConfig_ClearDirectory_CreatesMissingTaskFolder()
        {
            var taskRoot = Path.Combine(Application.StartupPath, "ProxyAppTask");
            // Removing the whole root shows that ClearDirectory creates it again when it is
            // missing.
            if (Directory.Exists(taskRoot)) Directory.Delete(taskRoot, true);
            ProxyAppConfig.ClearDirectory();
            Assert.True(Directory.Exists(taskRoot));
        }
    }
}
