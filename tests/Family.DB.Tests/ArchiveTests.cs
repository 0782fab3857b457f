/*
 * Tests archive records and the person–item relation table. The first test logs in by creating a
 * user and setting Config.UGuid. It then checks that SelectInfo returns the user's own records and
 * family members' records but not a stranger's, joined with category, owner and member names.
 */
using System;
using System.Data;
using System.Linq;
using Family.Base.Common;
using Family.DB;
using Xunit;
using static TestDb;

public class ArchiveTests
{
    /// <summary>
    /// Collects InfoGuid values in sorted order so comparisons ignore row order; the view prefixes
    /// each guid with "H".
    /// </summary>
    static string[] Ids(DataView v) { return v.Cast<DataRowView>().Select(r => r["InfoGuid"].ToString()).OrderBy(s => s).ToArray(); }

    [Fact]
    public void Records_SearchSeesOwnAndFamilyNotStrangers()
    {
        string me = G(), member = G(), stranger = G(), c1 = G(), c2 = G(), r1 = G(), r2 = G(), r3 = G();
        string year = DateTime.Now.Year.ToString();
        new DA_Users().Insert(me, "户主", "pw", DateTime.Now, 1, G(), "", "");
        Config.UGuid = me;
        new DA_FamilyMembers().Insert(member, "小明", "男", new DateTime(2000, 1, 1), "", "儿子", me, 1, "", "", "", "", "", "", "", "");
        new DA_CateGory().Insert(c1, "家谱类", me, 1, "档案", "0");
        new DA_CateGory().Insert(c2, "房产类", me, 2, "档案", "0");
        DA_InfoManage im = new DA_InfoManage();
        im.Insert(r1, me, c1, year + "0002", "家谱", "", new DateTime(2020, 1, 1), "", "", "", "正常");
        im.Insert(r2, member, c2, year + "0001", "房产证", "", new DateTime(2021, 6, 1), "", "", "", "正常");
        im.Insert(r3, stranger, c1, year + "0010", "家谱副本", "", new DateTime(2020, 2, 1), "", "", "", "正常");
        // Links the member to r1 only; r2 is owned by the member but has no relation row.
        new DA_Relation().Insert(member, r1, "DA_InfoManage");

        DataView byCate = im.SelectInfo(c1, "", "", "", "", me, "", "");
        // r3 shares the category but belongs to a stranger, so only r1 is found.
        Assert.Equal(new[] { "H" + r1 }, Ids(byCate));
        Assert.Equal("家谱类", byCate[0]["CateGoryName"]);
        Assert.Equal("户主", byCate[0]["BelongUName"]);
        Assert.Equal("小明", byCate[0]["JMName"]);
        // Age comes from the linked member's birthday: born in 2000, so the current year minus
        // 2000.
        Assert.Equal((DateTime.Today.Year - 2000).ToString(), byCate[0]["Age"].ToString());
        Assert.Equal(new[] { "H" + r1 }, Ids(im.SelectInfo("", "家", "", "", "", me, "", "")));
        Assert.Equal(new[] { "H" + r2 }, Ids(im.SelectInfo("", "", "2021-01-01", "2021-12-31", "", me, "", "")));
        // The member filter, ended by ";", follows the relation rows. It finds r1 and not r2,
        // although r2 is the member's own.
        Assert.Equal(new[] { "H" + r1 }, Ids(im.SelectInfo("", "", "", "", "", me, member + ";", "")));
        Assert.Equal(new[] { "H" + r1, "H" + r2 }.OrderBy(s => s), Ids(im.SelectInfo("", "", "", "", "", me, "", "")));

        Assert.Equal(2, im.SelectJC(me));
        Assert.Equal(1, im.SelectDangAnCount(me));
        // Returns the largest number in the category, "0010", which is the stranger's record.
        Assert.Equal(year + "0010", im.SelectTopJH(c1));

        im.Update(r2, c1, "房契", "", new DateTime(2021, 6, 2), "", "", "", "正常");
        Assert.Equal("房契", im.GetEntity(r2).TM);
        Assert.Equal(c1, im.GetEntity(r2).CateGoryUGuid);
        im.Delete(r3);
        Assert.Equal("", im.GetEntity(r3).InfoGuid);
    }

    [Fact]
    public void Relations_InsertSelectDelete_UnknownHasNoRows()
    {
        string person = G(), item = G();
        DA_Relation r = new DA_Relation();
        r.Insert(person, item, "T_PhotoAlbum");
        Assert.Equal(person, r.SelectUse(item)[0]["BelongUGuid"]);
        Assert.Equal("T_PhotoAlbum", r.SelectInfo(person)[0]["InfoTableName"]);
        r.Delete(item);
        Assert.Empty(r.SelectInfo(person));
        // An unknown item guid gives an empty view, not an error.
        Assert.Empty(r.SelectUse(G()));
    }
}
