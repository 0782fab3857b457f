/*
 * Tests family members, their education records and health records. Deleting a member is expected
 * to remove that member's education rows, and deleting a health record is expected to remove its
 * attachments.
 */
using System;
using Family.DB;
using Xunit;
using static TestDb;

public class FamilyMembersTests
{
    [Fact]
    public void Members_DuplicateNameReported_DeleteRemovesEducation()
    {
        string home = G(), cy = G();
        DA_FamilyMembers m = new DA_FamilyMembers();
        m.Insert(cy, "李四", "女", new DateTime(1990, 5, 1), "110", "妻子", home, 2, "", "139", "汉", "京", "京", "无", "群众", "本科");
        Assert.True(m.CheckIsExist("李四", home));
        Assert.False(m.CheckIsExist("李四", G()));
        // With the member's own guid the name is not a duplicate; with any other guid it is.
        Assert.False(m.CheckIsExist(cy, "李四", home));
        Assert.True(m.CheckIsExist(G(), "李四", home));

        m.Update(cy, "李四四", "女", new DateTime(1991, 6, 2), "111", "妻子", 5, "", "138", "汉", "沪", "沪", "无", "党员", "硕士");
        Family.DB.Entity.DA_FamilyMembers e = m.GetEntity(cy);
        Assert.Equal("李四四", e.DisplayName);
        Assert.Equal(new DateTime(1991, 6, 2), e.BirthDay);
        Assert.Equal(5, e.SortNum);
        // Update has no owner argument, so the member keeps its home.
        Assert.Equal(home, e.BelongUGuid);
        Assert.Single(m.Select(home));

        DA_Education edu = new DA_Education();
        // The education row hangs off the member guid; the member delete below is expected to
        // remove it too.
        edu.Insert(cy, G(), "北大", "数学", new DateTime(2012, 7, 1));
        m.Delete(cy);
        Assert.Empty(m.Select(home));
        Assert.Equal("", m.GetEntity(cy).CYGuid);
        Assert.Empty(edu.Select(cy));
    }

    [Fact]
    public void Education_UpdateDelete_UnknownIsEmpty()
    {
        string cy = G(), e1 = G(), e2 = G();
        DA_Education edu = new DA_Education();
        edu.Insert(cy, e1, "清华", "物理", new DateTime(2010, 7, 1));
        edu.Insert(cy, e2, "北大", "化学", new DateTime(2014, 7, 1));
        edu.Update(e1, "复旦", "生物", new DateTime(2011, 6, 30));
        Family.DB.Entity.DA_Education e = edu.GetEntity(e1);
        Assert.Equal("复旦", e.BYYX);
        Assert.Equal(new DateTime(2011, 6, 30), e.BYRQ);
        Assert.Equal(2, edu.Select(cy).Count);

        // Delete removes one row by its own guid; Delete_BelongUGuid then removes all remaining
        // rows of the member.
        edu.Delete(e1);
        Assert.Single(edu.Select(cy));
        edu.Delete_BelongUGuid(cy);
        Assert.Empty(edu.Select(cy));
        // An unknown guid gives an entity with an empty EduUGuid.
        Assert.Equal("", edu.GetEntity(G()).EduUGuid);
    }

    [Fact]
    public void Health_DeleteRemovesAttachments_UnknownIsEmpty()
    {
        string home = G(), cate = G(), ig = G();
        DA_Health h = new DA_Health();
        h.Insert(cate, ig, "李四", "摘要", "血常规", new DateTime(2025, 3, 4), "医院", "正常", "无", 12.5m, DateTime.Now, 1, home);
        h.Update(ig, cate, "李四", "摘要2", "尿常规", new DateTime(2025, 3, 5), "医院", "偏高", "复查", 30.25m, 2);
        Family.DB.Entity.DA_Health e = h.GetEntity(ig);
        Assert.Equal("尿常规", e.JianChaXiangMu);
        // Price is decimal and keeps 30.25 exactly.
        Assert.Equal(30.25m, e.Price);
        Assert.Single(h.Select_CateGuid(cate));
        Assert.Single(h.Select_BelongUGuid(home));

        DeleteRemovesAttachment(ig, () => h.Delete(ig));
        Assert.Empty(h.Select_BelongUGuid(home));
        Assert.Equal(new[] { 1, 1, -1 }, Ops(ig));
        Assert.Equal("", h.GetEntity(G()).IGuid);
    }
}
