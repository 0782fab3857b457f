/*
 * Stores and removes attachment records in the DA_Attah table, along with the files behind them.
 * Lookups go by AttachID or by BusinessID, either as an entity built from the first row or as a
 * DataView of all matching rows. Insert and Delete each log their command, run it on a new
 * connection, and then add a DA_AlterLst record with the Add or Del code. Delete_BusinessID ties
 * these together: it lists a business item's attachments, removes each file and its folder from
 * disk, and deletes each row through Delete.
 */
using System;
using System.Data;

using System.Data.SQLite;
using XD.Base;
using Family.DB.Entity;
using Family.Base;
using Family.Base.Common;
/// <summary>
///DA_Attah 的摘要说明
/// </summary>
namespace Family.DB
{
    public class DA_Attah:BaseML
    {
        /// <summary>
        /// 根据指定的ID获取实体对象
        /// </summary>
        /// <param name="AttachID">实体对象的id</param>
        /// <returns>实体对象</returns>
        public Family.DB.Entity.DA_Attah GetEntity(string AttachID)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "select * from DA_Attah where AttachID=@AttachID";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@AttachID", AttachID));

            Family.DB.Entity.DA_Attah Entity = new Family.DB.Entity.DA_Attah();

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);

            DataView tableView = dt.DefaultView;

            // When nothing matches, the default entity created above is returned instead of null.
            if (tableView.Count > 0)
            {
                Entity = Common.ConvertEntity<Family.DB.Entity.DA_Attah>(tableView[0]);
            }

            return Entity;

        }

        /// <summary>
        /// 根据指定的ID获取实体对象
        /// </summary>
        /// <param name="BusinessID">实体对象的id</param>
        /// <returns>实体对象</returns>
        public Family.DB.Entity.DA_Attah GetEntity_BusinessID(string BusinessID)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "select * from DA_Attah where BusinessID=@BusinessID";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@BusinessID", BusinessID));

            Family.DB.Entity.DA_Attah Entity = new Family.DB.Entity.DA_Attah();

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);

            DataView tableView = dt.DefaultView;

            // Several attachments can share a BusinessID; only the first row of the unordered
            // result becomes the entity.
            if (tableView.Count > 0)
            {
                Entity = Common.ConvertEntity<Family.DB.Entity.DA_Attah>(tableView[0]);
            }

            return Entity;

        }

        /// <summary>
        /// The caller supplies AttachID. The change record is written only after the insert has
        /// executed, so if the insert throws, no DA_AlterLst row is added.
        /// </summary>
        public void Insert(string AttachID, string AttahName, string AttahPath,
            int IsEncrpt, DateTime UploadDT, string BusinessID, int FileLength, string BelongUGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = "insert into DA_Attah([AttachID],[AttahName],[AttahPath],[IsEncrpt],[UploadDT]"
            + ",[BusinessID],[FileLength],[BelongUGuid])"
                        + "values(@attachid,@attahname,@attahpath,@isencrpt,@uploaddt,@businessid"
            + ",@filelength,@belonguguid)";
            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@attachid", AttachID));
            sqlCMD.Parameters.Add(new SQLiteParameter("@attahname", AttahName));
            sqlCMD.Parameters.Add(new SQLiteParameter("@attahpath", AttahPath));
            sqlCMD.Parameters.Add(new SQLiteParameter("@isencrpt", IsEncrpt));
            sqlCMD.Parameters.Add(new SQLiteParameter("@uploaddt", UploadDT));
            sqlCMD.Parameters.Add(new SQLiteParameter("@businessid", BusinessID));
            sqlCMD.Parameters.Add(new SQLiteParameter("@filelength", FileLength));
            sqlCMD.Parameters.Add(new SQLiteParameter("@belonguguid", BelongUGuid));

            // Logged with an empty description before execution.
            LogOp.OpCMD("", sqlCMD);

            using (conn)
            {
                conn.Open();
                sqlCMD.ExecuteNonQuery();
                conn.Close();
            }

            new DA_AlterLst().Insert( "DA_Attah", AttachID, (int)enumOpType.Add);


        }

        public void Delete(string AttachID)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            string sql = "";
            sql = "delete from DA_Attah where AttachID=@attachid";
            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@attachid", AttachID));

            LogOp.OpCMD("", sqlCMD);

            using (conn)
            {
                conn.Open();
                sqlCMD.ExecuteNonQuery();
                conn.Close();
            }

            // The Del change record is added whether or not any row matched, since the
            // affected-row count from ExecuteNonQuery is not checked.
            new DA_AlterLst().Insert("DA_Attah", AttachID, (int)enumOpType.Del);


        }

        public void Delete_BusinessID(string BusinessID)
        {
            //获取所有文件后，删除DB以后，
            string AppStartupPath = Family.Base.Common.AppStartupPath.GetAppStartupPath();
            // Rows are read once up front; each is then removed through Delete, so every
            // attachment gets its own change record.
            DataView dtv= Select_BusinessID(BusinessID);
            string FilePath="";
            string FileName = "";
            //删除旧文件
            for (int i = 0; i < dtv.Count; i++)
            {
                FilePath = dtv[i]["AttahPath"].ToString();
                // AttahPath is relative to the startup folder. For example, AttahPath
                // "Files\a1\doc.pdf" gives "<startup>\Files\a1\doc.pdf", and that file is deleted.
                // FileName is then cut at its last backslash to "<startup>\Files\a1", and that
                // whole folder is deleted recursively, including any other files in it.
                FileName = AppStartupPath + "\\" + FilePath;
                if (System.IO.File.Exists(FileName))
                    System.IO.File.Delete(FileName);
                FileName = FileName.Substring(0, FileName.LastIndexOf("\\"));
                if (System.IO.Directory.Exists(FileName))
                    System.IO.Directory.Delete(FileName, true);
                // The row is deleted after its file and folder, so an exception while deleting
                // from disk leaves the row in place.
                this.Delete(dtv[i]["AttachID"].ToString());
            }
        }
        /// <summary>
        /// Returns every column of the matching rows; an AttachID with no row gives an empty view,
        /// not null.
        /// </summary>
        public DataView Select(string AttachID)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "select * from DA_Attah where AttachID=@AttachID";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@AttachID", AttachID));

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);

            return dt.DefaultView;

        }

        /// <summary>
        /// Same as Select but filtered by BusinessID, so the view can hold several attachments;
        /// Delete_BusinessID relies on it.
        /// </summary>
        public DataView Select_BusinessID(string BusinessID)
        {
            SQLiteConnection conn = new SQLiteConnection(this.ConnectionString);
            string sql = "";
            sql = "select * from DA_Attah where BusinessID=@BusinessID";

            SQLiteCommand sqlCMD = new SQLiteCommand(sql, conn);
            sqlCMD.Parameters.Add(new SQLiteParameter("@BusinessID", BusinessID));

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCMD);

            DataTable dt = new DataTable();

            sda.Fill(dt);

            return dt.DefaultView;

        }
    }
}
