/*
 * Shared helpers imported with using static. G makes fresh ids, Ops reads the change log, PutFile
 * creates an attachment file, and DeleteRemovesAttachment checks that a delete clears attachment
 * rows and files.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Family.Base.Common;
using Family.DB;
using Xunit;

// 各测试共用一个数据库文件和登录用户（Config），不并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestDb
{
    public static string G() { return Guid.NewGuid().ToString(); }

    /// <summary>变更日志里这条数据的 OpType，按写入顺序</summary>
    public static List<int> Ops(string sourceGuid)
    {
        List<int> ops = new List<int>();
        using (SQLiteConnection conn = new SQLiteConnection(new Family.BaseML().ConnectionString))
        {
            conn.Open();
            // Ordering by ID returns the entries in write order.
            SQLiteCommand cmd = new SQLiteCommand("select OpType from DA_AlterLst where AlterSourcGuid=@g order by ID", conn);
            cmd.Parameters.Add(new SQLiteParameter("@g", sourceGuid));
            using (SQLiteDataReader r = cmd.ExecuteReader())
                while (r.Read()) ops.Add(r.GetInt32(0));
        }
        return ops;
    }

    /// <summary>把上传文件放到附件记录 AttahPath 所指之处（DA_Attah.Delete_BusinessID 读的位置）</summary>
    public static string PutFile(string attahPath)
    {
        // Attachment paths are relative to the application startup folder.
        string file = AppStartupPath.GetAppStartupPath() + "\\" + attahPath;
        File.WriteAllText(file, "x");
        return file;
    }

    /// <summary>给这条数据挂一个附件文件，执行删除后，附件行和文件都应不在</summary>
    public static void DeleteRemovesAttachment(string businessId, Action delete)
    {
        string path = "Attah\\" + businessId + "\\a.txt";
        // The attachment's BusinessID is the record guid, so the record's delete can find it.
        new DA_Attah().Insert(G(), "a.txt", path, 0, DateTime.Now, businessId, 1, "");
        string file = PutFile(path);
        // The file exists before the delete runs, so the checks after it prove removal.
        delete();
        Assert.Empty(new DA_Attah().Select_BusinessID(businessId));
        Assert.False(File.Exists(file));
    }
}
