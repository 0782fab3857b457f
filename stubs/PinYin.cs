// 替代品（stub）：PINYIN(TM) 本应把中文转成以空格分隔的拼音；这里没有拼音字典，原样返回文本。
using System.Data.SQLite;

namespace Family.DB
{
    /// <summary>
    /// SQL函数 PINYIN(text) 的替代品：原样返回
    /// </summary>
    [SQLiteFunction(Name = "PINYIN", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class PinYin : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return args[0];
        }
    }
}
