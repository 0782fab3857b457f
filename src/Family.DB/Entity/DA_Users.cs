/*
 * Holds one record as read-write properties over private fields; the constructor sets the six
 * string properties to empty strings, so only ID, SortNum and LastLoginTime start at their type
 * defaults.
 */
using System;
using XD.Base;

namespace Family.DB.Entity
{
    [Serializable]
    public class DA_Users
    {
        /// <summary>
        /// These go through the setters, so a fresh instance reads "" rather than null for these
        /// strings until a caller assigns null explicitly.
        /// </summary>
        public DA_Users()
        {
            UGuid = "";
            DisplayName = "";
            Passwrd = "";
            LoginId = "";
            Mobile = "";
            Email = "";
        }

        public int ID
        {
            get { return id; }
            set { id=value;}
        }
        public string UGuid
        {
            get { return uGuid; }
            set { uGuid=value;}
        }
        public string DisplayName
        {
            get { return displayName; }
            set { displayName=value;}
        }
        public string Passwrd
        {
            get { return passwrd; }
            set { passwrd=value;}
        }
        /// <summary>
        /// Not set by the constructor, so it stays DateTime.MinValue until assigned.
        /// </summary>
        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime=value;}
        }
        public int SortNum
        {
            get { return sortNum; }
            set { sortNum=value;}
        }
        public string LoginId
        {
            get { return loginId; }
            set { loginId=value;}
        }
        public string Mobile
        {
            get { return mobile; }
            set { mobile=value;}
        }
        public string Email
        {
            get { return email; }
            set { email=value;}
        }
        /// <summary>
        /// Because of the Serializable attribute, field-based serializers read and write these
        /// private fields, not the properties.
        /// </summary>
        private Int32 id;
        private string uGuid;
        private string displayName;
        private string passwrd;
        private DateTime lastLoginTime;
        private int sortNum;
        private string loginId;
        private string mobile;
        private string email;
    }
}
