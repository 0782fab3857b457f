/*
 * Tests major events, works and certificate papers through insert, duplicate checks, update,
 * delete and the change log. For papers it also checks that a delete removes the attachments.
 */
using System;
using Family.DB;
using Xunit;
using static TestDb;

public class EventsWorksPapersTests
{
    [Fact]
    public void Events_BlankTypeMeansDetail_DuplicateTitleReported()
    {
        string home = G(), a = G(), b = G();
        DA_DaShiJi d = new DA_DaShiJi();
        // The last argument is the event type. The test expects a blank type in Select and
        // CheckIsExist to match rows stored with "档案大事记详情Bytes".
        d.Insert(home, a, "搬家", new DateTime(2015, 5, 1), "新家", "家事", DateTime.Now, 1, "档案大事记详情Bytes");
        d.Insert(home, b, "升学", new DateTime(2016, 9, 1), "", "学业", DateTime.Now, 2, "其他");
        Assert.Equal(a, d.Select(home, "")[0]["IGuid"]);
        Assert.Equal(b, d.Select(home, "其他")[0]["IGuid"]);

        Assert.True(d.CheckIsExist(home, "搬家", ""));
        Assert.False(d.CheckIsExist(home, "升学", ""));
        Assert.False(d.CheckIsExist(G(), "搬家", ""));
        // Titles are checked per type: "升学" exists only under "其他".
        Assert.True(d.CheckIsExist(home, "升学", "其他"));
        // With a record guid, a row counts as a duplicate only if it is a different record, so a's
        // own title is not.
        Assert.True(d.CheckIsExist(home, G(), "搬家", ""));
        Assert.False(d.CheckIsExist(home, a, "搬家", ""));
        Assert.False(d.CheckIsExist(home, G(), "结婚", ""));

        d.Update(a, "乔迁", new DateTime(2015, 5, 2), "新房", "家事", 3);
        Assert.Equal("乔迁", d.GetEntity(a).DSJTitle);
        d.Delete(a);
        Assert.Empty(d.Select(home, ""));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(a));
        Assert.Equal("", d.GetEntity(G()).IGuid);
    }

    [Fact]
    public void Works_DuplicateNameReported()
    {
        string home = G(), ig = G();
        DA_ZuoPinWenZhai w = new DA_ZuoPinWenZhai();
        w.Insert(home, ig, "春", 2020, "朱自清", new DateTime(2020, 1, 1), new DateTime(2020, 2, 1), "期刊", new DateTime(2020, 3, 1), "出版社", DateTime.Now, 1);
        Assert.True(w.CheckIsExist(home, "春"));
        Assert.False(w.CheckIsExist(home, "夏"));
        Assert.False(w.CheckIsExist(home, ig, "春"));
        Assert.True(w.CheckIsExist(home, G(), "春"));

        w.Update(ig, "背影", 2021, "朱自清", new DateTime(2021, 1, 1), new DateTime(2021, 2, 1), "杂志", new DateTime(2021, 3, 1), "书局", 2);
        Family.DB.Entity.DA_ZuoPinWenZhai e = w.GetEntity(ig);
        Assert.Equal("背影", e.MingCheng);
        Assert.Equal(2021, e.NianDu);
        // ShouCangLevel is not set by Insert and reads back as "".
        Assert.Equal("", w.Select(home)[0]["ShouCangLevel"]);

        w.Delete(ig);
        Assert.Empty(w.Select(home));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(ig));
    }

    [Fact]
    public void Papers_PositionalParameters_UnknownIsEmpty()
    {
        string home = G(), cate = G(), ig = G();
        DA_Papers p = new DA_Papers();
        // Many same-typed arguments come in a fixed order. Reading back PaperName, PaperNo and
        // YouXiaoRiQi shows each value landed in its own column.
        p.Insert(cate, ig, "证书", "学历", "张三", "No.1", "毕业证", new DateTime(2010, 7, 1), new DateTime(2010, 7, 2), "大学", new DateTime(2099, 1, 1), "备注", DateTime.Now, 1, home);
        p.Update(ig, cate, "证件", "身份", "张三", "No.2", "身份证", new DateTime(2011, 1, 1), new DateTime(2011, 1, 2), "公安局", new DateTime(2031, 1, 1), "", 2);
        Family.DB.Entity.DA_Papers e = p.GetEntity(ig);
        Assert.Equal("身份证", e.PaperName);
        Assert.Equal("No.2", e.PaperNo);
        Assert.Equal(new DateTime(2031, 1, 1), e.YouXiaoRiQi);
        // Update takes no owner, so BelongUGuid stays as inserted.
        Assert.Equal(home, e.BelongUGuid);
        Assert.Single(p.Select_CateGuid(cate));
        Assert.Single(p.Select_BelongUGuid(home));

        DeleteRemovesAttachment(ig, () => p.Delete(ig));
        Assert.Empty(p.Select_BelongUGuid(home));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(ig));
        Assert.Equal("", p.GetEntity(G()).IGuid);
    }
}
