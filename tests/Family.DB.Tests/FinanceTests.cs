/*
 * Tests income and expense records: filters, top-N, the year list, totals and the year-on-year
 * monthly view. Each is traced against four rows with fixed dates and amounts.
 */
using System;
using System.Data;
using Family.DB;
using Xunit;
using static TestDb;

public class FinanceTests
{
    [Fact]
    public void Finance_FiltersTopYearsStateAndYearOnYearView()
    {
        string home = G(), a = G(), b = G(), c = G(), d = G();
        DA_LiCai l = new DA_LiCai();
        l.Insert(home, a, "001", "01", new DateTime(2024, 3, 15), 100m, "买菜", DateTime.Now, 1);
        l.Insert(home, b, "001", "01", new DateTime(2023, 3, 20), 40m, "买菜", DateTime.Now, 2);
        l.Insert(home, c, "001", "02", new DateTime(2024, 3, 16), 999m, "工资", DateTime.Now, 3);
        l.Insert(home, d, "002", "01", new DateTime(2024, 7, 1), 5m, "", DateTime.Now, 4);
        // d becomes category 001, type 01, 10.5 on 2024-07-01.
        l.Update(d, "001", "01", new DateTime(2024, 7, 1), 10.5m, "水电");
        Assert.Equal(10.5m, l.GetEntity(d).Price);
        Assert.Equal("水电", l.GetEntity(d).BeiZhu);

        Assert.Equal(4, l.Select("", "", "", "", home).Count);
        Assert.Equal(4, l.Select("031", "", "", "", home).Count);
        // a, b and d match 001/01; c has type 02.
        Assert.Equal(3, l.Select("001", "01", "", "", home).Count);
        // Both dates are inclusive: a falls on 03-15 and c on 03-16.
        Assert.Equal(2, l.Select("", "", "2024-03-15", "2024-03-16", home).Count);
        Assert.Equal(d, l.Select_Top("", "", "", "", home, 1)[0]["IGuid"]);

        DataView years = l.GetNianDuLst(home);
        Assert.Equal(new[] { "2024", "2023" }, new[] { years[0]["NianDu"], years[1]["NianDu"] });
        Assert.Equal(2, l.GetNianDuLst(home, "001").Count);

        // From 2024-01-01 to 2024-07-01 under 001: a 100 + c 999 + d 10.5 = 1109.5 over 3 rows. b
        // is in 2023.
        DataView state = l.GetFirstState(home, "001", "2024-01-01", "2024-07-01");
        Assert.Equal(3L, state[0]["OrderNum"]);
        Assert.Equal(1109.5m, Convert.ToDecimal(state[0]["PriceTotal"]));

        l.Insert(home, G(), "002", "01", new DateTime(2024, 3, 31), 7m, "", DateTime.Now, 5);
        DataView tb = l.CreateView_TB(2024, home);
        Assert.Equal(12, tb.Count);
        Assert.Equal("3", tb[2]["Month"]);
        Assert.Equal(40m, tb[2]["2023_CB"]);
        // March 2024 type-01 spending is a's 100 plus this 7 under 002, giving 107. March 2023 has
        // b's 40. The row index is the month minus one.
        Assert.Equal(107m, tb[2]["2024_CB"]);
        Assert.Equal(10.5m, tb[6]["2024_CB"]);
        Assert.Equal(0m, tb[6]["2023_CB"]);
        Assert.Equal(0m, tb[2]["2024_SR"]);

        l.Delete(a);
        // The fifth row added above keeps the count at 4 after a is deleted.
        Assert.Equal(4, l.Select("", "", "", "", home).Count);
        Assert.Equal(new[] { 1, -1 }, Ops(a));
    }
}
