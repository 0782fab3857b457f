/*
 * Stores and queries health check records in the DA_Health SQLite table, each keyed by IGuid and
 * filed under a category (CateGuid) and an owner (BelongUGuid). Reads fill a DataTable through a
 * data adapter on a per-call connection built from the inherited ConnectionString. Each write logs
 * its command through XD.Base.LogOp.OpCMD, executes it, and then records the affected IGuid in
 * DA_AlterLst. Delete also removes the record's attachments through DA_Attah, using IGuid as the
 * business ID.
 */
using XD.Base;
using System;
using System.Data;
using System.Data.SQLite;
using Family.Base.Common;

namespace Family.DB
{
    public class DA_Health : BaseML
    {
        /// <summary>
        /// Maps the first row whose IGuid matches through ConvertEntity. A miss returns a new,
        /// empty entity rather than null.
        /// </summary>
        public Entity.DA_Health GetEntity(string IGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    select * from DA_Health where IGuid=@IGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));

            // This default instance is what callers receive when no row matches.
            Entity.DA_Health emReturn = new Entity.DA_Health();
            SQLiteDataAdapter myDataAdapter = new SQLiteDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            myDataAdapter.Fill(myTable);
            DataView myTableDefaultView = myTable.DefaultView;
            if (myTableDefaultView.Count > 0)
            {
                emReturn = XD.Base.Common.ConvertEntity<Entity.DA_Health>(myTableDefaultView[0]);
            }

