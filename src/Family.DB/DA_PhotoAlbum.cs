/*
 * Reads and writes photo album rows in the SQLite table T_PhotoAlbum, using the connection string
 * from the base class. Each query or write method builds its own SQLiteConnection and
 * parameterised command. Writes are logged through LogOp.OpCMD before they run, and inserts and
 * deletes then record a change entry through DA_AlterLst. Deletion is soft: DataIsValid becomes
 * -1, and every read here filters on DataIsValid=1. GetLstView combines the album list with
 * DA_Photo and DA_Attah to choose one cover image per album.
 */
using Family.Base.Common;
using Family.DB.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Drawing;
using XD.Base;

namespace Family.DB
{
    /// <summary>
    /// 相册数据层
    /// </summary>
    public class DA_PhotoAlbum : BaseML
    {
        /// <summary>
        /// 获取一条实体
        /// </summary>
        /// <param name="AlbumGuid"></param>
        /// <returns></returns>
        public Entity.DA_PhotoAlbum GetEntity(string AlbumGuid)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // The computed Name column joins the album name and photo count, e.g. AlbumName "Trip"
            // with PhotoCount 12 gives "Trip 共12张"; in SQLite a NULL PhotoCount makes the whole
            // Name NULL.
            CmdText = @"select *,AlbumName||' 共'||PhotoCount||'张' as Name from T_PhotoAlbum where AlbumGuid=@AlbumGuid and DataIsValid=1";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            command.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            Entity.DA_PhotoAlbum DA_PhotoAlbum = new Entity.DA_PhotoAlbum();
            SQLiteDataAdapter DA = new SQLiteDataAdapter(command);
            DataTable DT = new DataTable();
            // Fill opens and closes the connection itself, so no explicit Open is needed for
            // reads.
            DA.Fill(DT);
            DataView DV = DT.DefaultView;
            // When no valid row matches, the caller gets a new, default-initialised entity rather
            // than null, so callers must check its fields to detect "not found".
            if (DV.Count > 0)
            {
                DA_PhotoAlbum = XD.Base.Common.ConvertEntity<Entity.DA_PhotoAlbum>(DV[0]);
            }
            return DA_PhotoAlbum;
        }

