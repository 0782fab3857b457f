/*
 * Carries one record of ten values in a serializable object whose properties pass straight through
 * to private fields; the setters do no validation, so any value, including null for the strings,
 * is stored as given.
 */
using System;

namespace Family.DB.Entity
{
    [Serializable]
    public class DA_LiCai
    {
        public DA_LiCai() { }
        private int _ID;
        private string _BelongUGuid = "";
        private string _IGuid = "";
        private string _FirstClassID = "";
        private string _SecondClassID = "";
        /// <summary>
        /// DateTime fields left unset hold default(DateTime), which is DateTime.MinValue and not
        /// the current time, so callers must set FDateTime and UploadDT themselves.
        /// </summary>
        private DateTime _FDateTime;
        /// <summary>
        /// Price uses decimal, which stores base-ten values such as 0.1 exactly, and it starts at 0
        /// when never assigned.
        /// </summary>
        private decimal _Price;
        private string _BeiZhu = "";
        private DateTime _UploadDT;
        /// <summary>
        /// SortNum and ID start at 0, so instances that never receive a value cannot be told apart
        /// by either.
        /// </summary>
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
        public string IGuid
        {
            get { return _IGuid; }
            set { _IGuid = value; }

        }
        public string FirstClassID
        {
            get { return _FirstClassID; }
            set { _FirstClassID = value; }

        }
        public string SecondClassID
        {
            get { return _SecondClassID; }
            set { _SecondClassID = value; }

        }
        public DateTime FDateTime
        {
            get { return _FDateTime; }
            set { _FDateTime = value; }

        }
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }

        }
        public string BeiZhu
        {
            get { return _BeiZhu; }
            set { _BeiZhu = value; }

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
