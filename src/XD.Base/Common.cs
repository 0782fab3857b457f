/*
 * Supplies shared data-access helpers. They map a DataRowView onto a new entity by matching
 * property and column names, trace an SQLiteCommand's text and parameters to Trace listeners, and
 * read possibly empty values as decimal with 0 as the default. They also make GUID strings. Nested
 * classes hold table-name and change-type string constants. No member keeps state, so each works
 * only on its arguments.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;

namespace XD.Base
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 把数据行按同名列填进新实体，转换类型，跳过空值
        /// </summary>
        public static T ConvertEntity<T>(DataRowView dr) where T : new()
        {
            T entity = new T();
            DataColumnCollection columns = dr.Row.Table.Columns;
            foreach (System.Reflection.PropertyInfo p in typeof(T).GetProperties())
            {
                // Read-only properties, properties without a same-named column and null cells are
                // skipped, so those keep the default from new T().
                if (!p.CanWrite || !columns.Contains(p.Name) || dr[p.Name] == DBNull.Value) continue;
                // The cell is converted to the property's type, e.g. an Int64 value 5 becomes int
                // 5. Convert.ChangeType throws when no conversion exists.
                p.SetValue(entity, Convert.ChangeType(dr[p.Name], p.PropertyType), null);
            }
            return entity;
        }

        /// <summary>
        /// 数据表名称
        /// </summary>
        public class DBTableName
        {
            public const string DA_ZuoPinWenZhai = "DA_ZuoPinWenZhai";
        }

        /// <summary>
        /// 异动类型
        /// </summary>
        public class TypeGuid
        {
            public const string DC_Insert = "DC_Insert";
            public const string DC_Delete = "DC_Delete";
        }
    }

    /// <summary>
    /// 操作日志
    /// </summary>
    public class LogOp
    {
        /// <summary>
        /// 记录执行的SQL语句及其参数
        /// </summary>
        public static void OpCMD(string Title, SQLiteCommand cmd)
        {
            Trace.WriteLine(Title + ": " + cmd.CommandText);
            foreach (SQLiteParameter p in cmd.Parameters)
            {
                // Each parameter goes on its own indented line under the command text.
                Trace.WriteLine("  " + p.ParameterName + " = " + p.Value);
            }
        }
    }

    /// <summary>
    /// 类型转换
    /// </summary>
    public class ConvertOp
    {
        /// <summary>
        /// 转为Decimal，空值为0
        /// </summary>
        public static decimal Convert2Decimal(object obj)
        {
            // Null, DBNull and blank or whitespace-only text all give 0, e.g. "  " becomes 0,
            // while "12.5" becomes 12.5.
            if (obj == null || obj == DBNull.Value || obj.ToString().Trim() == "") return 0;
            return Convert.ToDecimal(obj);
        }
    }

    /// <summary>
    /// GUID生成
    /// </summary>
    public class uGuid
    {
        /// <summary>
        /// 新的GUID字符串
        /// </summary>
        public static string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
