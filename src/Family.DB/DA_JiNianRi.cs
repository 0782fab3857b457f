/*
 * Reads and writes rows of the SQLite table DA_JiNianRi, each keyed by IGuid and grouped under an
 * owner BelongUGuid. Every method builds its SQL text, binds values as SQLiteParameter objects,
 * and then either fills a DataTable through SQLiteDataAdapter or opens a fresh connection to run a
 * non-query. Insert, Update and Delete pass the command to LogOp.OpCMD before running it. Once the
 * command has run, they add an entry to DA_AlterLst with the table name, the IGuid and an
 * enumOpType value, and Delete also removes attachments through DA_Attah. GetEntity, Insert,
 * Update, Select_Top4 and the three-argument CheckIsExist skip the database when ForAPP is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using XD.Base;
using Family.Base.Common;

namespace Family.DB
{
    public class DA_JiNianRi:BaseML
    {
        /// <summary>
        /// Loads the row whose IGuid matches and converts the first row through
        /// Common.ConvertEntity. Returns null when ForAPP is set. When no row matches, it returns a
        /// newly constructed, unfilled entity rather than null, so outside ForAPP a null check
        /// cannot detect a missing record.
        /// </summary>
        public Family.DB.Entity.DA_JiNianRi GetEntity(String IGuid)
        {
            if (ForAPP)
            {

                return null;
            }
            else
            {
                    // The connection is never opened here, because SQLiteDataAdapter.Fill opens a
                    // closed connection for the query and closes it again afterwards.
                    SQLiteConnection SQLiteConn = new SQLiteConnection(this.ConnectionString);
        
                String SQLStr = "";
                // The column list names exactly the fields handed to ConvertEntity, so a column
                // added to the table is not loaded until it is listed here too.
                SQLStr = "Select BelongUGuid,IGuid,JLRTitle,JLRDateTime,JLRContent,JLRClassName,UploadDT,SortNum From \"DA_JiNianRi\"";
                SQLStr += " Where (IGuid=@IGuid) ";
        
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                     var da = new SQLiteDataAdapter(Command);
        
                    var Entity = new Family.DB.Entity.DA_JiNianRi();
        
                    var dt = new DataTable();

                da.Fill(dt);
                var dv = dt.DefaultView;
                if (dv.Count > 0)
                {
                    Entity = Common.ConvertEntity<Family.DB.Entity.DA_JiNianRi>(dv[0]);
                }
                return Entity;
            }
        }
        /// <summary>
        /// Adds one row with all eight columns taken from the arguments. GetEntity, Update and
        /// Delete all address rows by IGuid, so the caller supplies that key, and nothing here
        /// generates or checks it.
        /// </summary>
        public void Insert(String BelongUGuid,String IGuid,String JLRTitle,DateTime JLRDateTime,String JLRContent,String JLRClassName,DateTime UploadDT,Int32 SortNum)
        {

            // With ForAPP set, the call returns without writing anything and without a DA_AlterLst
            // entry.
            if (ForAPP)
            {
            }
            else
            {
                    SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "Insert Into \"DA_JiNianRi\"";
                SQLStr += "(";
                    SQLStr +=  "" + "BelongUGuid" + ",";
                    SQLStr +=  "" + "IGuid" + ",";
                    SQLStr +=  "" + "JLRTitle" + ",";
                    SQLStr +=  "" + "JLRDateTime" + ",";
                    SQLStr +=  "" + "JLRContent" + ",";
                    SQLStr +=  "" + "JLRClassName" + ",";
                    SQLStr +=  "" + "UploadDT" + ",";
                    SQLStr +=  "" + "SortNum" + "";
                SQLStr += ")";
                SQLStr += " Values ";
                SQLStr += "(";
                    SQLStr += "@BelongUGuid";
                    SQLStr += ",";
                    SQLStr += "@IGuid";
                    SQLStr += ",";
                    SQLStr += "@JLRTitle";
                    SQLStr += ",";
                    SQLStr += "@JLRDateTime";
                    SQLStr += ",";
                    SQLStr += "@JLRContent";
                    SQLStr += ",";
                    SQLStr += "@JLRClassName";
                    SQLStr += ",";
                    SQLStr += "@UploadDT";
                    SQLStr += ",";
                    SQLStr += "@SortNum";
                SQLStr += ")";
                               SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);

                // Parameter names correspond one to one with the @ placeholders built above, so
                // adding a column needs a change in the column list, in the Values list and here.
                Command.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                Command.Parameters.Add(new SQLiteParameter("JLRTitle", JLRTitle));
                Command.Parameters.Add(new SQLiteParameter("JLRDateTime", JLRDateTime));
                Command.Parameters.Add(new SQLiteParameter("JLRContent", JLRContent));
                Command.Parameters.Add(new SQLiteParameter("JLRClassName", JLRClassName));
                Command.Parameters.Add(new SQLiteParameter("UploadDT", UploadDT));
                Command.Parameters.Add(new SQLiteParameter("SortNum", SortNum));

                // The command is logged before it runs, so a statement that later fails has still
                // been passed to LogOp.OpCMD.
                LogOp.OpCMD("插入", Command);
                // The using block disposes the connection even if ExecuteNonQuery throws. In that
                // case the exception leaves the method before the DA_AlterLst entry below is
                // written.
                using (SQLiteConn)
                {
                    SQLiteConn.Open();

                    Command.ExecuteNonQuery();
                    SQLiteConn.Close();
                }
                // Records the insert as enumOpType.Add against the table name and IGuid, and this
                // is reached only after the statement completed.
                new DA_AlterLst().Insert("DA_JiNianRi", IGuid, (int)enumOpType.Add);
            }
        }
        /// <summary>
        /// Removes the row with this IGuid, writes a Del entry to DA_AlterLst, and then deletes
        /// attachments whose business ID is this IGuid. ForAPP is not tested, so this method
        /// touches the database in every mode.
        /// </summary>
        public void Delete(String IGuid)
        {

                SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "DeLete From \"DA_JiNianRi\"";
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
                new DA_AlterLst().Insert("DA_JiNianRi", IGuid, (int)enumOpType.Del);
  
            // Attachment removal runs last, so if the row delete throws, the attachments stay in
            // place.
            new DA_Attah().Delete_BusinessID(IGuid);
        }
        
        /// <summary>
        /// Rewrites the title, date, content, class name and sort number of the row matching IGuid,
        /// leaving BelongUGuid, IGuid and UploadDT unchanged. The affected-row count from
        /// ExecuteNonQuery is not read, so the DA_AlterLst entry is written even when no row
        /// matched.
        /// </summary>
        public void Update(String IGuid,String JLRTitle,DateTime JLRDateTime,String JLRContent,String JLRClassName,Int32 SortNum)
        {
            if (ForAPP)
            {
            }
            else
            {
                    SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "Update \"DA_JiNianRi\" Set ";
                SQLStr +=  "JLRTitle=@JLRTitle" + ",";
                SQLStr +=  "JLRDateTime=@JLRDateTime" + ",";
                SQLStr +=  "JLRContent=@JLRContent" + ",";
                SQLStr +=  "JLRClassName=@JLRClassName" + ",";
                SQLStr +=  "SortNum=@SortNum" + "";
                SQLStr += " Where (IGuid=@IGuid) ";
                
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("JLRTitle", JLRTitle));
                Command.Parameters.Add(new SQLiteParameter("JLRDateTime", JLRDateTime));
                Command.Parameters.Add(new SQLiteParameter("JLRContent", JLRContent));
                Command.Parameters.Add(new SQLiteParameter("JLRClassName", JLRClassName));
                Command.Parameters.Add(new SQLiteParameter("SortNum", SortNum));


                // IGuid is bound last because it is used only in the Where clause, not in the Set
                // list.
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                LogOp.OpCMD("更新", Command);
                using (SQLiteConn)
                {
                    SQLiteConn.Open();

                    Command.ExecuteNonQuery();
                    SQLiteConn.Close();
                }
                // Recorded with enumOpType.Add, the same op type that Insert writes.
                new DA_AlterLst().Insert("DA_JiNianRi", IGuid, (int)enumOpType.Add);

            }
        }

        /// <summary>
        /// Returns every row for one owner, ordered oldest JLRDateTime first. The view is empty
        /// rather than null when nothing matches, and ForAPP is not consulted.
        /// </summary>
        public DataView Select(String BelongUGuid)
        {
            SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
        
                String SQLStr = "";
                SQLStr = "Select * From \"DA_JiNianRi\"";
                SQLStr += " Where (BelongUGuid=@BelongUGuid) order By JLRDateTime Asc ";
                
                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));

            var da = new SQLiteDataAdapter(Command);

            var dt = new DataTable();
            da.Fill(dt);
            return dt.DefaultView;
        }
        /// <summary>
        /// Returns the owner's rows whose month and day fall on or after today's month and day,
        /// ignoring the year. There is no Order By, so rows come back in whatever order SQLite
        /// yields them. Returns null under ForAPP.
        /// </summary>
        public DataView Select_Top4(String BelongUGuid)
        {
            if (ForAPP)
            {
                return null;
            }
            else
            {
                DateTime d1 = DateTime.Now;
                // Builds a zero-padded MMdd key from the local clock, so month 3, day 5 gives "03"
                // + "05" = "0305". The padding keeps string order equal to calendar order.
                String MD = d1.Month.ToString().PadLeft(2, '0') + d1.Day.ToString().PadLeft(2, '0');
                // For stored text shaped like yyyy-MM-dd, substr(...,6,2) takes the month and
                // substr(...,9,2) takes the day. A value with 07 at positions 6–7 and 15 at 9–10
                // yields "0715", and "0715" >= "0305" holds as a string comparison. Text in
                // another layout would produce a different key.
                String Fun = " substr(JLRDateTime,6,2)||Substr(JLRDateTime,9,2)>=\'" + MD + "\' ";
                SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);

                String SQLStr = "";
                SQLStr = "Select * From \"DA_JiNianRi\" Where" + Fun;
                SQLStr += " And (BelongUGuid=@BelongUGuid) ";

                SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));

                var da = new SQLiteDataAdapter(Command);

                var dt = new DataTable();
                da.Fill(dt);
                return dt.DefaultView;
            }
        }
        /// <summary>
        /// Reports whether the owner already has a record with this exact title. Rows whose IGuid
        /// equals the given one are excluded, so the record being edited does not match itself.
        /// Returns false under ForAPP without querying.
        /// </summary>
        public Boolean CheckIsExist(String BelongUGuid, String IGuid, String JLRTitle)
        {
            if (ForAPP)
            {
                return false;
            }
            else
            {
                    SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
            
                String SQLStr = "";
                SQLStr = "Select * From \"DA_JiNianRi\" Where ";
                SQLStr += " (BelongUGuid=@BelongUGuid) And ( IGuid<>@IGuid) ";
                SQLStr += "And (JLRTitle=@JLRTitle)";
                    
                    SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                Command.Parameters.Add(new SQLiteParameter("IGuid", IGuid));
                Command.Parameters.Add(new SQLiteParameter("JLRTitle", JLRTitle));

                    var da = new SQLiteDataAdapter(Command);
        
                    var dt = new DataTable();
                    da.Fill(dt);

                return dt.DefaultView.Count > 0;
            }
        }
        /// <summary>
        /// Runs the same title check without excluding any IGuid, so any existing row with this
        /// owner and title counts. It queries even when ForAPP is set.
        /// </summary>
        public Boolean CheckIsExist(String BelongUGuid,String JLRTitle)
        {
                SQLiteConnection SQLiteConn = new SQLiteConnection(ConnectionString);
            
                String SQLStr = "";
                SQLStr = "Select * From \"DA_JiNianRi\" Where ";
                SQLStr += " (BelongUGuid=@BelongUGuid) And (JLRTitle=@JLRTitle)";
                    
                    SQLiteCommand Command = new SQLiteCommand(SQLStr, SQLiteConn);
                Command.Parameters.Add(new SQLiteParameter("BelongUGuid", BelongUGuid));
                Command.Parameters.Add(new SQLiteParameter("JLRTitle", JLRTitle));

                    var da = new SQLiteDataAdapter(Command);
        
                    var dt = new DataTable();
                    da.Fill(dt);

                return dt.DefaultView.Count > 0;
        }
    }
}
