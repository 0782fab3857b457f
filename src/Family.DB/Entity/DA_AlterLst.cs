/*
 * Serializable data holder for one change-list row: which table and record changed, the kind of
 * change, whether it has been handled, and when it was written. Each property wraps a private
 * field without checks.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// DA_AlterLst被更改数据列表
    /// </summary>
    [Serializable]
    public class DA_AlterLst
    {
        private int _ID;

        /// <summary>
        /// ID号
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The string fields start as empty strings, so they are not null unless a caller assigns
        /// null.
        /// </summary>
        private string _AlterID = "";

        /// <summary>
        /// 被更改表的记录GUID
        /// </summary>
        public string AlterID
        {
            get { return _AlterID; }
            set { _AlterID = value; }
        }


        private string _BelongUGuid = "";

        /// <summary>
        /// 记录最初是那个客户端插入的
        /// </summary>
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }
        }

        

        private string _AlterTableName = "";

        /// <summary>
        /// 表名称
        /// </summary>
        public string AlterTableName
        {
            get { return _AlterTableName; }
            set { _AlterTableName = value; }
        }

        private string _AlterSourcGuid = "";

        /// <summary>
        /// AlterSourc主键Guid
        /// </summary>
        public string AlterSourcGuid
        {
            get { return _AlterSourcGuid; }
            set { _AlterSourcGuid = value; }
        }

        /// <summary>
        /// OpType is kept as a plain int, and no range is enforced here.
        /// </summary>
        private int _OpType;

        /// <summary>
        /// 更改类型
        /// </summary>
        public int OpType
        {
            get { return _OpType; }
            set { _OpType = value; }
        }

        /// <summary>
        /// The handled flag is an int rather than a bool and starts at 0. This class defines no
        /// other values for it.
        /// </summary>
        private int _IsHandled;

        /// <summary>
        /// 标识列表中的数据是否已经被同步过来
        /// </summary>
        public int IsHandled
        {
            get { return _IsHandled; }
            set { _IsHandled = value; }
        }

        /// <summary>
        /// This stays DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _LastUpdateTime;

        /// <summary>
        /// 当前记录的产生、修改时间
        /// </summary>
        public DateTime LastUpdateTime
        {
            get { return _LastUpdateTime; }
            set { _LastUpdateTime = value; }
        }
    }
}
