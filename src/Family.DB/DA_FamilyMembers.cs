/*
 * Reads and writes rows of the DA_FamilyMembers SQLite table, each keyed by CYGuid and grouped
 * under an owner through BelongUGuid. Every method builds its own connection from the inherited
 * ConnectionString and binds values as named parameters. Reads fill a DataTable through a data
 * adapter. Writes log the command through XD.Base.LogOp.OpCMD, then open the connection and
 * execute it. Delete also removes DA_Education rows, passing the member's CYGuid as their
 * BelongUGuid, and the two CheckIsExist overloads test for a duplicate DisplayName under one
 * owner.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Family.DB
{
    /// <summary>
    /// Declares no fields of its own, so an instance carries no state between calls beyond what
    /// BaseML supplies.
    /// </summary>
    public class DA_FamilyMembers : BaseML
    {
        /// <summary>
        /// Returns the row whose CYGuid matches, mapped to an entity by
        /// XD.Base.Common.ConvertEntity. When nothing matches, it returns a freshly constructed
        /// entity rather than null, so callers must check a key field to tell a miss from a hit.
        /// </summary>
        public Entity.DA_FamilyMembers GetEntity(string CYGuid)
        {
            // The connection is never opened here, because the data adapter's Fill opens a closed
            // connection for the query and closes it again afterwards.
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    select * from DA_FamilyMembers where CYGuid=@CYGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@CYGuid", CYGuid));

            Entity.DA_FamilyMembers emReturn = new Entity.DA_FamilyMembers();
            SQLiteDataAdapter myDataAdapter = new SQLiteDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            myDataAdapter.Fill(myTable);
            DataView myTableDefaultView = myTable.DefaultView;
            if (myTableDefaultView.Count > 0)
            {
                // If several rows share the CYGuid, only the first row in the view is converted
                // and the others are ignored.
                emReturn = XD.Base.Common.ConvertEntity<Entity.DA_FamilyMembers>(myTableDefaultView[0]);
            }

            return emReturn;
        }

        /// <summary>
        /// Adds one member row with every column supplied by the caller, including the CYGuid key
        /// and the owning BelongUGuid. No duplicate check happens here; CheckIsExist is the
        /// separate call for that.
        /// </summary>
        public void Insert(string CYGuid, string DisplayName, string Sex, DateTime BirthDay, string IdentityCard, string ChengHu, string BelongUGuid, int SortNum, string HisName, string Mobile, string Nation, string BirthAdd, string JiGuan, string ZJXY, string ZZMM, string WHCD)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    INSERT INTO DA_FamilyMembers(CYGuid,DisplayName,Sex,BirthDay,IdentityCard,ChengHu,BelongUGuid,SortNum,HisName,Mobile,Nation,BirthAdd,JiGuan,ZJXY,ZZMM,WHCD)
    values(@CYGuid,@DisplayName,@Sex,@BirthDay,@IdentityCard,@ChengHu,@BelongUGuid,@SortNum,@HisName,@Mobile,@Nation,@BirthAdd,@JiGuan,@ZJXY,@ZZMM,@WHCD)
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@CYGuid", CYGuid));
            myCommand.Parameters.Add(new SQLiteParameter("@DisplayName", DisplayName));
            myCommand.Parameters.Add(new SQLiteParameter("@Sex", Sex));
            myCommand.Parameters.Add(new SQLiteParameter("@BirthDay", BirthDay));
            myCommand.Parameters.Add(new SQLiteParameter("@IdentityCard", IdentityCard));
            myCommand.Parameters.Add(new SQLiteParameter("@ChengHu", ChengHu));
            myCommand.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            myCommand.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            myCommand.Parameters.Add(new SQLiteParameter("@HisName", HisName));
            myCommand.Parameters.Add(new SQLiteParameter("@Mobile", Mobile));
            myCommand.Parameters.Add(new SQLiteParameter("@Nation", Nation));
            myCommand.Parameters.Add(new SQLiteParameter("@BirthAdd", BirthAdd));
            myCommand.Parameters.Add(new SQLiteParameter("@JiGuan", JiGuan));
            myCommand.Parameters.Add(new SQLiteParameter("@ZJXY", ZJXY));
            myCommand.Parameters.Add(new SQLiteParameter("@ZZMM", ZZMM));
            myCommand.Parameters.Add(new SQLiteParameter("@WHCD", WHCD));

            // The command is logged before it runs, so a statement that then fails still appears
            // in the log.
            XD.Base.LogOp.OpCMD("插入新记录", myCommand);
            // The using block disposes the connection even if ExecuteNonQuery throws; the explicit
            // Close only takes effect on the normal path.
            using (myConnection)
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myConnection.Close();
            }
        }

        /// <summary>
        /// Removes the member row and then its education records. The second step runs on its own
        /// connection after the first has completed, so if it throws, the member row is already
        /// gone.
        /// </summary>
        public void Delete(string CYGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    DELETE FROM DA_FamilyMembers WHERE CYGuid=@CYGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@CYGuid", CYGuid));

            XD.Base.LogOp.OpCMD("删除记录", myCommand);
            using (myConnection)
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myConnection.Close();
            }

            // The member's CYGuid is passed as the BelongUGuid of DA_Education rows, which is how
            // those rows are tied to this member.
            new DA_Education().Delete_BelongUGuid(CYGuid);
        }

        /// <summary>
        /// Overwrites every editable column of the row with the given CYGuid. BelongUGuid is not in
        /// the SET list, so a member cannot move to another owner here. A CYGuid that matches no
        /// row changes nothing and raises no error.
        /// </summary>
        public void Update(string CYGuid, string DisplayName, string Sex, DateTime BirthDay, string IdentityCard, string ChengHu, int SortNum, string HisName, string Mobile, string Nation, string BirthAdd, string JiGuan, string ZJXY, string ZZMM, string WHCD)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    UPDATE DA_FamilyMembers SET DisplayName=@DisplayName,Sex=@Sex,BirthDay=@BirthDay,IdentityCard=@IdentityCard,ChengHu=@ChengHu,SortNum=@SortNum,HisName=@HisName,Mobile=@Mobile,Nation=@Nation,BirthAdd=@BirthAdd,JiGuan=@JiGuan,ZJXY=@ZJXY,ZZMM=@ZZMM,WHCD=@WHCD WHERE CYGuid=@CYGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@DisplayName", DisplayName));
            myCommand.Parameters.Add(new SQLiteParameter("@Sex", Sex));
            myCommand.Parameters.Add(new SQLiteParameter("@BirthDay", BirthDay));
            myCommand.Parameters.Add(new SQLiteParameter("@IdentityCard", IdentityCard));
            myCommand.Parameters.Add(new SQLiteParameter("@ChengHu", ChengHu));
            myCommand.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            myCommand.Parameters.Add(new SQLiteParameter("@HisName", HisName));
            myCommand.Parameters.Add(new SQLiteParameter("@Mobile", Mobile));
            myCommand.Parameters.Add(new SQLiteParameter("@Nation", Nation));
            myCommand.Parameters.Add(new SQLiteParameter("@BirthAdd", BirthAdd));
            myCommand.Parameters.Add(new SQLiteParameter("@JiGuan", JiGuan));
            myCommand.Parameters.Add(new SQLiteParameter("@ZJXY", ZJXY));
            myCommand.Parameters.Add(new SQLiteParameter("@ZZMM", ZZMM));
            myCommand.Parameters.Add(new SQLiteParameter("@WHCD", WHCD));
            // Parameters are bound by name, so adding @CYGuid last still fills the WHERE clause.
            myCommand.Parameters.Add(new SQLiteParameter("@CYGuid", CYGuid));

            XD.Base.LogOp.OpCMD("修改记录", myCommand);
            using (myConnection)
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                myConnection.Close();
            }
        }

        /// <summary>
        /// Lists the members owned by BelongUGuid in ascending SortNum order; an owner with no
        /// members yields an empty view.
        /// </summary>
        public DataView Select(string BelongUGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    SELECT * FROM DA_FamilyMembers WHERE BelongUGuid=@BelongUGuid ORDER BY SortNum
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));

            SQLiteDataAdapter myDataAdapter = new SQLiteDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            myDataAdapter.Fill(myTable);

            return myTable.DefaultView;
        }

        /// <summary>
        /// 添加时检查
        /// </summary>
        public bool CheckIsExist(string CYGuid, string DisplayName, string BelongUGuid)
        {
            // CYGuid <> @CYGuid leaves out the member's own row, so saving a member under its
            // current name is not a clash. For example, renaming member A to a DisplayName that
            // member B already has under the same BelongUGuid returns true, while saving A
            // unchanged returns false.
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    SELECT * FROM DA_FamilyMembers WHERE CYGuid <> @CYGuid AND DisplayName=@DisplayName AND BelongUGuid=@BelongUGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@CYGuid", CYGuid));
            myCommand.Parameters.Add(new SQLiteParameter("@DisplayName", DisplayName));
            myCommand.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));

            SQLiteDataAdapter myDataAdapter = new SQLiteDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            myDataAdapter.Fill(myTable);

            // Any matching row counts the name as taken; the rows themselves are discarded.
            return myTable.DefaultView.Count > 0;
        }

        /// <summary>
        /// Matches the name under the owner without excluding any row, which fits a member that has
        /// no row yet.
        /// </summary>
        public bool CheckIsExist(string DisplayName, string BelongUGuid)
        {
            SQLiteConnection myConnection = new SQLiteConnection(ConnectionString);

            string myCommandText = "";
            myCommandText = @"
    SELECT * FROM DA_FamilyMembers WHERE DisplayName=@DisplayName AND BelongUGuid=@BelongUGuid
    ";

            SQLiteCommand myCommand = new SQLiteCommand(myCommandText, myConnection);
            myCommand.Parameters.Add(new SQLiteParameter("@DisplayName", DisplayName));
            myCommand.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));

            SQLiteDataAdapter myDataAdapter = new SQLiteDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            myDataAdapter.Fill(myTable);

            return myTable.DefaultView.Count > 0;
        }
    }
}
