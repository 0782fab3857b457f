/*
 * Holds one record of twenty values as read-write properties, each backed by a private field of
 * the same type, with no validation, defaults or behaviour of its own. There is no constructor, so
 * a new instance starts with every string null, both DateTime values at DateTime.MinValue and both
 * integers at zero, and readers must handle those. The Serializable attribute lets field-based
 * serializers copy the instance, and those serializers work on the private field names, not the
 * property names.
 */
using System;
using XD.Base;

namespace Family.DB.Entity
{
    /// <summary>
    /// Field-based serialization records the private fields listed at the end of the class, so
    /// renaming or retyping one of them stops earlier serialized data from reading back into it.
    /// </summary>
    [Serializable]
    public class DA_TXLUser
    {
        public int ID
        {
            get { return id; }
            set { id=value;}
        }
        public string CateGuid
        {
            get { return cateGuid; }
            set { cateGuid=value;}
        }
        public string IGuid
        {
            get { return iGuid; }
            set { iGuid=value;}
        }
        public string XianShiName
        {
            get { return xianShiName; }
            set { xianShiName=value;}
        }
        public string Sex
        {
            get { return sex; }
            set { sex=value;}
        }
        public string Mobile
        {
            get { return mobile; }
            set { mobile=value;}
        }
        public string ZhiWu
        {
            get { return zhiWu; }
            set { zhiWu=value;}
        }
        public string JiaTDianhua
        {
            get { return jiaTDianhua; }
            set { jiaTDianhua=value;}
        }
        public string JiaTAddress
        {
            get { return jiaTAddress; }
            set { jiaTAddress=value;}
        }
        public string JiaTPostCode
        {
            get { return jiaTPostCode; }
            set { jiaTPostCode=value;}
        }
        public string GongsDianhua
        {
            get { return gongsDianhua; }
            set { gongsDianhua=value;}
        }
        public string GongsAddress
        {
            get { return gongsAddress; }
            set { gongsAddress=value;}
        }
        public string GongsPostCode
        {
            get { return gongsPostCode; }
            set { gongsPostCode=value;}
        }
        public string EMail
        {
            get { return eMail; }
            set { eMail=value;}
        }
        public string QQNumber
        {
            get { return qqNumber; }
            set { qqNumber=value;}
        }
        public string WeiXinNumber
        {
            get { return weiXinNumber; }
            set { weiXinNumber=value;}
        }
        /// <summary>
        /// Left unset, this reads as DateTime.MinValue, and the class itself gives no way to tell
        /// that apart from a real assigned value.
        /// </summary>
        public DateTime BirthDay
        {
            get { return birthDay; }
            set { birthDay=value;}
        }
        public DateTime UploadDT
        {
            get { return uploadDT; }
            set { uploadDT=value;}
        }
        public int SortNum
        {
            get { return sortNum; }
            set { sortNum=value;}
        }
        public string BelongUGuid
        {
            get { return belongUGuid; }
            set { belongUGuid=value;}
        }
        /// <summary>
        /// Int32 and int are the same type, so ID and SortNum are both 32-bit signed integers.
        /// </summary>
        private Int32 id;
        private string cateGuid;
        private string iGuid;
        private string xianShiName;
        private string sex;
        private string mobile;
        private string zhiWu;
        private string jiaTDianhua;
        private string jiaTAddress;
        private string jiaTPostCode;
        private string gongsDianhua;
        private string gongsAddress;
        private string gongsPostCode;
        private string eMail;
        private string qqNumber;
        private string weiXinNumber;
        private DateTime birthDay;
        private DateTime uploadDT;
        private int sortNum;
        private string belongUGuid;
    }
}
