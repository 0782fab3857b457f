/*
 * Holds one record of seven values in a mutable, serializable object, where each public property
 * reads and writes its own private field with no checks or conversion.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// Binary serializers honouring this attribute write the private fields by name, so renaming or
    /// retyping a field changes the stored form and can break reading data saved earlier.
    /// </summary>
    [Serializable] 
    public class DA_JobUser
    {
        public DA_JobUser() { }
        private int _ID;
        /// <summary>
        /// String fields start as empty strings, so a new instance yields "" rather than null
        /// unless a caller assigns null.
        /// </summary>
        private string _BelongUGuid = "";
        private string _JobUGuid = "";
        private string _JobUserName = "";
        private string _ChengHu = "";
        private DateTime _UploadDT;
        private int _SortNum;


        public int ID
        {
            get { return _ID; }
            set { _ID = value; }

        }
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }

        }
        public string JobUGuid
        {
            get { return _JobUGuid; }
            set { _JobUGuid = value; }

        }
        public string JobUserName
        {
            get { return _JobUserName; }
            set { _JobUserName = value; }

        }
        public string ChengHu
        {
            get { return _ChengHu; }
            set { _ChengHu = value; }

        }
        public DateTime UploadDT
        {
            get { return _UploadDT; }
            set { _UploadDT = value; }

        }
        public int SortNum
        {
            get { return _SortNum; }
            set { _SortNum = value; }

        }

    }
}
