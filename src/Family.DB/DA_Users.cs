/*
 * Reads and writes rows of the SQLite table DA_Users through ADO.NET. Each public method builds
 * its own connection from the inherited ConnectionString and a parameterized command, and the
 * methods share no fields of their own, so they can be called in any order. The three entity
 * lookups fill a DataTable and hand the first row to ConvertEntity, falling back to a freshly
 * constructed entity when nothing matches. Select returns the raw DataView instead. Insert is the
 * only writer: it passes its command to LogOp.OpCMD first, then opens, executes and disposes the
 * connection.
 */
using System;

using System.Data;
using System.Data.SQLite;

using Family.DB.Entity;

namespace Family.DB
{
    /// <summary>
    /// 用户类操作
    /// </summary>
    public class DA_Users : BaseML
    {
        /// <summary>
        /// 根据主键返回相应的实体
        /// </summary>
        /// <param name="UGuid">GUID</param>
        /// <returns></returns>
        public Family.DB.Entity.DA_Users GetEntity(string UGuid)
        {
            // The connection is never opened explicitly here, because the data adapter's Fill
            // opens a closed connection itself and closes it again when it is done.
            SQLiteConnection oConn = new SQLiteConnection(ConnectionString);
            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " SELECT UGuid,DisplayName,Passwrd,LastLoginTime,SortNum,LoginId,Mobile,Email ";
            sSql += " FROM DA_Users ";
            sSql += " WHERE UGuid=@UGuid";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);
            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@UGuid", UGuid));
            #endregion               

            // This default instance is what the caller gets back when no row has the given UGuid,
            // so a missing key yields an object rather than null.
            Family.DB.Entity.DA_Users oDA_UsersModel = new Family.DB.Entity.DA_Users();

            SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);
            DataTable dt = new DataTable();
            oDataAdapter.Fill(dt);
            DataView dv = dt.DefaultView;

            if (dv.Count > 0)
            {
                // Only the first row of the view is used; the query has no ORDER BY, so if several
                // rows shared a UGuid, which one is used would not be fixed.
                oDA_UsersModel = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_Users>(dv[0]);
            }

