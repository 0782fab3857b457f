/*
 * Data access for two SQLite tables: DA_DaShiJi rows, each tied to an owner through BelongUGuid,
 * and a DataType value. Each method opens its own connection from the inherited ConnectionString
 * and disposes it when it returns, so calls share no state and can be made in any order. Insert,
 * Update and Delete first hand the built command to LogOp.OpCMD. After a successful write they
 * record the change through DA_AlterLst. The two CheckIsExist overloads look for a duplicate title
 * within one owner and DataType, and Select returns that same scope sorted by SortNum.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Family.DB.Entity;
using System.Data.SQLite;
using XD.Base;
using Family.Base.Common;

namespace Family.DB
{
    /// <summary>
    /// Inherits ConnectionString from BaseML; every method below builds a fresh SQLiteConnection
    /// from it.
    /// </summary>
    public class DA_DaShiJi : BaseML
    {
        /// <summary>
        /// 获取一条记录
        /// </summary>
        public Entity.DA_DaShiJi GetEntity(string IGuid)
        {
            // Looks up one row by IGuid and maps the first match through Common.ConvertEntity; the
            // connection is never opened here because the adapter's Fill opens and closes it on
            // its own.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "SELECT * FROM DA_DaShiJi WHERE IGuid=@IGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                Family.DB.Entity.DA_DaShiJi entity = new Family.DB.Entity.DA_DaShiJi();
                SQLiteDataAdapter da = new SQLiteDataAdapter(comm);
                DataTable dt = new DataTable();
                da.Fill(dt);
                DataView dv = dt.DefaultView;
                // When no row matches, the method returns the freshly constructed entity instead
                // of null, so callers get an object with default values rather than an exception.
                if (dv.Count > 0)
                {
                    entity = Common.ConvertEntity<Entity.DA_DaShiJi>(dv[0]);
                }
                return entity;
            }
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        public void Insert(string BelongUGuid, string IGuid, string DSJTitle, DateTime DSJDateTime,
        string DSJContent, string DSJClassName, DateTime UploadDT, int SortNum, string DataType)
        {
            // Writes all nine columns of a new row; IGuid is supplied by the caller, not generated
            // here.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "INSERT INTO DA_DaShiJi(BelongUGuid,IGuid,DSJTitle,DSJDateTime,DSJContent,DSJClassName,UploadDT,SortNum,DataType) VALUES(@BelongUGuid,@IGuid,@DSJTitle,@DSJDateTime,@DSJContent,@DSJClassName,@UploadDT,@SortNum,@DataType)";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                comm.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                comm.Parameters.Add(new SQLiteParameter("DSJTitle", DSJTitle));
                comm.Parameters.Add(new SQLiteParameter("DSJDateTime", DSJDateTime));
                comm.Parameters.Add(new SQLiteParameter("DSJContent", DSJContent));
                comm.Parameters.Add(new SQLiteParameter("DSJClassName", DSJClassName));
                comm.Parameters.Add(new SQLiteParameter("UploadDT", UploadDT));
                comm.Parameters.Add(new SQLiteParameter("SortNum", SortNum));
                comm.Parameters.Add(new SQLiteParameter("DataType", DataType));
                // The command is handed to LogOp.OpCMD fully parameterised but before the
                // connection is opened, so the call happens even if execution then fails.
                LogOp.OpCMD("CMD.sqlite", comm);
                conn.Open();
                // If ExecuteNonQuery throws, the exception leaves the method before the
                // DA_AlterLst entry below is created, so a failed insert leaves no change record.
                comm.ExecuteNonQuery();
                conn.Close();
                //修改记录
                new DA_AlterLst().Insert("DA_DaShiJi", IGuid, (int)enumOpType.Add);
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(string IGuid)
        {
            // Removes the row by IGuid, then records a Del entry in DA_AlterLst, then passes the
            // same IGuid to DA_Attah.Delete_BusinessID; that order runs only if the SQL delete
            // succeeds.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "DELETE FROM DA_DaShiJi WHERE IGuid=@IGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                LogOp.OpCMD("CMD.sqlite", comm);
                conn.Open();
                comm.ExecuteNonQuery();
                conn.Close();
                //修改记录
                new DA_AlterLst().Insert("DA_DaShiJi", IGuid, (int)enumOpType.Del);
                new DA_Attah().Delete_BusinessID(IGuid);
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        public void Update(string IGuid, string DSJTitle, DateTime DSJDateTime, string DSJContent, string DSJClassName, int SortNum)
        {
            // Changes only title, date, content, class name and sort number. BelongUGuid, UploadDT
            // and DataType keep the values written by Insert, so a row cannot be moved to another
            // owner or DataType through this method.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "UPDATE DA_DaShiJi SET DSJTitle=@DSJTitle,DSJDateTime=@DSJDateTime,DSJContent=@DSJContent,DSJClassName=@DSJClassName,SortNum=@SortNum WHERE IGuid=@IGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);

                comm.Parameters.Add(new SQLiteParameter("DSJTitle", DSJTitle));
                comm.Parameters.Add(new SQLiteParameter("DSJDateTime", DSJDateTime));
                comm.Parameters.Add(new SQLiteParameter("DSJContent", DSJContent));
                comm.Parameters.Add(new SQLiteParameter("DSJClassName", DSJClassName));
                comm.Parameters.Add(new SQLiteParameter("SortNum", SortNum));
                comm.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                LogOp.OpCMD("CMD.sqlite", comm);
                conn.Open();
                comm.ExecuteNonQuery();
                conn.Close();
                //修改记录
                new DA_AlterLst().Insert("DA_DaShiJi", IGuid, (int)enumOpType.Add);
            }
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        public DataView Select(string BelongUGuid, string DataType)
        {
            string DataTypeSql = "";
            // An empty DataType selects a fixed literal in the SQL instead of a parameter. A null
            // DataType is not equal to "", so it takes the parameter branch; since = NULL matches
            // nothing in SQL, that call returns no rows.
            if (DataType == "") DataTypeSql = " DataType = '档案大事记详情Bytes' "; else DataTypeSql = " DataType = @DataType ";

            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                // Only the two fixed fragments chosen above are concatenated into the SQL; caller
                // values still travel as parameters.
                strCmd = "SELECT * FROM DA_DaShiJi WHERE " + DataTypeSql + " AND BelongUGuid=@BelongUGuid Order By SortNum";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                // The DataType parameter is added only when the parameterised fragment was chosen,
                // so the parameters always match the placeholders in the SQL.
                if (DataType != "") comm.Parameters.Add(new SQLiteParameter("DataType", DataType));

                SQLiteDataAdapter da = new SQLiteDataAdapter(comm);
                DataTable dt = new DataTable();
                da.Fill(dt);
                // The returned DataView is a view of a DataTable that has already been fully
                // filled, so it remains usable after the connection is disposed.
                return dt.DefaultView;

            }
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        public bool CheckIsExist(string BelongUGuid, string IGuid, string DSJTitle, string DataType)
        {
            string DataTypeSql = "";
            if (DataType == "") DataTypeSql = " DataType = '档案大事记详情Bytes' "; else DataTypeSql = " DataType = @DataType ";

            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                // IGuid<>@IGuid excludes the record being edited. Example: renaming record A to
                // "X" passes A's IGuid, so A's own row is ignored and only another row titled "X"
                // for the same owner and DataType returns true.
                strCmd = "SELECT * FROM DA_DaShiJi WHERE " + DataTypeSql + " AND BelongUGuid=@BelongUGuid AND IGuid<>@IGuid AND DSJTitle=@DSJTitle";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);

                comm.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                comm.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                comm.Parameters.Add(new SQLiteParameter("DSJTitle", DSJTitle));
                if (DataType != "") comm.Parameters.Add(new SQLiteParameter("DataType", DataType));

                SQLiteDataAdapter da = new SQLiteDataAdapter(comm);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt.DefaultView.Count > 0;

            }
        }
        /// <summary>
        /// For new records: passing "" as IGuid excludes only rows whose IGuid is empty, so
        /// effectively any row with this title in the same owner and DataType counts as a
        /// duplicate.
        /// </summary>
        public bool CheckIsExist(string BelongUGuid, string DSJTitle, string DataType)
        {
            return CheckIsExist(BelongUGuid, "", DSJTitle, DataType);
        }
    }
}
