/*
 * Holds one record as plain data, with each property passing straight through to its private
 * field; the constructor fills all five string fields with "" and leaves ID and SortNum at 0.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 分类表
    /// </summary>
    [Serializable]
    public class DA_CateGory
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _CateGuid;
        public string CateGuid
        {
            get { return _CateGuid; }
            set { _CateGuid = value; }
        }

        private string _CateName;
        public string CateName
        {
            get { return _CateName; }
            set { _CateName = value; }
        }

        private string _BelongUGuid;
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }
        }

        private int _SortNum;
        public int SortNum
        {
            get { return _SortNum; }
            set { _SortNum = value; }
        }

        private string _TypeName;
        public string TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }

        /// <summary>
        /// ParentCateGuid is a plain string: nothing here checks that it matches another instance's
        /// CateGuid or that it differs from this one's, and a new instance starts with "" rather
        /// than null.
        /// </summary>
        private string _ParentCateGuid;
        public string ParentCateGuid
        {
            get { return _ParentCateGuid; }
            set { _ParentCateGuid = value; }
        }

        public DA_CateGory()
        {
            _CateGuid = "";
            _CateName = "";
            _BelongUGuid = "";
            _TypeName = "";
            _ParentCateGuid = "";
        }
    }
}
