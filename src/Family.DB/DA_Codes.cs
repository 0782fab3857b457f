/*
 * Stores and reads category rows in the SQLite table DA_Codes. Each row is keyed by IGuid and
 * scoped by BelongUGuid and FirstClassName. Insert, Delete and Update each run one parameterized
 * statement. They hand the command to LogOp first, then append a DA_AlterLst entry once the
 * statement has run. Select returns the matching rows in SortNum order, each with a count of
 * linked DA_Collect rows. CreatCateView copies those rows into a two-column list topped by a fixed
 * "无" entry, for use as a combobox source.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Family.DB.Entity;
using XD.Base;
using Family.Base.Common;

namespace Family.DB
{
    /// <summary>
    /// Every method builds its own SQLiteConnection from the inherited ConnectionString, so an
    /// instance keeps no open connection or other state between calls.
    /// </summary>
    public class DA_Codes : BaseML
    {
        /// <summary>
        /// 插入
        /// </summary>
        public void Insert(string IGuid, string FirstClassName, string SecondClassName, string BelongUGuid, int SortNum)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // SortNum is stored as given; Select and CreatCateView later use it to order rows.
            SQL = @"INSERT INTO DA_Codes (IGuid,FirstClassName,SecondClassName,BelongUGuid,SortNum)VALUES(@IGuid,@FirstClassName,@SecondClassName,@BelongUGuid,@SortNum)";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            cmd.Parameters.Add(new SQLiteParameter("@FirstClassName", FirstClassName));
            cmd.Parameters.Add(new SQLiteParameter("@SecondClassName", SecondClassName));
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            // The command is passed to LogOp before it runs, so a statement that then fails has
            // still been logged.
            LogOp.OpCMD("Family.DB", cmd);

            // The using block disposes the connection even if ExecuteNonQuery throws; in that case
            // the DA_AlterLst entry below is never written.
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            // Records the insert with the table name, the row key and enumOpType.Add, only after
            // the row has been written.
            new DA_AlterLst().Insert("DA_Codes", IGuid, (int)enumOpType.Add);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(string IGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // An IGuid that matches nothing deletes zero rows without error, yet a Del entry is
            // still written below.
            SQL = @"delete from DA_Codes where IGuid =  @IGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            LogOp.OpCMD("Family.DB", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            // Records the deletion under the same table name and key as the insert entry.
            new DA_AlterLst().Insert("DA_Codes", IGuid, (int)enumOpType.Del);
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void Update(string IGuid, string SecondClassName, int SortNum)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // Only SecondClassName and SortNum change; FirstClassName and BelongUGuid keep the
            // values set at insert.
            SQL = @"update  DA_Codes
                                set SecondClassName=@SecondClassName, 
                                  SortNum=@SortNum
                                  where  IGuid=@IGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@SecondClassName", SecondClassName));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            LogOp.OpCMD("Family.DB", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            // The change is recorded with enumOpType.Add, the same op code Insert uses.
            new DA_AlterLst().Insert("DA_Codes", IGuid, (int)enumOpType.Add);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public DataView Select(string FirstClassName, string BelongUGuid)
        {

            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // The subquery counts DA_Collect rows whose CateGuid equals this row's IGuid and whose
            // BoolIsDelete is the text 'false', and exposes that count as column '项数'. For
            // example, a code with three items, one of them flagged otherwise, shows 2.
            SQL = @"select a.*, 
(SELECT count(1) from DA_Collect  where a.IGuid = CateGuid        and BoolIsDelete = 'false') as '项数'
from DA_Codes as a  where ifnull(FirstClassName,'')=@FirstClassName and BelongUGuid = @BelongUGuid order by SortNum";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            // The SQL wraps FirstClassName in ifnull, so passing "" matches rows where it is NULL
            // or empty. Passing null matches no row, since "= NULL" is never true in SQLite.
            cmd.Parameters.Add(new SQLiteParameter("@FirstClassName", FirstClassName));
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            // Fill opens and closes the connection by itself when it finds it closed.
            adapter.Fill(dt);
            DataView dv = dt.DefaultView;

            // The view keeps the row order set by "order by SortNum" in the query.
            return dv;
        }

        /// <summary>
        /// 判断值是否存在
        /// </summary>
        public bool CheckIsExist(string FirstClassName, string SecondClassName, string BelongUGuid)
        {
            SQLiteConnection conn;
            String SQL;
            SQLiteCommand cmd;

            conn = new SQLiteConnection(this.ConnectionString);
            // Returns true when at least one row already has this SecondClassName under the same
            // FirstClassName (with NULL treated as "") and BelongUGuid.
            SQL = @"select * from DA_Codes where  SecondClassName=@SecondClassName and ifnull(FirstClassName,'')=@FirstClassName  and BelongUGuid = @BelongUGuid ";
            cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@FirstClassName", FirstClassName));
            cmd.Parameters.Add(new SQLiteParameter("@SecondClassName", SecondClassName));

            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            return dt.DefaultView.Count > 0;
        }

        /// <summary>
        /// 判断值是否存在
        /// </summary>
        public bool CheckIsExist(string IGuid, string FirstClassName, string SecondClassName, string BelongUGuid)
        {
            SQLiteConnection conn;
            String SQL;
            SQLiteCommand cmd;

            conn = new SQLiteConnection(this.ConnectionString);
            // Excludes the row with the given IGuid. For example, if row A already holds "X",
            // checking A with "X" returns false. Checking another row B with "X" returns true.
            SQL = @"select  * from  DA_Codes where  SecondClassName=@SecondClassName and ifnull(FirstClassName,'')=@FirstClassName  and BelongUGuid = @BelongUGuid and IGuid!=@IGuid";
            cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            cmd.Parameters.Add(new SQLiteParameter("@FirstClassName", FirstClassName));
            cmd.Parameters.Add(new SQLiteParameter("@SecondClassName", SecondClassName));

            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            return dt.DefaultView.Count > 0;
        }

        /// <summary>
        /// 创建combobox 列表。 需要一个 空行
        /// </summary>
        public DataView CreatCateView(string FirstClassName, String BelongUGuid)
        {

            // Only these two columns are copied, so callers get no SortNum or '项数' from this view.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("SecondClassName", System.Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("IGuid", System.Type.GetType("System.String")));
            DataRow row = dt.NewRow();


            // Rows arrive already ordered by SortNum, and the loop keeps that order.
            DataView dv = this.Select(FirstClassName, BelongUGuid);
            for (int i = 0; i < dv.Count; i++)
            {
                row = dt.NewRow();
                row["SecondClassName"] = dv[i]["SecondClassName"].ToString();
                row["IGuid"] = dv[i]["IGuid"].ToString();
                dt.Rows.Add(row);
            }

            // The placeholder row is inserted at index 0 after the loop, so it is always first,
            // even when Select returns no rows.
            row = dt.NewRow();
            row["SecondClassName"] = "无";
            // Fixed IGuid paired with the "无" label; CreatCateView_No uses the same value.
            row["IGuid"] = "3E4E450C-AE28-4E68-8647-2221A4C68E02";
            dt.Rows.InsertAt(row, 0);

            return dt.DefaultView;
        }

        /// <summary>
        /// 创建combobox 列表
        /// </summary>
        public DataView CreatCateView_No(string FirstClassName, String BelongUGuid)
        {

            // Produces the same two-column shape as CreatCateView, but holds only the "无"
            // placeholder row and runs no query.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("SecondClassName", System.Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("IGuid", System.Type.GetType("System.String")));
            DataRow row = dt.NewRow();
            row = dt.NewRow();

            row["SecondClassName"] = "无";
            row["IGuid"] = "3E4E450C-AE28-4E68-8647-2221A4C68E02";
            dt.Rows.InsertAt(row, 0);

            return dt.DefaultView;
        }

        /// <summary>
        /// 单个查询
        /// </summary>
        public Family.DB.Entity.DA_Codes GetEntity(string IGuid)
        {

            // Returns a default-constructed entity, never null, when no row has this IGuid.
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            SQL = @"select * from DA_Codes where IGuid = @IGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            Family.DB.Entity.DA_Codes entity = new Family.DB.Entity.DA_Codes();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            DataView dv = dt.DefaultView;
            if (dv.Count > 0)
            {
                // Only the first matching row is converted; any further rows with the same IGuid
                // are ignored.
                entity = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_Codes>(dv[0]);
            }
            return entity;
        }
    }
}
