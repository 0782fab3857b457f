/*
 * Keeps a change log in the DA_AlterLst table. The other data classes call Insert after each write
 * they make, passing the table name, the affected row's key and an operation code. Insert adds a
 * new id from uGuid.NewGuid and the current local time. GetEntity reads one log row back by its
 * id.
 */
using System.Data.SQLite;
using System.Data;
using Family.DB.Entity;
using XD.Base;

namespace Family.DB
{
    public class DA_AlterLst:BaseML
    {
        /// <summary>
        /// 根据指定的ID获取实体对象
        /// </summary>
        /// <param name="AlterID">实体对象的id</param>
        /// <returns>实体对象</returns>
        public Family.DB.Entity.DA_AlterLst GetEntity(string AlterID)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            // AlterDT is selected under the alias LastUpdateTime, so the entity conversion
            // receives that column name instead of AlterDT.
            sql = "select [AlterID],[AlterTableName],[AlterSourcGuid],[OpType],[AlterDT] as LastUpdateTime from DA_AlterLst where AlterID=@alterID";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@alterID",AlterID));

            Family.DB.Entity.DA_AlterLst Entity = new Family.DB.Entity.DA_AlterLst();

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);

            DataView tableView = dt.DefaultView;

            // With no matching row, the freshly constructed entity is returned, never null.
            if (tableView.Count > 0)
            {
                Entity = Common.ConvertEntity<Family.DB.Entity.DA_AlterLst>(tableView[0]);
            }

            return Entity;

        }
        /// <summary>
        /// 插入
        /// </summary>
        public void Insert(string AlterTableName,string AlterSourcGuid,int OpType)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "insert into DA_AlterLst([AlterID],[AlterTableName],[AlterSourcGuid],[OpType],[AlterDT]) values(@alterID,@alterTableName,@alterSourcGuid,@opType,@alterDT)";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@alterID", uGuid.NewGuid()));
            sqlCMD.Parameters.Add(new SQLiteParameter("@alterTableName", AlterTableName));
            sqlCMD.Parameters.Add(new SQLiteParameter("@alterSourcGuid", AlterSourcGuid));
            sqlCMD.Parameters.Add(new SQLiteParameter("@opType", OpType));
            sqlCMD.Parameters.Add(new SQLiteParameter("@alterDT", System.DateTime.Now));

            // The command is logged before it runs, so it appears in the log even when execution
            // then throws.
            LogOp.OpCMD("插入异动记录", sqlCMD);
            using (conn)
            {
                conn.Open();
                sqlCMD.ExecuteNonQuery();
                conn.Close();
            }
        }
    }
}
