/*
 * Stores and reads photo rows in the SQLite table T_Photo: it looks up one photo, checks name
 * clashes inside an album, inserts, copies, updates, deletes and lists photos. Each method opens
 * its own connection from the inherited ConnectionString and runs one parameterized command. Each
 * write first passes its command to LogOp.OpCMD, then executes it, then records the table name and
 * photo guid through DA_AlterLst. Delete and CopyPhoto also reach into related data: attachment
 * rows and files through DA_Attah, and tagged-person links through DA_Relation. GetTrueName and
 * Delete_AlbumGuid are built from CheckExist, Select and Delete.
 */
using System;
using System.Data;
using XD.Base;
using System.Data.SQLite;
using Family.Base.Common;

namespace Family.DB
{
    /// <summary>
    /// ConnectionString is not declared here and comes from the base BaseML. No state is kept
    /// between calls, so the methods can be called in any order.
    /// </summary>
    public class DA_Photo : BaseML
    {
        /// <summary>
        /// Returns the first row matching the guid, mapped by Common.ConvertEntity. When no row
        /// matches, the result is a newly constructed entity with default values, not null, so
        /// callers cannot test for null to detect a missing photo.
        /// </summary>
        public Entity.DA_Photo GetEntity(string PhotoGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";

            sqlStr = @"select * from T_Photo where PhotoGuid=@PhotoGuid";

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));

            Entity.DA_Photo _Entity = new Family.DB.Entity.DA_Photo();

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable table = new DataTable();
            // Fill opens the closed connection and closes it again, which is why read methods
            // never call Open.
            adapter.Fill(table);

            DataView view = table.DefaultView;

            if (view.Count > 0)
            {
                _Entity = Common.ConvertEntity<Entity.DA_Photo>(view[0]);
            }

