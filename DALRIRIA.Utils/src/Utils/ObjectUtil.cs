/*
 * Extension methods that turn ADO.NET DataTable rows into typed objects or Newtonsoft JSON objects
 * and arrays. The object methods create an instance with Activator (so T needs a parameterless
 * constructor) and copy in each column whose name matches a public property of T. The JSON methods
 * walk every column of a row and store each value under its column name. Depending on the method,
 * keys are upper-cased, kept as-is or lower-cased, and DateTime-typed columns may be written as
 * "yyyy-MM-dd HH:mm:ss" text. The methods share no state and read only the table or row passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DALRIRIA.Utils.Utils
{
    public static class ObjectUtil
    {
        /// <summary>
        /// 第一条记录转成对象
        /// </summary>
        public static T FirstToObject<T>(this DataTable table)
        {
            // An empty table yields default(T), which is null for reference types, and no instance
            // is created.
            if (table.Rows.Count == 0)
            {
                return default(T);
            }
            DataRow row = table.Rows[0];
            Type type = typeof(T);
            object t = Activator.CreateInstance(type);
            foreach (var info in type.GetProperties())
            {
                // A property is filled only when a column matches its name; the row value is then
                // read with the property's own name.
                if (table.Columns.Contains(info.Name) || table.Columns.Contains(info.Name.ToLower()))
                {
                    if (row[info.Name] is DBNull)
                    {
                        // A database NULL is passed to the property as null.
                        info.SetValue(t, null, null);
                    }
                    else
                    {
                        // If assignment throws, for example because the column's value type
                        // differs from the property type, the error is swallowed and that property
                        // keeps its default.
                        try
                        {
                            info.SetValue(t, row[info.Name], null);
                        }
                        catch { }
                    }
                }
            }

            return (T)t;
        }

        /// <summary>
        /// 指定索引记录转成对象
        /// </summary>
        public static T SingleToObject<T>(this DataTable table, int indexRow)
        {
            // Guards the row index: with 3 rows, indexRow 3 or more returns default(T).
            if (table.Rows.Count <= indexRow || table.Rows.Count == 0)
            {
                return default(T);
            }
            DataRow row = table.Rows[indexRow];
            Type type = typeof(T);
            object t = Activator.CreateInstance(type);
            foreach (var info in type.GetProperties())
            {
                if (table.Columns.Contains(info.Name))
                {
                    if (row[info.Name] is DBNull)
                    {
                        info.SetValue(t, null, null);
                    }
                    else
                    {
                        // Unlike FirstToObject, there is no try here, so a type mismatch between
                        // column value and property propagates to the caller.
                        info.SetValue(t, row[info.Name], null);
                    }
                }
            }

            return (T)t;
        }

        /// <summary>
        /// 表格转换数组
        /// </summary>
        public static T[] DataToArray<T>(this DataTable table) where T : class
        {
            Type type = typeof(T);

            // The capacity is preset to the row count because exactly one model is added per row.
            var models = new List<T>(table.Rows.Count);

            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                var t = Activator.CreateInstance(type);
                foreach (var info in type.GetProperties())
                {
                    if (table.Columns.Contains(info.Name))
                    {
                        // Date detection compares the column type's name, not the type itself.
                        if (table.Columns[info.Name].DataType.Name.Contains("DateTime"))
                        {
                            // Every property receives a string here and at the else branch below,
                            // so the matched properties of T must be string-typed or SetValue
                            // throws.
                            info.SetValue(t, row[info.Name] == DBNull.Value ? "" : Convert.ToDateTime(row[info.Name]).ToString("yyyy-MM-dd HH:mm:ss"), null);
                        }
                        else
                        {
                            // Convert.ToString turns DBNull into an empty string, so nulls arrive
                            // as "".
                            info.SetValue(t, Convert.ToString(row[info.Name]), null);
                        }
                    }
                }

                models.Add(t as T);
            }

            return models.ToArray();
        }

        public static Newtonsoft.Json.Linq.JArray ToJArray(this DataTable table)
        {
            Newtonsoft.Json.Linq.JArray array = new Newtonsoft.Json.Linq.JArray();
            // An empty table gives an empty array, not null, unlike DataToJObject below.
            if (table.Rows.Count <= 0)
            {
                return array;
            }
            else
            {
                foreach (DataRow row in table.Rows)
                {
                    Newtonsoft.Json.Linq.JObject obj = new Newtonsoft.Json.Linq.JObject();
                    foreach (DataColumn col in table.Columns)
                    {
                        if (table.Columns[col.ColumnName].DataType.Name.Contains("DateTime"))
                        {
                            // Keys are upper-cased, so two columns whose names differ only by case
                            // map to the same key, and JObject.Add throws on the duplicate.
                            obj.Add(col.ColumnName.ToUpper(), row[col.ColumnName] != DBNull.Value ? Convert.ToDateTime(row[col.ColumnName]).ToString("yyyy-MM-dd HH:mm:ss") : "");
                        }
                        else
                        {
                            obj.Add(col.ColumnName.ToUpper(), Convert.ToString(row[col.ColumnName]));
                        }
                    }
                    array.Add(obj);
                }
            }

            return array;
        }

        public static Newtonsoft.Json.Linq.JObject DataToJObject(this DataTable table)
        {
            if (table.Rows.Count <= 0)
            {
                // Callers must handle null here, because an empty table gives no object rather
                // than an empty one.
                return null;
            }
            else
            {
                DataRow row = table.Rows[0];
                Newtonsoft.Json.Linq.JObject obj = new Newtonsoft.Json.Linq.JObject();
                foreach (DataColumn col in table.Columns)
                {
                    if (table.Columns[col.ColumnName].DataType.Name.Contains("DateTime"))
                    {
                        // Keys keep the column name's original case, unlike ToJArray and
                        // ToJObject.
                        obj.Add(col.ColumnName, row[col.ColumnName] == DBNull.Value ? "" : Convert.ToDateTime(row[col.ColumnName]).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else
                    {
                        obj.Add(col.ColumnName, Convert.ToString(row[col.ColumnName]));
                    }
                }

                return obj;
            }
        }

        public static Newtonsoft.Json.Linq.JObject ToJObject(this DataRow row)
        {
            // Columns come from the row's owning table, so every column of that table is emitted.
            DataTable table = row.Table;
            Newtonsoft.Json.Linq.JObject obj = new Newtonsoft.Json.Linq.JObject();
            foreach (DataColumn col in table.Columns)
            {
                if (table.Columns[col.ColumnName].DataType.Name.Contains("DateTime"))
                {
                    obj.Add(col.ColumnName.ToUpper(), row[col.ColumnName] == DBNull.Value ? "" : Convert.ToDateTime(row[col.ColumnName]).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    obj.Add(col.ColumnName.ToUpper(), Convert.ToString(row[col.ColumnName]));
                }
            }

            return obj;
        }

        public static Newtonsoft.Json.Linq.JArray DataToJArrayU(this DataTable table)
        {
            Newtonsoft.Json.Linq.JArray array = new Newtonsoft.Json.Linq.JArray();
            if (table.Rows.Count <= 0)
            {
                return array;
            }
            else
            {
                foreach (DataRow row in table.Rows)
                {
                    Newtonsoft.Json.Linq.JObject obj = new Newtonsoft.Json.Linq.JObject();
                    foreach (DataColumn col in table.Columns)
                    {
                        // No DateTime branch here: dates are rendered by Convert.ToString in the
                        // current culture's default format.
                        obj.Add(col.ColumnName.ToUpper(), Convert.ToString(row[col.ColumnName]));
                    }
                    array.Add(obj);
                }
            }

            return array;
        }

        public static Newtonsoft.Json.Linq.JObject DataToJObject(this DataTable table, int indexRow)
        {
            // Uses the same index guard as SingleToObject, returning null instead of default.
            if (table.Rows.Count <= indexRow || table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[indexRow];
            Newtonsoft.Json.Linq.JObject obj = new Newtonsoft.Json.Linq.JObject();
            foreach (DataColumn col in table.Columns)
            {
                // Keys are lower-cased and dates get no fixed format, unlike the single-row
                // overload above.
                obj.Add(col.ColumnName.ToLower(), Convert.ToString(row[col.ColumnName]));
            }

            return obj;
        }

    }
}
