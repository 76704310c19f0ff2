/*
 * Sends PLU log batches to the server on a background task in pages of up to 5000 entries. It also
 * records failed device rows, with their details, in the local PLU_LOG and PLU_LOG_MX tables.
 * Errors inside each method's try block are reported through ExceptionHelper and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DALRIRIA.Utils.Utils;
using eScaleServices.Models;
using eScaleServices.Configs;
using System.Data.SQLite;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 数据上传服务类
    /// </summary>
    public static class ServerLogHelper
    {
        #region 上传本地的log日志到服务器
        /// <summary>
        /// The limit applies to details and devList separately, so one request carries at most 5000
        /// of each.
        /// </summary>
        private const int PAGESIZE_COUNT = 5000;
        /// <summary>
        /// 上传本地的log日志到服务器
        /// </summary>
        /// <param name="pluLogMainDto"></param>
        public static void AddServer(PluLogMainDto pluLogMainDto)
        {
            Task.Factory.StartNew(() =>
           {
               try
               {
                   //没有明细的日志（如补传的警告）也上传一次；页数取明细与设备中较多的一方
                   var page = Math.Max(1, Math.Ceiling((decimal)Math.Max(pluLogMainDto.details.Length, pluLogMainDto.devList.Length) / PAGESIZE_COUNT));
                   // With 12000 details and 300 devices, the count is ceil(12000/5000) = 3.
                   // Request 1 carries 5000 details and all 300 devices, and requests 2 and 3
                   // carry details only, with an empty devList. With both lists empty, one request
                   // still goes out.
                   for (int i = 0; i < page; i++)
                   {
                       var saveData = new PluLogMainDto()
                       {
                           details = pluLogMainDto.details.Skip(i * PAGESIZE_COUNT).Take(PAGESIZE_COUNT).ToArray(),
                           devList = pluLogMainDto.devList.Skip(i * PAGESIZE_COUNT).Take(PAGESIZE_COUNT).ToArray()
                       };
                       var resApi = HttpClientUtil.PostJson<ResultApiData<bool>>(WebApiConfig.SERVER_HOST + "/ElectronicScale/Log/add", Session.UserInfo.GetHeaderAuthorization(),
                            saveData);
                       if (!resApi.IsSuccess(false))
                       {
                           // Throwing stops the remaining pages, while pages already posted stay
                           // sent. The error is only logged, so the caller of AddServer never
                           // learns of it.
                           throw new Exception($"接口返回：{resApi.msg}");
                       }
                   }
               }
               catch (Exception exp)
               {
                   ExceptionHelper.HandleMessage(exp, false);
               }
           });

        }
        #endregion

        #region 记录日志
        /// <summary>
        /// 存储数据到本地数据库
        /// </summary>
        /// <param name="pluLogMainDto"></param>
        public static void AddLocalLog(PluLogMainDto pluLogMainDto)
        {
            //本地日志记录
            var exceptionRows = pluLogMainDto.devList.Where(row => row.status == Status.Fail).ToArray();
            // A log with no failed device writes nothing, not even its details.
            if (exceptionRows.Length == 0)
                return;
            try
            {
                StringBuilder sql = new StringBuilder();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                // One counter runs across both loops so that parameter names stay unique in the
                // single batch. With two failed rows, the first detail uses @guid2, which would
                // clash with @guid0 if the counter restarted.
                int index = 0;
                //插入日志主表
                foreach (var item in exceptionRows)
                {
                    sql.Append($@"INSERT INTO PLU_LOG (MESSAGE,MDTIME,GUID,CWBM,XH,DEV_ID) VALUES(");
                    sql.Append($"@message{index},");
                    sql.Append($"@mdtime{index},");
                    sql.Append($"@guid{index},");
                    sql.Append($"@cwbm{index},");
                    sql.Append($"@xh{index},");
                    sql.Append($"@devid{index}");
                    sql.AppendLine($");");
                    parameters.Add(new SQLiteParameter($"@message{index}", (object)item.message ?? ""));
                    // mdtime must have a value; a null one throws before anything is executed, so
                    // the whole batch is dropped and only the error is reported.
                    parameters.Add(new SQLiteParameter($"@mdtime{index}", item.mdtime.Value.ToString("yyyy-MM-dd HH:mm:ss")));
                    parameters.Add(new SQLiteParameter($"@guid{index}", (object)item.guid ?? ""));
                    parameters.Add(new SQLiteParameter($"@cwbm{index}", (object)item.cwbm ?? ""));
                    parameters.Add(new SQLiteParameter($"@xh{index}", (object)item.xh));
                    parameters.Add(new SQLiteParameter($"@devid{index}", (object)item.dev_id));
                    index++;
                }
                //插入日志明显表
                foreach (var item in pluLogMainDto.details)
                {
                    sql.Append($@"INSERT INTO PLU_LOG_MX (GUID,SPBM,XH) VALUES(");
                    sql.Append($"@guid{index},");
                    sql.Append($"@spbm{index},");
                    sql.Append($"@xh{index}");
                    sql.AppendLine($");");
                    parameters.Add(new SQLiteParameter($"@guid{index}", (object)item.guid ?? ""));
                    parameters.Add(new SQLiteParameter($"@spbm{index}", (object)item.spbm ?? ""));
                    parameters.Add(new SQLiteParameter($"@xh{index}", (object)item.xh));
                    index++;
                }
                // All inserts for both tables go to the database in this one call.
                SQLiteHelper.ExecuteNonQuery(sql.ToString(), parameters.ToArray());
            }
            catch (Exception exp)
            {
                ExceptionHelper.HandleMessage(exp, "数据库插入失败", false);
            }
        }
        #endregion
    }
}
