/*
 * Keeps a link table, T_Relation, that records which user (BelongUGuid) a piece of data (InfoUGuid
 * in table InfoTableName) belongs to. Rows are added and removed directly, with no soft-delete
 * flag, and writes are logged through LogOp.OpCMD before they run. The two queries read the same
 * table from opposite sides: by the data item, to find who references it, or by the owner, to list
 * everything linked to that person.
 */
using Family.Base.Common;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using XD.Base;

namespace Family.DB
{
    /// <summary>
    /// 关系表数据层
    /// </summary>
    public class DA_Relation : BaseML
    {
        /// <summary>
        /// 插入关系数据
        /// </summary>
        /// <param name="BelongUGuid">归属谁</param>
        /// <param name="InfoUGuid">那条数据的guid</param>
        /// <param name="InfoTableName">那个表</param>
        public void Insert(string BelongUGuid, string InfoUGuid, string InfoTableName)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // No existence check is made, so calling this twice with the same values adds a second
            // identical row, unless a constraint on the table rejects it.
            CmdText = @"INSERT  INTO T_Relation(BelongUGuid,InfoUGuid,InfoTableName) VALUES (@BelongUGuid,@InfoUGuid,@InfoTableName)";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            command.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            command.Parameters.Add(new SQLiteParameter("@InfoUGuid", InfoUGuid));
            command.Parameters.Add(new SQLiteParameter("@InfoTableName", InfoTableName));
            XD.Base.LogOp.OpCMD("插入关系数据", command);
            using (connection)
            {
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// 关系表数据删除
        /// </summary>
        /// <param name="InfoUGuid"></param>
        public void Delete(string InfoUGuid)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // A hard delete that removes every relation row for the item, whatever its owner or
            // table name.
            CmdText = @"delete from T_Relation where InfoUGuid=@InfoUGuid";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            command.Parameters.Add(new SQLiteParameter("@InfoUGuid", InfoUGuid));
            XD.Base.LogOp.OpCMD("删除关系数据", command);
            using (connection)
            {
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// 查询有引用这条的信息
        /// </summary>
        /// <param name="InfoUGuid"></param>
        /// <returns></returns>
        public DataView SelectUse(string InfoUGuid)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // An empty view means nothing references the item; each returned row is one owner
            // link.
            CmdText = @"select * from T_Relation where InfoUGuid=@InfoUGuid";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            command.Parameters.Add(new SQLiteParameter("@InfoUGuid", InfoUGuid));
            SQLiteDataAdapter DA = new SQLiteDataAdapter(command);
            DataTable DT = new DataTable();
            DA.Fill(DT);
            return DT.DefaultView;
        }

        /// <summary>
        /// 查询该人所有资料，信息
        /// </summary>
        /// <param name="BelongUGuid"></param>
        /// <returns></returns>
        public DataView SelectInfo(string BelongUGuid)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // Returns all links for the owner across every InfoTableName, so callers filter by
            // table name when they need one kind of data.
            CmdText = @"select * from T_Relation where BelongUGuid=@BelongUGuid";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            command.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter DA = new SQLiteDataAdapter(command);
            DataTable DT = new DataTable();
            DA.Fill(DT);
            return DT.DefaultView;
        }

    }
}
