/*
 * Reads and writes item rows in the SQLite table DA_Collect. Each row is keyed by IGuid, filed
 * under a CateGuid and scoped by BelongUGuid. Writes follow the same pattern as DA_Codes: log the
 * command with LogOp, execute it on a fresh connection, then append a DA_AlterLst entry. Insert
 * writes BoolIsDelete as the text 'false', which is the value the item count in DA_Codes.Select
 * looks for. Delete then also calls DA_Attah to remove entries stored under the item's IGuid.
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
    /// Holds no fields; each method opens and disposes its own connection from the inherited
    /// ConnectionString.
    /// </summary>
    public class DA_Collect : BaseML
    {
        /// <summary>
        /// 单个查询
        /// </summary>
        public Family.DB.Entity.DA_Collect GetEntity(string IGuid)
        {

            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            SQL = @"select * from DA_Collect where IGuid = @IGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            // The entity starts default-constructed, so a missing IGuid yields an empty entity
            // rather than null.
            Family.DB.Entity.DA_Collect entity = new Family.DB.Entity.DA_Collect();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            DataView dv = dt.DefaultView;
            if (dv.Count > 0)
            {
                entity = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_Collect>(dv[0]);
            }
            return entity;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public DataView Select_CateGuid(string CateGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // Returns every row for the category, whatever its BoolIsDelete value. The count in
            // DA_Codes.Select, by contrast, includes only rows with BoolIsDelete set to 'false'.
            SQL = @"select * from DA_Collect where CateGuid = @CateGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            return dt.DefaultView;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public DataView Select_BelongUGuid(string BelongUGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // Rows come back in no set order, since the query has no order by clause.
            SQL = @"select * from DA_Collect where BelongUGuid = @BelongUGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            return dt.DefaultView;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(string IGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // Physically removes the row instead of changing BoolIsDelete.
            SQL = @"delete from DA_Collect where IGuid = @IGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            LogOp.OpCMD("Family.DB", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            new DA_AlterLst().Insert("DA_Collect", IGuid, (int)enumOpType.Del);

            // Runs after the row delete and the Del entry are done. If it throws, those two steps
            // have already taken effect.
            new DA_Attah().Delete_BusinessID(IGuid);
        }

        /// <summary>
        /// 插入
        /// </summary>
        public void Insert(string CateGuid, string IGuid, string BianHao, string WuPingName, string ShouCangJiaGe, DateTime ShouCangDateTime, string ShouCangJIngLi, string BeiHouGuoShi, DateTime UploadDT, int SortNum, string BelongUGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // BoolIsDelete is always written as the string 'false', not as a parameter. The '项数'
            // count in DA_Codes.Select compares against exactly this text.
            SQL = @"INSERT INTO DA_Collect (CateGuid,IGuid,BianHao,WuPingName,ShouCangJiaGe,ShouCangDateTime,ShouCangJIngLi,BeiHouGuoShi,UploadDT,SortNum,BelongUGuid,BoolIsDelete)VALUES(@CateGuid,@IGuid,@BianHao,@WuPingName,@ShouCangJiaGe,@ShouCangDateTime,@ShouCangJIngLi,@BeiHouGuoShi,@UploadDT,@SortNum,@BelongUGuid,'false')";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            cmd.Parameters.Add(new SQLiteParameter("@BianHao", BianHao));
            cmd.Parameters.Add(new SQLiteParameter("@WuPingName", WuPingName));
            cmd.Parameters.Add(new SQLiteParameter("@ShouCangJiaGe", ShouCangJiaGe));
            // ShouCangDateTime and UploadDT are bound as DateTime values; the provider decides how
            // they are stored in the column.
            cmd.Parameters.Add(new SQLiteParameter("@ShouCangDateTime", ShouCangDateTime));
            cmd.Parameters.Add(new SQLiteParameter("@ShouCangJIngLi", ShouCangJIngLi));
            cmd.Parameters.Add(new SQLiteParameter("@BeiHouGuoShi", BeiHouGuoShi));
            cmd.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            LogOp.OpCMD("Family.DB", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            // Records the insert under table name DA_Collect with enumOpType.Add, after the row
            // exists.
            new DA_AlterLst().Insert("DA_Collect", IGuid, (int)enumOpType.Add);
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void Update(string IGuid, string CateGuid, string BianHao, string WuPingName, string ShouCangJiaGe, DateTime ShouCangDateTime, string ShouCangJIngLi, string BeiHouGuoShi, int SortNum)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            String SQL = "";
            // UploadDT, BelongUGuid and BoolIsDelete are left untouched. Changing CateGuid moves
            // the item to another category, so the '项数' count drops by one under the old code and
            // rises under the new one.
            SQL = @"update  DA_Collect
                                set CateGuid=@CateGuid, 
                                  BianHao=@BianHao, 
                                  WuPingName=@WuPingName, 
                                  ShouCangJiaGe=@ShouCangJiaGe, 
                                  ShouCangDateTime=@ShouCangDateTime, 
                                  ShouCangJIngLi=@ShouCangJIngLi, 
                                  BeiHouGuoShi=@BeiHouGuoShi, 
                                  SortNum=@SortNum
                                  where  IGuid=@IGuid";
            SQLiteCommand cmd = new SQLiteCommand(SQL, conn);
            cmd.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            cmd.Parameters.Add(new SQLiteParameter("@BianHao", BianHao));
            cmd.Parameters.Add(new SQLiteParameter("@WuPingName", WuPingName));
            cmd.Parameters.Add(new SQLiteParameter("@ShouCangJiaGe", ShouCangJiaGe));
            cmd.Parameters.Add(new SQLiteParameter("@ShouCangDateTime", ShouCangDateTime));
            cmd.Parameters.Add(new SQLiteParameter("@ShouCangJIngLi", ShouCangJIngLi));
            cmd.Parameters.Add(new SQLiteParameter("@BeiHouGuoShi", BeiHouGuoShi));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            LogOp.OpCMD("Family.DB", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            // The update is recorded with enumOpType.Add, as in DA_Codes.Update.
            new DA_AlterLst().Insert("DA_Collect", IGuid, (int)enumOpType.Add);
        }
    }
}
