/*
 * Stores and queries contact entries in the DA_TXLUser SQLite table; each entry is identified by
 * IGuid and filed under a category (CateGuid) and an owner (BelongUGuid). Every method creates its
 * own connection from the inherited ConnectionString and binds its inputs as named parameters.
 * Queries fill a DataTable through a data adapter and return either its default view or a
 * row-count test. Writes open the connection, run one statement and close it. The full Insert,
 * Update and Delete hand their command to XD.Base.LogOp.OpCMD first, while the short Insert
 * overload writes without that call.
 */
using System;
using System.Linq;


using System.Data.SQLite;
using System.Data;
using XD.Base;

namespace Family.DB
{
    /// <summary>
    /// 通讯录用户信息操作类
    /// </summary>
    public class DA_TXLUser : BaseML
    {

        #region GetEntity  获取唯一的
        /// <summary>
        /// Fetches the contact with the given IGuid; unlike the category lookup, this query has no
        /// IsExist condition. When nothing matches, the method returns a new empty entity instead
        /// of null. When more than one row matches, only the first row in the view is converted.
        /// </summary>
        public Family.DB.Entity.DA_TXLUser GetEntity(string IGuid)
        {
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            string cmdText = "";
            cmdText = "  SELECT * ";
            cmdText += " from [DA_TXLUser] ";
            cmdText += "  where IGuid=@IGuid ";
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IGuid", IGuid));
            var entity = new Family.DB.Entity.DA_TXLUser();
            var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            var dt = new DataTable();
            da.Fill(dt);
            var dv = dt.DefaultView;
            if (dv.Count > 0)
            {
                //dt 装进 实体
                entity = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_TXLUser>(dv[0]);
            }
            return entity;
        }
        #endregion




        #region Insert 自动插入
        /*
         插入
         */

