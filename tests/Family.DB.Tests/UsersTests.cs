/*
 * Inserts one user under a fresh random login through DA_Users, then checks that login, selection
 * and both lookups return that row's stored fields.
 */
using System;
using Family.DB;
using Xunit;

public class UsersTests
{
    [Fact]
    public void RegisterLoginLookUp()
    {
        string login = "u" + Guid.NewGuid().ToString("N");
        string uguid = Guid.NewGuid().ToString();
        DA_Users users = new DA_Users();
        users.Insert(uguid, "王五", "pw", new DateTime(2026, 1, 2, 3, 4, 5), 3, login, "13700000000", "w@x.cn");

        Assert.Equal(uguid, users.Login(login, "pw").UGuid);
        // A wrong password still returns an entity, but one whose UGuid is an empty string, not
        // null.
        Assert.Equal("", users.Login(login, "wrong").UGuid);
        Assert.Empty(users.Select(login, "wrong"));
        Assert.Single(users.Select(login, "pw"));
        Family.DB.Entity.DA_Users byId = users.GetEntity_LoginId(login);
        Assert.Equal("王五", byId.DisplayName);
        Assert.Equal(3, byId.SortNum);
        Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), users.GetEntity(uguid).LastLoginTime);
    }
}
