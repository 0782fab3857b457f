/*
 * Provides process-wide helpers: the startup directory, an add/delete sign enum, and static fields
 * for the current user. The user fields start empty until login code fills them.
 */
using System.IO;
using System.Windows.Forms;

namespace Family.Base.Common
{
    /// <summary>
    /// 程序路径
    /// </summary>
    public class AppStartupPath
    {
        /// <summary>
        /// 程序所在目录，带结尾分隔符
        /// </summary>
        public static string GetAppStartupPath()
        {
            // e.g. a startup path of C:\App becomes C:\App\ on Windows.
            return Application.StartupPath + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>
    /// 异动操作类型
    /// </summary>
    public enum enumOpType
    {
        /// <summary>
        /// The values are signs, +1 for add and -1 for delete.
        /// </summary>
        Add = 1,
        Del = -1
    }

    /// <summary>
    /// 当前登录用户，登录后由程序填写
    /// </summary>
    public class Config
    {
        public static string UGuid = "";
        public static string UName = "";
        public static string UorgGuid = "";
        public static string UorgName = "";
        public static string SsbmDm = "";
        public static string UYX = "";
    }
}
