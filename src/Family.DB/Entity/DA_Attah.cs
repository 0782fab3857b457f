/*
 * Holds one record as plain data: each public property reads and writes its own private field with
 * no checks. The constructor sets every string field to an empty string, so a new instance has no
 * null strings, while ID, IsEncrpt and FileLength start at 0 and UploadDT starts at
 * DateTime.MinValue.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 附件表
    /// </summary>
    [Serializable]
    public class DA_Attah
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _AttachID;
        public string AttachID
        {
            get { return _AttachID; }
            set { _AttachID = value; }
        }

        private string _AttahName;
        public string AttahName
        {
            get { return _AttahName; }
            set { _AttahName = value; }
        }

        private string _AttahPath;
        public string AttahPath
        {
            get { return _AttahPath; }
            set { _AttahPath = value; }
        }

        /// <summary>
        /// IsEncrpt is an int rather than a bool, so any integer can be stored; this class gives no
        /// value a special meaning.
        /// </summary>
        private int _IsEncrpt;
        public int IsEncrpt
        {
            get { return _IsEncrpt; }
            set { _IsEncrpt = value; }
        }

        private DateTime _UploadDT;
        public DateTime UploadDT
        {
            get { return _UploadDT; }
            set { _UploadDT = value; }
        }

        private string _BusinessID;
        public string BusinessID
        {
            get { return _BusinessID; }
            set { _BusinessID = value; }
        }

        /// <summary>
        /// FileLength is an int, so it holds at most 2,147,483,647; assigning a long needs an
        /// explicit cast, which wraps or throws on larger values depending on the checked context.
        /// </summary>
        private int _FileLength;
        public int FileLength
        {
            get { return _FileLength; }
            set { _FileLength = value; }
        }

        private string _BelongUGuid;
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }
        }

        /// <summary>
        /// Because the strings start as "", code reading a fresh instance can call string members
        /// without a null check, though any property can still be set to null later.
        /// </summary>
        public DA_Attah()
        {
            _AttachID = "";
            _AttahName = "";
            _AttahPath = "";
            _BusinessID = "";
            _BelongUGuid = "";
        }
    }
}
