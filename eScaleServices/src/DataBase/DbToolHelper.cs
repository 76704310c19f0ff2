/*
 * Builds one-row INSERT or INSERT OR REPLACE statements as SQL text. ColumnProperties picks the
 * storable properties of T, and ToLiteral writes each value as a literal. Column names and values
 * come from the same property array, so they stay in step.
 */
using System;
using System.Linq;
using System.Reflection;

namespace eScaleServices.DataBase
{
    /// <summary>
    /// 由对象生成 SQL：列为对象的简单类型属性，值按 SQLite 字面量写入（字符串中的单引号成对转义）
    /// </summary>
    public static class DbToolHelper
    {
        public static string GenerateInsertSql<T>(T data, string tableName)
        {
            return GenerateSql(data, "INSERT INTO", tableName);
        }

        /// <summary>
        /// 主键已存在时替换该行
        /// </summary>
        public static string GenerateInsertOrUpdateSql<T>(T data, string tableName)
        {
            return GenerateSql(data, "INSERT OR REPLACE INTO", tableName);
        }

        /// <summary>
        /// 能存入一列的属性：字符串、数值、日期、布尔及其可空类型
        /// </summary>
        internal static PropertyInfo[] ColumnProperties(Type type)
        {
            // Indexers are excluded. Types such as int?, decimal and DateTime qualify, while
            // enums, Guid and collections do not.
            return type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Where(p => p.PropertyType == typeof(string) || (Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType).IsPrimitive
                    || new[] { typeof(decimal), typeof(DateTime) }.Contains(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
                .ToArray();
        }

        private static string GenerateSql<T>(T data, string insert, string tableName)
        {
            // typeof(T) is the static type, so properties that exist only on a derived runtime
            // type are left out.
            var props = ColumnProperties(typeof(T));
            var values = props.Select(p => ToLiteral(p.GetValue(data)));
            // For example, SPBM "A1" with a null TM gives INSERT INTO BMZX_DTMB(SPBM,TM)
            // VALUES('A1',NULL);
            return $"{insert} {tableName}({string.Join(",", props.Select(p => p.Name))}) VALUES({string.Join(",", values)});";
        }

        private static string ToLiteral(object value)
        {
            switch (value)
            {
                case null: return "NULL";
                // Dates become quoted text in 24-hour time to the second, with no time zone.
                case DateTime date: return "'" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                case bool b: return b ? "1" : "0";
                // For example, it's becomes 'it''s'.
                case string s: return "'" + s.Replace("'", "''") + "'";
                // Invariant culture keeps the dot as the decimal separator, so 1.5 never becomes
                // 1,5.
                default: return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
