/*
 * Reads and writes rows of the DA_TXLCateGory SQLite table, where each contact-book category
 * belongs to an owner (BelongUGuid) and sits under a parent category (ParentCateGuid). Every
 * method creates its own connection from the inherited ConnectionString, binds all inputs as named
 * parameters, and then either fills a DataTable or runs one non-query. Insert, Update and Delete
 * hand their command to XD.Base.LogOp.OpCMD before running it. Insert also records the new
 * CateGuid through DA_AlterLst once the row is written. CreatCateView builds on Select to produce
 * a picker list headed by a fixed uncategorised entry.
 */
using System;
using System.Linq;

using System.Data.SQLite;
using System.Data;
using XD.Base;
using Family.Base.Common;


namespace Family.DB
{
    /// <summary>
    /// 通讯录分类操作类
    /// </summary>
    public class DA_TXLCateGory : BaseML
    {

        #region GetEntity  获取唯一的
        /// <summary>
        /// Looks up one category by CateGuid, but only among rows whose IsExist is 1. When no such
        /// row exists, the method returns a freshly constructed entity rather than null, so callers
        /// cannot detect absence by a null test. If several rows match, only the first row in the
        /// view is converted.
        /// </summary>
        public Family.DB.Entity.DA_TXLCateGory GetEntity(string CateGuid)
        {
            // The connection is never opened explicitly here; the data adapter's Fill opens a
            // closed connection for the query and closes it again.
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            string cmdText = "";
            cmdText = "  SELECT * ";
            cmdText += " FROM [DA_TXLCateGory] ";
            cmdText += "  where IsExist=1 and CateGuid=@CateGuid ";
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));

