/*
 * Reads and writes rows of the SQLite table DA_JobList, keyed by IGuid and linked both to an owner
 * BelongUGuid and to a JobUGuid group. Queries fill a DataTable through SQLiteDataAdapter and
 * return its DefaultView or an entity. Writes open a fresh connection per call after passing the
 * command to LogOp.OpCMD. Insert, Update and Delete then add a DA_AlterLst entry with the table
 * name and IGuid, and Delete also removes attachments through DA_Attah, whereas Delete_JobUGuid
 * removes a whole JobUGuid group without either step. GetEntity, Insert and Update skip the
 * database when ForAPP is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using XD.Base;
using Family.Base.Common;

namespace Family.DB
{
    public class DA_JobList:BaseML
    {
        /// <summary>
        /// Returns null under ForAPP. Otherwise it returns a new, unfilled entity when no row has
        /// this IGuid, or the first matching row converted through Common.ConvertEntity.
        /// </summary>
        public Family.DB.Entity.DA_JobList GetEntity(String IGuid)
        {
            if (ForAPP)
            {
                return null;
            }
            else
            {
                    // This connection is left closed, and SQLiteDataAdapter.Fill opens and closes
                    // it around the query.
                    SQLiteConnection SQLiteConn = new SQLiteConnection(this.ConnectionString);
        
                String SQLStr = "";
                // The eleven listed columns are the only fields the entity receives, so a new
                // table column must also be added to this list.
                SQLStr = "Select BelongUGuid,JobUGuid,IGuid,GongzuoDanWei,FromDateTime,ToDateTime,Address,ZhiWu,BeiZhu,UploadDT,SortNum From \"DA_JobList\"";
                SQLStr += " Where (IGuid=@IGuid) ";
        
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                     var da = new SQLiteDataAdapter(Command);
        
                    var Entity = new Family.DB.Entity.DA_JobList();
        
                    var dt = new DataTable();
                    da.Fill(dt);
                    var dv = dt.DefaultView;
                    if (dv.Count > 0)
                    {
                        Entity = Common.ConvertEntity<Family.DB.Entity.DA_JobList>(dv[0]);
                    }
                    return Entity;
            }
        }

        /// <summary>
        /// Returns all rows in one JobUGuid group, most recent FromDateTime first. The view is
        /// empty when none match, and ForAPP is not consulted.
        /// </summary>
        public DataView Select_CateGuid(String JobUGuid)
        {
            SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "Select * From \"DA_JobList\"";
                SQLStr += " Where (JobUGuid=@JobUGuid) order By FromDateTime Desc ";
                
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("JobUGuid", JobUGuid));

            var da = new SQLiteDataAdapter(Command);

            var dt = new DataTable();
            da.Fill(dt);
            return dt.DefaultView;
        }
        /// <summary>
        /// Returns the same ordering as Select_CateGuid but filtered by owner, so rows from every
        /// JobUGuid group of that owner are mixed by date.
        /// </summary>
        public DataView Select_BelongUGuid(String BelongUGuid)
        {
            SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "Select * From \"DA_JobList\"";
                SQLStr += " Where (BelongUGuid=@BelongUGuid) order By FromDateTime Desc ";
                
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));

            var da = new SQLiteDataAdapter(Command);

            var dt = new DataTable();
            da.Fill(dt);
            return dt.DefaultView;
        }
        /// <summary>
        /// Deletes the row with this IGuid whatever ForAPP says, then writes a Del entry to
        /// DA_AlterLst. The using block disposes the connection even on failure, but an exception
        /// skips both the change entry and the attachment removal.
        /// </summary>
        public void Delete(String IGuid)
        {

                SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "DeLete From \"DA_JobList\"";
                SQLStr += " Where (IGuid=@IGuid) ";
                
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                LogOp.OpCMD("删除", Command);
                using (SQLiteConn)
                {
                    SQLiteConn.Open();

                    Command.ExecuteNonQuery();
                    SQLiteConn.Close();
                }
                new DA_AlterLst().Insert("DA_JobList", IGuid, (int)enumOpType.Del);
  
            // Removes attachments whose business ID is the deleted IGuid, and only after the row
            // itself is gone.
            new DA_Attah().Delete_BusinessID(IGuid);
        }
        /// <summary>
        /// Deletes every row sharing this JobUGuid in one statement, and zero matching rows is not
        /// an error. It is logged through LogOp.OpCMD, but unlike Delete it calls neither
        /// DA_AlterLst nor DA_Attah, so per-row change entries and attachments of the removed rows
        /// are not touched here.
        /// </summary>
        public void Delete_JobUGuid(String JobUGuid)
        {
                SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "DeLete From \"DA_JobList\"";
                SQLStr += " Where (JobUGuid=@JobUGuid) ";
                
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("JobUGuid", JobUGuid));
                LogOp.OpCMD("删除", Command);
                using (SQLiteConn)
                {
                    SQLiteConn.Open();

                    Command.ExecuteNonQuery();
                    SQLiteConn.Close();
                }
        }
        /// <summary>
        /// The argument order puts JobUGuid first and BelongUGuid last, which differs from the
        /// column order in GetEntity's query. Positional callers must follow this signature, since
        /// all three ID arguments are strings and a swap compiles without complaint.
        /// </summary>
        public void Insert(String JobUGuid,String IGuid,String GongzuoDanWei,DateTime FromDateTime,DateTime ToDateTime,String Address,String ZhiWu,String BeiZhu,DateTime UploadDT,Int32 SortNum,String BelongUGuid)
        {

            // Under ForAPP nothing is written and no DA_AlterLst entry is made.
            if (ForAPP)
            {
            }
            else
            {
                    SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "Insert Into \"DA_JobList\"";
                SQLStr += "(";
                    SQLStr +=  "" + "JobUGuid" + ",";
                    SQLStr +=  "" + "IGuid" + ",";
                    SQLStr +=  "" + "GongzuoDanWei" + ",";
                    SQLStr +=  "" + "FromDateTime" + ",";
                    SQLStr +=  "" + "ToDateTime" + ",";
                    SQLStr +=  "" + "Address" + ",";
                    SQLStr +=  "" + "ZhiWu" + ",";
                    SQLStr +=  "" + "BeiZhu" + ",";
                    SQLStr +=  "" + "UploadDT" + ",";
                    SQLStr +=  "" + "SortNum" + ",";
                    SQLStr +=  "" + "BelongUGuid" + "";
                SQLStr += ")";
                SQLStr += " Values ";
                SQLStr += "(";
                    SQLStr += "@JobUGuid";
                    SQLStr += ",";
                    SQLStr += "@IGuid";
                    SQLStr += ",";
                    SQLStr += "@GongzuoDanWei";
                    SQLStr += ",";
                    SQLStr += "@FromDateTime";
                    SQLStr += ",";
                    SQLStr += "@ToDateTime";
                    SQLStr += ",";
                    SQLStr += "@Address";
                    SQLStr += ",";
                    SQLStr += "@ZhiWu";
                    SQLStr += ",";
                    SQLStr += "@BeiZhu";
                    SQLStr += ",";
                    SQLStr += "@UploadDT";
                    SQLStr += ",";
                    SQLStr += "@SortNum";
                    SQLStr += ",";
                    SQLStr += "@BelongUGuid";
                SQLStr += ")";
                               SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);

                // Each name matches one @ placeholder in the Values list built above, so adding a
                // column means changing the column list, the Values list and these bindings
                // together.
                Command.Parameters.Add(new SQLiteParameter("JobUGuid", JobUGuid));
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                Command.Parameters.Add(new SQLiteParameter("GongzuoDanWei", GongzuoDanWei));
                Command.Parameters.Add(new SQLiteParameter("FromDateTime", FromDateTime));
                Command.Parameters.Add(new SQLiteParameter("ToDateTime", ToDateTime));
                Command.Parameters.Add(new SQLiteParameter("Address", Address));
                Command.Parameters.Add(new SQLiteParameter("ZhiWu", ZhiWu));
                Command.Parameters.Add(new SQLiteParameter("BeiZhu", BeiZhu));
                Command.Parameters.Add(new SQLiteParameter("UploadDT", UploadDT));
                Command.Parameters.Add(new SQLiteParameter("SortNum", SortNum));
                Command.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));

                LogOp.OpCMD("插入", Command);
                // The connection is disposed by the using block even if ExecuteNonQuery throws,
                // and the DA_AlterLst entry below is then not reached.
                using (SQLiteConn)
                {
                    SQLiteConn.Open();

                    Command.ExecuteNonQuery();
                    SQLiteConn.Close();
                }
                // Written only after the insert completed, as enumOpType.Add keyed by table name
                // and IGuid.
                new DA_AlterLst().Insert("DA_JobList", IGuid, (int)enumOpType.Add);
            }
        }
        /// <summary>
        /// Rewrites every editable column of the row matching IGuid. This includes JobUGuid, so an
        /// update can move a row into another group that Select_CateGuid and Delete_JobUGuid then
        /// act on. BelongUGuid and UploadDT keep their stored values.
        /// </summary>
        public void Update(String IGuid,String JobUGuid,String GongzuoDanWei,DateTime FromDateTime,DateTime ToDateTime,String Address,String ZhiWu,String BeiZhu,Int32 SortNum)
        {
            if (ForAPP)
            {
            }
            else
            {
                    SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "Update \"DA_JobList\" Set ";
                SQLStr +=  "JobUGuid=@JobUGuid" + ",";
                SQLStr +=  "GongzuoDanWei=@GongzuoDanWei" + ",";
                SQLStr +=  "FromDateTime=@FromDateTime" + ",";
                SQLStr +=  "ToDateTime=@ToDateTime" + ",";
                SQLStr +=  "Address=@Address" + ",";
                SQLStr +=  "ZhiWu=@ZhiWu" + ",";
                SQLStr +=  "BeiZhu=@BeiZhu" + ",";
                SQLStr +=  "SortNum=@SortNum" + "";
                SQLStr += " Where (IGuid=@IGuid) ";
                
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("JobUGuid", JobUGuid));
                Command.Parameters.Add(new SQLiteParameter("GongzuoDanWei", GongzuoDanWei));
                Command.Parameters.Add(new SQLiteParameter("FromDateTime", FromDateTime));
                Command.Parameters.Add(new SQLiteParameter("ToDateTime", ToDateTime));
                Command.Parameters.Add(new SQLiteParameter("Address", Address));
                Command.Parameters.Add(new SQLiteParameter("ZhiWu", ZhiWu));
                Command.Parameters.Add(new SQLiteParameter("BeiZhu", BeiZhu));
                Command.Parameters.Add(new SQLiteParameter("SortNum", SortNum));


                // IGuid appears only in the Where clause and is bound after the Set values.
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                LogOp.OpCMD("更新", Command);
                using (SQLiteConn)
                {
                    SQLiteConn.Open();

                    Command.ExecuteNonQuery();
                    SQLiteConn.Close();
                }
                // The update is logged with enumOpType.Add, the same op type Insert uses. The
                // affected-row count is not read, so the entry is written even if no row had this
                // IGuid.
                new DA_AlterLst().Insert("DA_JobList", IGuid, (int)enumOpType.Add);

            }
        }
    }
}
