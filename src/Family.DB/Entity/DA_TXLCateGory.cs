/*
 * Holds one record of six values (four strings and two ints) in a serializable object with plain
 * get/set properties.
 */
using System;

namespace Family.DB.Entity
{
    [Serializable]
    public class DA_TXLCateGory
    {
        public DA_TXLCateGory() { }
        private int _ID;
        private string _CateGuid = "";
        private string _CateName = "";
        private string _BelongUGuid = "";
        private int _SortNum;
        /// <summary>
        /// ParentCateGuid starts as "", so a new instance reports an empty ParentCateGuid, and
        /// nothing here stops it from holding the same string as CateGuid.
        /// </summary>
        private string _ParentCateGuid = "";
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }

        }
        public string CateGuid
        {
            get { return _CateGuid; }
            set { _CateGuid = value; }

        }
        public string CateName
        {
            get { return _CateName; }
            set { _CateName = value; }

        }
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }

        }
        public int SortNum
        {
            get { return _SortNum; }
            set { _SortNum = value; }

        }
        public string ParentCateGuid
        {
            get { return _ParentCateGuid; }
            set { _ParentCateGuid = value; }

        }
    }
}
