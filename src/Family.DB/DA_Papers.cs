/*
 * Reads and writes rows of the DA_Papers table in an SQLite database. Each method builds its own
 * connection from the inherited ConnectionString, plus a command that uses positional "?"
 * placeholders. The two list methods return rows newest BanFaDateTime first. Insert, Update and
 * Delete log their command through XD.Base.LogOp.OpCMD, run it, and then write an entry keyed by
 * IGuid to DA_AlterLst under "UpFileCntAlter". Delete also removes the attachments whose business
 * ID is that IGuid.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Family.Base.Common;
namespace Family.DB
{
    /// <summary>
    /// 数据访问:文件。
    /// </summary>
    public class DA_Papers : BaseML
    {
        /// <summary>
        /// 根据指定的标识获取实体对象。
        /// </summary>
        public Family.DB.Entity.DA_Papers  GetEntity(string IGuid)
        {
            SQLiteConnection Myconn = new SQLiteConnection(this.ConnectionString);
            string sqlstr = "";
            #region //select语句

            sqlstr = @"SELECT CateGuid,IGuid,PaperType,PaperClass,PaperUName,PaperNo,PaperName,BanFaDateTime,HuoDeDateTime,BanFaJiGou,YouXiaoRiQi,BeiZhu,UploadDT,SortNum,BelongUGuid FROM DA_Papers WHERE IGuid=?";
            #endregion
            SQLiteCommand Mycmd = new SQLiteCommand(sqlstr, Myconn);

            // System.Data.SQLite binds "?" placeholders by position, not by name, so the order of
            // Parameters.Add calls must match the order of the placeholders.
            Mycmd.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
            // The entity is created before the query runs, so an IGuid with no matching row
            // returns an empty default object rather than null. Callers must inspect its fields to
            // detect a miss.
            Family.DB.Entity.DA_Papers   DA_Papers =  new Family.DB.Entity.DA_Papers (); 
            SQLiteDataAdapter da = new SQLiteDataAdapter(Mycmd);
            DataTable dt = new DataTable();
            // Fill opens the closed connection for the query and closes it again afterwards, so no
            // explicit Open is needed here.
            da.Fill(dt);

            DataView dv = dt.DefaultView;
            // Only the first row is converted; if IGuid ever matched several rows, the rest would
            // be ignored.
            if (dv.Count > 0)
            {
                // XD.Base.Common.ConvertEntity fills a new entity from the first row view,
                // replacing the empty default.
                DA_Papers = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_Papers >(dv[0]);
            }
            return DA_Papers;
        }
        /// <summary>
        /// 根据分类标识查询实体数据。
        /// </summary>
        public DataView  Select_CateGuid(string CateGuid)
        {
            SQLiteConnection Myconn = new SQLiteConnection(this.ConnectionString);
            string sqlstr = "";
            #region //select语句

            // Rows for one category are ordered newest BanFaDateTime first; a category with no
            // papers yields an empty view, not null.
            sqlstr = @"SELECT CateGuid,IGuid,PaperType,PaperClass,PaperUName,PaperNo,PaperName,BanFaDateTime,HuoDeDateTime,BanFaJiGou,YouXiaoRiQi,BeiZhu,UploadDT,SortNum,BelongUGuid FROM DA_Papers WHERE CateGuid=? Order By BanFaDateTime DESC";
            #endregion
            SQLiteCommand Mycmd = new SQLiteCommand(sqlstr, Myconn);

            Mycmd.Parameters.Add(new SQLiteParameter("CateGuid", CateGuid));
            SQLiteDataAdapter da = new SQLiteDataAdapter(Mycmd);
            DataTable dt = new DataTable();
            da.Fill (dt);
            // The caller gets the DefaultView of a freshly filled table, so it can sort or filter
            // the rows without querying again.
            return dt.DefaultView;
        }


        /// <summary>
        /// 根据所属单位标识查询实体数据。
        /// </summary>
        public DataView Select_BelongUGuid(string BelongUGuid)
        {
            SQLiteConnection Myconn = new SQLiteConnection(this.ConnectionString);
            string sqlstr = "";
            #region //select语句

            // This is the same query and ordering as Select_CateGuid, but it filters on the owning
            // unit instead of the category.
            sqlstr = @"SELECT CateGuid,IGuid,PaperType,PaperClass,PaperUName,PaperNo,PaperName,BanFaDateTime,HuoDeDateTime,BanFaJiGou,YouXiaoRiQi,BeiZhu,UploadDT,SortNum,BelongUGuid FROM DA_Papers WHERE BelongUGuid=? Order By BanFaDateTime DESC";
            #endregion
            SQLiteCommand Mycmd = new SQLiteCommand(sqlstr, Myconn);

            Mycmd.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
            SQLiteDataAdapter da = new SQLiteDataAdapter(Mycmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt.DefaultView;
        }

        /// <summary>
        /// 根据标识删除文件的所有字段数据。
        /// </summary>
        public void Delete(string IGuid)
        {
            SQLiteConnection Myconn = new SQLiteConnection(this.ConnectionString);
            string sqlstr = "";
            #region //Delete语句

            sqlstr = @"DELETE FROM DA_Papers WHERE IGuid=?";
            #endregion
            SQLiteCommand Mycmd = new SQLiteCommand(sqlstr, Myconn);

            Mycmd.Parameters.Add(new SQLiteParameter("IGuid", IGuid));

            // The command is logged before it runs, so a log entry exists even if the delete then
            // fails.
            XD.Base.LogOp.OpCMD("删除文件记录", Mycmd);

            // The using block disposes the connection even when ExecuteNonQuery throws; the
            // explicit Close is reached only on success.
            using (Myconn)
            {
                Myconn.Open();

                Mycmd.ExecuteNonQuery();

                Myconn.Close();
            }

            // The Del change entry and the attachment cleanup run after the row is gone, each as a
            // separate call. If either throws, the paper row stays deleted.
            new DA_AlterLst().Insert("UpFileCntAlter", IGuid, (int)enumOpType.Del);

            new DA_Attah().Delete_BusinessID(IGuid);
        }
        /// <summary>
        /// 新增文件。
        /// </summary>
        public void Insert(string CateGuid, string IGuid, string PaperType, string PaperClass, string PaperUName, string PaperNo, string PaperName, DateTime BanFaDateTime, DateTime HuoDeDateTime, string BanFaJiGou, DateTime YouXiaoRiQi, string BeiZhu, DateTime UploadDT, int SortNum, string BelongUGuid)
        {
            SQLiteConnection  Myconn  = new SQLiteConnection (this.ConnectionString);
            string  sqlstr = "";
            #region  //Insert语句

            // There are fifteen placeholders, one per listed column, and they pair with the
            // fifteen parameters added below in the same order. A new column needs a placeholder
            // and a parameter in matching positions.
            sqlstr  = @"INSERT INTO DA_Papers(CateGuid,IGuid,PaperType,PaperClass,PaperUName,PaperNo,PaperName,BanFaDateTime,HuoDeDateTime,BanFaJiGou,YouXiaoRiQi,BeiZhu,UploadDT,SortNum,BelongUGuid)VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            #endregion
            SQLiteCommand Mycmd = new SQLiteCommand(sqlstr, Myconn);

            Mycmd.Parameters.Add(new SQLiteParameter("CateGuid", CateGuid));
            Mycmd.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperType", PaperType));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperClass", PaperClass));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperUName", PaperUName));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperNo", PaperNo));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperName", PaperName));
            Mycmd.Parameters.Add(new SQLiteParameter("BanFaDateTime", BanFaDateTime));
            Mycmd.Parameters.Add(new SQLiteParameter("HuoDeDateTime", HuoDeDateTime));
            Mycmd.Parameters.Add(new SQLiteParameter("BanFaJiGou", BanFaJiGou));
            Mycmd.Parameters.Add(new SQLiteParameter("YouXiaoRiQi", YouXiaoRiQi));
            Mycmd.Parameters.Add(new SQLiteParameter("BeiZhu", BeiZhu));
            Mycmd.Parameters.Add(new SQLiteParameter("UploadDT", UploadDT));
            Mycmd.Parameters.Add(new SQLiteParameter("SortNum", SortNum));
            Mycmd.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));

            // As in Delete, the command is logged before execution.
            XD.Base.LogOp.OpCMD("新增文件记录", Mycmd);

            using (Myconn)
            {
                Myconn.Open();

                Mycmd.ExecuteNonQuery();

                Myconn.Close();
            }

            // This records the new IGuid in the change list with the Add operation type.
            new DA_AlterLst().Insert("UpFileCntAlter", IGuid, (int)enumOpType.Add);
        }
        /// <summary>
        /// 更新文件。
        /// </summary>
        public void Update(string IGuid, string CateGuid, string PaperType, string PaperClass, string PaperUName, string PaperNo, string PaperName, DateTime BanFaDateTime, DateTime HuoDeDateTime, string BanFaJiGou, DateTime YouXiaoRiQi, string BeiZhu, int SortNum)
        {
            SQLiteConnection  Myconn  = new SQLiteConnection (this.ConnectionString);
            string  sqlstr = "";
            #region  //Update语句

            // UploadDT and BelongUGuid are not in the SET list, so an update keeps the upload time
            // and owning unit set at insert. IGuid is the last placeholder.
            sqlstr  = @"UPDATE  DA_Papers SET CateGuid=?,PaperType=?,PaperClass=?,PaperUName=?,PaperNo=?,PaperName=?,BanFaDateTime=?,HuoDeDateTime=?,BanFaJiGou=?,YouXiaoRiQi=?,BeiZhu=? ,SortNum=? WHERE IGuid=?";
            #endregion
            SQLiteCommand Mycmd = new SQLiteCommand(sqlstr, Myconn);

            Mycmd.Parameters.Add(new SQLiteParameter("CateGuid", CateGuid));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperType", PaperType));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperClass", PaperClass));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperUName", PaperUName));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperNo", PaperNo));
            Mycmd.Parameters.Add(new SQLiteParameter("PaperName", PaperName));
            Mycmd.Parameters.Add(new SQLiteParameter("BanFaDateTime", BanFaDateTime));
            Mycmd.Parameters.Add(new SQLiteParameter("HuoDeDateTime", HuoDeDateTime));
            Mycmd.Parameters.Add(new SQLiteParameter("BanFaJiGou", BanFaJiGou));
            Mycmd.Parameters.Add(new SQLiteParameter("YouXiaoRiQi", YouXiaoRiQi));
            Mycmd.Parameters.Add(new SQLiteParameter("BeiZhu", BeiZhu));
            Mycmd.Parameters.Add(new SQLiteParameter("SortNum", SortNum));
            // IGuid is added last because its placeholder sits in the WHERE clause after all the
            // SET placeholders. Moving it earlier would shift every bound value by one column.
            Mycmd.Parameters.Add(new SQLiteParameter("IGuid", IGuid));

            XD.Base.LogOp.OpCMD("更新文件信息", Mycmd);

            using (Myconn)
            {
                Myconn.Open();

                Mycmd.ExecuteNonQuery();

                Myconn.Close();
            }

            // This writes a change entry with the Add operation type for this IGuid, the same
            // entry Insert writes.
            new DA_AlterLst().Insert("UpFileCntAlter", IGuid, (int)enumOpType.Add);
        }
    }
}
