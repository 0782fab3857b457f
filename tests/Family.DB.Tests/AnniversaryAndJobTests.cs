/*
 * Covers anniversaries, work units and job history. After each insert, update and delete the test
 * reads the row back and checks the change log through Ops, where insert and update each log 1 and
 * delete logs -1.
 */
using System;
using System.Data;
using System.Linq;
using Family.DB;
using Xunit;
using static TestDb;

public class AnniversaryAndJobTests
{
    [Fact]
    public void Anniversaries_Top4FromToday_DuplicateTitleReported()
    {
        string home = G(), today = G(), early = G();
        DateTime now = DateTime.Today;
        DA_JiNianRi j = new DA_JiNianRi();
        // The date takes today's month and day in year 2000. Select_Top4 is expected to list dates
        // from today on, so it includes this one whatever the current year.
        j.Insert(home, today, "结婚纪念日", new DateTime(2000, now.Month, now.Day), "内容", "家庭", DateTime.Now, 1);
        j.Insert(home, early, "元旦", new DateTime(2001, 1, 1), "", "节日", DateTime.Now, 2);
        Assert.True(j.CheckIsExist(home, "元旦"));
        Assert.False(j.CheckIsExist(G(), "元旦"));
        // With a record guid, the check ignores that record. Against "today" the title belongs to
        // another row, so it is a duplicate; against "early" itself it is not.
        Assert.True(j.CheckIsExist(home, today, "元旦"));
        Assert.False(j.CheckIsExist(home, early, "元旦"));

        string[] top = j.Select_Top4(home).Cast<DataRowView>().Select(r => r["IGuid"].ToString()).ToArray();
        Assert.Contains(today, top);
        // On 1 January the 元旦 date is today as well, so the exclusion is only asserted on other
        // days.
        if (now.DayOfYear > 1) Assert.DoesNotContain(early, top);

        j.Update(early, "新年", new DateTime(2001, 1, 2), "放假", "节日", 3);
        Assert.Equal("新年", j.GetEntity(early).JLRTitle);
        Assert.Equal(new DateTime(2001, 1, 2), j.GetEntity(early).JLRDateTime);
        // After the update gives it sort number 3, the renamed row is second in Select.
        Assert.Equal("新年", j.Select(home)[1]["JLRTitle"]);
        j.Delete(early);
        Assert.Single(j.Select(home));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(early));
    }

    [Fact]
    public void WorkUnits_CateViewStartsUnset_DuplicateNameReported()
    {
        string home = G(), job = G();
        DA_JobUser u = new DA_JobUser();
        u.Insert(home, job, "某公司", "张三", DateTime.Now, 1);
        Assert.True(u.CheckCateNameIsExist("某公司", home, ""));
        Assert.False(u.CheckCateNameIsExist("别的公司", home, ""));

        u.Update(job, "某集团", "张三", 2);
        Assert.Equal("某集团", u.GetEntity(job).JobUserName);
        DataView view = u.CreatCateView(home);
        Assert.Equal(2, view.Count);
        // The unit view starts with a "未设置" row with an empty guid before the stored units, hence
        // two rows.
        Assert.Equal("未设置", view[0]["CateName"]);
        Assert.Equal("", view[0]["CateGuid"]);
        Assert.Equal(job, view[1]["CateGuid"]);

        u.Delete(job);
        Assert.Empty(u.Select(home));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(job));
    }

    [Fact]
    public void JobHistory_ByUnitAndOwner_UnknownIsEmpty()
    {
        string home = G(), job = G(), a = G(), b = G();
        DA_JobList l = new DA_JobList();
        l.Insert(job, a, "某公司", new DateTime(2010, 1, 1), new DateTime(2012, 1, 1), "北京", "工程师", "", DateTime.Now, 1, home);
        l.Insert(job, b, "某公司", new DateTime(2012, 1, 1), new DateTime(2015, 1, 1), "北京", "经理", "", DateTime.Now, 2, home);
        Assert.Equal(b, l.Select_CateGuid(job)[0]["IGuid"]);
        // The update moves record a to a new unit guid. Only b stays under job, while both still
        // belong to home.
        l.Update(a, G(), "别的公司", new DateTime(2009, 1, 1), new DateTime(2011, 1, 1), "上海", "主任", "备注", 3);
        Assert.Equal("主任", l.GetEntity(a).ZhiWu);
        Assert.Single(l.Select_CateGuid(job));
        Assert.Equal(2, l.Select_BelongUGuid(home).Count);

        l.Delete(a);
        // Delete_JobUGuid removes the rest of the unit's history in one call.
        l.Delete_JobUGuid(job);
        Assert.Empty(l.Select_BelongUGuid(home));
        // An unknown guid gives an entity with an empty IGuid.
        Assert.Equal("", l.GetEntity(G()).IGuid);
        Assert.Equal(new[] { 1, 1, -1 }, Ops(a));
    }
}
