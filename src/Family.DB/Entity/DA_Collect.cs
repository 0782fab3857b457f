/*
 * Holds one record as plain data, each property passing through to its private field with no
 * validation. The constructor sets all eight string fields to "" so none is null on a new
 * instance; ID and SortNum start at 0 and both DateTime fields at DateTime.MinValue.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 收藏品表
    /// </summary>
    [Serializable]
    public class DA_Collect
    {
        /// <summary>
        /// With [Serializable], binary serialization captures the private fields by name, so
        /// renaming a field such as _ID changes the serialized form and can break reading data
        /// stored earlier.
        /// </summary>
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _CateGuid;
        public string CateGuid
        {
            get { return _CateGuid; }
            set { _CateGuid = value; }
        }

        private string _IGuid;
        public string IGuid
        {
            get { return _IGuid; }
            set { _IGuid = value; }
        }

        private string _BianHao;
        public string BianHao
        {
            get { return _BianHao; }
            set { _BianHao = value; }
        }

        private string _WuPingName;
        public string WuPingName
        {
            get { return _WuPingName; }
            set { _WuPingName = value; }
        }

        /// <summary>
        /// ShouCangJiaGe is typed as string, so it holds text exactly as given and no numeric
        /// format or range is checked here.
        /// </summary>
        private string _ShouCangJiaGe;
        public string ShouCangJiaGe
        {
            get { return _ShouCangJiaGe; }
            set { _ShouCangJiaGe = value; }
        }

        /// <summary>
        /// ShouCangDateTime cannot be null, so a record whose date was never assigned reads the
        /// same as one set to DateTime.MinValue.
        /// </summary>
        private DateTime _ShouCangDateTime;
        public DateTime ShouCangDateTime
        {
            get { return _ShouCangDateTime; }
            set { _ShouCangDateTime = value; }
        }

        private string _ShouCangJIngLi;
        public string ShouCangJIngLi
        {
            get { return _ShouCangJIngLi; }
            set { _ShouCangJIngLi = value; }
        }

        private string _BeiHouGuoShi;
        public string BeiHouGuoShi
        {
            get { return _BeiHouGuoShi; }
            set { _BeiHouGuoShi = value; }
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

        private string _BelongUGuid;
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }
        }

        public DA_Collect()
        {
            _CateGuid = "";
            _IGuid = "";
            _BianHao = "";
            _WuPingName = "";
            _ShouCangJiaGe = "";
            _ShouCangJIngLi = "";
            _BeiHouGuoShi = "";
            _BelongUGuid = "";
        }
    }
}