        /// <summary>
        /// 根据分类插入相册
        /// </summary>
        /// <param name="CateGuid"></param>
        /// <param name="AlbumGuid"></param>
        /// <param name="AlbumName"></param>
        /// <param name="SortNum"></param>
        /// <param name="BelongUGuid"></param>
        /// <param name="UploadDT"></param>
        /// <param name="Description"></param>
        public void Insert(string CateGuid, string AlbumGuid, string AlbumName, int SortNum, string BelongUGuid, DateTime UploadDT, string Description)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // INSERT ... SELECT copies the creator and modifier columns from the current user's
            // T_SysUser row; if no user row matches @UGuid, zero rows are inserted and no error is
            // raised.
            CmdText = @"INSERT INTO T_PhotoAlbum(
                            CateGuid
                           ,AlbumGuid
                           ,AlbumName
                           ,SortNum
                           ,BelongUGuid
                           ,UploadDT
                           ,Description
                           ,ADD_UGUID
                           ,ADD_UNAME
                           ,ADD_UORGGUID
                           ,ADD_UORGNAME
                           ,ADD_UORGCODE
                           ,DataIsValid
                           ,ADD_UYX
                           ,ADD_DT
                           ,MODIFY_UGUID
                           ,MODIFY_UNAME
                           ,MODIFY_UORGGUID
                           ,MODIFY_UORGNAME
                           ,MODIFY_UORGCODE
                           ,MODIFY_UYX
                           ,MODIFY_DT
                        )
                        SELECT 
                            @CateGuid,@AlbumGuid,@AlbumName,@SortNum,@BelongUGuid,@UploadDT,@Description,
                         UGuid,
                         UName,
                         UorgGuid,
                         UorgName, 
                         UorgCode, 
                         1,
                         @UYX,
                         datetime('now','localtime'),
                         UGuid,
                         UName,
                         UorgGuid,
                         UorgName, 
                         UorgCode, 
                         @UYX,
                         datetime('now','localtime')
                         from T_SysUser where UGuid=@UGuid LIMIT(1)";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            //输入参数
            command.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            command.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            command.Parameters.Add(new SQLiteParameter("@AlbumName", AlbumName));
            command.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            command.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            command.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
            command.Parameters.Add(new SQLiteParameter("@Description", Description));
            // UYX and UGuid come from the shared Config state, so the current user must be set
            // there before this is called.
            command.Parameters.Add(new SQLiteParameter("@UYX", Config.UYX));
            command.Parameters.Add(new SQLiteParameter("@UGuid", Config.UGuid));
            XD.Base.LogOp.OpCMD("相册插入", command);
            // The using block disposes the connection even if ExecuteNonQuery throws; the explicit
            // Close only runs on success.
            using (connection)
            {
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
            // The change entry is written after the insert commits, on its own connection, so it
            // is recorded even when the SELECT above inserted nothing.
            new DA_AlterLst().Insert("T_PhotoAlbum", AlbumGuid, (int)enumOpType.Add);
        }
        /// <summary>
        /// Renames the album and recounts PhotoCount from T_Photo; it writes no change entry and
        /// does not check DataIsValid, so it also affects soft-deleted albums.
        /// </summary>
        public void Update(string AlbumGuid, string AlbumName)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // The subquery counts every T_Photo row with this AlbumGuid without filtering on any
            // other column, so the stored count reflects all such rows.
            CmdText = @"update T_PhotoAlbum 
                        set AlbumName=@AlbumName,
                        PhotoCount=(select count(*) from T_Photo where AlbumGuid=@AlbumGuid)
                        where AlbumGuid=@AlbumGuid";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);

            //输入参数
            command.Parameters.Add(new SQLiteParameter("@AlbumName", AlbumName));
            command.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            XD.Base.LogOp.OpCMD("相册更新", command);
            using (connection)
            {
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// Updates the editable fields only; PhotoCount and the modifier columns are left
        /// unchanged, and no change entry is recorded.
        /// </summary>
        public void Update(string AlbumGuid, string AlbumName, int SortNum,string Description)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            CmdText = @"update T_PhotoAlbum 
                        set AlbumName=@AlbumName,SortNum=@SortNum,Description=@Description
                        where AlbumGuid=@AlbumGuid";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);

            //输入参数
            command.Parameters.Add(new SQLiteParameter("@AlbumName", AlbumName));
            command.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            command.Parameters.Add(new SQLiteParameter("@Description", Description));
            command.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            XD.Base.LogOp.OpCMD("相册更新", command);
            using (connection)
            {
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// 根据相册guid删除相册，及相册下的图片
        /// </summary>
        /// <param name="AlbumGuid"></param>
        public void Delete_AlbumGuid(string AlbumGuid)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // A soft delete: the row stays in the table with DataIsValid=-1 and the modifier
            // columns set from Config, and the reads in this class then skip it.
            CmdText = @"update T_PhotoAlbum set 
                          MODIFY_UGUID=@UGuid
                          ,MODIFY_UNAME=@UName
                          ,MODIFY_UORGGUID=@UorgGuid
                          ,MODIFY_UORGNAME=@UorgName
                          ,MODIFY_UORGCODE=@SsbmDm
                          ,MODIFY_UYX=@UYX
                          ,MODIFY_DT=datetime('now','localtime')
                          ,DataIsValid=-1
                          where AlbumGuid=@AlbumGuid";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);

            //输入参数
            command.Parameters.Add(new SQLiteParameter("@AlbumGuid", AlbumGuid));
            command.Parameters.Add(new SQLiteParameter("@UGuid", Config.UGuid));
            command.Parameters.Add(new SQLiteParameter("@UName", Config.UName));
            command.Parameters.Add(new SQLiteParameter("@UorgGuid", Config.UorgGuid));
            command.Parameters.Add(new SQLiteParameter("@UorgName", Config.UorgName));
            command.Parameters.Add(new SQLiteParameter("@SsbmDm", Config.SsbmDm));
            command.Parameters.Add(new SQLiteParameter("@UYX", Config.UYX));
            XD.Base.LogOp.OpCMD("相册删除", command);
            using (connection)
            {
                connection.Open();
                command.ExecuteNonQuery();
                connection.Close();
            }
            // The three steps run on separate connections without a transaction, so an exception
            // in a later step leaves the earlier ones applied.
            new DA_AlterLst().Insert("T_PhotoAlbum", AlbumGuid, (int)enumOpType.Del);
            // Photos of the album are removed only after the album row is marked.
            new DA_Photo().Delete_AlbumGuid(AlbumGuid);
        }

        /// <summary>
        /// 根据CateGuid查询相册，如果CateGuid='全部'则查询自己上传的相册
        /// </summary>
        /// <param name="CateGuid"></param>
        /// <param name="BelongUGuid">上传的相册归属谁</param>
        public DataView Select(string CateGuid, string BelongUGuid)
        {
            // The literal "全部" is a sentinel meaning all categories, and the call is delegated to
            // the BelongUGuid-only overload.
            if (CateGuid == "全部")
                return Select(BelongUGuid);
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // Results are ordered by SortNum, so the SortNum passed to Insert or Update controls
            // the display order.
            CmdText = @"select *,AlbumName||' 共'||PhotoCount||'张' as Name from T_PhotoAlbum where CateGuid=@CateGuid  and BelongUGuid=@BelongUGuid and DataIsValid=1 order by SortNum";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            command.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            command.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter DA = new SQLiteDataAdapter(command);
            DataTable DT = new DataTable();
            DA.Fill(DT);
            return DT.DefaultView;
        }

        public bool CheckAlbumNameIsExist(string CateGuid, string AlbumName)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            // Only valid rows are checked, so a name freed by a soft-deleted album counts as
            // available again in the same category.
            CmdText = @"select *,AlbumName||' 共'||PhotoCount||'张' as Name from T_PhotoAlbum where CateGuid=@CateGuid  and AlbumName=@AlbumName and DataIsValid=1";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);
            command.Parameters.Add(new SQLiteParameter("@CateGuid", CateGuid));
            command.Parameters.Add(new SQLiteParameter("@AlbumName", AlbumName));
            SQLiteDataAdapter DA = new SQLiteDataAdapter(command);
            DataTable DT = new DataTable();
            DA.Fill(DT);
            return DT.DefaultView.Count > 0;
        }


        /// <summary>
        /// 根据BelongUGuid查询相册
        /// </summary>
        /// <param name="BelongUGuid">上传的相册归属谁</param>
        public DataView Select(string BelongUGuid)
        {
            SQLiteConnection connection = new SQLiteConnection(this.ConnectionString);
            string CmdText = "";
            CmdText = @"select *,AlbumName||' 共'||PhotoCount||'张' as Name from T_PhotoAlbum where BelongUGuid=@BelongUGuid and DataIsValid=1 order by SortNum";
            SQLiteCommand command = new SQLiteCommand(CmdText, connection);

            command.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter DA = new SQLiteDataAdapter(command);
            DataTable DT = new DataTable();
            DA.Fill(DT);
            return DT.DefaultView;
        }

        /// <summary>
        /// 获取相册列表
        /// </summary>
        /// <param name="CateGuid"></param>
        /// <param name="BelongUGuid">上传者</param>
        /// <param name="JTCY">1:查看家庭成员，0：只查看自己上传的</param>
        /// <returns></returns>
        public Dictionary<string, Image> GetLstView(string CateGuid, string BelongUGuid, string JTCY, string SearchValue)
        {
            Dictionary<string, Image> lstimage = new Dictionary<string, Image>();
            string AlbumName = "";
            string AlbumGuid = "";
            string imagePath = "";
            // The album list goes through Select, so CateGuid "全部" lists every valid album of
            // BelongUGuid.
            DataView DV_AL = new DA_PhotoAlbum().Select(CateGuid, BelongUGuid);
            for (int i = 0; i < DV_AL.Count; i++)
            {
                AlbumGuid = DV_AL[i]["AlbumGuid"].ToString();
                AlbumName = DV_AL[i]["AlbumName"].ToString();
                // The first row of the photo query becomes the cover, so the cover depends on the
                // order DA_Photo.Select returns.
                DataView DV_Photo = new DA_Photo().Select(AlbumGuid, JTCY, SearchValue);
                if (DV_Photo.Count > 0)
                {
                    string PhotoGuid = DV_Photo[0]["PhotoGuid"].ToString();
                    DataView DV_Attah = new DA_Attah().Select_BusinessID(PhotoGuid);
                    // This takes the first attachment row of the cover photo; the stored path is
                    // relative and is joined to the application startup folder below.
                    imagePath = DV_Attah[0]["AttahPath"].ToString();
                    imagePath = Family.Base.Common.AppStartupPath.GetAppStartupPath() + "\\" + imagePath;

                    // The load result is ignored, so img holds whatever TryLoadImageFromFile
                    // returned through its out parameter when loading fails.
                    DBCommon.TryLoadImageFromFile(imagePath, out Image img);
                    // The key packs the album guid and photo count together, e.g. "abc 共3" for
                    // three photos; Dictionary.Add throws if the same key occurs twice.
                    lstimage.Add(AlbumGuid + " 共" + DV_Photo.Count, img);
                }
                else
                {
                    // Albums without matching photos get the default cover file from the startup
                    // folder, and their key ends in " 共0".
                    imagePath = System.IO.Path.Combine(Family.Base.Common.AppStartupPath.GetAppStartupPath(), "默认封面.jpg");
                    Image img = Image.FromFile(imagePath);
                    lstimage.Add(AlbumGuid + " 共" + DV_Photo.Count, img);
                }
            }
            return lstimage;
        }
    }
}
