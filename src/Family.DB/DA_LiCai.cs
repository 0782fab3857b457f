/*
 * Reads and writes rows of the SQLite table DA_LiCai, opening a new connection from the inherited
 * ConnectionString on every call. Insert, Update and Delete each log their command through
 * XD.Base.LogOp.OpCMD, execute it, and then add an entry to DA_AlterLst with the table name, the
 * row's IGuid and an operation type. The query methods filter by BelongUGuid, by class IDs and by
 * an optional date range, and each returns the DefaultView of a freshly filled DataTable.
 * CreateView_TB calls Select_TB twice, once for a year and once for the year before, and folds the
 * per-month sums into a twelve-row comparison table.
 */
using System;
using System.Data;
using Family.DB.Entity;
using System.Data.SQLite;
using Family.Base.Common;

namespace Family.DB
{
    public class DA_LiCai : BaseML
    {
        /// <summary>
        /// Looks up one row by IGuid and maps the first matching row onto a
        /// Family.DB.Entity.DA_LiCai through XD.Base.Common.ConvertEntity.
        /// </summary>
        public Family.DB.Entity.DA_LiCai GetEntity(string IGuid)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);

            string RLT_SQL = "";
            RLT_SQL = "Select * from DA_LiCai where 1=1 ";
            RLT_SQL += @" and IGuid=@IGuid";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));

            Family.DB.Entity.DA_LiCai objDA_LiCai = new Family.DB.Entity.DA_LiCai();
            // The connection is never opened here, because the data adapter's Fill opens a closed
            // connection itself and closes it again afterwards.
            SQLiteDataAdapter da = new SQLiteDataAdapter(objcmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            DataView dv = dt.DefaultView;
            // When no row has this IGuid, the method returns the entity constructed above without
            // changes, so callers receive an empty object rather than null.
            if (dv.Count > 0)
            {
                objDA_LiCai = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_LiCai>(dv[0]);
            }

            return objDA_LiCai;
        }

        /// <summary>
        /// Inserts one row with every column supplied by the caller, and then records the change
        /// with enumOpType.Add.
        /// </summary>
        public void Insert(string BelongUGuid, string IGuid, string FirstClassID, string SecondClassID, DateTime FDateTime, decimal Price
           , string BeiZhu, DateTime UploadDT, int SortNum)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            RLT_SQL = "Insert into  DA_LiCai (BelongUGuid, IGuid, FirstClassID, SecondClassID, FDateTime, Price, BeiZhu, UploadDT, SortNum) values (@BelongUGuid, @IGuid, @FirstClassID, @SecondClassID, @FDateTime, @Price, @BeiZhu, @UploadDT, @SortNum) ";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            objcmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));
            objcmd.Parameters.Add(new SQLiteParameter("@FirstClassID", FirstClassID));
            objcmd.Parameters.Add(new SQLiteParameter("@SecondClassID", SecondClassID));
            objcmd.Parameters.Add(new SQLiteParameter("@FDateTime", FDateTime));
            objcmd.Parameters.Add(new SQLiteParameter("@Price", Price));
            objcmd.Parameters.Add(new SQLiteParameter("@BeiZhu", BeiZhu));
            objcmd.Parameters.Add(new SQLiteParameter("@UploadDT", UploadDT));
            objcmd.Parameters.Add(new SQLiteParameter("@SortNum", SortNum));

            // The command is logged before it runs, so it appears in the log even if execution
            // then throws.
            XD.Base.LogOp.OpCMD("DA_LiCai.Insert OP SQL", objcmd);

            using (objconn)
            {
                objconn.Open();
                objcmd.ExecuteNonQuery();
                objconn.Close();
            }

            // This runs only after ExecuteNonQuery returns. If the insert throws, the exception
            // propagates and no DA_AlterLst entry is written.
            new DA_AlterLst().Insert("DA_LiCai", IGuid, (int)enumOpType.Add);
        }

        /// <summary>
        /// Only the class IDs, FDateTime, Price and BeiZhu are rewritten, so BelongUGuid, UploadDT
        /// and SortNum keep their stored values.
        /// </summary>
        public void Update(string IGuid, string FirstClassID, string SecondClassID, DateTime FDateTime, decimal Price
           , string BeiZhu)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            // IGuid is set to the same parameter the WHERE clause matches on, so the key cannot
            // change through this method. If no row matches, nothing is updated, but the
            // DA_AlterLst entry below is still written.
            RLT_SQL = "Update DA_LiCai Set FirstClassID = @FirstClassID, SecondClassID = @SecondClassID, FDateTime = @FDateTime, Price = @Price, BeiZhu = @BeiZhu, IGuid = @IGuid Where IGuid=@IGuid  ";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@FirstClassID", FirstClassID));
            objcmd.Parameters.Add(new SQLiteParameter("@SecondClassID", SecondClassID));
            objcmd.Parameters.Add(new SQLiteParameter("@FDateTime", FDateTime));
            objcmd.Parameters.Add(new SQLiteParameter("@Price", Price));
            objcmd.Parameters.Add(new SQLiteParameter("@BeiZhu", BeiZhu));
            objcmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));

            XD.Base.LogOp.OpCMD("DA_LiCai.Update OP SQL", objcmd);

            using (objconn)
            {
                objconn.Open();
                objcmd.ExecuteNonQuery();
                objconn.Close();
            }
            new DA_AlterLst().Insert("DA_LiCai", IGuid, (int)enumOpType.Add);
        }

        /// <summary>
        /// Removes the row with this IGuid and records the removal with enumOpType.Del. The entry
        /// is written even when no row matched.
        /// </summary>
        public void Delete(string IGuid)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            RLT_SQL = "Delete from DA_LiCai where IGuid=@IGuid ";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@IGuid", IGuid));

            XD.Base.LogOp.OpCMD("DA_LiCai.Delete OP SQL", objcmd);

            using (objconn)
            {
                objconn.Open();
                objcmd.ExecuteNonQuery();
                objconn.Close();
            }

            new DA_AlterLst().Insert("DA_LiCai", IGuid, (int)enumOpType.Del);
        }

        /// <summary>
        /// Returns one owner's rows, newest FDateTime first, optionally narrowed by class IDs and
        /// by a date range. An empty string for any filter argument leaves that filter out.
        /// </summary>
        public DataView Select(string FirstClassID, string SecondClassID, string FromDate, string ToDate, string BelongUGuid)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            RLT_SQL = @" select * from DA_LiCai where 1=1 and BelongUGuid = @BelongUGuid";
            
            // Both an empty FirstClassID and "031" leave the first-class filter off, so either
            // value returns every first class. All three parameters are added below even when the
            // SQL does not reference them.
            if (FirstClassID == "")
                RLT_SQL += " ";
            else if (FirstClassID == "031")
                RLT_SQL += " ";
            else
                RLT_SQL += " and FirstClassID = @FirstClassID ";

            if (SecondClassID != "")
                RLT_SQL += @" and SecondClassID = @SecondClassID ";

            // FromDate is parsed with Convert.ToDateTime and rewritten as yyyy-MM-dd. It is then
            // compared as text against FDateTime, so it acts as a lower bound at the start of that
            // day.
            if (FromDate != "")
            {
                DateTime dtFrom = Convert.ToDateTime(FromDate);
                string dtFrom_str = dtFrom.Year.ToString() + @"-" + dtFrom.Month.ToString().PadLeft(2, '0') + @"-" + dtFrom.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime >= '" + dtFrom_str + @"'";
            }

            if (ToDate != "")
            {
                // One day is added so that records later on the ToDate day still pass the text
                // comparison. For example, ToDate "2024-03-10" produces the bound '2024-03-11',
                // and "2024-03-10 18:30" sorts below it.
                DateTime dtTo = Convert.ToDateTime(ToDate).AddDays(1);
                string dtTo_Str = dtTo.Year.ToString() + @"-" + dtTo.Month.ToString().PadLeft(2, '0') + @"-" + dtTo.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime <= '" + dtTo_Str + @"'";
            }
            RLT_SQL += @" order by FDateTime desc ";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);

            objcmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            objcmd.Parameters.Add(new SQLiteParameter("@FirstClassID", FirstClassID));
            objcmd.Parameters.Add(new SQLiteParameter("@SecondClassID", SecondClassID));
            SQLiteDataAdapter da = new SQLiteDataAdapter(objcmd);
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt.DefaultView;
        }

        /// <summary>
        /// Applies the same filters and ordering as Select, but keeps only the newest Rows records.
        /// </summary>
        public DataView Select_Top(string FirstClassID, string SecondClassID, string FromDate, string ToDate, string BelongUGuid, int Rows)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            RLT_SQL = @" select * from DA_LiCai where 1=1 and BelongUGuid = @BelongUGuid";

            if (FirstClassID == "")
                RLT_SQL += " ";
            else if (FirstClassID == "031")
                RLT_SQL += " ";
            else
                RLT_SQL += " and FirstClassID = @FirstClassID ";

            if (SecondClassID != "")
                RLT_SQL += @" and SecondClassID = @SecondClassID ";

            if (FromDate != "")
            {
                DateTime dtFrom = Convert.ToDateTime(FromDate);
                string dtFrom_str = dtFrom.Year.ToString() + @"-" + dtFrom.Month.ToString().PadLeft(2, '0') + @"-" + dtFrom.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime >= '" + dtFrom_str + @"'";
            }

            if (ToDate != "")
            {
                DateTime dtTo = Convert.ToDateTime(ToDate).AddDays(1);
                string dtTo_Str = dtTo.Year.ToString() + @"-" + dtTo.Month.ToString().PadLeft(2, '0') + @"-" + dtTo.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime <= '" + dtTo_Str + @"'";
            }
            // Rows is appended to the SQL as its integer text, so for example 20 gives "limit 20".
            RLT_SQL += " order by FDateTime desc limit " + Rows.ToString();

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            objcmd.Parameters.Add(new SQLiteParameter("@FirstClassID", FirstClassID));
            objcmd.Parameters.Add(new SQLiteParameter("@SecondClassID", SecondClassID));
            SQLiteDataAdapter da = new SQLiteDataAdapter(objcmd);
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt.DefaultView;
        }


        /// <summary>
        /// Lists the distinct four-digit years of FDateTime for one owner and one first class, as
        /// text, newest first.
        /// </summary>
        public DataView GetNianDuLst(string BelongUGuid, string FirstClassID)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            RLT_SQL = "select distinct strftime('%Y', FDateTime) as NianDu From DA_LiCai Where BelongUGuid = @BelongUGuid and FirstClassID = @FirstClassID Order By strftime('%Y', FDateTime) Desc";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            objcmd.Parameters.Add(new SQLiteParameter("@FirstClassID", FirstClassID));

            SQLiteDataAdapter da = new SQLiteDataAdapter(objcmd);
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt.DefaultView;
        }

        /// <summary>
        /// Does the same as the overload above but covers every first class of the owner.
        /// </summary>
        public DataView GetNianDuLst(string BelongUGuid)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            RLT_SQL = "select distinct strftime('%Y', FDateTime) as NianDu From DA_LiCai Where BelongUGuid = @BelongUGuid Order By strftime('%Y', FDateTime) Desc";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));

            SQLiteDataAdapter da = new SQLiteDataAdapter(objcmd);
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt.DefaultView;
        }

        /// <summary>
        /// Returns a single row that holds the count and the price total for one owner and one
        /// first class within the optional date range. The date bounds are built the same way as in
        /// Select. When no rows match, OrderNum is 0 and PriceTotal is NULL, because SQLite's sum
        /// over no rows yields NULL.
        /// </summary>
        public DataView GetFirstState(string BelongUGuid, string FirstClassID, string FromDate, string ToDate)
        {
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            RLT_SQL = "select count(*) as OrderNum, sum(Price) as PriceTotal From DA_LiCai Where 1=1 ";
            if (FromDate != "")
            {
                DateTime dtFrom = Convert.ToDateTime(FromDate);
                string dtFrom_str = dtFrom.Year.ToString() + @"-" + dtFrom.Month.ToString().PadLeft(2, '0') + @"-" + dtFrom.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime >= '" + dtFrom_str + @"'";
            }

            if (ToDate != "")
            {
                DateTime dtTo = Convert.ToDateTime(ToDate).AddDays(1);
                string dtTo_Str = dtTo.Year.ToString() + @"-" + dtTo.Month.ToString().PadLeft(2, '0') + @"-" + dtTo.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime <= '" + dtTo_Str + @"'";
            }

            RLT_SQL += "  and BelongUGuid = @BelongUGuid and FirstClassID = @FirstClassID Order By strftime('%Y', FDateTime) Desc";
            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            objcmd.Parameters.Add(new SQLiteParameter("@FirstClassID", FirstClassID));

            SQLiteDataAdapter da = new SQLiteDataAdapter(objcmd);
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt.DefaultView;
        }

        /// <summary>
        /// Builds a twelve-row table, one row per month, that compares NianDu with the year before
        /// it. For NianDu 2024 the columns are Month, 2023_CB, 2024_CB, 2023_SR and 2024_SR.
        /// </summary>
        public DataView CreateView_TB(int NianDu, string BelongUGuid)
        {
            int LianQiNianDu = NianDu - 1;

            DataTable objDataTable = new DataTable();
            objDataTable.Columns.Add(new DataColumn("Month", Type.GetType("System.String")));
            objDataTable.Columns.Add(new DataColumn((LianQiNianDu).ToString() + "_CB", Type.GetType("System.Decimal")));
            objDataTable.Columns.Add(new DataColumn((NianDu).ToString() + "_CB", Type.GetType("System.Decimal")));
            objDataTable.Columns.Add(new DataColumn((LianQiNianDu).ToString() + "_SR", Type.GetType("System.Decimal")));
            objDataTable.Columns.Add(new DataColumn((NianDu).ToString() + "_SR", Type.GetType("System.Decimal")));

            DataRow objDataRow = objDataTable.NewRow();
            // Each call returns one row per month and FirstClassID pair, so a single month can
            // appear in several rows.
            DataTable dtDBYearTB = Select_TB(LianQiNianDu, BelongUGuid).Table;
            DataTable dtTYearTB = Select_TB(NianDu, BelongUGuid).Table;

            string dtTmp = "";
            for (int ninx = 1; ninx <= 12; ninx++)
            {
                objDataRow = objDataTable.NewRow();

                // Lookups use the two-digit month that strftime('%m') produces ("03" for ninx 3),
                // while the Month column stores the unpadded "3".
                dtTmp = ninx.ToString().PadLeft(2, '0');
                objDataRow["Month"] = ninx.ToString();
                DataRow[] dtTmpRow = { };

                // The Select check comes before Compute because Compute's Sum over no matching
                // rows gives DBNull. A month without data therefore gets an explicit 0.
                dtTmpRow = dtDBYearTB.Select("Name = '" + dtTmp + "'");
                // Compute adds up CB across every FirstClassID row for this month, which collapses
                // the per-class grouping into one monthly figure.
                if (dtTmpRow.Length > 0)
                    objDataRow[LianQiNianDu.ToString() + "_CB"] = XD.Base.ConvertOp.Convert2Decimal(dtDBYearTB.Compute("Sum(CB)", "Name = '" + dtTmp + "'"));
                else
                    objDataRow[LianQiNianDu.ToString() + "_CB"] = 0;

                dtTmpRow = dtTYearTB.Select("Name = '" + dtTmp + "'");
                if (dtTmpRow.Length > 0)
                    objDataRow[NianDu.ToString() + "_CB"] = XD.Base.ConvertOp.Convert2Decimal(dtTYearTB.Compute("Sum(CB)", "Name = '" + dtTmp + "'"));
                else
                    objDataRow[NianDu.ToString() + "_CB"] = 0;

                dtTmpRow = dtDBYearTB.Select("Name = '" + dtTmp + "'");
                // SR is taken from the same per-month rows as CB. Select_TB fills SR with sum(0),
                // so these cells hold zero for any month that has rows.
                if (dtTmpRow.Length > 0)
                    objDataRow[LianQiNianDu.ToString() + "_SR"] = XD.Base.ConvertOp.Convert2Decimal(dtDBYearTB.Compute("Sum(SR)", "Name = '" + dtTmp + "'"));
                else
                    objDataRow[LianQiNianDu.ToString() + "_SR"] = 0;

                dtTmpRow = dtTYearTB.Select("Name = '" + dtTmp + "'");
                if (dtTmpRow.Length > 0)
                    objDataRow[NianDu.ToString() + "_SR"] = XD.Base.ConvertOp.Convert2Decimal(dtTYearTB.Compute("Sum(SR)", "Name = '" + dtTmp + "'"));
                else
                    objDataRow[NianDu.ToString() + "_SR"] = 0;

                objDataTable.Rows.Add(objDataRow);
            }

            return objDataTable.DefaultView;
        }

        /// <summary>
        /// Sums Price by month and FirstClassID for one owner over the calendar year NianDu.
        /// </summary>
        public DataView Select_TB(int NianDu, string BelongUGuid)
        {
            DateTime NianDuFromDate = new DateTime(NianDu, 1, 1);
            // The year bounds are turned into short date strings using the current culture, and
            // Convert.ToDateTime parses them back below. This round trip depends on both steps
            // using the same culture.
            string FromDate = NianDuFromDate.ToShortDateString();
            string ToDate = NianDuFromDate.AddYears(1).ToShortDateString();
            SQLiteConnection objconn = new SQLiteConnection(ConnectionString);
            string RLT_SQL = "";
            // Only rows with SecondClassID '01' and a FirstClassID other than '031' are counted.
            // CB is the sum of Price, and SR is the constant sum(0). The other selected columns
            // are fixed literals.
            RLT_SQL = @" select '01ึง??' as Bi_Left_Name ,strftime('%m',FDateTime) as Name, FirstClassID as BillKindID,'01'
                        as BillTypeID , '01ฃ๚ึฑฝำณษฑพ' as BillTypeName ,'01' as OpKindID  ,'01ฃ๚ึฑฝำณษฑพ' as OpKindName
                        ,sum(Price) As CB ,sum(0) As SR From DA_LiCai where SecondClassID ='01' and FirstClassID !='031' ";
            if (FromDate != "")
            {
                DateTime dtFrom = Convert.ToDateTime(FromDate);
                string dtFrom_str = dtFrom.Year.ToString() + @"-" + dtFrom.Month.ToString().PadLeft(2, '0') + @"-" + dtFrom.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime >= '" + dtFrom_str + @"'";
            }
            if (ToDate != "")
            {
                // Unlike the other queries, no day is added here. The upper bound is 1 January of
                // the following year, compared with <= as text.
                DateTime dtTo = Convert.ToDateTime(ToDate);
                string dtTo_Str = dtTo.Year.ToString() + @"-" + dtTo.Month.ToString().PadLeft(2, '0') + @"-" + dtTo.Day.ToString().PadLeft(2, '0');
                RLT_SQL += @" and FDateTime <= '" + dtTo_Str + @"'";
            }
            // Grouping by both month and FirstClassID means CreateView_TB must add the class rows
            // together again to get each month's total.
            RLT_SQL += @" and BelongUGuid = @BelongUGuid group by strftime('%m',FDateTime),FirstClassID";

            SQLiteCommand objcmd = new SQLiteCommand(RLT_SQL, objconn);
            objcmd.Parameters.Add(new SQLiteParameter("@BelongUGuid", BelongUGuid));
            SQLiteDataAdapter da = new SQLiteDataAdapter(objcmd);
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt.DefaultView;
        }


    }
}
