/*
 * Provides data access for the DA_JobUser SQLite table: fetching one row by JobUGuid, listing rows
 * for a BelongUGuid in SortNum order, checking whether a name exists, and inserting, updating or
 * deleting rows. Each method builds its own connection from the inherited ConnectionString and
 * passes values as parameters. Every write logs its command through LogOp.OpCMD, runs it, and then
 * records the table name, JobUGuid and an operation type in DA_AlterLst. CreatCateView reshapes
 * the Select result into a CateGuid/CateName list for binding, with a blank-key entry placed
 * first.
 */
using System;
using XD.Base;
using Family.DB.Entity;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;
using Family.Base.Common;

namespace Family.DB
{
    public class DA_JobUser : BaseML
    {
        /// <summary>
        /// The adapter's Fill opens and closes the connection itself. With no match the caller gets
        /// a new empty entity rather than null; if several rows match, only the first is converted.
        /// </summary>
        public Family.DB.Entity.DA_JobUser GetEntity(string JobUGuid)
        {
            SQLiteConnection con = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = " select * from DA_JobUser where JobUGuid=@JobUGuid ";
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            cmd.Parameters.Add(new SQLiteParameter("@JobUGuid", JobUGuid));
            Family.DB.Entity.DA_JobUser obj = new Family.DB.Entity.DA_JobUser();
            SQLiteDataAdapter oda = new SQLiteDataAdapter(cmd);
            DataTable od = new DataTable();
            oda.Fill(od);
            DataView odv = od.DefaultView;
            if (odv.Count > 0)
            {
                obj = Common.ConvertEntity<Family.DB.Entity.DA_JobUser>(odv[0]);
            }
            return obj;
        }

        /// <summary>
        /// The DA_AlterLst entry is written only after ExecuteNonQuery returns, so a failed insert
        /// throws before any change record is made.
        /// </summary>
        public void Insert(string BelongUGuid, string JobUGuid, string JobUserName,string ChengHu, DateTime UploadDT, int SortNum)
        {
            SQLiteConnection con = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = " insert into DA_JobUser(BelongUGuid,JobUGuid, JobUserName,ChengHu, UploadDT, SortNum)" +
                " values(@BelongUGuid, @JobUGuid, @JobUserName,@ChengHu, @UploadDT, @SortNum)";
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            cmd.Parameters.Add(new SQLiteParameter("@JobUGuid", JobUGuid));
            cmd.Parameters.Add(new SQLiteParameter("@JobUserName", JobUserName));
            cmd.Parameters.Add(new SQLiteParameter("@ChengHu", ChengHu));
            cmd.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            // Logging happens before execution, so commands that later fail still appear in the
            // log.
            LogOp.OpCMD(DateTime.Now.ToString(), cmd);
            // The using block disposes the connection even if ExecuteNonQuery throws.
            using (con)
            {
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            new DA_AlterLst().Insert("DA_JobUser", JobUGuid, (int)enumOpType.Add);

        }
        /// <summary>
        /// Deleting a JobUGuid that has no row still runs without error and still adds a Del entry
        /// to DA_AlterLst.
        /// </summary>
        public void Delete(string JobUGuid)
        {
            SQLiteConnection con = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = " delete from DA_JobUser where JobUGuid=@JobUGuid";
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            cmd.Parameters.Add(new SQLiteParameter("@JobUGuid", JobUGuid));
            LogOp.OpCMD(DateTime.Now.ToString(), cmd);
            using (con)
            {
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            new DA_AlterLst().Insert("DA_JobUser", JobUGuid, (int)enumOpType.Del);
        }
        /// <summary>
        /// Only JobUserName, ChengHu and SortNum change; BelongUGuid and UploadDT keep their stored
        /// values.
        /// </summary>
        public void Update(string JobUGuid, string JobUserName,string ChengHu, int SortNum)
        {
            SQLiteConnection con = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = " update DA_JobUser set JobUserName=@JobUserName,ChengHu=@ChengHu,SortNum=@SortNum where JobUGuid=@JobUGuid";
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            cmd.Parameters.Add(new SQLiteParameter("@JobUserName", JobUserName));
            cmd.Parameters.Add(new SQLiteParameter("@ChengHu", ChengHu));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new SQLiteParameter("@JobUGuid", JobUGuid));
            LogOp.OpCMD(DateTime.Now.ToString(), cmd);
            using (con)
            {
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            // The change record uses enumOpType.Add, the same type Insert records.
            new DA_AlterLst().Insert("DA_JobUser", JobUGuid, (int)enumOpType.Add);

        }
        /// <summary>
        /// Returns the default view of a freshly filled table; an unknown BelongUGuid gives an
        /// empty view, not null.
        /// </summary>
        public DataView Select(string BelongUGuid)
        {
            SQLiteConnection con = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = " select * from DA_JobUser where BelongUGuid=@BelongUGuid order by SortNum";
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter oda = new SQLiteDataAdapter(cmd);
            DataTable od = new DataTable();
            oda.Fill(od);
            return od.DefaultView;

        }

        /// <summary>
        /// Returns true when at least one row has exactly this JobUserName under this BelongUGuid.
        /// </summary>
        public bool CheckCateNameIsExist(string JobUserName, string BelongUGuid, string ParentCateGuid)
        {
            SQLiteConnection con = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = " select * from DA_JobUser where JobUserName=@JobUserName and ";
            sql += " BelongUGuid=@BelongUGuid";
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            cmd.Parameters.Add(new SQLiteParameter("@JobUserName", JobUserName));
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter oda = new SQLiteDataAdapter(cmd);
            DataTable od = new DataTable();
            oda.Fill(od);
            return od.DefaultView.Count > 0;
        }
        /// <summary>
        /// Maps JobUGuid to CateGuid and JobUserName to CateName for each row from Select, keeping
        /// its SortNum order.
        /// </summary>
        public System.Data.DataView CreatCateView(string BelongUGuid)
        {
            System.Data.DataTable dtDataSource = new DataTable();
            dtDataSource.Columns.Add(new DataColumn("CateGuid", System.Type.GetType("System.String")));
            dtDataSource.Columns.Add(new DataColumn("CateName", System.Type.GetType("System.String")));
            DataRow dr = dtDataSource.NewRow();


            DataView dvSource = Select(BelongUGuid);
            for (int i = 0; i < dvSource.Count; i++)//创建数据
            {
                dr = dtDataSource.NewRow();
                dr["CateGuid"] = dvSource[i]["JobUGuid"].ToString();
                dr["CateName"] = dvSource[i]["JobUserName"].ToString();
                dtDataSource.Rows.Add(dr);
            }
            dr = dtDataSource.NewRow();
            dr["CateGuid"] = "";
            dr["CateName"] = "未设置";
            // Inserting at index 0 puts the "未设置" entry with an empty CateGuid first, ahead of the
            // stored rows. For example, two stored rows give a three-row view: the blank entry,
            // then both rows in SortNum order.
            dtDataSource.Rows.InsertAt(dr, 0);

            return dtDataSource.DefaultView;
        }
    }
}
