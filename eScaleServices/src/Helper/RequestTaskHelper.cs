/*
 * Keeps send requests in a local SQLite store and clears them out in the background. Each task is
 * a REQUEST_TASK row plus REQUEST_DEVS and REQUEST_GOODS rows that share its TASK_ID.
 * TimedCleaningTasks starts one loop that deletes a task when none of its device rows still has
 * STATUS '0', or when it is older than 720 minutes. IsExistTask looks only at REQUEST_TASK.
 * DeleteTaskALL also clears the PLU_LOG tables.
 */
using DALRIRIA.Utils.Utils;
using eScaleApi.Module;
using eScaleServices.Configs;
using eScaleServices.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 请求任务池
    /// </summary>
    public static class RequestTaskHelper
    {
        /// <summary>
        /// 任务池字段
        /// 例String:GUID值 List<ScaleDevice>:电子秤列表
        /// </summary>
        public static readonly Dictionary<string, List<ScaleDevice>> TASK_DEVS = new Dictionary<string, List<ScaleDevice>>();

        public static readonly Dictionary<string, List<Store>> TASK_Md = new Dictionary<string, List<Store>>();

        /// <summary>
        /// Guards TimedCleaningTasks so that repeated calls start only one cleaning loop.
        /// </summary>
        private static bool _timedCleaningTasks = false;

        /// <summary>
        /// 超过12个小时未响应
        /// </summary>
        private const int MINUTES_DELETE = 720;

        /// <summary>
        /// 保存商品任务请求
        /// </summary>
        /// <param name="electronicScaleDto"></param>
        public static void AddTask(NSSendElectronicScaleDto electronicScaleDto)
        {
            // The task, device and goods rows go in as separate statements with no shared
            // transaction, so a failure part way leaves a partial task. The task row goes in last,
            // so the cleaner never finds a task whose devices are not written yet.
            foreach (var item in electronicScaleDto.devIdList)
            {
                // Each device starts with STATUS '0', and the cleaner treats that as pending. A
                // null taskId becomes "", so all such tasks share a single key.
                SQLiteHelper.ExecuteNonQuery("INSERT INTO REQUEST_DEVS(TASK_ID,DEV_ID,STATUS) VALUES(@TASK_ID,@DEV_ID,'0')", new SQLiteParameter[]
                {
                    new SQLiteParameter("@TASK_ID", electronicScaleDto.taskId ?? ""),
                    new SQLiteParameter("@DEV_ID", item ?? "")
                });
            }
            foreach (var item in electronicScaleDto.goodsCodeList)
            {
                SQLiteHelper.ExecuteNonQuery("INSERT INTO REQUEST_GOODS(TASK_ID,SPBM) VALUES(@TASK_ID,@SPBM)", new SQLiteParameter[]
                {
                    new SQLiteParameter("@TASK_ID", electronicScaleDto.taskId ?? ""),
                    new SQLiteParameter("@SPBM", item ?? "")
                });
            }
            SQLiteHelper.ExecuteNonQuery("INSERT INTO REQUEST_TASK(TASK_ID,SOURCE,DATE) VALUES(@TASK_ID,@SOURCE,@DATE)", new SQLiteParameter[]
            {
                new SQLiteParameter("@TASK_ID", electronicScaleDto.taskId ?? ""),
                new SQLiteParameter("@SOURCE", electronicScaleDto.source ?? ""),
                new SQLiteParameter("@DATE", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
            });

        }

        /// <summary>
        /// 保存价签任务请求
        /// </summary>
        /// <param name="electronicScaleDto"></param>
        public static void AddTask(NSSendElectronicPriceDto electronicScaleDto)
        {
            // Store codes from lsdhList are stored as DEV_ID, so the cleaner handles price-tag
            // tasks with the same pending-device rule. As with the scale version, the task row is
            // written last.
            foreach (var item in electronicScaleDto.lsdhList)
            {
                SQLiteHelper.ExecuteNonQuery("INSERT INTO REQUEST_DEVS(TASK_ID,DEV_ID,STATUS) VALUES(@TASK_ID,@DEV_ID,'0')", new SQLiteParameter[]
                {
                    new SQLiteParameter("@TASK_ID", electronicScaleDto.taskId ?? ""),
                    new SQLiteParameter("@DEV_ID", item ?? "")
                });
            }
            foreach (var item in electronicScaleDto.goodsCodeList)
            {
                SQLiteHelper.ExecuteNonQuery("INSERT INTO REQUEST_GOODS(TASK_ID,SPBM) VALUES(@TASK_ID,@SPBM)", new SQLiteParameter[]
                {
                    new SQLiteParameter("@TASK_ID", electronicScaleDto.taskId ?? ""),
                    new SQLiteParameter("@SPBM", item ?? "")
                });
            }
            SQLiteHelper.ExecuteNonQuery("INSERT INTO REQUEST_TASK(TASK_ID,SOURCE,DATE) VALUES(@TASK_ID,@SOURCE,@DATE)", new SQLiteParameter[]
            {
                new SQLiteParameter("@TASK_ID", electronicScaleDto.taskId ?? ""),
                new SQLiteParameter("@SOURCE", electronicScaleDto.source ?? ""),
                new SQLiteParameter("@DATE", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
            });
        }

        /// <summary>
        /// 定时清理任务
        /// </summary>
        public static void TimedCleaningTasks()
        {
            // The flag is set before the task starts, so later calls return at once while the loop
            // keeps running for as long as the flag stays true.
            if (_timedCleaningTasks) return;
            _timedCleaningTasks = true;
            Task.Factory.StartNew(() =>
            {
                while (_timedCleaningTasks)
                {
                    try
                    {
                        // Each pass reads at most the 1000 oldest tasks; LIMIT 0,1000 means offset
                        // 0, count 1000. Newer tasks wait for a later pass.
                        var dt = SQLiteHelper.GetDataTable("SELECT TASK_ID,SOURCE,DATE FROM REQUEST_TASK ORDER BY DATE ASC LIMIT 0,1000", new SQLiteParameter[0]);

                        foreach (DataRow row in dt.Rows)
                        {
                            var taskId = row.Field<string>("TASK_ID");
                            var source = row.Field<string>("SOURCE");
                            var curDate = Convert.ToDateTime(row.Field<string>("DATE"));
                            // Pending device rows of this task.
                            var taskRow = SQLiteHelper.GetDataTable("SELECT TASK_ID,DEV_ID,STATUS FROM REQUEST_DEVS WHERE TASK_ID=@TASK_ID AND STATUS='0'", new SQLiteParameter("@TASK_ID", taskId));
                            // With no pending devices the task counts as finished and is removed.
                            // The log still goes under the "error" category.
                            if (taskRow.Rows.Count == 0)
                            {
                                DeleteTask(taskId);
                                LogHelper.Write("error", "完成清楚本地任务：" + taskId);
                            }
                            else
                            {
                                // Age in whole minutes. Math.Abs makes a future DATE count by its
                                // distance too. For example, a task made at 08:00 and checked at
                                // 20:01 is 721 minutes old and is deleted, but at exactly 720
                                // minutes it is kept.
                                var endMinutes = (int)Math.Abs((System.DateTime.Now - curDate).TotalMinutes);
                                if (endMinutes > MINUTES_DELETE)
                                {
                                    DeleteTask(taskId);
                                    LogHelper.Write("error", "自动清楚本地任务：" + taskId);
                                }
                                // A short pause after each pending task, so a long list of them
                                // does not hold the SQLite file busy.
                                System.Threading.Thread.Sleep(10);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleMessage(ex);
                    }
                    System.Threading.Thread.Sleep(100);
                }
            });
        }

        /// <summary>
        /// Child rows are deleted before the task row. If this stops part way, the REQUEST_TASK row
        /// is still there and the cleaner retries on a later pass.
        /// </summary>
        private static void DeleteTask(string task_id)
        {
            SQLiteHelper.ExecuteNonQuery("DELETE FROM REQUEST_DEVS WHERE TASK_ID=@TASK_ID", new SQLiteParameter[] { new SQLiteParameter("@TASK_ID", task_id ?? "") });
            SQLiteHelper.ExecuteNonQuery("DELETE FROM REQUEST_GOODS WHERE TASK_ID=@TASK_ID", new SQLiteParameter[] { new SQLiteParameter("@TASK_ID", task_id ?? "") });
            SQLiteHelper.ExecuteNonQuery("DELETE FROM REQUEST_TASK WHERE TASK_ID=@TASK_ID", new SQLiteParameter[] { new SQLiteParameter("@TASK_ID", task_id ?? "") });
        }

        public static void DeleteTaskALL()
        {
            SQLiteHelper.ExecuteNonQuery("DELETE FROM REQUEST_DEVS", new SQLiteParameter[0]);
            SQLiteHelper.ExecuteNonQuery("DELETE FROM REQUEST_GOODS", new SQLiteParameter[0]);
            SQLiteHelper.ExecuteNonQuery("DELETE FROM REQUEST_TASK", new SQLiteParameter[0]);
            SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG", new SQLiteParameter[0]);
            SQLiteHelper.ExecuteNonQuery("DELETE FROM PLU_LOG_MX", new SQLiteParameter[0]);
            SQLiteHelper.ExecuteNonQuery("DELETE FROM REQUEST_TASK", new SQLiteParameter[0]);
        }

        /// <summary>
        /// Posts the device list to the server's task result endpoint on a background task. The
        /// caller does not wait, the result of IsSuccess is discarded, and exceptions are only
        /// reported.
        /// </summary>
        private static void BackServer(List<ScaleDevice> scaleDevices)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var response = HttpClientUtil.PostJson<ResultApiData<PageDataDto<ElectronicScaleInfoDto>>>(WebApiConfig.SERVER_HOST + "/ElectronicScale/ClientApi/TaskResult", Session.UserInfo.GetHeaderAuthorization(), scaleDevices);
                    response.IsSuccess();
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleMessage(ex);
                }
            });
        }

        /// <summary>
        /// A null id is matched as "", as on insert. Because AddTask writes the task row last, true
        /// means that AddTask call finished writing its device and goods rows.
        /// </summary>
        public static bool IsExistTask(string task_id)
        {
            return Convert.ToInt32(SQLiteHelper.ExecuteScalar("SELECT COUNT(*) FROM REQUEST_TASK WHERE TASK_ID=@TASK_ID", new SQLiteParameter[] { new SQLiteParameter("@TASK_ID", task_id ?? "") })) > 0;
        }
    }
}
