/*
 * Holds one record as plain data whose properties read and write their private fields directly;
 * the constructor sets the four string fields to "", while ID and SortNum keep their default of 0.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 代码表
    /// </summary>
    [Serializable]
    public class DA_Codes
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _IGuid;
        public string IGuid
        {
            get { return _IGuid; }
            set { _IGuid = value; }
        }

        private string _FirstClassName;
        public string FirstClassName
        {
            get { return _FirstClassName; }
            set { _FirstClassName = value; }
        }

        private string _SecondClassName;
        public string SecondClassName
        {
            get { return _SecondClassName; }
            set { _SecondClassName = value; }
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

        /// <summary>
        /// SortNum is not set here, so it stays 0, the int default, until a caller assigns it;
        /// callers need no null checks on the string properties of a fresh instance.
        /// </summary>
        public DA_Codes() 
        {
           _IGuid="";
           _FirstClassName="";
           _SecondClassName="";
           _BelongUGuid = ""; 
        }

    }
}
