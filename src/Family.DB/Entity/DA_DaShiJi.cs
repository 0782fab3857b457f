/*
 * Holds one record as plain data: properties read and write private fields with no checks, and the
 * constructor gives all six string fields an empty string, leaving ID and SortNum at 0 and both
 * DateTime fields at DateTime.MinValue.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 大事纪
    /// </summary>
    [Serializable]
    public class DA_DaShiJi
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _BelongUGuid;
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }
        }

        private string _IGuid;
        public string IGuid
        {
            get { return _IGuid; }
            set { _IGuid = value; }
        }

        private string _DSJTitle;
        public string DSJTitle
        {
            get { return _DSJTitle; }
            set { _DSJTitle = value; }
        }

        /// <summary>
        /// DSJDateTime is a non-nullable DateTime, so a record whose date was never assigned reads
        /// the same as one set to DateTime.MinValue.
        /// </summary>
        private DateTime _DSJDateTime;
        public DateTime DSJDateTime
        {
            get { return _DSJDateTime; }
            set { _DSJDateTime = value; }
        }

        private string _DSJContent;
        public string DSJContent
        {
            get { return _DSJContent; }
            set { _DSJContent = value; }
        }

        private string _DSJClassName;
        public string DSJClassName
        {
            get { return _DSJClassName; }
            set { _DSJClassName = value; }
        }

        private DateTime _UploadDT;
        public DateTime UploadDT
        {
            get { return _UploadDT; }
            set { _UploadDT = value; }
        }

        private int _SortNum;
        public int SortNum
        {
            get { return _SortNum; }
            set { _SortNum = value; }
        }

        /// <summary>
        /// DataType and DSJClassName are free-form strings: nothing here limits them to a fixed set
        /// of values, and both start as "" on a new instance.
        /// </summary>
        private string _DataType;
        public string DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        public DA_DaShiJi()
        {
            _BelongUGuid = "";
            _IGuid = "";
            _DSJTitle = "";
            _DSJContent = "";
            _DSJClassName = "";
            _DataType = "";
        }
    }
}
