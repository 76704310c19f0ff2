/*
 * Keeps the local SQLite schema in step with a fixed list of table definitions. Each table is
 * created if it is missing, then every defined column whose name is absent is added with ALTER
 * TABLE. Columns are only ever added, never dropped or changed.
 */
using eScaleServices.Helper;
using eScaleServices.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace eScaleServices.DataBase
{
    /// <summary>
    /// 本地数据库的表
    /// </summary>
    public static class Tables
    {
        /// <summary>
        /// 表名与列定义；BMZX_SPB 的列取自 GoodsInfoDto
        /// </summary>
        private static Dictionary<string, string[]> Definitions() => new Dictionary<string, string[]>
        {
            { "REQUEST_TASK", new[] { "TASK_ID TEXT", "SOURCE TEXT", "DATE TEXT" } },
            { "REQUEST_DEVS", new[] { "TASK_ID TEXT", "DEV_ID TEXT", "STATUS TEXT" } },
            { "REQUEST_GOODS", new[] { "TASK_ID TEXT", "SPBM TEXT" } },
            { "PLU_LOG", new[] { "MESSAGE TEXT", "MDTIME TEXT", "GUID TEXT", "CWBM TEXT", "XH INTEGER", "DEV_ID INTEGER" } },
            { "PLU_LOG_MX", new[] { "GUID TEXT", "SPBM TEXT", "XH INTEGER" } },
            { "S_SP_DESC", new[] { "CWBM TEXT", "DESCRIBE_GOODS TEXT", "ID TEXT", "BCTJ TEXT", "SPBM TEXT" } },
            { "DownLoadResource", new[] { "ResourceName TEXT PRIMARY KEY", "IsDowning TEXT", "BeginDate TEXT", "EndDate TEXT" } },
            { "BMZX_SPB", DbToolHelper.ColumnProperties(typeof(GoodsInfoDto)).Select(p => p.Name + " TEXT").ToArray() },
            { "BMZX_DTMB", new[] { "SPBM TEXT", "TM TEXT" } },
        };

        /// <summary>
        /// 建立缺少的表，并为已有的表补上缺少的列；可重复执行
        /// </summary>
        public static void SynchronizationTable()
        {
            foreach (var table in Definitions())
            {
                // The column list matters only when the table is new; for an existing table, the
                // loop below adds whatever is missing.
                SQLiteHelper.ExecuteNonQuery($"CREATE TABLE IF NOT EXISTS {table.Key}({string.Join(",", table.Value)})");
                var columns = SQLiteHelper.GetDataTable($"PRAGMA table_info({table.Key})").Rows.Cast<DataRow>()
                    .Select(row => row.Field<string>("name")).ToArray();
                // A definition's column name is its text before the first space, so "ResourceName
                // TEXT PRIMARY KEY" gives ResourceName. The match against existing names is
                // case-sensitive.
                foreach (var column in table.Value.Where(c => !columns.Contains(c.Split(' ')[0])))
                {
                    SQLiteHelper.ExecuteNonQuery($"ALTER TABLE {table.Key} ADD COLUMN {column}");
                }
            }
        }
    }
}
