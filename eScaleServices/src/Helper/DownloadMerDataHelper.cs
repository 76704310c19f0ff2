/*
 * Replaces the local commodity and barcode tables with a paged download from the server, and
 * reports whether such a download is running. Progress is kept in the DownLoadResource row named
 * ALL. That row is set to 1 before the tables are cleared and set back to 0 in the same batch as
 * the last page. A named mutex keeps downloads from overlapping, and it is the fallback signal
 * when that row is absent. The download runs on a background task that retries the whole job until
 * one pass finishes.
 */
using DALRIRIA.Utils.Utils;
using eScaleServices.Configs;
using eScaleServices.DataBase;
using eScaleServices.Helper;
using eScaleServices.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace eScaleServices.Helper
{
    public class DownloadMerDataHelper
    {
        private const string IsServiceDownLoadKey = "eScaleServices.IsServiceDownLoad";
        public static bool IsServiceDownLoad
        {
            get
            {
                try
                {
                    // DownLoadDataAsync writes this row, so once any download has started, this
                    // flag decides the answer rather than the mutex.
                    var dt = SQLiteHelper.GetDataTable("SELECT IsDowning FROM DownLoadResource WHERE ResourceName='ALL'");
                    if (dt.Rows.Count > 0)
                    {
                        return Convert.ToString(dt.Rows[0]["IsDowning"]) == "1";
                    }
                    else
                    {
                        // A named mutex is visible machine-wide, so a download holding it in
                        // another process also reads as running.
                        using (Mutex mutex = new Mutex(false, IsServiceDownLoadKey))
                        {
                            // 能取得互斥量说明没有正在进行的下载
                            bool isExist = mutex.WaitOne(1);
                            if (isExist)
                            {
                                mutex.ReleaseMutex();
                                return false;
                            }
                            else
                            {
                                return true;
                            }

                        }
                    }
                }
                catch
                {
                    // Any error while checking, such as a missing table, is reported as not
                    // downloading.
                    return false;
                }
            }
        } 

        public static Task DownLoadDataAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // If the mutex is not taken within a second, the using block disposes it and the
                // loop tries again at once, so this task waits for a running download to end and
                // then runs its own.
                while (true)
                {
                    
                    try
                    {
                        using (Mutex mutex = new Mutex(false, IsServiceDownLoadKey))
                        {
                            bool isExist = mutex.WaitOne(1000);
                            if (isExist)
                            {
                                // Released in finally, so a failed page does not leave the mutex abandoned.
                                try
                                {
                                    var dt = DateTime.Now;
                                    string sql = DbToolHelper.GenerateInsertOrUpdateSql<DownLoadResource>(
                                       new DownLoadResource { IsDowning = "1", ResourceName = "ALL", BeginDate = dt, EndDate = null }, "DownLoadResource");
                                    // Clearing both tables and setting IsDowning to 1 go in one
                                    // call. After a failed pass the flag stays 1 until a later
                                    // pass completes, and each retry starts again from empty
                                    // tables.
                                    SQLiteHelper.ExecuteNonQuery(@"DELETE FROM BMZX_SPB;DELETE FROM BMZX_DTMB;" + sql);
                                    int pageIndex = 0;
                                    while (true)
                                    {
                                        // currentPage is one-based, so pageIndex 0 requests page
                                        // 1, 1000 commodities at a time.
                                        var resApi1 = HttpClientUtil.PostJson<ResultApiData<PageDataDto<GoodsInfoDto>>>(WebApiConfig.SERVER_HOST + "/Commodity/List", Session.UserInfo.GetHeaderAuthorization(),
                   new QrCommodityPageDto
                   {
                       currentPage = pageIndex + 1,
                       pageSize = 1000,
                       isPlu = null,
                       lbbm = string.Empty,
                       unifyCode = string.Empty
                   });
                                        //请求失败时抛出，整个下载重试
                                        if (resApi1.IsSuccess())
                                        {
                                            string sql_spb = "";
                                            foreach (var item in resApi1.data.rows)
                                            {
                                                sql_spb += DbToolHelper.GenerateInsertSql(item, "BMZX_SPB");
                                                // Each commodity adds one BMZX_DTMB row per barcode
                                                // in multiple_barCodes; a null list throws and
                                                // restarts the whole download.
                                                var temList = item.multiple_barCodes.Select(tm => new BMZX_DTMB { SPBM = item.spbm, TM = tm}).ToArray();
                                                foreach (var items in temList)
                                                {
                                                    sql_spb += DbToolHelper.GenerateInsertSql(items, "BMZX_DTMB");
                                                }
                                            }
                                            // With 2500 commodities and a reported PageCount of 3,
                                            // pages 1 and 2 are written as they arrive, and page 3
                                            // is written together with the reset flag, so
                                            // IsDowning turns 0 only once the last rows are
                                            // stored.
                                            if (resApi1.data.currentPage >= resApi1.data.PageCount)
                                            {
                                                // BeginDate reuses the start time, so the finished
                                                // row still records when the pass began.
                                                string sql1 = DbToolHelper.GenerateInsertOrUpdateSql<DownLoadResource>(
                                                    new DownLoadResource { IsDowning = "0", ResourceName = "ALL", EndDate = DateTime.Now, BeginDate = dt }, "DownLoadResource");
                                                SQLiteHelper.ExecuteNonQuery(sql_spb + sql1);
                                                break;
                                            }
                                            else
                                            {
                                                SQLiteHelper.ExecuteNonQuery(sql_spb);
                                            }
                                        }
                                        pageIndex++;
                                    }
                                }
                                finally
                                {
                                    mutex.ReleaseMutex();
                                }
                                // Returning ends the task after one completed pass; the outer loop
                                // repeats only when the mutex was not taken or the pass threw.
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleMessage(ex, false);
                        // A failed download is retried a minute later.
                        Thread.Sleep(1000 * 60);
                    }
                }
            });
            
        }
    }
}
