/*
 * Manages category rows in DA_CateGory. Each row has a CateGuid, points to a parent through
 * ParentCateGuid, and carries an owner (BelongUGuid), a TypeName and a SortNum. Reads filter on
 * owner, type and parent together, so one call returns the children of one node. Insert, Update
 * and Delete each log and run their statement on a new connection and then add a DA_AlterLst
 * record. CreatCateView turns a node's children into a two-column list headed by a fixed entry,
 * and CheckCateNameIsExist tests a name against its siblings.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Family.DB.Entity;
using Family.Base.Common;
using XD.Base;
namespace Family.DB
{
    public class DA_CateGory:BaseML
    {
        /// <summary>
        /// 根据指定的ID获取实体对象
        /// </summary>
        /// <param name="CateGuid">实体对象的id</param>
        /// <returns>实体对象</returns>
        public Family.DB.Entity.DA_CateGory GetEntity(string CateGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "select [CateGuid],[CateName],[BelongUGuid],[SortNum],[TreeLeaf],[TypeName],[ParentCateGuid]from DA_CateGory where CateGuid=@CateGuid ";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));

            Family.DB.Entity.DA_CateGory Entity = new Family.DB.Entity.DA_CateGory();

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);

            DataView tableView = dt.DefaultView;

            // No match returns the default entity rather than null.
            if (tableView.Count > 0)
            {
                Entity = Common.ConvertEntity<Family.DB.Entity.DA_CateGory>(tableView[0]);
            }

            return Entity;

        }

        /// <summary>
        /// 插入
        /// </summary>
        public void Insert(string CateGuid,string CateName,string BelongUGuid,int SortNum,string TypeName,string ParentCateGuid)
        {
            // TreeLeaf is always written as the literal 1 in the SQL, not taken from a parameter.
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "insert into DA_CateGory([CateGuid],[CateName],"
                + "[BelongUGuid],[SortNum],[TreeLeaf],[TypeName],[ParentCateGuid])"
                        + "values(@CateGuid,@CateName,@BelongUGuid,@SortNum,1"
                        + ",@TypeName,@ParentCateGuid)";
            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            sqlCMD.Parameters.Add(new SQLiteParameter("@CateName", CateName));
            sqlCMD.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            sqlCMD.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            sqlCMD.Parameters.Add(new SQLiteParameter("@TypeName", TypeName));
            sqlCMD.Parameters.Add(new SQLiteParameter("@ParentCateGuid", ParentCateGuid));

            LogOp.OpCMD("", sqlCMD);

            using (conn)
            {
                conn.Open();
                sqlCMD.ExecuteNonQuery();
                conn.Close();
            }
            // The change record is added only after the insert has executed; an exception from
            // ExecuteNonQuery stops it.
            new DA_AlterLst().Insert("DA_CateGory", CateGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(string CateGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            // Only the row whose CateGuid matches is removed; rows naming it as ParentCateGuid are
            // left as they are.
            sql = "delete from DA_CateGory where CateGuid=@CateGuid";
            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));

            LogOp.OpCMD("", sqlCMD);

            using (conn)
            {
                conn.Open();
                sqlCMD.ExecuteNonQuery();
                conn.Close();
            }
            new DA_AlterLst().Insert("DA_CateGory", CateGuid, (int)enumOpType.Del);

        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="CateName"></param>
        /// <param name="SortNum"></param>
        public void Update(string CateGuid, string CateName,int SortNum)
        {
            // Only CateName and SortNum change; owner, type, parent and TreeLeaf keep their stored
            // values.
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "update DA_CateGory set [CateName]=@CateName,[SortNum]=@SortNum where [CateGuid]=@CateGuid";
            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@CateName", CateName));
            sqlCMD.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            sqlCMD.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));

            LogOp.OpCMD("", sqlCMD);

            using (conn)
            {
                conn.Open();
                sqlCMD.ExecuteNonQuery();
                conn.Close();
            }
            // The change log entry for an update uses the Add code, the same one Insert writes.
            new DA_AlterLst().Insert("DA_CateGory", CateGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="BelongUGuid"></param>
        /// <param name="TypeName"></param>
        /// <param name="ParentCateGuid"></param>
        /// <returns></returns>
        public DataView Select(string BelongUGuid,string TypeName,string ParentCateGuid)
        {
            // All three filters use =, so a null argument matches no row, because SQL never treats
            // NULL = NULL as true. There is no ORDER BY, so SortNum is returned but the rows come
            // in whatever order SQLite yields them.
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "select [CateGuid],[CateName],[BelongUGuid],[SortNum],[TreeLeaf],"
                +"[TypeName],[ParentCateGuid] from DA_CateGory where BelongUGuid=@BelongUGuid and TypeName=@TypeName and ParentCateGuid=@ParentCateGuid";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            sqlCMD.Parameters.Add(new SQLiteParameter("@TypeName", TypeName));
            sqlCMD.Parameters.Add(new SQLiteParameter("@ParentCateGuid", ParentCateGuid));

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);



            return dt.DefaultView;

        }
        /// <summary>
        /// Returns true when a sibling under the same owner, type and parent already has exactly
        /// this CateName. The comparison is SQLite's =, which by default is case-sensitive for
        /// text.
        /// </summary>
        public bool CheckCateNameIsExist(string CateName,string BelongUGuid,string TypeName,string ParentCateGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "select CateName from DA_CateGory where BelongUGuid=@BelongUGuid and TypeName=@TypeName and ParentCateGuid=@ParentCateGuid and CateName=@CateName";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@CateName", CateName));
            sqlCMD.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            sqlCMD.Parameters.Add(new SQLiteParameter("@ParentCateGuid", ParentCateGuid));
            sqlCMD.Parameters.Add(new SQLiteParameter("@TypeName", TypeName));

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);

            return dt.DefaultView.Count>0;
        }
        /// <summary>
        /// 创建一级类别
        /// </summary>
        /// <param name="BelongUGuid"></param>
        /// <param name="TypeName"></param>
        /// <param name="ParentCateGuid"></param>
        public DataView CreatCateView(string BelongUGuid, string TypeName, string ParentCateGuid)
        {
            // For example, if the node has children A and B, the view holds three rows: first the
            // fixed entry "新建分类" with CateGuid "9999", then A and B in the order Select returned
            // them.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("CateName", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("CateGuid", Type.GetType("System.String")));

            DataRow dr = dt.NewRow();

            // Only CateName and CateGuid are copied from each row; the other columns Select
            // returns are dropped.
            DataView dtv = Select(BelongUGuid, TypeName, ParentCateGuid);

            for (int i = 0; i < dtv.Count; i++)
            {
                dr = dt.NewRow();
                dr["CateName"] = dtv[i]["CateName"].ToString();
                dr["CateGuid"] = dtv[i]["CateGuid"].ToString();
                dt.Rows.Add(dr);

            }
            dr = dt.NewRow();
            dr["CateName"] = "新建分类";
            dr["CateGuid"] = "9999";
            // InsertAt position 0 puts the fixed entry ahead of the copied rows even though it is
            // created last.
            dt.Rows.InsertAt(dr, 0);

            return dt.DefaultView;

        }
    }

}
