/*
 * Checks the address-book category and contact classes against the shared test database. Each test
 * uses fresh GUIDs from G(), so rows left by other tests never match. It writes through one method
 * and reads the effect back through the others.
 */
using System;
using System.Data;
using Family.DB;
using Xunit;
using static TestDb;

public class AddressBookTests
{
    [Fact]
    public void Groups_ExistByDefault_CateViewStartsUnsorted_DuplicateNameReported()
    {
        string home = G(), cate = G();
        DA_TXLCateGory t = new DA_TXLCateGory();
        t.Insert(cate, "同学", home, 1, "0");
        Assert.True(t.CheckCateNameIsExist("同学", home, "0"));
        Assert.False(t.CheckCateNameIsExist("同事", home, "0"));

        t.Update(cate, "大学同学", 2);
        Assert.Equal("大学同学", t.GetEntity(cate).CateName);
        DataView view = t.CreatCateView(home, "0");
        // The category view begins with a fixed "未分类" row whose guid is "unknow", ahead of the
        // stored categories.
        Assert.Equal("未分类", view[0]["CateName"]);
        Assert.Equal("unknow", view[0]["CateGuid"]);
        Assert.Equal(cate, view[1]["CateGuid"]);

        t.Delete(cate);
        Assert.Empty(t.Select(home, "0"));
        // A deleted or unknown category comes back as an entity with an empty CateGuid, not null.
        Assert.Equal("", t.GetEntity(cate).CateGuid);
    }

    [Fact]
    public void Contacts_BothInsertForms_DuplicateMobileReported()
    {
        string home = G(), cate = G(), full = G(), brief = G();
        DA_TXLUser u = new DA_TXLUser();
        u.Insert(cate, full, "赵六", "男", "13500000001", "经理", "010", "北京", "100000", "020", "公司", "200000", "z@x.cn", "10001", "wx", new DateTime(1980, 1, 1), DateTime.Now, 2, home);
        u.Insert(cate, brief, "钱七", "13500000002", DateTime.Now, 1, home);
        Assert.True(u.CheckMobileExist(cate, "13500000001"));
        // The mobile check is per category: the same number under another category guid is not a
        // duplicate.
        Assert.False(u.CheckMobileExist(G(), "13500000001"));
        // The brief record was inserted second but with sort number 1, and the test expects it
        // first.
        Assert.Equal(brief, u.Select_CateGuid(cate)[0]["IGuid"]);

        u.Update(brief, "钱七七", "女", "13500000003", "", "", "", "", "", "", "", "", "", "", new DateTime(1985, 5, 5));
        Family.DB.Entity.DA_TXLUser e = u.GetEntity(brief);
        Assert.Equal("钱七七", e.XianShiName);
        Assert.Equal(new DateTime(1985, 5, 5), e.BirthDay);
        Assert.Equal(new DateTime(1980, 1, 1), u.GetEntity(full).BirthDay);

        u.Delete(full);
        Assert.Single(u.Select_BelongUGuid(home));
        // Unlike the category class, a missing contact gives a null IGuid.
        Assert.Null(u.GetEntity(full).IGuid);
    }
}
