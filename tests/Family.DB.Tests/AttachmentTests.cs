/*
 * Checks attachment rows and their files, the change log, and the image helpers in DBCommon.
 * Attachment paths are stored relative to the application folder, and PutFile writes the file that
 * a path names.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Family.DB;
using Xunit;
using static TestDb;

public class AttachmentTests
{
    [Fact]
    public void Attachments_DeleteByBusinessRemovesRowsAndFiles_NoneIsNothingToDelete()
    {
        string biz = G(), a1 = G(), a2 = G();
        DA_Attah at = new DA_Attah();
        at.Insert(a1, "a.txt", "Attah\\" + a1 + "\\a.txt", 0, new DateTime(2024, 1, 1), biz, 11, "u");
        at.Insert(a2, "b.txt", "Attah\\" + a2 + "\\b.txt", 1, DateTime.Now, biz, 22, "u");
        string f1 = PutFile("Attah\\" + a1 + "\\a.txt"), f2 = PutFile("Attah\\" + a2 + "\\b.txt");
        Family.DB.Entity.DA_Attah e = at.GetEntity(a1);
        Assert.Equal("a.txt", e.AttahName);
        Assert.Equal(11, e.FileLength);
        Assert.Equal(biz, at.GetEntity_BusinessID(biz).BusinessID);
        Assert.Single(at.Select(a2));
        Assert.Equal(2, at.Select_BusinessID(biz).Count);

        // Deleting one attachment by id removes only the row; its file stays until the test
        // deletes it at the end.
        at.Delete(a2);
        Assert.Single(at.Select_BusinessID(biz));
        Assert.True(File.Exists(f2));
        at.Delete_BusinessID(biz);
        Assert.Empty(at.Select_BusinessID(biz));
        // Deleting by business id removes the rows and also the files they name.
        Assert.False(File.Exists(f1));
        // a1 logged 1 on insert and -1 from the business-id delete.
        Assert.Equal(new[] { 1, -1 }, Ops(a1));

        // A business id with no attachments is accepted and changes nothing.
        at.Delete_BusinessID(G());
        Assert.Equal("", at.GetEntity(G()).AttachID);
        File.Delete(f2);
    }

    [Fact]
    public void ChangeLog_RowReadBack_UnknownIsEmpty()
    {
        string src = G();
        DA_AlterLst al = new DA_AlterLst();
        // The two timestamps bracket the insert, so the logged time can be checked with InRange.
        DateTime before = DateTime.Now;
        al.Insert("DA_Test", src, -1);
        DateTime after = DateTime.Now;
        string alterId;
        using (SQLiteConnection conn = new SQLiteConnection(new Family.BaseML().ConnectionString))
        {
            conn.Open();
            // Insert returns no id, so the test reads the new row's AlterID straight from the
            // table; a fresh entry has IsHandled 0.
            SQLiteCommand cmd = new SQLiteCommand("select AlterID from DA_AlterLst where AlterSourcGuid=@g and IsHandled=0", conn);
            cmd.Parameters.Add(new SQLiteParameter("@g", src));
            alterId = (string)cmd.ExecuteScalar();
        }
        Family.DB.Entity.DA_AlterLst e = al.GetEntity(alterId);
        Assert.Equal("DA_Test", e.AlterTableName);
        Assert.Equal(src, e.AlterSourcGuid);
        Assert.Equal(-1, e.OpType);
        Assert.InRange(e.LastUpdateTime, before, after);
        Assert.Equal("", al.GetEntity(G()).AlterID);
    }

    [Fact]
    public void Thumbnails_256Square_NonImageIsFalse()
    {
        string png = Path.Combine(Path.GetTempPath(), G() + ".png");
        using (Bitmap b = new Bitmap(512, 256))
        {
            using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
            b.Save(png, ImageFormat.Png);
        }
        Assert.True(DBCommon.TryLoadImageFromFile(png, out Image img));
        // A 512×256 image scaled by half is 256×128 inside a 256×256 square. Its centre pixel is
        // red, and a pixel near the top edge lies outside the image.
        Assert.Equal(new Size(256, 256), img.Size);
        Bitmap thumb = (Bitmap)img;
        Assert.Equal(Color.Red.ToArgb(), thumb.GetPixel(128, 128).ToArgb());
        // Outside the scaled image the square is transparent, alpha 0.
        Assert.Equal(0, thumb.GetPixel(128, 10).A);

        Bitmap small = new Bitmap(100, 50);
        using (Graphics g = Graphics.FromImage(small)) g.Clear(Color.Lime);
        Bitmap centred = DBCommon.CreateThumbnail(small, 256, 256, Brushes.Blue);
        // The brush fills the part of the square the image does not cover.
        Assert.Equal(Color.Blue.ToArgb(), centred.GetPixel(10, 10).ToArgb());
        Assert.Equal(Color.Lime.ToArgb(), centred.GetPixel(128, 128).ToArgb());
        // When the size already matches, the same bitmap object is returned.
        Assert.Same(small, DBCommon.CreateThumbnail(small, 100, 50, Brushes.Blue));

        string txt = Path.Combine(Path.GetTempPath(), G() + ".jpg");
        File.WriteAllText(txt, "not an image");
        // A text file named .jpg fails to load, giving false and a null image.
        Assert.False(DBCommon.TryLoadImageFromFile(txt, out Image none));
        Assert.Null(none);
        File.Delete(png);
        File.Delete(txt);
    }
}
