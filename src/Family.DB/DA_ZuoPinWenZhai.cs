/*
 * Manages rows of the DA_ZuoPinWenZhai table, each owned by a user through BelongUGuid and keyed
 * by IGuid. Reads build a parameterized SELECT and fill a DataTable, and the adapter opens and
 * closes the connection itself. Writes pass their command to LogOp.OpCMD, execute it inside a
 * using block, and only then record the change through DA_AlterLst.Insert with the table name, the
 * row's IGuid and an enumOpType code. Delete also calls DA_Attah.Delete_BusinessID with the same
 * IGuid. The two CheckIsExist overloads test name uniqueness within one owner: one is for new
 * rows, and the other skips the row being edited.
 */
using System;
using System.Data;
using System.Data.SQLite;

using XD.Base;
using Family.DB.Entity;
using Family.Base.Common;

namespace Family.DB
{
    /// <summary>
    /// 作品文摘
    /// </summary>
    public class DA_ZuoPinWenZhai : BaseML
    {
        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="IGuid"></param>
        /// <returns></returns>
        public Family.DB.Entity.DA_ZuoPinWenZhai GetEntity(string IGuid)
        {
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);
            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " SELECT BelongUGuid,IGuid,MingCheng,NianDu,ZuoZhe,XingChengDateTime,FaBiaoDateTime,FaBiaoKanWu,ChuBanDateTime,ChuBanKanWu,UploadDT,SortNum ";
            sSql += " FROM   DA_ZuoPinWenZhai ";
            sSql += " WHERE  IGuid=@IGuid";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);
            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            #endregion     

            // If no row has this IGuid, this freshly constructed entity is returned, so the method
            // does not return null for a missing key.
            Family.DB.Entity.DA_ZuoPinWenZhai oDA_ZuoPinWenZhaiModel = new Family.DB.Entity.DA_ZuoPinWenZhai();

            SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);
            DataTable dt = new DataTable();
            oDataAdapter.Fill(dt);
            DataView dv = dt.DefaultView; 

            if (dv.Count > 0)
            {
                // Only the first row is used; IGuid is expected to identify a single record.
                oDA_ZuoPinWenZhaiModel = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_ZuoPinWenZhai>(dv[0]);
            }

            return oDA_ZuoPinWenZhaiModel;
        }


        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="BelongUGuid">记录归属于谁</param>
        /// <param name="IGuid">主键GUID</param>
        /// <param name="MingCheng">作品名称</param>
        /// <param name="NianDu">出版年度</param>
        /// <param name="ZuoZhe">作者名称</param>
        /// <param name="XingChengDateTime">形成日期</param>
        /// <param name="FaBiaoDateTime">发表时间</param>
        /// <param name="FaBiaoKanWu">发表刊物</param>
        /// <param name="ChuBanDateTime">出版时间</param>
        /// <param name="ChuBanKanWu">出版刊物</param>
        /// <param name="UploadDT">上传时间</param>
        /// <param name="SortNum">排序字段</param>
        public void Insert(string BelongUGuid, string IGuid, string MingCheng, int NianDu, string ZuoZhe, DateTime XingChengDateTime
            , DateTime FaBiaoDateTime
            , string FaBiaoKanWu, DateTime ChuBanDateTime, string ChuBanKanWu, DateTime UploadDT, int SortNum)
        {
            
                // Here BelongUGuid and UploadDT are supplied by the caller. Update never changes
                // them afterwards.
                SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " INSERT INTO DA_ZuoPinWenZhai(BelongUGuid,IGuid,MingCheng,NianDu,ZuoZhe,XingChengDateTime, ";
            sSql += "FaBiaoDateTime,FaBiaoKanWu,ChuBanDateTime,ChuBanKanWu,UploadDT,SortNum) ";
            sSql += "  VALUES(@BelongUGuid,@IGuid,@MingCheng,@NianDu,@ZuoZhe,@XingChengDateTime ";
            sSql += ",@FaBiaoDateTime,@FaBiaoKanWu,@ChuBanDateTime,@ChuBanKanWu,@UploadDT,@SortNum)";
            #endregion

                SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);

            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
                oCmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
                oCmd.Parameters.Add(new SQLiteParameter("@MingCheng", MingCheng));
                // NianDu and SortNum are bound as ints and the date fields as DateTime values, so
                // the parameters keep those types rather than being formatted as text here.
                oCmd.Parameters.Add(new SQLiteParameter("@NianDu", NianDu));
                oCmd.Parameters.Add(new SQLiteParameter("@ZuoZhe", ZuoZhe));
                oCmd.Parameters.Add(new SQLiteParameter("@XingChengDateTime", XingChengDateTime));
                oCmd.Parameters.Add(new SQLiteParameter("@FaBiaoDateTime", FaBiaoDateTime));
                oCmd.Parameters.Add(new SQLiteParameter("@FaBiaoKanWu", FaBiaoKanWu));
                oCmd.Parameters.Add(new SQLiteParameter("@ChuBanDateTime", ChuBanDateTime));
                oCmd.Parameters.Add(new SQLiteParameter("@ChuBanKanWu", ChuBanKanWu));
                oCmd.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
                oCmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
                #endregion  

                XD.Base.LogOp.OpCMD("DA_ZuoPinWenZhai_Insert", oCmd);  

                // Disposing the connection in this block also covers the case where
                // ExecuteNonQuery throws; the exception then propagates and the alter-list entry
                // below is not written.
                using (oConn)
                {
                    oConn.Open();

                    oCmd.ExecuteNonQuery();

                    oConn.Close();
                }

                //执行异动处理
                new DA_AlterLst().Insert(Common.DBTableName.DA_ZuoPinWenZhai, IGuid, (int)enumOpType.Add);
            
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="IGuid"></param>
        public void Delete(string IGuid)
        {
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " DELETE FROM DA_ZuoPinWenZhai ";
            sSql += " WHERE IGuid=@IGuid";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);

            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            #endregion   

            // The delete command is passed to OpCMD before it runs, just as Insert and Update pass
            // theirs.
            XD.Base.LogOp.OpCMD("DA_ZuoPinWenZhai_Delete", oCmd);  

             using (oConn)
             {
                 oConn.Open();

                 // Deleting an IGuid that does not exist affects zero rows without an error, and
                 // the alter entry and attachment deletion below still run.
                 oCmd.ExecuteNonQuery();

                 oConn.Close();
             }

             //执行异动处理
             new DA_AlterLst().Insert(Common.DBTableName.DA_ZuoPinWenZhai, IGuid, (int)enumOpType.Del);
            
             //执行附件的删除
             new DA_Attah().Delete_BusinessID(IGuid);
        }


        /// <summary>
        /// 返回当前用户的列表信息
        /// </summary>
        /// <param name="BelongUGuid"></param>
        /// <returns></returns>
        public DataView Select(string BelongUGuid)
        {
            SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            // Each row also gets a constant empty-string column named ShouCangLevel, which the
            // table itself does not need to have.
            sSql += " SELECT BelongUGuid,IGuid,MingCheng,NianDu,ZuoZhe,XingChengDateTime,FaBiaoDateTime,FaBiaoKanWu,ChuBanDateTime,ChuBanKanWu,UploadDT,SortNum,'' AS ShouCangLevel ";
            sSql += " FROM   DA_ZuoPinWenZhai ";
            sSql += " WHERE  BelongUGuid=@BelongUGuid";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);
            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            #endregion     

            SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);
            DataTable dt = new DataTable();
            oDataAdapter.Fill(dt);

            // An owner with no records gets an empty view rather than null.
            return dt.DefaultView;
        }

        /// <summary>
        /// 根据主键更新作品文摘
        /// </summary>
        /// <param name="IGuid">主键GUID</param>
        /// <param name="MingCheng">作品名称</param>
        /// <param name="NianDu">出版年度</param>
        /// <param name="ZuoZhe">作者名称</param>
        /// <param name="XingChengDateTime">形成日期</param>
        /// <param name="FaBiaoDateTime">发表时间</param>
        /// <param name="FaBiaoKanWu">发表刊物</param>
        /// <param name="ChuBanDateTime">出版时间</param>
        /// <param name="ChuBanKanWu">出版刊物</param>
        /// <param name="SortNum">排序字段</param>
        public void Update(string IGuid, string MingCheng, int NianDu, string ZuoZhe, DateTime XingChengDateTime
             , DateTime FaBiaoDateTime
             , string FaBiaoKanWu, DateTime ChuBanDateTime, string ChuBanKanWu, int SortNum)
        {
            
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " UPDATE DA_ZuoPinWenZhai ";
            // BelongUGuid and UploadDT are not in the SET list, so an edit keeps the original
            // owner and upload time.
            sSql += " SET MingCheng=@MingCheng,NianDu=@NianDu,ZuoZhe=@ZuoZhe,XingChengDateTime=@XingChengDateTime, ";
            sSql += "FaBiaoDateTime=@FaBiaoDateTime,FaBiaoKanWu=@FaBiaoKanWu,ChuBanDateTime=@ChuBanDateTime,ChuBanKanWu=@ChuBanKanWu,SortNum=@SortNum";
            sSql += " WHERE IGuid=@IGuid";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);

            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@MingCheng", MingCheng));
            oCmd.Parameters.Add(new SQLiteParameter("@NianDu", NianDu));
            oCmd.Parameters.Add(new SQLiteParameter("@ZuoZhe", ZuoZhe));
            oCmd.Parameters.Add(new SQLiteParameter("@XingChengDateTime", XingChengDateTime));
            oCmd.Parameters.Add(new SQLiteParameter("@FaBiaoDateTime", FaBiaoDateTime));
            oCmd.Parameters.Add(new SQLiteParameter("@FaBiaoKanWu", FaBiaoKanWu));
            oCmd.Parameters.Add(new SQLiteParameter("@ChuBanDateTime", ChuBanDateTime));
            oCmd.Parameters.Add(new SQLiteParameter("@ChuBanKanWu", ChuBanKanWu));
            oCmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            // @IGuid is added last, but parameters are bound by name, so their order here does not
            // have to follow the placeholders in the SQL.
            oCmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            #endregion
            XD.Base.LogOp.OpCMD("DA_ZuoPinWenZhai_Update", oCmd);  

             using (oConn)
             {
                 oConn.Open();

                 // An IGuid that matches no row updates nothing and raises no error.
                 oCmd.ExecuteNonQuery();

                 oConn.Close();
             }

             //执行异动处理
             new DA_AlterLst().Insert(Common.DBTableName.DA_ZuoPinWenZhai, IGuid, (int)enumOpType.Add);
            
        }

        /// <summary>
        /// 根据作品名称判断是否重复
        /// </summary>
        /// <param name="BelongUGuid">记录归属于谁</param>
        /// <param name="MingCheng">作品名称</param>
        /// <returns></returns>
        public bool CheckIsExist(string BelongUGuid, string MingCheng)
        {
            SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " SELECT IGuid ";
            sSql += " FROM   DA_ZuoPinWenZhai ";
            // The name must match exactly and only within the same owner. For example, two
            // different BelongUGuid values may each have a record named "X" without this returning
            // true.
            sSql += " WHERE  BelongUGuid=@BelongUGuid AND MingCheng=@MingCheng";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);
            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            oCmd.Parameters.Add(new SQLiteParameter("@MingCheng", MingCheng));
            #endregion    

            SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);
            DataTable dt = new DataTable();
            oDataAdapter.Fill(dt);

            // True as soon as at least one row of this owner already carries the name, so use this
            // overload before inserting a new record.
            return dt.DefaultView.Count > 0;
             
        }

        /// <summary>
        /// 根据作品名称判断是否重复
        /// </summary>
        /// <param name="BelongUGuid">记录归属于谁</param>        
        /// <param name="IGuid">主键GUID</param>
        /// <param name="MingCheng">作品名称</param>
        /// <returns></returns>
        public bool CheckIsExist(string BelongUGuid,string IGuid, string MingCheng)
        {
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " SELECT IGuid ";
            sSql += " FROM   DA_ZuoPinWenZhai ";
            // The row being edited is excluded. For example, if record A is named "X" and A is
            // saved again as "X", this returns false; it returns true only if another record B of
            // the same owner is also named "X".
            sSql += " WHERE  BelongUGuid=@BelongUGuid AND IGuid!=@IGuid  AND MingCheng=@MingCheng";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);
            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            oCmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            oCmd.Parameters.Add(new SQLiteParameter("@MingCheng", MingCheng));
            #endregion    

             SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);
             DataTable dt = new DataTable();
             oDataAdapter.Fill(dt);

             // This is meant for the edit path, where the record's own current name must not count
             // as a duplicate.
             return dt.DefaultView.Count > 0;
             
        }
    }
}
