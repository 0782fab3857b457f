/*
 * Data access for the DA_Education table, whose rows are keyed by EduUGuid and grouped under an
 * owner by BelongUGuid. Each method opens and disposes its own SQLite connection from the
 * inherited ConnectionString, so no state is shared between calls. Writes hand the command to
 * LogOp.OpCMD before running it and add no DA_AlterLst entries. Rows can be removed one at a time
 * by EduUGuid or all at once for an owner.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Family.DB.Entity;
using System.Data.SQLite;
using XD.Base;


namespace Family.DB
{
    /// <summary>
    /// Every method builds a new SQLiteConnection from the ConnectionString inherited from BaseML.
    /// </summary>
    public class DA_Education : BaseML
    {
        /// <summary>
        /// 仅获取教育信息
        /// </summary>
        public Family.DB.Entity.DA_Education GetEntity(string EduUGuid)
        {
            // Looks up one row by EduUGuid and converts the first match with Common.ConvertEntity;
            // the adapter's Fill opens and closes the connection itself.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "SELECT * FROM DA_Education WHERE EduUGuid = @EduUGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("EduUGuid", EduUGuid));
                Family.DB.Entity.DA_Education entity = new Family.DB.Entity.DA_Education();
                SQLiteDataAdapter da = new SQLiteDataAdapter(comm);
                DataTable dt = new DataTable();
                da.Fill(dt);
                DataView dv = dt.DefaultView;
                // With no match, the default-constructed entity is returned rather than null.
                if (dv.Count > 0)
                {
                    entity = Common.ConvertEntity<Family.DB.Entity.DA_Education>(dv[0]);
                }
                return entity;
            }
        }
        /// <summary>
        /// 删除基础档案表对应的该条教育信息  ---当档案编辑发生改变就需要调这个用方法
        /// </summary>
        public void Delete_BelongUGuid(string BelongUGuid)
        {
            // Deletes every education row whose BelongUGuid matches, whether there are zero, one
            // or many; a BelongUGuid with no rows simply affects nothing.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "DELETE  FROM  DA_Education WHERE   BelongUGuid = @BelongUGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                LogOp.OpCMD("CMD.sqlite", comm);
                conn.Open();
                comm.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// 删除该教育信息
        /// </summary>
        public void Delete(string EduUGuid)
        {
            // Deletes at most the rows sharing this EduUGuid and leaves the owner's other
            // education rows in place.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "DELETE FROM DA_Education WHERE EduUGuid=@EduUGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("EduUGuid", EduUGuid));
                LogOp.OpCMD("CMD.sqlite", comm);
                conn.Open();
                comm.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        public void Insert(string BelongUGuid, string EduUGuid, string BYYX, string ZY, DateTime BYRQ)
        {
            // The caller supplies both the owner key and the row key EduUGuid; nothing here checks
            // for an existing row with the same EduUGuid.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "INSERT INTO DA_Education(BelongUGuid,EduUGuid,BYYX,ZY,BYRQ) VALUES(@BelongUGuid,@EduUGuid,@BYYX,@ZY,@BYRQ)";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                comm.Parameters.Add(new SQLiteParameter("EduUGuid", EduUGuid));
                comm.Parameters.Add(new SQLiteParameter("BYYX", BYYX));
                comm.Parameters.Add(new SQLiteParameter("ZY", ZY));
                comm.Parameters.Add(new SQLiteParameter("BYRQ", BYRQ));
                LogOp.OpCMD("CMD.sqlite", comm);
                conn.Open();
                comm.ExecuteNonQuery();
                conn.Close();
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        public void Update( string EduUGuid, string BYYX, string ZY, DateTime BYRQ)
        {
            // Changes only BYYX, ZY and BYRQ; BelongUGuid stays as inserted, so a row cannot be
            // moved to another owner through this method.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "UPDATE DA_Education SET BYYX=@BYYX,ZY=@ZY,BYRQ=@BYRQ WHERE EduUGuid=@EduUGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);

                comm.Parameters.Add(new SQLiteParameter("BYYX", BYYX));
                comm.Parameters.Add(new SQLiteParameter("ZY", ZY));
                comm.Parameters.Add(new SQLiteParameter("BYRQ", BYRQ));
                comm.Parameters.Add(new SQLiteParameter("EduUGuid", EduUGuid));
                LogOp.OpCMD("CMD.sqlite", comm);
                conn.Open();
                comm.ExecuteNonQuery();
                conn.Close();
            }
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        public DataView Select( string BelongUGuid)
        {
            // Returns all education rows for one owner. There is no ORDER BY, so callers must not
            // rely on the row order.
            using (SQLiteConnection conn = new SQLiteConnection(base.ConnectionString))
            {
                string strCmd = "";
                strCmd = "SELECT * FROM DA_Education WHERE BelongUGuid = @BelongUGuid";
                SQLiteCommand comm = new SQLiteCommand(strCmd, conn);
                comm.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                SQLiteDataAdapter da = new SQLiteDataAdapter(comm);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt.DefaultView;

            }
        }
    }
}
