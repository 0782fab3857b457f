/*
 * Reads and writes DA_InfoManage rows in SQLite through ConnectionString inherited from BaseML.
 * Insert, Update and Delete key on InfoGuid and run one parameterized statement each, while the
 * query methods fill a DataTable through SQLiteDataAdapter. Each method builds its own connection
 * and command, and placeholders use a colon prefix that must match the name given to each
 * SQLiteParameter. SelectInfo assembles its WHERE clause piece by piece and then binds only the
 * parameters whose placeholders were appended. Every query except GetEntity filters on a fixed
 * Status literal.
 */
using System;
using System.Data;
using System.Data.SQLite;

using XD.Base;
using Family.DB.Entity;

namespace Family.DB
{
    public class DA_InfoManage : BaseML
    {

        #region 档案信息

        #region 插入

        /// <summary>
        ///添加档案信息
        /// </summary>
        public void Insert(string InfoGuid, string BelongUGuid, string CateGoryUGuid, string JH, string TM, string ZRZ, DateTime CWRQ, string Address, string YS, string BZ, string Status)
        {
            // The connection is built closed; the using block below opens it and disposes it once
            // the statement has run.
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            sql = @"INSERT INTO [DA_InfoManage] (InfoGuid,BelongUGuid,CateGoryUGuid,JH,TM,ZRZ,CWRQ,Address,YS,BZ,Status) 
                    VALUES (:InfoGuid,:BelongUGuid,:CateGoryUGuid,:JH,:TM,:ZRZ,:CWRQ,:Address,:YS,:BZ,:Status)";


            SQLiteCommand cmd = new SQLiteCommand(sql, conn);

            cmd.Parameters.Add(new SQLiteParameter(":InfoGuid", InfoGuid));
            cmd.Parameters.Add(new SQLiteParameter(":BelongUGuid", BelongUGuid));
            cmd.Parameters.Add(new SQLiteParameter(":CateGoryUGuid", CateGoryUGuid));
            cmd.Parameters.Add(new SQLiteParameter(":JH", JH));
            cmd.Parameters.Add(new SQLiteParameter(":TM", TM));
            cmd.Parameters.Add(new SQLiteParameter(":ZRZ", ZRZ));
            cmd.Parameters.Add(new SQLiteParameter(":CWRQ", CWRQ));
            cmd.Parameters.Add(new SQLiteParameter(":Address", Address));
            cmd.Parameters.Add(new SQLiteParameter(":YS", YS));
            cmd.Parameters.Add(new SQLiteParameter(":BZ", BZ));
            cmd.Parameters.Add(new SQLiteParameter(":Status", Status));
            // LogOp.OpCMD gets the fully bound command before the connection opens, so the call
            // happens even when the insert then throws.
            LogOp.OpCMD("保存档案信息", cmd);
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改档案信息
        /// </summary>
        public void Update(string InfoGuid, string CateGoryUGuid, string TM, string ZRZ, DateTime CWRQ, string Address, string YS, string BZ,string Status)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            // BelongUGuid and JH are absent from the SET list, so an update never changes the
            // owner or the number stored at insert.
            sql = @"Update [DA_InfoManage] set CateGoryUGuid=:CateGoryUGuid,TM=:TM,ZRZ=:ZRZ,CWRQ=:CWRQ,Address=:Address,YS=:YS,BZ=:BZ,Status=:Status
                   where InfoGuid=:InfoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.Add(new SQLiteParameter(":CateGoryUGuid", CateGoryUGuid));
            cmd.Parameters.Add(new SQLiteParameter(":TM", TM));
            cmd.Parameters.Add(new SQLiteParameter(":ZRZ", ZRZ));
            cmd.Parameters.Add(new SQLiteParameter(":CWRQ", CWRQ));
            cmd.Parameters.Add(new SQLiteParameter(":Address", Address));
            cmd.Parameters.Add(new SQLiteParameter(":YS", YS));
            cmd.Parameters.Add(new SQLiteParameter(":BZ", BZ));
            cmd.Parameters.Add(new SQLiteParameter(":Status", Status));
            // Parameters bind by name, so adding :InfoGuid last has no effect on which placeholder
            // it fills.
            cmd.Parameters.Add(new SQLiteParameter(":InfoGuid", InfoGuid));
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除档案
        /// </summary>
        public void Delete(string InfoGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            // Only the DA_InfoManage row is removed; rows in DA_JiBenRenKou whose DangAnGuid
            // equals this InfoGuid are left as they are by this statement.
            sql = @"delete from DA_InfoManage   
                   where InfoGuid=:InfoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.Add(new SQLiteParameter(":InfoGuid", InfoGuid));
            using (conn)
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询类别最大的记录数
        /// </summary>
        public String SelectTopJH(string CateGoryUGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            // Only JH values whose first four characters equal the current local year qualify, and
            // the cast sorts them as integers: with the same year prefix, a value ending in 10
            // outranks one ending in 9, which a text sort would reverse.
            sql = @"SELECT JH FROM DA_InfoManage
                    WHERE Status='正常'  AND  CateGoryUGuid=:CateGoryUGuid AND SUBSTR(JH,1,4)=cast((strftime('%Y', 'now','localtime'))AS Text)  
                    ORDER BY cast(JH as int) DESC  limit 1";
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.Add(new SQLiteParameter(":CateGoryUGuid", CateGoryUGuid));
            // Fill opens the closed connection for the query and closes it afterward, so no
            // explicit Open is needed here.
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            DataView dv = dt.DefaultView;
            if (dv.Count > 0)
            {
                return dv[0][0].ToString();
            }
            // The empty string signals that this category has no qualifying JH in the current
            // year.
            return "";

        }
        #endregion


        #region 查询信息
        /// <summary>
        /// 查询档案信息
        /// </summary>
        public DataView SelectInfo(String CateGoryUGuid, String TM, String BeiginDate, String EndDate, string BZ, string UGuid, String JTCY, String Status)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            // The inner query yields one row per member joined from DA_JiBenRenKou; the LEFT JOIN
            // still yields one row with null member fields for a record without members. The outer
            // query groups by InfoGuid and uses Group_Concat to join member fields with SQLite's
            // default comma, so JMGuid, JMName, Sex and the other concatenated columns line up by
            // position. The returned InfoGuid carries an 'H' prefix.
            sql = @"SELECT 'H'||InfoGuid  InfoGuid
                        ,BelongUGuid
                        ,CateGoryName
                        ,JH
                        ,TM
                        ,ZRZ
                        ,CWRQ
                        ,Address
                        ,YS
                        ,BZ
                        ,(Select a.UName from S_User a Where a.UGuid=b.BelongUGuid And a.EnabledMark=1) as BelongUName
                        ,(Select a.DName from S_Department a Where a.DGuid=(Select a.DGuid from S_User a Where a.UGuid=b.BelongUGuid And a.EnabledMark=1) and a.EnabledMark=1)  as BelongDName
                        ,SortCode,Group_Concat(JM)  as JMGuid
                        ,Group_Concat(Name) as JMName
                        ,Group_Concat(Sex) as Sex
                        ,Group_Concat(Age) as Age
                        ,Group_Concat(IDCardNo) as IDCardNo
                        ,Group_Concat(Relationship) as Relationship
                        ,Group_Concat(OP) as OP	
                        ,Photo,Status
                from (
				        SELECT 
                                InfoGuid,BelongUGuid
                                ,(Select a.CateName from DA_CateGory a Where a.CateGuid=p.CateGoryUGuid) as CateGoryName
                                ,JH
                                ,TM
                                ,ZRZ
                                ,CWRQ
                                ,Address
                                ,YS
                                ,BZ
                                ,p.Relationship || JM AS SortCode
                                ,jm
                                ,j.name
                                ,j.sex
                                ,j.Age
                                ,j.IDCardNo
                                ,p.Relationship
                                ,p.OP
                                ,p.Photo,p.Status
                                FROM DA_InfoManage p
                                LEFT OUTER JOIN DA_JiBenRenKou j ON p.InfoGuid = j.DangAnGuid
                                WHERE  p.Status='正常' and (BelongUGUid=:UGuid Or perm(BelongUGUid)=1)";


            #region 查询组成

            // An empty value and this fixed GUID both leave the category filter out.
            if (CateGoryUGuid != "" && CateGoryUGuid != "00000000-0000-0000-0000-000000000000")
            {
                sql = sql + @" And p.CateGoryUGuid=:CateGoryUGuid";
            }
            if (TM != "")
            {
                // Spaces are removed before the value is bound at the :TM step below, so the
                // stripped text is what is matched. It matches as a prefix of the space-free
                // PINYIN of TM, as a prefix of a member name, or anywhere inside JH.
                TM = TM.Replace(" ", "");
                sql = sql + @" AND (REPLACE(PINYIN(TM),' ','') LIKE :TM || '%' 
                     OR j.name LIKE :TM || '%' OR p.JH LIKE '%' || :TM || '%')";
            }
            if (BeiginDate != "")
            {
                // BeiginDate and EndDate are bound unchanged as strings, so they must follow the
                // format in which CWRQ is stored for the range to compare correctly.
                sql = sql + @" And p.CWRQ>=:BeiginDate";
            }
            if (EndDate != "")
            {
                sql = sql + @" And p.CWRQ<=:EndDate";
            }
            #endregion

            #region 参与人JTCY

            // An empty array keeps the binding loop further down from adding anything when JTCY is
            // empty.
            string[] jms = new string[0];
            if (JTCY != "")
            {
                // For example, ";a;b;" trims to "a;b", becomes "a,b", splits into two ids and
                // produces the list ":JM0,:JM1". A record matches when any listed JM appears among
                // its members.
                JTCY = JTCY.Trim(';').Replace(";", ",");
                jms = JTCY.Split(',');
                string inList = "";
                for (int i = 0; i < jms.Length; i++)
                {
                    inList += (i > 0 ? "," : "") + ":JM" + i;
                }
                // Only placeholder names are concatenated into the SQL; the ids themselves are
                // bound one by one in the loop below.
                sql = sql + @" And (p.InfoGuid in (select DangAnGuid  from DA_JiBenRenKou where JM in (" + inList + ")))";
            }
            #endregion

            if (Status != "")
            {
                sql = sql + @" And p.Status=:Status";
            }

            // b.SortCode is not aggregated, so after Group By its value for each record comes from
            // one of that record's member rows; the final order follows that value.
            sql = sql + @" Order By p.CWRQ DESC,p.JH DESC,j.SortCode ASC  ) b Group By InfoGuid  Order By b.SortCode";

            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            // :UGuid appears in the base SQL on every call, so it is the only parameter bound
            // without a condition.
            cmd.Parameters.Add(new SQLiteParameter(":UGuid", UGuid));
            if (CateGoryUGuid != "")
            {
                cmd.Parameters.Add(new SQLiteParameter(":CateGoryUGuid", CateGoryUGuid));
            }
            if (TM != "")
            {
                cmd.Parameters.Add(new SQLiteParameter(":TM", TM));
            }
            if (BeiginDate != "")
            {
                cmd.Parameters.Add(new SQLiteParameter(":BeiginDate", BeiginDate));
            }
            if (EndDate != "")
            {
                cmd.Parameters.Add(new SQLiteParameter(":EndDate", EndDate));
            }
            // The index i produces the same :JM names that were written into inList, keeping
            // placeholders and values paired.
            for (int i = 0; i < jms.Length; i++)
            {
                cmd.Parameters.Add(new SQLiteParameter(":JM" + i, jms[i]));
            }
            if (Status != "")
            {
                cmd.Parameters.Add(new SQLiteParameter(":Status", Status));
            }
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt.DefaultView;
        }
        #endregion

        #region 查询JC
        /// <summary>
        /// 查询档案数
        /// </summary>
        public Int32 SelectJC(string UGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            // COUNT(*) always returns exactly one row, so the outer SUM(IFNULL(...,0)) yields that
            // count. Rows owned by UGuid and rows for which perm returns 1 are both counted.
            sql = @"SELECT SUM(IFNULL(JC,0)) AS JC FROM
                    ( 
                     SELECT   count(*) as JC FROM DA_InfoManage 
                     WHERE Status='正常' AND (BelongUGuid =:UGuid OR perm(BelongUGuid)=1)";
            sql = sql + @"  )";


            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.Add(new SQLiteParameter(":UGuid", UGuid));
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            DataView dv = dt.DefaultView;
            // A missing row maps to 0; otherwise the count is converted to Int32.
            if (dv.Count > 0) return Convert.ToInt32(dv[0][0]); else return 0;

        }
        #endregion

        #region 查询档案总数
        /// <summary>
        /// 查询档案总数
        /// </summary>
        public Int32 SelectDangAnCount(string UGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            // Unlike SelectJC, this counts only records whose BelongUGuid equals UGuid and ignores
            // the perm condition.
            sql = @"SELECT COUNT(*)  FROM DA_InfoManage 
                    WHERE Status='正常' AND  BelongUGuid=:UGuid";
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.Add(new SQLiteParameter(":UGuid", UGuid));
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            DataView dv = dt.DefaultView;
            if (dv.Count > 0) return Convert.ToInt32(dv[0][0]); else return 0;
        }
        #endregion


        #region 查询信息
        /// <summary>
        /// 查询
        /// </summary>
        public Entity.DA_InfoManage GetEntity(String InfoGuid)
        {
            SQLiteConnection conn = new SQLiteConnection(ConnectionString);
            String sql = "";
            // The entity is created in advance, so an unknown InfoGuid returns a
            // default-constructed entity rather than null.
            Entity.DA_InfoManage entity = new Entity.DA_InfoManage();
            sql = @"SELECT 
                        InfoGuid,BelongUGuid,CateGoryUGuid,JH,TM,ZRZ,CWRQ,Address,YS,BZ,Status 
                FROM DA_InfoManage  
                WHERE 1=1 AND InfoGuid=:InfoGuid";
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            cmd.Parameters.Add(new SQLiteParameter(":InfoGuid", InfoGuid));

            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            DataView dv = dt.DefaultView;
            if (dv.Count > 0)
            {
                // Only the first row is mapped; Common.ConvertEntity builds the entity from the
                // DataRowView's columns.
                entity = Common.ConvertEntity<Entity.DA_InfoManage>(dv[0]);
            }
            return entity;
        }
        #endregion

        #endregion
    }
}