        public void Insert(string CateGuid,                    //类别编号
                        string IGuid,                         //用户编号
                        string XianShiName,                 //显示名
                        string Sex,                      //z姓别
                        string Mobile,                 //z手机
                        String ZhiWu,                 //职务
                        string JiaTDianhua,                  //家用电话
                        string JiaTAddress,                      //家庭住址
                        string JiaTPostCode,                    //家庭邮编
                        string GongsDianhua,                 //工作电话
                        string GongsAddress,                 //工作单位
                        string GongsPostCode,               //工作单位邮编
                        string EMail,                  //电子邮件
                        string QQNumber,                  //QQ号
                        string WeiXinNumber,                //微信号
                        DateTime BirthDay,                //出生日期
                        DateTime UploadDT,                //记录更新时间
                        int SortNum,                           //排序编号
                        string BelongUGuid                       //所属用户编号
                    )
        {
            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";
            //
            cmdText = " INSERT INTO [DA_TXLUser] ";
            // The full insert writes all 19 contact columns. Columns and VALUES placeholders are
            // paired by position, so adding a field means putting it at the same position in both
            // lists and adding a parameter with the matching name below.
            cmdText += " (";
            cmdText += "  CateGuid";
            cmdText += " , IGuid";
            cmdText += " , XianShiName";
            cmdText += " , Sex";
            cmdText += " , Mobile";
            cmdText += " , ZhiWu";
            cmdText += " , JiaTDianhua";
            cmdText += " , JiaTAddress";
            cmdText += " , JiaTPostCode";
            cmdText += " , GongsDianhua";
            cmdText += " , GongsAddress";
            cmdText += " , GongsPostCode";
            cmdText += " , EMail";
            cmdText += " , QQNumber";
            cmdText += " , WeiXinNumber";
            cmdText += " , BirthDay";
            cmdText += " , UploadDT";
            cmdText += " , SortNum";
            cmdText += " , BelongUGuid";
            cmdText += " )";
            cmdText += " VALUES(";
            cmdText += " @CateGuid, ";
            cmdText += " @IGuid, ";
            cmdText += "  @XianShiName, ";
            cmdText += " @Sex, ";
            cmdText += " @Mobile, ";
            cmdText += " @ZhiWu, ";
            cmdText += " @JiaTDianhua, ";
            cmdText += " @JiaTAddress, ";
            cmdText += " @JiaTPostCode, ";
            cmdText += " @GongsDianhua, ";
            cmdText += " @GongsAddress, ";
            cmdText += " @GongsPostCode, ";
            cmdText += " @EMail, ";
            cmdText += " @QQNumber, ";
            cmdText += " @WeiXinNumber, ";
            cmdText += " @BirthDay, ";
            cmdText += " @UploadDT, ";
            cmdText += " @SortNum, ";
            cmdText += " @BelongUGuid ";
            cmdText += " )";

            //
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            //
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));
            // Each value is bound by its @ name, not by position, so the order of these Add calls
            // does not matter.
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IGuid", IGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@XianShiName", XianShiName));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Sex", Sex));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Mobile", Mobile));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@ZhiWu", ZhiWu));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@JiaTDianhua", JiaTDianhua));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@JiaTAddress", JiaTAddress));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@JiaTPostCode", JiaTPostCode));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@GongsDianhua", GongsDianhua));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@GongsAddress", GongsAddress));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@GongsPostCode", GongsPostCode));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@EMail", EMail));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@QQNumber", QQNumber));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@WeiXinNumber", WeiXinNumber));
            // BirthDay and UploadDT are bound as DateTime values. Their stored form is decided by
            // the SQLite provider, not by this code.
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BirthDay", BirthDay));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@UploadDT", UploadDT));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BelongUGuid", BelongUGuid));
            //
            XD.Base.LogOp.OpCMD("创建了一个用户", cmd);
            //
            using (conn)
            {
                // The using block disposes the connection even if ExecuteNonQuery throws. In that
                // case, the Close call below is skipped.
                conn.Open();
                cmd.ExecuteNonQuery();
                //
                conn.Close();
            }
        }

        /// <summary>
        /// Shorter overload that takes only name, mobile and placement data. It writes 7 of the 19
        /// columns written by the full overload; the other columns, such as Sex, EMail and
        /// BirthDay, get whatever the table assigns to omitted columns. Unlike the full overload,
        /// it does not pass its command to LogOp.OpCMD. The compiler tells the two overloads apart
        /// by their parameter lists.
        /// </summary>
        public void Insert(string CateGuid,                    //类别编号
                        string IGuid,                         //用户编号
                        string XianShiName,                 //显示名
                        string Mobile,                 //z手机
                        DateTime UploadDT,                //记录更新时间
                        int SortNum,                           //排序编号
                        string BelongUGuid                       //所属用户编号
                    )
        {
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";
            //
            cmdText = " INSERT INTO [DA_TXLUser] ";
            // The same positional pairing applies as in the full insert: these seven columns must
            // line up with the seven placeholders below.
            cmdText += " (";
            cmdText += "  CateGuid";
            cmdText += " , IGuid";
            cmdText += " , XianShiName";
            //
            cmdText += " , Mobile";
            //
            cmdText += " , UploadDT";
            cmdText += " , SortNum";
            cmdText += " , BelongUGuid";
            cmdText += " )";
            cmdText += " VALUES(";
            cmdText += " @CateGuid, ";
            cmdText += " @IGuid, ";
            cmdText += "  @XianShiName, ";
            //
            cmdText += " @Mobile, ";
            //
            cmdText += " @UploadDT, ";
            cmdText += " @SortNum, ";
            cmdText += " @BelongUGuid ";
            cmdText += " )";
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            //
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IGuid", IGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@XianShiName", XianShiName));
            //
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Mobile", Mobile));
            //
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@UploadDT", UploadDT));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@SortNum", SortNum));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BelongUGuid", BelongUGuid));
            //

            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                //
                conn.Close();
            }
        }
        #endregion




        /*
         删除节点
         */
        #region Delete 删除节点
        public void Delete(string IGuid)
        {

            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";
            //
            cmdText = " delete from [DA_TXLUser] ";
            // Removes every row with this IGuid. An IGuid that matches nothing changes no rows and
            // raises no error.
            cmdText += " where IGuid=@IGuid ";
            //
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IGuid", IGuid));
            //
            XD.Base.LogOp.OpCMD("删除了一个用户", cmd);
            //
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                //
                conn.Close();
            }
        }
        #endregion



        /*
         修改
         */
        #region Update 修改记录
        public void Update(string IGuid,                         //用户编号
                  string XianShiName,                 //显示名
                  string Sex,                      //z姓别
                  string Mobile,                 //z手机
                  String ZhiWu,                 //职务
                  string JiaTDianhua,                  //家用电话
                  string JiaTAddress,                      //家庭住址
                  string JiaTPostCode,                    //家庭邮编
                  string GongsDianhua,                 //工作电话
                  string GongsAddress,                 //工作单位
                  string GongsPostCode,               //工作单位邮编
                  string EMail,                  //电子邮件
                  string QQNumber,                  //QQ号
                  string WeiXinNumber,                //微信号
                  DateTime BirthDay                //出生日期
       )
        {
            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";
            //
            cmdText = " UPDATE [DA_TXLUser] SET ";
            // Rewrites the 14 descriptive fields of one contact and leaves CateGuid, SortNum,
            // BelongUGuid and UploadDT untouched, so this method can neither move a contact to
            // another category nor reorder it. Every listed field is overwritten, so a caller must
            // pass the current value of any field it means to keep.
            cmdText += "  XianShiName = @XianShiName ";
            cmdText += " , Sex = @Sex ";
            cmdText += " , Mobile = @Mobile ";
            cmdText += " , ZhiWu = @ZhiWu ";
            cmdText += " , JiaTDianhua = @JiaTDianhua ";
            cmdText += " , JiaTAddress = @JiaTAddress ";
            cmdText += " , JiaTPostCode = @JiaTPostCode ";
            cmdText += " , GongsDianhua = @GongsDianhua ";
            cmdText += " , GongsAddress = @GongsAddress ";
            cmdText += " , GongsPostCode = @GongsPostCode ";
            cmdText += " , EMail = @EMail ";
            cmdText += " , QQNumber = @QQNumber ";
            cmdText += " , WeiXinNumber = @WeiXinNumber ";
            cmdText += " , BirthDay = @BirthDay ";
            cmdText += " where IGuid=@IGuid ";
            //

            //
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            //

            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@XianShiName", XianShiName));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Sex", Sex));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Mobile", Mobile));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@ZhiWu", ZhiWu));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@JiaTDianhua", JiaTDianhua));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@JiaTAddress", JiaTAddress));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@JiaTPostCode", JiaTPostCode));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@GongsDianhua", GongsDianhua));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@GongsAddress", GongsAddress));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@GongsPostCode", GongsPostCode));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@EMail", EMail));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@QQNumber", QQNumber));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@WeiXinNumber", WeiXinNumber));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BirthDay", BirthDay));
            // @IGuid is added last even though it is used in the WHERE clause. Binding is by name,
            // so the order is free.
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IGuid", IGuid));
            //
            XD.Base.LogOp.OpCMD("修改了一个通讯录用户", cmd);
            //
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                //
                conn.Close();
            }
        }
        #endregion


        #region Select 查询
        /*
         种类
         */
        public DataView Select_CateGuid(string CateGuid)
        {
            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";


            // Lists every contact in one category, ordered by SortNum ascending. Rows with equal
            // SortNum come back in an order that SQL does not fix. An unknown category yields an
            // empty view.
            cmdText = " SELECT *  ";
            cmdText += " FROM [DA_TXLUser] ";
            cmdText += " where CateGuid=@CateGuid ";
            cmdText += " order by SortNum ";

            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);

            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));

            var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            var dt = new DataTable();
            //
            da.Fill(dt);
            //
            return dt.DefaultView;

        }



        /*
         选择    凡是所属用户为 根用户的用户
         */
        public DataView Select_BelongUGuid(string BelongUGuid)
        {
            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";


            // Lists every contact of one owner across all of that owner's categories, ordered by
            // SortNum. Because SortNum is compared across categories, contacts from different
            // categories are interleaved by their numbers; for example, the order could be SortNum
            // 1 in category A, 1 in B, then 2 in A.
            cmdText = " SELECT *  ";
            cmdText += " FROM [DA_TXLUser] ";
            cmdText += " where BelongUGuid=@BelongUGuid ";
            cmdText += " order by SortNum ";

            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);

            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@BelongUGuid", BelongUGuid));

            var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            var dt = new DataTable();
            //
            da.Fill(dt);
            //
            return dt.DefaultView;


        }
        #endregion




        #region 存在性检查

        //手机号是否已经存在
        public bool CheckMobileExist(string CateGuid,string Mobile )
        {
            //
            var conn = new System.Data.SQLite.SQLiteConnection(ConnectionString);
            //
            string cmdText = "";

            // Reports whether this mobile number is already used within the given category only.
            // The number is compared with = against the stored value. For example, a mobile M
            // stored in category A gives true for (A, M) and false for (B, M).
            cmdText = " SELECT *  ";
            cmdText += " FROM [DA_TXLUser] ";
            cmdText += " where CateGuid=@CateGuid and Mobile=@Mobile ";
            var cmd = new System.Data.SQLite.SQLiteCommand(cmdText, conn);
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@CateGuid", CateGuid));
            cmd.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Mobile", Mobile));
            var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            var dt = new DataTable();
            //
            da.Fill(dt);
            //
            return dt.DefaultView.Count > 0;
        }
        #endregion



    }
}