            return oDA_UsersModel;
        }

        /// <summary>
        /// 根据登陆帐号返回实体
        /// </summary>
        /// <param name="LoginId"></param>
        /// <returns></returns>
        public Family.DB.Entity.DA_Users GetEntity_LoginId(string LoginId)
        {
             // This works like GetEntity but filters on LoginId, a column the query does not treat
             // as a key.
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " SELECT UGuid,DisplayName,Passwrd,LastLoginTime,SortNum,LoginId,Mobile,Email ";
            sSql += " FROM DA_Users ";
            sSql += " WHERE LoginId=@LoginId";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);
            #region 添加参数            
            oCmd.Parameters.Add(new SQLiteParameter("@LoginId", LoginId));
            #endregion

            Family.DB.Entity.DA_Users oDA_UsersModel = new Family.DB.Entity.DA_Users();

            SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);
            DataTable dt = new DataTable();
            oDataAdapter.Fill(dt);
            DataView dv = dt.DefaultView;

            if (dv.Count > 0)
            {
                // If two users share a LoginId, only the first row returned is converted and the
                // others are ignored.
                oDA_UsersModel = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_Users>(dv[0]);
            }

            return oDA_UsersModel;
        }

        /// <summary>
        /// 根据登录名和密码返回实体
        /// </summary>
        /// <param name="LoginId">登陆帐号</param>
        /// <param name="Passwrd">登录密码</param>
        /// <returns></returns>
        public Family.DB.Entity.DA_Users Login(string LoginId, string Passwrd)
        {
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " SELECT UGuid,DisplayName,Passwrd,LastLoginTime,SortNum,LoginId,Mobile,Email ";
            sSql += " FROM DA_Users ";
            // Both values must match the stored columns exactly as given, so Passwrd has to arrive
            // in the same form in which Insert stored it.
            sSql += " WHERE LoginId=@LoginId AND Passwrd=@Passwrd";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);

            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@LoginId", LoginId));
            oCmd.Parameters.Add(new SQLiteParameter("@Passwrd", Passwrd));
            #endregion

            // When the pair matches no row, this constructed entity is returned unchanged. A
            // failed login therefore still produces an object, whose fields hold whatever the
            // entity's constructor sets.
            Family.DB.Entity.DA_Users oDA_UsersModel = new Family.DB.Entity.DA_Users();
            SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);

            DataTable dt = new DataTable();
             oDataAdapter.Fill(dt);
             DataView dv = dt.DefaultView;

             if (dv.Count > 0)
             {
                 oDA_UsersModel = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_Users>(dv[0]);
             }

             return oDA_UsersModel;
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="UGuid">GUID</param>
        /// <param name="DisplayName">显示名称</param>
        /// <param name="Passwrd">登录密码</param>
        /// <param name="LastLoginTime">最后一次登录时间</param>
        /// <param name="SortNum">排序号</param>
        /// <param name="LoginId">登录名</param>
        /// <param name="Mobile">手机号码</param>
        /// <param name="Email">电子邮箱</param>
        public void Insert(string UGuid, string DisplayName, string Passwrd, DateTime LastLoginTime, int SortNum
            , string LoginId, string Mobile, string Email)
        {
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " INSERT INTO DA_Users(UGuid,DisplayName,Passwrd,LastLoginTime,SortNum,LoginId,Mobile,Email)";
            // The column list and the VALUES list are in the same order, and each placeholder
            // below needs a parameter with exactly that name, or the execute call fails.
            sSql += " VALUES(@UGuid,@DisplayName,@Passwrd,@LastLoginTime,@SortNum,@LoginId,@Mobile,@Email)";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);
            #region 添加参数
            //添加参数
            oCmd.Parameters.Add(new SQLiteParameter("@UGuid", UGuid));
            oCmd.Parameters.Add(new SQLiteParameter("@DisplayName", DisplayName));
            oCmd.Parameters.Add(new SQLiteParameter("@Passwrd", Passwrd));
            oCmd.Parameters.Add(new SQLiteParameter("@LastLoginTime", LastLoginTime));
            oCmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));
            oCmd.Parameters.Add(new SQLiteParameter("@LoginId", LoginId));
            oCmd.Parameters.Add(new SQLiteParameter("@Mobile", Mobile));
            oCmd.Parameters.Add(new SQLiteParameter("@Email", Email));
            #endregion    

            // The command is passed to OpCMD before the connection is opened, so this call happens
            // even when the insert itself later throws.
            XD.Base.LogOp.OpCMD("DA_Users_Insert", oCmd);  

             // The using block disposes the connection on the way out, including when
             // ExecuteNonQuery throws, and the exception then reaches the caller.
             using (oConn)
             {
                 oConn.Open();

                 oCmd.ExecuteNonQuery();

                 oConn.Close();
             }
        }

        /// <summary>
        /// 根据登录名、密码请求数据
        /// </summary>
        /// <param name="LoginId">登录名</param>
        /// <param name="Passwrd">登录密码</param>
        /// <returns></returns>
        public DataView Select(string LoginId, string Passwrd)
        {
             SQLiteConnection oConn = new SQLiteConnection(ConnectionString);

            #region 查询SQL语句
            //查询SQL语句
            String sSql = "";
            sSql += " SELECT UGuid,DisplayName,Passwrd,LastLoginTime,SortNum,LoginId,Mobile,Email  ";
            sSql += " FROM DA_Users ";
            // This applies the same filter as Login, but returns the matching rows as a view
            // instead of converting one row into an entity.
            sSql += " WHERE Passwrd=@Passwrd AND LoginId=@LoginId";
            #endregion

            SQLiteCommand oCmd = new SQLiteCommand(sSql, oConn);

            #region 添加参数
            //添加参数            
            oCmd.Parameters.Add(new SQLiteParameter("@Passwrd", Passwrd));
            oCmd.Parameters.Add(new SQLiteParameter("@LoginId", LoginId));
            #endregion              

            SQLiteDataAdapter oDataAdapter = new SQLiteDataAdapter(oCmd);

            DataTable dt = new DataTable();
            oDataAdapter.Fill(dt);

            // When nothing matches, the result is an empty view with the selected columns, not
            // null, so callers can test its Count.
            return dt.DefaultView;
        }
    }
}
