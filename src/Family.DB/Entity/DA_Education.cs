/*
 * Holds one record as plain data with pass-through properties; the constructor sets its four
 * string fields to "" so they start non-null, while ID is 0 and BYRQ is DateTime.MinValue until
 * assigned.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 教育经历表
    /// </summary>
    [Serializable]
    public class DA_Education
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

        private string _EduUGuid;
        public string EduUGuid
        {
            get { return _EduUGuid; }
            set { _EduUGuid = value; }
        }

        private string _BYYX;
        public string BYYX
        {
            get { return _BYYX; }
            set { _BYYX = value; }
        }

        private string _ZY;
        public string ZY
        {
            get { return _ZY; }
            set { _ZY = value; }
        }

        /// <summary>
        /// BYRQ is a non-nullable DateTime, so a record whose BYRQ was never assigned holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _BYRQ;
        public DateTime BYRQ
        {
            get { return _BYRQ; }
            set { _BYRQ = value; }
        }
        public DA_Education()
        {
            _BelongUGuid="";
            _EduUGuid="";
            _BYYX="";
            _ZY="";
        }
    }
}
