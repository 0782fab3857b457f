/*
 * Keeps one record of eight values in a serializable object, with each property a direct get/set
 * over a private field and no validation.
 */
using System;

namespace Family.DB.Entity
{
    [Serializable]
    public class DA_PhotoAlbum
    {
        public DA_PhotoAlbum() { }
        private int _ID;
        private string _CateGuid = "";
        private string _AlbumGuid = "";
        private string _AlbumName = "";
        /// <summary>
        /// _SortNum and _ID start at 0 and _UploadDT at DateTime.MinValue, because only the string
        /// fields have initializers.
        /// </summary>
        private int _SortNum;
        private string _BelongUGuid = "";
        private DateTime _UploadDT;
        /// <summary>
        /// Description defaults to "", so reading it on an instance that was never assigned one
        /// gives an empty string, not null.
        /// </summary>
        private string _Description = "";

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
        public string AlbumGuid
        {
            get { return _AlbumGuid; }
            set { _AlbumGuid = value; }

        }
        public string AlbumName
        {
            get { return _AlbumName; }
            set { _AlbumName = value; }

        }
        public int SortNum
        {
            get { return _SortNum; }
            set { _SortNum = value; }

        }
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }

        }
        public DateTime UploadDT
        {
            get { return _UploadDT; }
            set { _UploadDT = value; }

        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }

        }

    }
}
