/*
 * Checks the row-to-entity conversion, and that the database file cannot be read without the
 * configured password.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Family.DB;
using Xunit;

public class BaseRulesTests
{
    [Fact]
    public void ConvertEntity_ConvertsSQLiteTypes_SkipsNullAndUnknownColumns()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("ID", typeof(long));
        dt.Columns.Add("Price", typeof(double));
        dt.Columns.Add("JCDateTime", typeof(DateTime));
        dt.Columns.Add("CYName", typeof(string));
        dt.Columns.Add("NoSuchColumn", typeof(string));
        // Long 7 becomes int, double 30.25 becomes decimal, a DBNull string becomes "", and a
        // column with no matching property is skipped.
        dt.Rows.Add(7L, 30.25, new DateTime(2025, 3, 4), DBNull.Value, "x");
        Family.DB.Entity.DA_Health e = XD.Base.Common.ConvertEntity<Family.DB.Entity.DA_Health>(dt.DefaultView[0]);
        Assert.Equal(7, e.ID);
        Assert.Equal(30.25m, e.Price);
        Assert.Equal(new DateTime(2025, 3, 4), e.JCDateTime);
        Assert.Equal("", e.CYName);
    }

    [Fact]
    public void Database_IsEncrypted_WrongPasswordRefused()
    {
        string cs = new Family.BaseML().ConnectionString;
        new DA_Users().Select("x", "y");
        // Tries the connection string with a wrong password and with the password part cut off.
        // Either must fail with an SQLiteException, on open or on the first query.
        foreach (string wrong in new[] { cs.Replace("Password=", "Password=wrong"), cs.Substring(0, cs.IndexOf(";Password=")) })
        {
            using (SQLiteConnection conn = new SQLiteConnection(wrong))
            {
                Assert.ThrowsAny<SQLiteException>(() => { conn.Open(); new SQLiteCommand("select count(*) from DA_Users", conn).ExecuteScalar(); });
            }
        }
    }
}