            return emReturn;
        }

        /// <summary>
        /// Returns one category's rows ordered by SortNum ascending. Rows with equal SortNum come
        /// newest upload first, since only UploadDT is sorted DESC.
        /// </summary>
        public DataView Select_CateGuid(string CateGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    SELECT *
FROM DA_Health
WHERE CateGuid=@CateGuid
ORDER BY SortNum ASC,UploadDT DESC
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));

            SQLiteDataAdapter myDataAdapter = new SQLiteDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            myDataAdapter.Fill(myTable);

            return myTable.DefaultView;
        }

        /// <summary>
        /// Returns all of an owner's records grouped by CateGuid, then oldest JCDateTime first
        /// within each category. DESC applies only to UploadDT, which decides order only between
        /// records with the same category and check date.
        /// </summary>
        public DataView Select_BelongUGuid(string BelongUGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    SELECT *
FROM DA_Health
WHERE BelongUGuid=@BelongUGuid
ORDER BY CateGuid,JCDateTime,UploadDT DESC
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));

            SQLiteDataAdapter myDataAdapter = new SQLiteDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            myDataAdapter.Fill(myTable);

            return myTable.DefaultView;
        }

        /// <summary>
        /// Deletes the record, then writes a change entry, then removes attachments whose business
        /// ID is this IGuid. Each step uses its own connection and starts only after the previous
        /// one returns, so an exception in a later step leaves the earlier ones in effect.
        /// </summary>
        public void Delete(string IGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    DELETE FROM DA_Health WHERE IGuid=@IGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));

            XD.Base.LogOp.OpCMD("删除记录", myCommand);
            using (myConnection)
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myConnection.Close();
            }

            // The change entry pairs the delete type with the Del operation for this IGuid.
            new DA_AlterLst().Insert(Common.TypeGuid.DC_Delete, IGuid, (int)enumOpType.Del);

            #region 删除其下的附件
            // Runs last, so attachments are removed only after the record row and its change entry
            // are done.
            new DA_Attah().Delete_BusinessID(IGuid);
            #endregion
        }

        /// <summary>
        /// UploadDT comes from the caller rather than the database. No method in this class changes
        /// it or BelongUGuid later, so both keep the values set here.
        /// </summary>
        public void Insert(string CateGuid, string IGuid, string CYName, string JianYaoXinXi, string JianChaXiangMu, DateTime JCDateTime, string JCAddress, string JCResult, string ZhiLiaoQK, decimal Price, DateTime UploadDT, int SortNum, string BelongUGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    INSERT INTO DA_Health(CateGuid,IGuid,CYName,JianYaoXinXi,JianChaXiangMu,JCDateTime,JCAddress,JCResult,ZhiLiaoQK,Price,UploadDT,SortNum,BelongUGuid)
    values(@CateGuid,@IGuid,@CYName,@JianYaoXinXi,@JianChaXiangMu,@JCDateTime,@JCAddress,@JCResult,@ZhiLiaoQK,@Price,@UploadDT,@SortNum,@BelongUGuid)
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            myCommand.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            myCommand.Parameters.Add(new SQLiteParameter("@CYName", CYName));
            myCommand.Parameters.Add(new SQLiteParameter("@JianYaoXinXi", JianYaoXinXi));
            myCommand.Parameters.Add(new SQLiteParameter("@JianChaXiangMu", JianChaXiangMu));
            myCommand.Parameters.Add(new SQLiteParameter("@JCDateTime", JCDateTime));
            myCommand.Parameters.Add(new SQLiteParameter("@JCAddress", JCAddress));
            myCommand.Parameters.Add(new SQLiteParameter("@JCResult", JCResult));
            myCommand.Parameters.Add(new SQLiteParameter("@ZhiLiaoQK", ZhiLiaoQK));
            myCommand.Parameters.Add(new SQLiteParameter("@Price", Price));
            myCommand.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
            myCommand.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            myCommand.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));

            // Logged before execution, so a failed insert is still logged but gets no DA_AlterLst
            // entry.
            XD.Base.LogOp.OpCMD("插入新记录", myCommand);
            using (myConnection)
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myConnection.Close();
            }

            // Reached only if ExecuteNonQuery did not throw, so a failed insert leaves no change
            // entry.
            new DA_AlterLst().Insert(Common.TypeGuid.DC_Insert, IGuid, (int)enumOpType.Add);
        }

        /// <summary>
        /// Rewrites the editable fields of the row with this IGuid and leaves UploadDT and
        /// BelongUGuid as they were. An IGuid that matches no row changes nothing and raises no
        /// error.
        /// </summary>
        public void Update(string IGuid, string CateGuid, string CYName, string JianYaoXinXi, string JianChaXiangMu, DateTime JCDateTime, string JCAddress, string JCResult, string ZhiLiaoQK, decimal Price, int SortNum)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    UPDATE DA_Health SET CateGuid=@CateGuid,CYName=@CYName,JianYaoXinXi=@JianYaoXinXi,JianChaXiangMu=@JianChaXiangMu,JCDateTime=@JCDateTime,JCAddress=@JCAddress,JCResult=@JCResult,ZhiLiaoQK=@ZhiLiaoQK,Price=@Price,SortNum=@SortNum WHERE IGuid=@IGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            myCommand.Parameters.Add(new SQLiteParameter("@CYName", CYName));
            myCommand.Parameters.Add(new SQLiteParameter("@JianYaoXinXi", JianYaoXinXi));
            myCommand.Parameters.Add(new SQLiteParameter("@JianChaXiangMu", JianChaXiangMu));
            myCommand.Parameters.Add(new SQLiteParameter("@JCDateTime", JCDateTime));
            myCommand.Parameters.Add(new SQLiteParameter("@JCAddress", JCAddress));
            myCommand.Parameters.Add(new SQLiteParameter("@JCResult", JCResult));
            myCommand.Parameters.Add(new SQLiteParameter("@ZhiLiaoQK", ZhiLiaoQK));
            myCommand.Parameters.Add(new SQLiteParameter("@Price", Price));
            myCommand.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            // Bound by name, so its position after the SET parameters does not matter.
            myCommand.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));

            XD.Base.LogOp.OpCMD("修改记录", myCommand);
            using (myConnection)
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myConnection.Close();
            }

            // The change entry here uses the same type and operation values that Insert passes, so
            // DA_AlterLst receives an insert-style entry for this IGuid after an update.
            new DA_AlterLst().Insert(Common.TypeGuid.DC_Insert, IGuid, (int)enumOpType.Add);
        }
    }
}
