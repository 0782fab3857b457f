/*
 * Registers a one-argument scalar SQLite function, perm, that returns 1 when the given owner guid
 * is the logged-in user or a family member belonging to that user.
 */
using System;
using System.Data.SQLite;
using Family.Base.Common;

namespace Family.DB
{
    /// <summary>
    /// SQL函数 perm(BelongUGuid)：记录归当前登录用户或其家庭成员所有时为1，否则为0
    /// </summary>
    [SQLiteFunction(Name = "perm", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class Perm : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            string BelongUGuid = Convert.ToString(args[0]);
            if (BelongUGuid == Config.UGuid) return 1;
            // An empty CYGuid on the looked-up member means no member record was found.
            Entity.DA_FamilyMembers member = new DA_FamilyMembers().GetEntity(BelongUGuid);
            return member.CYGuid != "" && member.BelongUGuid == Config.UGuid ? 1 : 0;
        }
    }
}
