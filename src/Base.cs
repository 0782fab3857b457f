/*
 * Supplies the SQLite connection string for every data-access class derived from BaseML. A value
 * assigned through the setter is used as is; otherwise the getter builds one for DB\DB.RFSql under
 * the application startup folder and creates the database first when that file is absent.
 */
using System.Windows.Forms;

namespace Family
{
    public class BaseML
    {
        private string _connectionString;

        /// <summary>
        /// 是否为APP模式（默认否）
        /// </summary>
        public static bool ForAPP = false;

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (!string.IsNullOrEmpty(_connectionString)) return _connectionString;
                string path = Application.StartupPath + "\\DB\\DB.RFSql";
                string str = "Data Source=" + path + ";Pooling=true;FailIfMissing=false";
                string pwd = "YOUR_DB_PASSWORD";
                if (pwd != "" && pwd != null) str = str + ";Password=" + pwd;
                if (!System.IO.File.Exists(path)) DB.DBCommon.CreateDB(str);
                return str;
            }
            set
            {
                _connectionString = value;
            }
        }
    }
}
