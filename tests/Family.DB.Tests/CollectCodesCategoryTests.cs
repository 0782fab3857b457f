/*
 * Tests collections, second-level codes and module categories. Each data class is driven through
 * insert, update, lookup, delete and the change log, and DeleteRemovesAttachment checks that
 * deleting a collection also clears its attachments.
 */
using System;
using System.Data;
using Family.DB;
using Xunit;
using static TestDb;

public class CollectCodesCategoryTests
{
    [Fact]
    public void Collections_DeleteRemovesAttachments_UnknownIsEmpty()
    {
        string home = G(), cate = G(), ig = G();
        DA_Collect c = new DA_Collect();
        c.Insert(cate, ig, "001", "邮票", "100元", new DateTime(2020, 1, 1), "拍卖", "故事", DateTime.Now, 1, home);
        c.Update(ig, cate, "002", "古钱币", "200元", new DateTime(2021, 2, 2), "继承", "祖传", 2);
        Family.DB.Entity.DA_Collect e = c.GetEntity(ig);
        Assert.Equal("古钱币", e.WuPingName);
        Assert.Equal(new DateTime(2021, 2, 2), e.ShouCangDateTime);
        Assert.Single(c.Select_CateGuid(cate));
        Assert.Single(c.Select_BelongUGuid(home));

        DeleteRemovesAttachment(ig, () => c.Delete(ig));
        Assert.Empty(c.Select_BelongUGuid(home));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(ig));
        Assert.Equal("", c.GetEntity(G()).IGuid);
    }

    [Fact]
    public void Codes_ItemCountAndViews_DuplicateNameReported()
    {
        string home = G(), code = G(), other = G();
        DA_Codes d = new DA_Codes();
        d.Insert(code, "收藏类别", "字画", home, 1);
        d.Insert(other, "收藏类别", "瓷器", home, 2);
        Assert.True(d.CheckIsExist("收藏类别", "字画", home));
        Assert.False(d.CheckIsExist("其他类别", "字画", home));
        // With a code guid the check skips that code. The name belongs to "code" itself, so it is
        // no duplicate there, but it is one for "other".
        Assert.False(d.CheckIsExist(code, "收藏类别", "字画", home));
        Assert.True(d.CheckIsExist(other, "收藏类别", "字画", home));

        DA_Collect c = new DA_Collect();
        // Both items use the code's guid as their category, so the 项数 column counts them: 2 for
        // 字画, 0 for 瓷器.
        c.Insert(code, G(), "1", "山水画", "", DateTime.Now, "", "", DateTime.Now, 1, home);
        c.Insert(code, G(), "2", "花鸟画", "", DateTime.Now, "", "", DateTime.Now, 2, home);
        DataView codes = d.Select("收藏类别", home);
        Assert.Equal(2L, codes[0]["项数"]);
        Assert.Equal(0L, codes[1]["项数"]);

        d.Update(code, "书法", 3);
        Assert.Equal("书法", d.GetEntity(code).SecondClassName);
        DataView view = d.CreatCateView("收藏类别", home);
        // The view starts with a "无" row, then the codes, with 瓷器 (sort 2) ahead of the renamed 书法
        // (sort 3).
        Assert.Equal(new object[] { "无", "瓷器", "书法" }, new[] { view[0]["SecondClassName"], view[1]["SecondClassName"], view[2]["SecondClassName"] });
        Assert.Single(d.CreatCateView_No("收藏类别", home));

        d.Delete(code);
        Assert.Single(d.Select("收藏类别", home));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(code));
    }

    [Fact]
    public void Categories_CateViewStartsNew_DuplicateNameReported()
    {
        string home = G(), cate = G();
        DA_CateGory c = new DA_CateGory();
        c.Insert(cate, "体检", home, 1, "健康", "0");
        // The name check is scoped by module: the same name under "收藏" is free.
        Assert.True(c.CheckCateNameIsExist("体检", home, "健康", "0"));
        Assert.False(c.CheckCateNameIsExist("体检", home, "收藏", "0"));

        c.Update(cate, "年度体检", 2);
        Family.DB.Entity.DA_CateGory e = c.GetEntity(cate);
        Assert.Equal("年度体检", e.CateName);
        Assert.Equal(2, e.SortNum);
        DataView view = c.CreatCateView(home, "健康", "0");
        // The category view begins with a "新建分类" row whose guid is "9999", before the stored
        // categories.
        Assert.Equal("新建分类", view[0]["CateName"]);
        Assert.Equal("9999", view[0]["CateGuid"]);
        Assert.Equal(cate, view[1]["CateGuid"]);

        c.Delete(cate);
        Assert.Empty(c.Select(home, "健康", "0"));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(cate));
    }
}
