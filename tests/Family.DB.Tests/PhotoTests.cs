/*
 * Tests albums and photos for a logged-in user. LogIn creates a user and sets Config.UGuid and
 * Config.UName, which the album queries use. Albums are checked for photo counts, cover images,
 * and a delete that removes files. Photos are checked for name de-duplication, the update
 * overloads, member search through relations, and copying with relation and attachment file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Family.Base.Common;
using Family.DB;
using Xunit;
using static TestDb;

public class PhotoTests
{
    const string PhotoTable = "T_Photo";

    static string LogIn()
    {
        string me = G();
        new DA_Users().Insert(me, "户主", "pw", DateTime.Now, 1, G(), "", "");
        Config.UGuid = me;
        Config.UName = "户主";
        return me;
    }

    [Fact]
    public void Albums_RenameCountsPhotos_ListCoversAndSoftDelete()
    {
        string me = LogIn(), cate = G(), a1 = G(), a2 = G(), a3 = G(), p1 = G(), p2 = G();
        DA_PhotoAlbum al = new DA_PhotoAlbum();
        al.Insert(cate, a1, "旅行", 1, me, DateTime.Now, "");
        al.Insert(cate, a2, "生日", 2, me, DateTime.Now, "");
        al.Insert(G(), a3, "毕业", 3, me, DateTime.Now, "");
        Assert.True(al.CheckAlbumNameIsExist(cate, "旅行"));
        Assert.False(al.CheckAlbumNameIsExist(cate, "毕业"));
        Assert.Equal(2, al.Select(cate, me).Count);
        // "全部" lists the user's albums across all categories.
        Assert.Equal(3, al.Select("全部", me).Count);

        DA_Photo ph = new DA_Photo();
        ph.Insert(a1, p1, "海边", "", "", DateTime.Now, "", "", "", DateTime.Now, 1);
        ph.Insert(a1, p2, "山顶", "", "", DateTime.Now, "", "", "", DateTime.Now, 2);
        al.Update(a1, "旅行2");
        // Select shows the name with the photo count, "旅行2 共2张".
        Assert.Equal("旅行2 共2张", al.Select(cate, me)[0]["Name"]);
        al.Update(a2, "生日");
        Assert.Equal("生日 共0张", al.Select(cate, me)[1]["Name"]);
        al.Update(a2, "生日会", 5, "十岁");
        Assert.Equal("十岁", al.GetEntity(a2).Description);

        string path = "Photo\\" + p1 + "\\p.png";
        new DA_Attah().Insert(G(), "p.png", path, 0, DateTime.Now, p1, 1, me);
        string file = AppStartupPath.GetAppStartupPath() + "\\" + path;
        // Writes a 300×200 cover file for p1 at its attachment path.
        using (Bitmap b = new Bitmap(300, 200)) b.Save(file, ImageFormat.Png);
        Dictionary<string, Image> covers = al.GetLstView(cate, me, "", "");
        // Keys are the album guid plus the count. The album with photos gets a 256×256 cover, the
        // empty one a 64×64 image.
        Assert.Equal(new[] { a1 + " 共2", a2 + " 共0" }, covers.Keys.ToArray());
        Assert.Equal(new Size(256, 256), covers[a1 + " 共2"].Size);
        Assert.Equal(new Size(64, 64), covers[a2 + " 共0"].Size);

        // Deleting the album removes its photos and their attachment files.
        al.Delete_AlbumGuid(a1);
        Assert.Equal(2, al.Select("全部", me).Count);
        Assert.Equal("", al.GetEntity(a1).AlbumGuid);
        Assert.Empty(ph.Select(a1, "", ""));
        Assert.False(File.Exists(file));
        // The album renames added no change-log entry, so only insert and delete appear.
        Assert.Equal(new[] { 1, -1 }, Ops(a1));
    }

    [Fact]
    public void Photos_NameSearchRelationsNewestAndCopy()
    {
        string me = LogIn(), member = G(), a = G(), b = G(), p1 = G(), p2 = G();
        DA_PhotoAlbum al = new DA_PhotoAlbum();
        al.Insert(G(), a, "家庭", 1, me, DateTime.Now, "");
        al.Insert(G(), b, "其他", 2, me, DateTime.Now, "");
        new DA_Relation().Insert(member, a, "T_PhotoAlbum");

        DA_Photo ph = new DA_Photo();
        ph.Insert(a, p1, "海边", "", "相机", new DateTime(2024, 8, 1), "全家", "青岛", "", DateTime.Now, 1);
        Assert.True(ph.CheckExist(a, "", "海边"));
        Assert.False(ph.CheckExist(a, p1, "海边"));
        // When "海边" is taken, the next free name is "海边(1)", and "海边(2)" once that one exists too.
        Assert.Equal("海边(1)", ph.GetTrueName(a, "海边"));
        ph.Insert(a, p2, "海边(1)", "", "", "", "", "", DateTime.Now, 2, "");
        Assert.Equal("海边(2)", ph.GetTrueName(a, "海边"));

        ph.Update(p2, "日落", "小明", "威海", "傍晚", "山东", "手机");
        ph.Update(p2, "日落", "小明", "烟台", "傍晚", new DateTime(2024, 9, 1));
        ph.UpdateNoName(p2, "小红", "蓬莱", "清晨");
        ph.UpdateNoName(p2, "小刚", "长岛");
        ph.UpdatePhotoName(p2, "日出");
        ph.Update(p1, "沙滩", 3);
        Family.DB.Entity.DA_Photo e2 = ph.GetEntity(p2);
        // Later updates overwrite name, person, place and remark, while tbAddress and LaiYuan keep
        // the values from the first overload.
        Assert.Equal(new[] { "日出", "小刚", "长岛", "清晨", "山东", "手机" }, new[] { e2.PhotoName, e2.PaiSheRenYuan, e2.PaiSheAddress, e2.Beizhu, e2.tbAddress, e2.LaiYuan });
        // p2 has sort number 2 and p1 was moved to 3, so p2 comes first.
        Assert.Equal(p2, ph.Select(a, "", "")[0]["PhotoGuid"]);
        Assert.Equal(p1, ph.Select(a, "", "沙")[0]["PhotoGuid"]);
        // The relation is on the album, so the member filter returns both of its photos.
        Assert.Equal(2, ph.Select(a, member + ";", "").Count);
        Assert.Empty(ph.Select(a, G(), ""));
        Assert.Equal(p2, ph.Select_NewPhoto(member, 1)[0]["PhotoGuid"]);
        Assert.Equal("家庭", ph.Select_NewPhoto(member, 1)[0]["AlbumName"]);

        new DA_Relation().Insert(member, p1, PhotoTable);
        new DA_Attah().Insert(G(), "s.jpg", "Attah\\Photo\\" + p1 + "\\s.jpg", 0, DateTime.Now, p1, 4, me);
        PutFile("Attah\\Photo\\" + p1 + "\\s.jpg");
        // The copy keeps the camera model and gets a relation under T_Photo. It also gets an
        // attachment whose path uses the copy's guid, and the file itself is copied.
        string copy = ph.CopyPhoto(b, "沙滩副本", ph.GetEntity(p1));
        Assert.Equal("相机", ph.GetEntity(copy).CameraXingHao);
        Assert.Equal(member, new DA_Relation().SelectUse(copy)[0]["BelongUGuid"]);
        Assert.Equal(PhotoTable, new DA_Relation().SelectUse(copy)[0]["InfoTableName"]);
        string copied = new DA_Attah().GetEntity_BusinessID(copy).AttahPath;
        Assert.Equal("Attah\\Photo\\" + copy + "\\s.jpg", copied);
        string copiedFile = AppStartupPath.GetAppStartupPath() + "\\" + copied;
        Assert.Equal("x", File.ReadAllText(copiedFile));

        ph.UpdateAlbumGuid(p2, b, 9);
        Assert.Equal(2, ph.Select(b, "", "").Count);
        ph.Delete(copy);
        Assert.False(File.Exists(copiedFile));
        ph.Delete(p2);
        ph.Delete_AlbumGuid(a);
        Assert.Empty(ph.Select(a, "", ""));
        // A deleted photo may come back with a null or an empty PhotoGuid; both pass.
        Assert.Equal("", ph.GetEntity(p2).PhotoGuid ?? "");
        // The insert, the five update calls and the album move each log 1, then the delete logs
        // -1. Deleting album a adds nothing for p2, which is already gone.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, -1 }, Ops(p2));
    }
}
