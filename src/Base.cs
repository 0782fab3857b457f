using System.Windows.Forms;

namespace Family
{
    public class BaseML
    {
        private string _connectionString;

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string path = Application.StartupPath + "\\DB\\DB.RFSql";
                string str = "Data Source=" + path + ";Pooling=true;FailIfMissing=false";
                string pwd = "YOUR_DB_PASSWORD";
                if (pwd != "" && pwd != null) str = str + ";Password=" + pwd;
                return str;
            }
            set
            {
                _connectionString = value;
            }
        }
    }
}