            return _Entity;
        }

        /// <summary>
        /// Returns true when some photo in the album already has PhotoName. A non-empty PhotoGuid
        /// excludes that photo itself, so keeping a photo's current name while editing it is not a
        /// clash. An empty PhotoGuid checks every photo in the album. A null PhotoGuid takes the
        /// first branch, and since a comparison with NULL is never true in SQL, the method then
        /// returns false.
        /// </summary>
        public bool CheckExist(string AlbumGuid,string PhotoGuid,string PhotoName)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";

            if (PhotoGuid != "")
            {
                sqlStr = @"select PhotoGuid from T_Photo where AlbumGuid=@AlbumGuid and PhotoGuid!=@PhotoGuid and PhotoName=@PhotoName";
            }
            else
            {
                sqlStr = @"select PhotoGuid from T_Photo where AlbumGuid=@AlbumGuid and PhotoName=@PhotoName";
            }

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", PhotoName));
            // The parameter is bound only in the case whose SQL text uses it, so the parameters
            // always match the query chosen above.
            if (PhotoGuid != "")
            {
                cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            }

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable table = new DataTable();
            adapter.Fill(table);

            DataView view = table.DefaultView;

            if (view.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries suffixes (1) through (20) and returns the first one that is free. For example,
        /// with "IMG(1)" and "IMG(2)" taken, it returns "IMG(3)" after three queries. The bare name
        /// is never tested, so the result always carries a suffix.
        /// </summary>
        public string GetTrueName(string AlbumGuid, string PhotoName)
        {
            for (int i = 1; i <= 20;i++)
            {
                if (!CheckExist(AlbumGuid, "", PhotoName + "(" + i + ")"))
                {
                    return PhotoName + "(" + i + ")";
                }
            }

            // Reached only when all 20 suffixes are taken. It appends an underscore, month and
            // day, another underscore and 24-hour time to the second, from the local clock, and
            // this name is not checked against the album.
            return PhotoName + DateTime.Now.ToString("_MMdd_HHmmss");
        }

        /// <summary>
        /// Insert overload with a shooting date. tbAddress and LaiYuan are not written, so they
        /// take whatever the table gives unlisted columns.
        /// </summary>
        public void Insert(string AlbumGuid, string PhotoGuid, string PhotoName, string FengBianl, string CameraXingHao, DateTime PaiSheDateTime, string PaiSheRenYuan, string PaiSheAddress, string Beizhu, DateTime UploadDT,int SortNum)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"insert into T_Photo(AlbumGuid,PhotoGuid,PhotoName,FengBianl,CameraXingHao,PaiSheDateTime,PaiSheRenYuan,PaiSheAddress,Beizhu,UploadDT,SortNum)values
							            (@AlbumGuid,@PhotoGuid,@PhotoName,@FengBianl,@CameraXingHao,@PaiSheDateTime,@PaiSheRenYuan,@PaiSheAddress,@Beizhu,@UploadDT,@SortNum)";

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", PhotoName));
            cmd.Parameters.Add(new SQLiteParameter("@FengBianl", FengBianl));
            cmd.Parameters.Add(new SQLiteParameter("@CameraXingHao", CameraXingHao));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheDateTime", PaiSheDateTime));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheRenYuan", PaiSheRenYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheAddress", PaiSheAddress));
            cmd.Parameters.Add(new SQLiteParameter("@Beizhu", Beizhu));
            cmd.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            // Logging happens before execution, so a command that then fails has still been
            // logged. The DA_AlterLst record further down is written only if ExecuteNonQuery
            // returns.
            LogOp.OpCMD("对照片数据表的插入操作", cmd);

            // The using block disposes the connection even when ExecuteNonQuery throws.
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// Creates a copy of EntiP under a fresh guid in NewAlbumGuid with NewPhotoName, and
        /// returns the new guid. All other columns, including UploadDT and SortNum, come from
        /// EntiP. The photo row, relation rows, file copy, attachment row and change record are
        /// written one after another without a shared transaction. If a later step fails, the
        /// earlier ones stay in place.
        /// </summary>
        public string CopyPhoto(string NewAlbumGuid, string NewPhotoName, Entity.DA_Photo EntiP)
        {
            string NewPhotoGuid = uGuid.NewGuid();

            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"insert into T_Photo(AlbumGuid,PhotoGuid,PhotoName,FengBianl,CameraXingHao,PaiSheDateTime,PaiSheRenYuan,PaiSheAddress,Beizhu,UploadDT,SortNum,tbAddress,LaiYuan)values
							            (@AlbumGuid,@PhotoGuid,@PhotoName,@FengBianl,@CameraXingHao,@PaiSheDateTime,@PaiSheRenYuan,@PaiSheAddress,@Beizhu,@UploadDT,@SortNum,@tbAddress,@LaiYuan)";

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@AlbumGuid", NewAlbumGuid));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", NewPhotoGuid));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", NewPhotoName));
            cmd.Parameters.Add(new SQLiteParameter("@FengBianl", EntiP.FengBianl));
            cmd.Parameters.Add(new SQLiteParameter("@CameraXingHao", EntiP.CameraXingHao));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheDateTime", EntiP.PaiSheDateTime));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheRenYuan", EntiP.PaiSheRenYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheAddress", EntiP.PaiSheAddress));
            cmd.Parameters.Add(new SQLiteParameter("@Beizhu", EntiP.Beizhu));
            cmd.Parameters.Add(new SQLiteParameter("@UploadDT", EntiP.UploadDT));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", EntiP.SortNum));
            cmd.Parameters.Add(new SQLiteParameter("@tbAddress", EntiP.tbAddress));
            cmd.Parameters.Add(new SQLiteParameter("@LaiYuan", EntiP.LaiYuan));
            LogOp.OpCMD("复制照片数据表的插入操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入标注人物
            DataView dvRelation = new DA_Relation().SelectUse(EntiP.PhotoGuid);
            // Every person link of the source photo is re-created with the same BelongUGuid and
            // InfoTableName, now pointing at the new photo guid. This runs after the new T_Photo
            // row exists.
            for (int i = 0; i < dvRelation.Count; i++)
            {
                new DA_Relation().Insert(dvRelation[i]["BelongUGuid"].ToString(), NewPhotoGuid, dvRelation[i]["InfoTableName"].ToString());
            }

            string Attah_Path = "";

            //插入附件
            string New_FengMian = "Photo";
            // Only the single attachment returned for the source photo's guid is copied.
            Entity.DA_Attah _AttahEntity = new DA_Attah().GetEntity_BusinessID(EntiP.PhotoGuid);
            // The per-photo folder is created first because File.Copy needs the destination
            // directory to exist.
            if (!System.IO.Directory.Exists(Family.Base.Common.AppStartupPath.GetAppStartupPath() + @"Attah\" + New_FengMian + @"\" + NewPhotoGuid))
            {
                System.IO.Directory.CreateDirectory(Family.Base.Common.AppStartupPath.GetAppStartupPath() + @"Attah\" + New_FengMian + @"\" + NewPhotoGuid);
            }
            // This path is kept relative to the startup folder, and that relative form is what the
            // new attachment row stores.
            Attah_Path = @"Attah\" + New_FengMian + @"\" + NewPhotoGuid + @"\" + _AttahEntity.AttahName;

            // Overwrite is true, so an existing file at the destination is replaced instead of
            // causing an exception.
            System.IO.File.Copy(Family.Base.Common.AppStartupPath.GetAppStartupPath() + "\\" + _AttahEntity.AttahPath, Family.Base.Common.AppStartupPath.GetAppStartupPath() + "\\" + Attah_Path, true);

            // The new attachment row gets its own guid and the new photo guid as its business id.
            // Name, encryption flag, upload time, length and BelongUGuid are carried over from the
            // source attachment.
            new DA_Attah().Insert(uGuid.NewGuid(), _AttahEntity.AttahName, Attah_Path, _AttahEntity.IsEncrpt, _AttahEntity.UploadDT, NewPhotoGuid, _AttahEntity.FileLength, _AttahEntity.BelongUGuid);

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", NewPhotoGuid, (int)enumOpType.Add);

            return NewPhotoGuid;
        }

        /// <summary>
        /// Insert overload without a shooting date but with tbAddress. PaiSheDateTime and LaiYuan
        /// are not written.
        /// </summary>
        public void Insert(string AlbumGuid, string PhotoGuid, string PhotoName, string FengBianl, string CameraXingHao, string PaiSheRenYuan, string PaiSheAddress, string Beizhu, DateTime UploadDT, int SortNum, string tbAddress)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"insert into T_Photo(AlbumGuid,PhotoGuid,PhotoName,FengBianl,CameraXingHao,PaiSheRenYuan,PaiSheAddress,Beizhu,tbAddress,UploadDT,SortNum)values
							            (@AlbumGuid,@PhotoGuid,@PhotoName,@FengBianl,@CameraXingHao,@PaiSheRenYuan,@PaiSheAddress,@Beizhu,@tbAddress,@UploadDT,@SortNum)";

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", PhotoName));
            cmd.Parameters.Add(new SQLiteParameter("@FengBianl", FengBianl));
            cmd.Parameters.Add(new SQLiteParameter("@CameraXingHao", CameraXingHao));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheRenYuan", PaiSheRenYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheAddress", PaiSheAddress));
            cmd.Parameters.Add(new SQLiteParameter("@Beizhu", Beizhu));
            cmd.Parameters.Add(new SQLiteParameter("@tbAddress", tbAddress));
            cmd.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            LogOp.OpCMD("对照片数据表的插入操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// Removes the photo row, records a Del change, then deletes the photo's attachments by
        /// business id. If the row delete throws, neither the change record nor the attachment
        /// cleanup runs.
        /// </summary>
        public void Delete(string PhotoGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"delete from T_Photo where PhotoGuid=@PhotoGuid";

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表的删除操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Del);

            //删除该照片的相关附件
            new DA_Attah().Delete_BusinessID(PhotoGuid);
        }

        /// <summary>
        /// Lists the album's photos with no person or text filter and deletes them one at a time.
        /// Each photo therefore gets its own log entry, change record and attachment cleanup. An
        /// empty album does nothing.
        /// </summary>
        public void Delete_AlbumGuid(string AlbumGuid)
        {
            // The view wraps a table already filled in memory, so deleting database rows inside
            // the loop does not shift its indexes or count.
            DataView dvPhoto = Select(AlbumGuid, "", "");
            for (int i = 0; i < dvPhoto.Count; i++)
            {
                Delete(dvPhoto[i]["PhotoGuid"].ToString());
            }
        }

        /// <summary>
        /// Lists an album's photos ordered by SortNum. The left join adds Logo, which is null for
        /// photos without a T_PhotoLogo row. A photo with several logo rows appears once per logo
        /// row. Empty JTCY and SearchValue each switch off their filter.
        /// </summary>
        public DataView Select(string AlbumGuid, string JTCY,string SearchValue)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"select x.*,y.Logo from T_Photo x left join T_PhotoLogo y on x.PhotoGuid=y.PhotoGuid where AlbumGuid=@AlbumGuid";

            string[] jtcyArr = new string[0];
            if (JTCY != "")
            {
                // Leading and trailing semicolons are trimmed before splitting, so ";a;b;" yields
                // "a" and "b" and the placeholders "@JTCY0,@JTCY1". A doubled inner semicolon, or
                // a JTCY of just ";", produces an empty entry that is bound as an empty-string
                // value.
                jtcyArr = JTCY.Trim(';').Split(';');
                string inList = "";
                for (int i = 0; i < jtcyArr.Length; i++)
                {
                    inList += (i > 0 ? "," : "") + "@JTCY" + i;
                }
                // Keeps the album only if T_Relation links it to at least one of the listed
                // BelongUGuid values. Every value goes through a numbered parameter bound in the
                // loop below.
                sqlStr = sqlStr + @" and AlbumGuid in(select InfoUGuid from T_Relation where BelongUGuid in(" + inList + "))";
            }

            if (SearchValue != "")
            {
                // One @SearchValue is referenced five times, and a single binding below serves all
                // five. A % or _ inside SearchValue is passed through unchanged and acts as a LIKE
                // wildcard.
                sqlStr = sqlStr + @" and (x.PhotoName like @SearchValue or x.PaiSheRenYuan like @SearchValue or x.PaiSheAddress like @SearchValue  or x.Beizhu like @SearchValue or x.tbAddress like @SearchValue)";
            }
            // Appended after every optional condition, because ORDER BY must close the statement.
            sqlStr = sqlStr + @" order by x.SortNum";

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            for (int i = 0; i < jtcyArr.Length; i++)
            {
                cmd.Parameters.Add(new SQLiteParameter("@JTCY" + i, jtcyArr[i]));
            }
            if (SearchValue != "")
            {
                // Wrapping in % makes each LIKE a contains match, so "sea" matches "Seaside".
                // SQLite's LIKE ignores case for ASCII letters.
                cmd.Parameters.Add(new SQLiteParameter("@SearchValue", "%" + SearchValue + "%"));
            }
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable table = new DataTable();
            adapter.Fill(table);

            return table.DefaultView;
        }

        /// <summary>
        /// Overwrites name, people, place, remark, tbAddress and LaiYuan. The shooting date, sort
        /// order and album stay as they are. If no row has this guid, nothing changes, but the
        /// change record is still written.
        /// </summary>
        public void Update(string PhotoGuid, string PhotoName, string PaiSheRenYuan, string PaiSheAddress, string Beizhu, string tbAddress, string LaiYuan)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"update T_Photo set PhotoName=@PhotoName,PaiSheRenYuan=@PaiSheRenYuan,PaiSheAddress=@PaiSheAddress , Beizhu=@Beizhu , tbAddress=@tbAddress , LaiYuan=@LaiYuan where PhotoGuid=@PhotoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", PhotoName));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheRenYuan", PaiSheRenYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheAddress", PaiSheAddress));
            cmd.Parameters.Add(new SQLiteParameter("@Beizhu", Beizhu));
            cmd.Parameters.Add(new SQLiteParameter("@tbAddress", tbAddress));
            cmd.Parameters.Add(new SQLiteParameter("@LaiYuan", LaiYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表的修改操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// Same as the overload above but sets the shooting date instead of tbAddress and LaiYuan.
        /// </summary>
        public void Update(string PhotoGuid, string PhotoName, string PaiSheRenYuan, string PaiSheAddress, string Beizhu, DateTime PaiSheDateTime)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"update T_Photo set PhotoName=@PhotoName,PaiSheDateTime=@PaiSheDateTime,PaiSheRenYuan=@PaiSheRenYuan,PaiSheAddress=@PaiSheAddress , Beizhu=@Beizhu where PhotoGuid=@PhotoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", PhotoName));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheRenYuan", PaiSheRenYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheAddress", PaiSheAddress));
            cmd.Parameters.Add(new SQLiteParameter("@Beizhu", Beizhu));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheDateTime", PaiSheDateTime));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表的修改操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// No clash check happens here. To test the new name first, call CheckExist with this
        /// PhotoGuid so the photo itself is excluded.
        /// </summary>
        public void UpdatePhotoName(string PhotoGuid, string PhotoName)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"update T_Photo set PhotoName=@PhotoName where PhotoGuid=@PhotoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", PhotoName));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表名称的修改操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// Changes people, place and remark while leaving the photo name untouched.
        /// </summary>
        public void UpdateNoName(string PhotoGuid, string PaiSheRenYuan, string PaiSheAddress, string Beizhu)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"update T_Photo set PaiSheRenYuan=@PaiSheRenYuan,PaiSheAddress=@PaiSheAddress , Beizhu=@Beizhu where PhotoGuid=@PhotoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheRenYuan", PaiSheRenYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheAddress", PaiSheAddress));
            cmd.Parameters.Add(new SQLiteParameter("@Beizhu", Beizhu));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表的基本属性修改操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// Same as the overload above without the remark column, which keeps its stored value.
        /// </summary>
        public void UpdateNoName(string PhotoGuid, string PaiSheRenYuan, string PaiSheAddress)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"update T_Photo set PaiSheRenYuan=@PaiSheRenYuan,PaiSheAddress=@PaiSheAddress where PhotoGuid=@PhotoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheRenYuan", PaiSheRenYuan));
            cmd.Parameters.Add(new SQLiteParameter("@PaiSheAddress", PaiSheAddress));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表的基本属性修改操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// Sets the name and sort position together. No name clash check is made.
        /// </summary>
        public void Update(string PhotoGuid, string PhotoName,int SortNum)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"update T_Photo set PhotoName=@PhotoName,SortNum=@SortNum where PhotoGuid=@PhotoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@PhotoName", PhotoName));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表的修改操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }

        /// <summary>
        /// Moves the photo to another album at the given sort position. Attachments and person
        /// links are keyed by the photo guid, so they follow unchanged. Names in the target album
        /// are not checked, so GetTrueName is the way to pick a free one.
        /// </summary>
        public void UpdateAlbumGuid(string PhotoGuid, string AlbumGuid, int SortNum)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            sqlStr = @"update T_Photo set AlbumGuid=@AlbumGuid,SortNum=@SortNum where PhotoGuid=@PhotoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            cmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new SQLiteParameter("@PhotoGuid", PhotoGuid));
            LogOp.OpCMD("对照片数据表的修改操作", cmd);

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            //插入修改信息
            new DA_AlterLst().Insert("T_Photo", PhotoGuid, (int)enumOpType.Add);

        }
        
        /// <summary>
        /// Returns the latest photos, by shooting date, across every album linked to BelongUGuid in
        /// T_Relation, each with its album name. The inner join leaves out photos whose album row
        /// is gone.
        /// </summary>
        public DataView Select_NewPhoto(string BelongUGuid, int Rows)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);

            string sqlStr = "";
            // Rows is an int, so only digits and a minus sign can reach the SQL text. In SQLite, a
            // LIMIT of 0 returns no rows and a negative LIMIT returns all rows. With descending
            // order, photos with a null shooting date come last.
            sqlStr = @"select y.AlbumName, x.* from T_Photo x inner join T_PhotoAlbum y on x.AlbumGuid=y.AlbumGuid where x.AlbumGuid in(select InfoUGuid from T_Relation where BelongUGuid=@BelongUGuid) order by x.PaiSheDateTime desc limit " + Rows.ToString();

            SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
            cmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            DataTable table = new DataTable();
            adapter.Fill(table);

            return table.DefaultView;
        }
    }
}
