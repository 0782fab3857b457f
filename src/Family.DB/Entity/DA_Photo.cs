/*
 * Stores one record of fourteen values (ten strings, two DateTime values and two ints) in a
 * serializable object whose properties copy values in and out of private fields unchanged.
 */
using System;

namespace Family.DB.Entity
{
    [Serializable]
    public class DA_Photo
    {
        /// <summary>
        /// The constructor adds nothing beyond the field initializers, so a new DA_Photo has ten
        /// empty strings, two DateTime.MinValue dates and zeros for ID and SortNum.
        /// </summary>
        public DA_Photo() { }
        private int _ID;
        private string _AlbumGuid = "";
        private string _PhotoGuid = "";
        private string _PhotoName = "";
        private string _FengBianl = "";
        private string _LaiYuan = "";
        private string _CameraXingHao = "";
        /// <summary>
        /// PaiSheDateTime is a separate value from UploadDT, and neither is filled automatically,
        /// so both keep DateTime.MinValue when a caller omits them.
        /// </summary>
        private DateTime _PaiSheDateTime;
        private string _PaiSheRenYuan = "";
        private string _PaiSheAddress = "";
        /// <summary>
        /// Beizhu and tbAddress keep the exact spelling and casing of their names, and any
        /// serializer that maps by property name sees them that way, so renaming either one changes
        /// the mapped name.
        /// </summary>
        private string _Beizhu = "";
        private string _tbAddress = "";
        private DateTime _UploadDT;
        private int _SortNum;


        public int ID
        {
            get { return _ID; }
            set { _ID = value; }

        }
        public string AlbumGuid
        {
            get { return _AlbumGuid; }
            set { _AlbumGuid = value; }

        }
        public string PhotoGuid
        {
            get { return _PhotoGuid; }
            set { _PhotoGuid = value; }

        }
        public string PhotoName
        {
            get { return _PhotoName; }
            set { _PhotoName = value; }

        }
        public string FengBianl
        {
            get { return _FengBianl; }
            set { _FengBianl = value; }

        }
        public string LaiYuan
        {
            get { return _LaiYuan; }
            set { _LaiYuan = value; }

        }
        public string CameraXingHao
        {
            get { return _CameraXingHao; }
            set { _CameraXingHao = value; }

        }
        public DateTime PaiSheDateTime
        {
            get { return _PaiSheDateTime; }
            set { _PaiSheDateTime = value; }

        }
        public string PaiSheRenYuan
        {
            get { return _PaiSheRenYuan; }
            set { _PaiSheRenYuan = value; }

        }
        public string PaiSheAddress
        {
            get { return _PaiSheAddress; }
            set { _PaiSheAddress = value; }

        }
        public string Beizhu
        {
            get { return _Beizhu; }
            set { _Beizhu = value; }

        }
        public string tbAddress
        {
            get { return _tbAddress; }
            set { _tbAddress = value; }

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
