/*
 * Runs the service's HTTP host, helpers and background services against the Office back end and
 * scales reached at loopback addresses. It then checks the local SQLite database, the files each
 * scale address received under ScaleModule/received, and the records Office.Server collects in
 * Logs, PriceTags and OnlineStatus. The static constructor logs in and starts a single HTTP server
 * on port 18190, which the HTTP tests reach through Host. Tests share that database and those
 * collections, so they use their own task ids or guids, count only records added after a saved
 * index, and clear a scale's folder before sending. Background work is awaited by polling with
 * Office.WaitFor.
 */
using DALRIRIA.Utils.Utils;
using eScaleApi.Module;
using eScaleServices.DataBase;
using eScaleServices.Helper;
using eScaleServices.LocalServices;
using eScaleServices.Models;
using eScaleServices.NetworkServices;
using eScaleServices.ServiceChange;
using Service.CustomHttpServer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace eScale.Tests
{
    /// <summary>
    /// Windows 服务的各项工作，经服务自己的类，对商户后台与电子秤的替身运行
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// The base URL must carry the same port HttpServer listens on; each action name and query
        /// string is appended to it, as in Host + "QueryProgress?taskId=none".
        /// </summary>
        private const string Host = "http://127.0.0.1:18190/HairBalanceService/";
        private static readonly CHttpServer HttpServer = new CHttpServer(18190, new HairBalanceService());

        /// <summary>
        /// Runs once, before the first test touches a static member, so Office.Login and the server
        /// start come before any request sent to Host.
        /// </summary>
        static ServiceTests()
        {
            Office.Login();
            HttpServer.Start();
        }

        private static string Received(string ip, string file) => ScaleDriverTests.Received(ip, file, System.Text.Encoding.Default);

        /// <summary>
        /// Deletes the scale's received folder with its contents, so a later Contains check sees
        /// only what the current test sent; a missing folder is left alone.
        /// </summary>
        private static void ClearScale(string ip)
        {
            var dir = Path.Combine(Application.StartupPath, "ScaleModule", "received", ip);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        [Fact]
        public void Tables_CreateMissingTablesAndColumns()
        {
            // Removing the database file and then creating REQUEST_TASK with only TASK_ID gives a
            // partial schema; File.Delete does not throw when the file is already absent.
            File.Delete(Path.Combine(Application.StartupPath, "eScaleServices.db"));
            SQLiteHelper.ExecuteNonQuery("CREATE TABLE REQUEST_TASK(TASK_ID TEXT)");
            Tables.SynchronizationTable();
            // The second call checks that synchronising an up-to-date schema runs again without
            // error; the SELECT of SOURCE and DATE below would throw if the columns had not been
            // added.
            Tables.SynchronizationTable();

            RequestTaskHelper.AddTask(new NSSendElectronicScaleDto { taskId = "t-tables", source = "测试", devIdList = new List<string> { "1" }, goodsCodeList = new List<string> { "100001" } });
            Assert.True(RequestTaskHelper.IsExistTask("t-tables"));
            Assert.Equal("测试", SQLiteHelper.GetDataTable("SELECT SOURCE,DATE FROM REQUEST_TASK WHERE TASK_ID=@ID", new SQLiteParameter("@ID", "t-tables")).Rows[0].Field<string>("SOURCE"));
        }

        [Fact]
        public void HttpHost_BindsQueryAndBody_AndWrapsErrors()
        {
            // A task id with no record is answered with success and an empty device list, not with
            // an error.
            var progress = HttpClientUtil.Get<ResultApiData<List<ScaleDevice>>>(Host + "QueryProgress?taskId=none", null);
            Assert.True(progress.success);
            Assert.Empty(progress.data);

            // A GET to an action the other requests reach by POST comes back as success false
            // inside the usual envelope rather than as an HTTP exception.
            var wrongVerb = HttpClientUtil.Get<ResultApiData<bool>>(Host + "SendElectronicScale", null);
            Assert.False(wrongVerb.success);

            var unknownScale = HttpClientUtil.PostJson<ResultApiData<bool>>(Host + "SendElectronicScale", new NSSendElectronicScaleDto { taskId = "t-host1", devIdList = new List<string> { "999" }, goodsCodeList = new List<string> { "100001" } });
            Assert.Equal("未找到设备信息！", unknownScale.msg);
            var unknownGoods = HttpClientUtil.PostJson<ResultApiData<bool>>(Host + "SendElectronicScale", new NSSendElectronicScaleDto { taskId = "t-host2", devIdList = new List<string> { "5" }, goodsCodeList = new List<string> { "999999" } });
            Assert.Equal("未找到商品信息", unknownGoods.msg);
            var noStore = HttpClientUtil.PostJson<ResultApiData<bool>>(Host + "SendElectronicPrice", new NSSendElectronicPriceDto { taskId = "t-host3", lsdhList = new List<string>(), goodsCodeList = new List<string> { "100001" } });
            Assert.Equal("未传入门店", noStore.msg);
        }

        [Fact]
        public void SendElectronicScale_ReachesScales_AndProgressShowsEachScale()
        {
            ClearScale("127.0.0.15");
            ClearScale("127.0.0.16");
            // Scale 5 appears twice; the progress check below expects 5 and 6 once each, in
            // first-seen order.
            var request = new NSSendElectronicScaleDto { taskId = "t-send", source = "测试", devIdList = new List<string> { "5", "6", "5" }, goodsCodeList = new List<string> { "100001", "300002" } };
            // data true only means the request was accepted; delivery to the scales goes on in the
            // background, hence the polling that follows.
            Assert.True(HttpClientUtil.PostJson<ResultApiData<bool>>(Host + "SendElectronicScale", request).data);

            List<ScaleDevice> devs = null;
            // Polls QueryProgress until every device reports Success; on timeout the assertion
            // message joins each device's status message from the last poll.
            Assert.True(Office.WaitFor(() =>
            {
                devs = HttpClientUtil.Get<ResultApiData<List<ScaleDevice>>>(Host + "QueryProgress?taskId=t-send", null).data;
                return devs.All(d => d.Status.Status == ScaleDevice.SendStatus.Success);
            }), string.Join(";", devs.Select(d => d.Status.Message)));
            Assert.Equal(new[] { "5", "6" }, devs.Select(d => d.Id));
            Assert.Contains("红富士苹果", Received("127.0.0.15", "Plu_HuiHong.txt"));
            Assert.Contains("烤鸭", File.ReadAllText(Path.Combine(Application.StartupPath, "ScaleModule", "received", "127.0.0.16", "plu_import.csv"), System.Text.Encoding.GetEncoding("gbk")));
            Assert.True(Office.WaitFor(() => Office.Server.Logs.Count(l => (string)l["oper_source"] == "测试" && (int)l["status"] == (int)Status.Success) == 2));

            Assert.Equal("请求ID重复！", HttpClientUtil.PostJson<ResultApiData<bool>>(Host + "SendElectronicScale", request).msg);
        }

        [Fact]
        public void SendElectronicPrice_PushesStoreTagVendors()
        {
            // Price tags from other tests stay in the shared list, so only records added after
            // this count are compared.
            var start = Office.Server.PriceTags.Count;
            var request = new NSSendElectronicPriceDto { taskId = "t-price", source = "测试价签", lsdhList = new List<string> { "0002" }, goodsCodeList = new List<string> { "500002" } };
            Assert.True(HttpClientUtil.PostJson<ResultApiData<bool>>(Host + "SendElectronicPrice", request).data);

            Assert.True(Office.WaitFor(() => Office.Server.Logs.Count(l => (string)l["oper_source"] == "测试价签") == 3));
            // Pairs vendor with store, drops repeats and sorts, so the check holds whatever the
            // push order and however many records each vendor sent.
            var pushed = Office.Server.PriceTags.Skip(start).Select(p => (string)p["vendor"] + ":" + (string)p["store"]).Distinct();
            Assert.Equal(new[] { "BaoZi:0002", "YiJieTong:0002" }, pushed.OrderBy(p => p));
        }

        [Fact]
        public void AutoSendScale_GroupWithoutSuccessDoesNotStopLaterGroups()
        {
            ClearScale("127.0.0.15");
            // A device whose brand has no driver is listed before the working HuiHong scale, so
            // its failure comes first and the test shows the later device is still sent.
            var noDriver = new ScaleDevice { Id = "90", Name = "无驱动", Address = "127.0.0.90", Brand = "无驱动", CWBM = "0002" };
            var huiHong = new ScaleDevice { Id = "5", Name = "汇宏秤1", Address = "127.0.0.15", Brand = "汇宏", CWBM = "0002", ClassCode = "01" };
            SendScaleHelper.AutoSendScale("0002", new List<ScaleDevice> { noDriver, huiHong }, SendScaleHelper.GetGoodsList(new[] { "100001", "300002" }, true), "测试补传", false, true, true);

            Assert.Equal(ScaleDevice.SendStatus.Success, huiHong.Status.Status);
            Assert.Contains("红富士苹果", Received("127.0.0.15", "Plu_HuiHong.txt"));
            Assert.DoesNotContain("卤牛肉", Received("127.0.0.15", "Plu_HuiHong.txt"));
        }

        [Fact]
        public void DataConvert_TreeOfStoresAndScales_AndStorePrices()
        {
            // The tree starts at level 0 with a root whose CWBM is -1; stores 0001 and 0002 sit
            // under it in that order, and store 0002 holds scales 5, 6 and 7.
            var tree = DataConvertHelper.GetTreeNodes(DataConvertHelper.GetStoreAndDevList(), 0);
            Assert.Equal("-1", tree[0].CWBM);
            Assert.Equal(new[] { "0001", "0002" }, tree[0].Children.Select(s => s.CWBM));
            Assert.Equal(new[] { "5", "6", "7" }, tree[0].Children[1].Children.Select(s => s.ElectronicScale.id));
            // Selecting only the store node makes GetSelectDevList yield its three scales, while
            // store 0001 yields none.
            tree[0].Children[1].IsSelected = true;
            Assert.Equal(3, tree[0].Children.SelectMany(s => s.GetSelectDevList()).Count());

            // With store 0002 given, the goods keep input order, carry the prices pushed for that
            // store and get cwbm 0002; 300002 is the one counted by piece.
            var goods = DataConvertHelper.ToScaleGoods(SendScaleHelper.GetGoodsList(new[] { "100001", "100002", "300002" }), null, "0002");
            Assert.Equal(new[] { 5.5m, 6.6m, 22.0m }, goods.Select(g => g.PushPrice));
            Assert.Equal(new PricingMethodType?[] { PricingMethodType.Weighing, PricingMethodType.Weighing, PricingMethodType.PieceCounting }, goods.Select(g => g.sxjjfs));
            Assert.All(goods, g => Assert.Equal("0002", g.cwbm));
        }

        [Fact]
        public void AddLocalLog_KeepsOnlyFailedScales()
        {
            var guid = Guid.NewGuid().ToString();
            // Scale 5 succeeded and scale 6 failed; only scale 6's row is expected in PLU_LOG.
            ServerLogHelper.AddLocalLog(new PluLogMainDto
            {
                devList = new[]
                {
                    new PluLogDto { guid = guid, xh = 1, dev_id = 5, cwbm = "0002", status = Status.Success, mdtime = DateTime.Now },
                    new PluLogDto { guid = guid, xh = 2, dev_id = 6, cwbm = "0002", status = Status.Fail, mdtime = DateTime.Now },
                },
                details = new[] { new PluLogDetailsDto { guid = guid, xh = 1, spbm = "100001" } }
            });
            var rows = SQLiteHelper.GetDataTable("SELECT DEV_ID FROM PLU_LOG WHERE GUID=@GUID", new SQLiteParameter("@GUID", guid));
            // SQLite integer columns come back as Int64, so DEV_ID is read as long.
            Assert.Equal(new long[] { 6 }, rows.Rows.Cast<DataRow>().Select(r => r.Field<long>("DEV_ID")));
        }

        [Fact]
        public void SendErrorHandleService_ResendsFailedScale_AndWarnsWhenClassHasNoGoods()
        {
            ClearScale("127.0.0.15");
            var guid = Guid.NewGuid().ToString();
            var noGoods = Guid.NewGuid().ToString();
            // 汇宏秤5 补传苹果；大华秤2 只收 01|02 类别，卤牛肉(0301)筛选后无商品，只上传警告日志
            SQLiteHelper.ExecuteNonQuery("INSERT INTO PLU_LOG(MESSAGE,MDTIME,GUID,CWBM,XH,DEV_ID) VALUES('失败',@MDTIME,@GUID,'0002',1,5);INSERT INTO PLU_LOG_MX(GUID,SPBM,XH) VALUES(@GUID,'100001',1);"
                + "INSERT INTO PLU_LOG(MESSAGE,MDTIME,GUID,CWBM,XH,DEV_ID) VALUES('失败',@MDTIME,@NOGOODS,'0001',1,2);INSERT INTO PLU_LOG_MX(GUID,SPBM,XH) VALUES(@NOGOODS,'300001',1)",
                new SQLiteParameter("@MDTIME", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), new SQLiteParameter("@GUID", guid), new SQLiteParameter("@NOGOODS", noGoods));
            // The service picks up the two failed rows inserted above; their PLU_LOG_MX detail
            // rows disappearing is taken as the sign that both were handled.
            var service = new SendErrorHandleService();
            service.Start();
            try
            {
                Assert.True(Office.WaitFor(() => SQLiteHelper.GetDataTable("SELECT GUID FROM PLU_LOG_MX WHERE GUID IN (@GUID,@NOGOODS)", new SQLiteParameter("@GUID", guid), new SQLiteParameter("@NOGOODS", noGoods)).Rows.Count == 0));
                // Scale 2's class filter leaves no goods, so instead of a send the service uploads
                // a warning log for dev_id 2.
                Assert.True(Office.WaitFor(() => Office.Server.Logs.Any(l => (string)l["message"] == "设备绑定的类别无商品下发" && (int)l["dev_id"] == 2)));
            }
            finally
            {
                // Stopped in finally so the background service does not keep running into later
                // tests when an assertion fails.
                service.Stop();
            }
            Assert.Contains("红富士苹果", Received("127.0.0.15", "Plu_HuiHong.txt"));
        }

        [Fact]
        public void DevsStatusService_UploadsChangedOnlineStatus()
        {
            var service = new DevsStatusService();
            service.Start();
            try
            {
                Assert.True(Office.WaitFor(() => Office.Server.OnlineStatus.Count >= 7));
            }
            finally
            {
                service.Stop();
            }
            Assert.All(Office.Server.OnlineStatus, s => Assert.Equal("1", (string)s["onlineStatus"]));
        }

        [Fact]
        public void ChangePollers_PushIncrementsToScalesAndTags_AndKeepMaxId()
        {
            // Deleting DataChange.ini drops the saved values, so the pollers start over and the
            // file is written afresh with the last ids they processed.
            File.Delete(Path.Combine(Application.StartupPath, "Session", "DataChange.ini"));
            ClearScale("127.0.0.12");
            ClearScale("127.0.0.17");
            var tags = Office.Server.PriceTags.Count;
            // Starts the change pollers; the wait below ends when DataChange.ini holds the
            // expected value for CommodityChange, MultipleBarcodeChange and StoreCommodityChange.
            ServiceChangeFactory.Start();
            var ini = Path.Combine(Application.StartupPath, "Session", "DataChange.ini");
            try
            {
                Assert.True(Office.WaitFor(() => new[] { "CommodityChange=13", "MultipleBarcodeChange=21", "StoreCommodityChange=32" }
                    .All(line => File.Exists(ini) && File.ReadAllText(ini).Contains(line))));
            }
            finally
            {
                ServiceChangeFactory.Stop();
            }
            // 商品主档变动：苹果(0101)到类别 01|02 的大华秤；门店变动：烤鸭(0302)只到 0002 店类别 03|04 的大华秤
            Assert.Contains("红富士苹果", Received("127.0.0.12", "dhsend.txt"));
            Assert.Contains("烤鸭", Received("127.0.0.17", "dhsend.txt"));
            // 同样推送到两个门店的电子价签
            var pushed = Office.Server.PriceTags.Skip(tags).Select(p => (string)p["vendor"]).Distinct();
            Assert.Equal(new[] { "BaoZi", "HangShuo", "YiJieTong", "YiTaiLe" }, pushed.OrderBy(v => v));
        }

        [Fact]
        public void TimedCleaningTasks_RemovesOnlyFinishedTasks()
        {
            RequestTaskHelper.AddTask(new NSSendElectronicScaleDto { taskId = "t-pending", source = "测试", devIdList = new List<string> { "1" }, goodsCodeList = new List<string>() });
            RequestTaskHelper.AddTask(new NSSendElectronicScaleDto { taskId = "t-done", source = "测试", devIdList = new List<string> { "2" }, goodsCodeList = new List<string>() });
            // Marks every device of t-done with STATUS '1', which the test treats as finished,
            // while t-pending's devices keep their initial status.
            SQLiteHelper.ExecuteNonQuery("UPDATE REQUEST_DEVS SET STATUS='1' WHERE TASK_ID='t-done'");
            RequestTaskHelper.TimedCleaningTasks();

            // Removal is awaited with WaitFor, so the test does not assume it has finished when
            // TimedCleaningTasks returns.
            Assert.True(Office.WaitFor(() => !RequestTaskHelper.IsExistTask("t-done")));
            Assert.True(RequestTaskHelper.IsExistTask("t-pending"));
        }

        [Fact]
        public void DownLoadData_FillsLocalGoods()
        {
            // DownLoadResource is emptied before the download, and IsServiceDownLoad must be false
            // both before it starts and after it ends.
            SQLiteHelper.ExecuteNonQuery("DELETE FROM DownLoadResource");
            Assert.False(DownloadMerDataHelper.IsServiceDownLoad);

            // Wait returns false after one minute instead of blocking, so a stuck download fails
            // the test.
            Assert.True(DownloadMerDataHelper.DownLoadDataAsync().Wait(TimeSpan.FromMinutes(1)));
            Assert.Equal(12L, SQLiteHelper.ExecuteScalar("SELECT COUNT(1) FROM BMZX_SPB"));
            Assert.Equal(4L, SQLiteHelper.ExecuteScalar("SELECT COUNT(1) FROM BMZX_DTMB"));
            Assert.False(DownloadMerDataHelper.IsServiceDownLoad);
        }
    }
}
