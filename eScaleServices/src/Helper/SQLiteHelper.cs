/*
 * Runs SQL against one SQLite file kept beside the executable. Each public call opens its own
 * connection through Open, builds a parameterized command through NewCommand, runs it, and
 * disposes command and connection before returning. No connection or transaction outlives one
 * call, and callers share nothing but the file.
 */
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace eScaleServices.Helper
{
    /// <summary>
    /// 本地 SQLite 数据库（安装目录下，客户端与服务共用）；每次调用使用一个新连接
    /// </summary>
    public static class SQLiteHelper
    {
        /// <summary>
        /// Application.StartupPath is the folder of the running executable, so the client and the
        /// service, both started from the install folder, open the same file. Default Timeout gives
        /// each command 30 seconds.
        /// </summary>
        private static readonly string ConnectionString = "Data Source=" + Path.Combine(Application.StartupPath, "eScaleServices.db") + ";Default Timeout=30";

        public static DataTable GetDataTable(string sql, params SQLiteParameter[] parameters)
        {
            using (var connection = Open())
            using (var command = NewCommand(connection, sql, parameters))
            using (var adapter = new SQLiteDataAdapter(command))
            {
                var table = new DataTable();
                // Fill reads every row into memory; with no rows the table still gets its columns.
                adapter.Fill(table);
                return table;
            }
        }

        public static int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            using (var connection = Open())
            using (var command = NewCommand(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, params SQLiteParameter[] parameters)
        {
            using (var connection = Open())
            using (var command = NewCommand(connection, sql, parameters))
            {
                // Returns the first column of the first row, or null when the query returns no
                // rows.
                return command.ExecuteScalar();
            }
        }

        private static SQLiteConnection Open()
        {
            var connection = new SQLiteConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        private static SQLiteCommand NewCommand(SQLiteConnection connection, string sql, SQLiteParameter[] parameters)
        {
            var command = new SQLiteCommand(sql, connection);
            command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
