/*
 * Registers a user under a new login id, logs in with the same password, and copies the user's
 * guid and display name into Config. It then adds a family member and a finance record owned by
 * that guid and prints what the selects return. Config.UGuid must be filled before these inserts
 * and selects.
 */
using System;
using System.Data;
using Family.Base.Common;
using Family.DB;

// 调用程序的一段：注册用户、登录、填写 Config、添加家庭成员和一笔理财，再列出来
class Program
{
    static void Main()
    {
        // The hour-minute-second-millisecond suffix gives each run a different login id, e.g.
        // demo143005123.
        string loginId = "demo" + DateTime.Now.ToString("HHmmssfff");
        DA_Users users = new DA_Users();
        users.Insert(Guid.NewGuid().ToString(), "张三", "123456", DateTime.Now, 1, loginId, "13800000000", "zs@example.com");

        Family.DB.Entity.DA_Users user = users.Login(loginId, "123456");
        // An empty UGuid on the returned entity is treated as a failed login.
        if (user.UGuid == "") { Console.WriteLine("登录失败"); return; }
        // The perm SQL function compares row owners against this field, so it is set before any
        // query.
        Config.UGuid = user.UGuid;
        Config.UName = user.DisplayName;
        Console.WriteLine("用户: " + user.LoginId + " " + user.DisplayName + " " + user.UGuid);

        DA_FamilyMembers members = new DA_FamilyMembers();
        members.Insert(Guid.NewGuid().ToString(), "李四", "女", new DateTime(1990, 5, 1), "110101199005010000", "妻子", Config.UGuid, 1,
            "", "13900000000", "汉", "北京", "北京", "无", "群众", "本科");
        foreach (DataRowView r in members.Select(Config.UGuid))
            Console.WriteLine("成员: " + r["DisplayName"] + " " + r["ChengHu"] + " " + Convert.ToDateTime(r["BirthDay"]).ToString("yyyy-MM-dd"));

        DA_LiCai licai = new DA_LiCai();
        licai.Insert(Config.UGuid, Guid.NewGuid().ToString(), "001", "01", DateTime.Now, 99.5m, "买菜", DateTime.Now, 1);
        foreach (DataRowView r in licai.Select("", "", "", "", Config.UGuid))
            Console.WriteLine("理财: " + r["FirstClassID"] + "/" + r["SecondClassID"] + " " + r["Price"] + " " + r["BeiZhu"]);
    }
}