            var entity = new Family.DB.Entity.DA_TXLCateGory();
            var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            var dt = new DataTable();
            da.Fill(dt);
            var dv = dt.DefaultView;
            if (dv.Count > 0)
            {
                //dt 装进 实体
                entity = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_TXLCateGory>(dv[0]);
            }
            return entity;

        }
        #endregion




        #region Insert 自动插入
        /*
         插入
         */

        public void Insert(string CateGuid,
                                string CateName,
                                string BelongUGuid,
                                int SortNum,
                                string ParentCateGuid)
        {

            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";
            //
            cmdText = " INSERT INTO [DA_TXLCateGory] ";
            // INSERT pairs the column list and the VALUES list by position, so both lists must
            // keep the same order. The parameters added below, by contrast, are matched by their @
            // names.
            cmdText += " (";
            cmdText += "   CateGuid";
            cmdText += " , CateName";
            cmdText += " , BelongUGuid";
            cmdText += " , SortNum";
            cmdText += " , ParentCateGuid";
            cmdText += "  )";
            cmdText += " VALUES(";
            cmdText += "  @CateGuid, ";
            cmdText += " @CateName, ";
            cmdText += " @BelongUGuid, ";
            cmdText += " @SortNum, ";
            cmdText += " @ParentCateGuid ";
            cmdText += " )";

            //
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);

            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateName", CateName));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BelongUGuid", BelongUGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@ParentCateGuid", ParentCateGuid));
            //

            XD.Base.LogOp.OpCMD("创建了一个通讯录类别", cmd);
            //

            using (conn)
            {
                // The command has already been logged at this point, so a log entry does not by
                // itself mean the row was written.
                conn.Open();
                cmd.ExecuteNonQuery();
                //
                conn.Close();
            }

            // This runs only if ExecuteNonQuery returned without throwing, so a failed insert
            // leaves no change entry. The entry is tagged as an add and keyed by the new CateGuid.
            new DA_AlterLst().Insert("通讯录类别记录表|用户记录表", CateGuid, (int)enumOpType.Add);

        }
        #endregion




        /*
         删除节点
         */
        #region Delete 删除节点与分类的连接
        public void Delete(string CateGuid)
        {

            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";
            //
            cmdText = " delete from [DA_TXLCateGory] ";
            // Deletes by CateGuid alone, with no IsExist condition, so every row with that
            // CateGuid is removed whatever its IsExist value. An unknown CateGuid affects no rows
            // and raises no error.
            cmdText += " where CateGuid=@CateGuid ";
            //
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));
            //
            XD.Base.LogOp.OpCMD("删除了一个通讯录类别", cmd);
            //
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                //
                conn.Close();
            }
   




        }
        #endregion



        /*
         修改  重命名，  顺序号
         */
        #region Update 修改记录
        public void Update(string CateGuid, string CateName, int SortNum)
        {

            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";



            // Only the name and the sort position change; owner, parent and IsExist stay as they
            // are. When CateGuid matches nothing, no row changes and the caller is not told,
            // because the affected count is discarded.
            cmdText = " UPDATE [DA_TXLCateGory] SET ";
            cmdText += "   CateName = @CateName ";
            cmdText += " , SortNum = @SortNum ";
            cmdText += " where CateGuid=@CateGuid ";

            //
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);

            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateName", CateName));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));
            //
            XD.Base.LogOp.OpCMD("修改了一个通讯录类别", cmd);
            //
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                //
                conn.Close();
            }


        }
        #endregion


        #region Select 查询
        /// <summary>
        /// Returns the direct children of one parent for one owner, ordered by SortNum ascending.
        /// Unlike GetEntity, this query has no IsExist condition. An empty view comes back when
        /// nothing matches.
        /// </summary>
        public DataView Select(string BelongUGuid, string ParentCateGuid)
        {
            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";


            cmdText = " SELECT *  ";
            cmdText += " FROM [DA_TXLCateGory] ";
            cmdText += " where BelongUGuid=@BelongUGuid and ParentCateGuid=@ParentCateGuid ";
            cmdText += " order by SortNum ";

            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);

            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BelongUGuid", BelongUGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@ParentCateGuid", ParentCateGuid));

            var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            var dt = new DataTable();
            //
            da.Fill(dt);
            //
            return dt.DefaultView;

        }


        /// <summary>
        /// CateName   BelongUGuid  ParentUGuid 
        /// 唯一确定一个类别的  类别名   所属用户   父节点
        /// </summary>
        /// <param name="CateName">类别名</param>
        /// <param name="BelongUGuid"></param>
        /// <param name="ParentCateGuid"></param>
        /// <returns></returns>
        public bool CheckCateNameIsExist(string CateName, string BelongUGuid, string ParentCateGuid)
        {
            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";

            // The result is true when any row has the same name, owner and parent; other columns,
            // including IsExist, are ignored. For example, checking a name under parent P returns
            // false if that name exists only under another parent Q.
            cmdText = " SELECT *  ";
            cmdText += " FROM [DA_TXLCateGory] ";
            cmdText += " where CateName=@CateName and BelongUGuid=@BelongUGuid and ParentCateGuid=@ParentCateGuid ";
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateName", CateName));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BelongUGuid", BelongUGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@ParentCateGuid", ParentCateGuid));
            var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            var dt = new DataTable();
            //
            da.Fill(dt);
            //
            return dt.DefaultView.Count > 0;
        }
        #endregion

        #region CreatCateView
        /// <summary>
        /// Builds a two-column (CateGuid, CateName) view for display. The rows from Select are
        /// copied in SortNum order, and then an entry with CateGuid "unknow" is inserted at index
        /// 0. With two stored children, A (SortNum 1) and B (SortNum 2), the view reads unknow, A,
        /// B. With no children, the view holds only the unknow entry.
        /// </summary>
        public DataView CreatCateView(string BelongUGuid, string ParentCateGuid)
        {
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("CateGuid", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("CateName", Type.GetType("System.String")));
            DataRow dr = dt.NewRow();

            /*---*/
            var datasv = Select(BelongUGuid, ParentCateGuid);
            for (int i = 0; i < datasv.Count; i++)
            {
                dr = dt.NewRow();
                // ToString turns a database NULL into an empty string instead of throwing.
                dr["CateGuid"] = datasv[i]["CateGuid"].ToString();
                dr["CateName"] = datasv[i]["CateName"].ToString();
                dt.Rows.Add(dr);
            }

            dr = dt.NewRow();
            dr["CateGuid"] = "unknow";
            dr["CateName"] = "未分类";
            // InsertAt, rather than Add, puts this row first. The default view has no sort
            // applied, so the row keeps that position.
            dt.Rows.InsertAt(dr, 0);

            /*---*/
            return dt.DefaultView;

        }
        #endregion

    }
}
