/*
 * Retries failed scale sends stored in the local SQLite tables, in a loop that pauses three
 * minutes after each pass. Each pass reads every PLU_LOG row, oldest MDTIME first. Rows more than
 * two days old are deleted with their PLU_LOG_MX goods list. Other rows have their scale looked up
 * through the web API and pinged, and their goods list is sent again. A row is deleted once it
 * succeeds, and the goods list goes only after no row shares its GUID. Start runs Handle on a
 * background thread and Stop aborts it.
 */
using eScaleApi.Module;
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.ServiceChange;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

namespace eScaleServices.LocalServices
{
    public class SendErrorHandleService : ITask
    {
        /// <summary>
        /// Set by Start and aborted by Stop; a second Start call replaces the reference, leaving
        /// the first thread running.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// 1000 * 60 * 3 = 180000 ms between passes.
        /// </summary>
        private const int TaskInterval = 1000 *60*3;//3分钟

        /// <summary>
        /// Endless loop that only exits when the thread is aborted. An exception anywhere in a pass
        /// ends that pass, and the rows not yet reached wait for the next one.
        /// </summary>
        private void Handle()
        {
            while (true)
            {
                try
                {
                    // Sorting by datetime(MDTIME) makes the oldest failures retry first; the whole
                    // table is read again on every pass.
                    var dt = SQLiteHelper.GetDataTable("SELECT MESSAGE,MDTIME,GUID,CWBM,XH,DEV_ID FROM PLU_LOG ORDER BY datetime(MDTIME) ASC ");
                    foreach (DataRow row in dt.Rows)
                    {
                        var cwbm = row.Field<string>("CWBM");
                        var dev_id = row.Field<Int64>("DEV_ID");
                        var guid = row.Field<string>("GUID");
                        var xh = row.Field<Int64>("XH");
                        // TimeSpan.Days counts whole days only, and Math.Abs treats future
                        // timestamps the same as past ones. A row 2 days 23 hours old gives 2 and
                        // is kept; one 3 days 1 hour old gives 3 and is deleted. If MDTIME cannot
                        // be parsed, Convert.ToDateTime throws and the pass ends.
                        var mdtime = Math.Abs((DateTime.Now - Convert.ToDateTime(row.Field<string>("MDTIME"))).Days);
                        if (mdtime > 2)//2天之前的记录都删掉
                        {
                            SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG WHERE GUID=@GUID AND XH=@XH ", new[] { new SQLiteParameter("@GUID", guid), new SQLiteParameter("@XH", xh) });
                            // Here the goods list for the GUID is removed along with the aged row,
                            // whether or not other rows still share that GUID.
                            SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG_MX WHERE GUID=@GUID", new[] { new SQLiteParameter("@GUID", guid) });
                        }
                        else
                        {
                            //获取设备信息
                            var model = GetDevInfo(cwbm, Convert.ToInt64(dev_id));
                            // The scale is no longer listed by the web API, so the retry row is
                            // removed, and its PLU_LOG_MX goods list too once no other row shares
                            // the GUID.
                            if (model == null)
                            {
                                SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG WHERE GUID=@GUID AND XH=@XH ", new[] { new SQLiteParameter("@GUID", guid), new SQLiteParameter("@XH", xh) });
                                SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG_MX WHERE GUID=@GUID AND NOT EXISTS (SELECT 1 FROM PLU_LOG WHERE GUID=@GUID)", new[] { new SQLiteParameter("@GUID", guid) });
                                // Moves on to the next row, so a scale that is gone never reaches
                                // the ping or the send.
                                continue;
                            }
                            // An unreachable scale leaves its row in place, so it is retried on
                            // later passes until it is more than two days old.
                            if (model.Ping() != System.Net.NetworkInformation.IPStatus.Success) continue;
                            if (SendGoods(guid, cwbm, model))
                            {
                                SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG WHERE GUID=@GUID AND XH=@XH ", new[] { new SQLiteParameter("@GUID", guid), new SQLiteParameter("@XH", xh) });
                                // Several device rows can share one GUID and its goods list, so
                                // the list is kept until the last of those rows has succeeded.
                                var remainDt = SQLiteHelper.GetDataTable("SELECT MESSAGE,MDTIME,GUID,CWBM,XH,DEV_ID FROM PLU_LOG WHERE  GUID=@GUID ", new[] { new SQLiteParameter("@GUID", guid) });
                                if (remainDt.Rows.Count == 0)
                                {
                                    SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG_MX WHERE GUID=@GUID", new[] { new SQLiteParameter("@GUID", guid) });
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reported, then the loop falls through to the sleep, so a failing pass still
                    // waits three minutes before the next try.
                    ExceptionHelper.HandleMessage(ex, "补传异常", false);
                }
                Thread.Sleep(TaskInterval);
            }
        }

        /// <summary>
        /// 获取设备
        /// </summary>
        /// <param name="cwbm"></param>
        /// <param name="dev_id"></param>
        /// <returns></returns>
        protected ElectronicScaleInfoDto GetDevInfo(string cwbm, long dev_id)
        {
            try
            {
                // Asks for scales matching this lsdh and dev_id with r_state "1", in one page of
                // up to 99999 rows, and takes the first match. An empty result returns null, which
                // Handle reads as the scale being gone.
                ResultApiData<PageDataDto<ElectronicScaleInfoDto>> res = DALRIRIA.Utils.Utils.HttpClientUtil.PostJson<ResultApiData<PageDataDto<ElectronicScaleInfoDto>>>(WebApiConfig.SERVER_HOST + "/ElectronicScale/List", Session.UserInfo.GetHeaderAuthorization(), new QrElectronicScaleDto { currentPage = 1, lsdh = cwbm, pageSize = 99999, r_state = "1", dev_id = dev_id.ToString() });
                if (res.IsSuccess(false))
                {
                    return res.data.rows.Length == 0 ? null : res.data.rows[0];
                }
                throw new Exception("接口异常：" + res.msg);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleMessage(ex, "获取设备信息异常", false);
                // Rethrown after reporting, so a failed lookup ends the whole pass in Handle and
                // is not treated as a missing scale.
                throw ex;
            }
        }
        /// <summary>
        /// 下发商品
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="cwbm"></param>
        /// <param name="dev"></param>
        /// <returns></returns>
        protected bool SendGoods(string guid, string cwbm, ElectronicScaleInfoDto dev)
        {
            var dt = SQLiteHelper.GetDataTable("SELECT GUID,SPBM,XH FROM PLU_LOG_MX WHERE GUID=@GUID", new[] { new SQLiteParameter("@GUID", guid) });
            var spbms = dt.Rows.Cast<DataRow>().Select(row => row.Field<string>("SPBM")).ToArray();
            // Starts from the SPBM codes stored for this GUID; if PLU_LOG_MX has no rows, spbms is
            // an empty array.
            var goodsList = SendScaleHelper.GetGoodsList(spbms, true);
            //获取类别对应的商品
            var devs = DataConvertHelper.ToScaleDevs(dev);
            goodsList = SendScaleHelper.GetDevClassGoods(devs, goodsList);
            var oper_source = "自动补传：" + guid;
            if (goodsList.Length != 0)
            {
                //开始下发
                SendScaleHelper.AutoSendScale(cwbm, new List<ScaleDevice> { devs }, goodsList, oper_source, false, true, true);
                // Success is read from the status that the send leaves on devs, not from a return
                // value.
                return devs.Status.Status == ScaleDevice.SendStatus.Success;
            }
            // Nothing is left to send once the goods are filtered by the scale's class. A warning
            // log is uploaded and true is returned, so Handle deletes the retry row instead of
            // trying it forever.
            var mainLog = new PluLogMainDto();
            mainLog.details = new PluLogDetailsDto[0];
            mainLog.devList = new PluLogDto[]
            {
                new PluLogDto
                {
                    xh = 1,
                    execution_time = 0,
                    guid = Guid.NewGuid().ToString(),
                    message = "设备绑定的类别无商品下发",
                    message_type = MessageType.AutoTransmission,
                    mdtime = DateTime.Now,
                    oper_source = oper_source,
                    status = Status.Warn,
                    cwbm = cwbm,
                    dev_id = Convert.ToInt32(dev.id),
                    dev_name = dev.name,
                    lbbm = dev.lbbm,
                    address = dev.address
                }
            };
            ServerLogHelper.AddServer(mainLog);
            return true;
        }



        #region Task

        public void Start()
        {
            _thread = new Thread(() => { Handle(); });
            // As a background thread, it does not keep the process alive at shutdown.
            _thread.IsBackground = true;
            _thread.Start();
        }

        public void Stop()
        {
            try
            {
                // Any exception from Abort is swallowed, including a NullReferenceException when
                // Start was never called.
                _thread.Abort();
            }
            catch
            { }
        }
        #endregion
    }
}
