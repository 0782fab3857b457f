/*
 * Holds one record of sixteen values (ten strings, four DateTime values and two ints) in a
 * serializable object. Every property is a plain get/set over its private field, so the class
 * keeps no rule linking its values, for example no check that YouXiaoRiQi falls after
 * BanFaDateTime.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// Binary serialization stores the private fields by name, so these sixteen fields, not the
    /// properties, define what a saved DA_Papers contains.
    /// </summary>
    [Serializable]
    public class DA_Papers
    {
        public DA_Papers()
        { }
        private int _ID;
        private string _CateGuid = "";
        private string _IGuid = "";
        private string _PaperType = "";
        private string _PaperClass = "";
        private string _PaperUName = "";
        private string _PaperNo = "";
        private string _PaperName = "";
        /// <summary>
        /// The four DateTime fields have no initializer and stay at DateTime.MinValue until set, so
        /// a record with a date left blank still reports a concrete value rather than an empty one.
        /// </summary>
        private DateTime _BanFaDateTime;
        private DateTime _HuoDeDateTime;
        private string _BanFaJiGou = "";
        private DateTime _YouXiaoRiQi;
        private string _BeiZhu = "";
        private DateTime _UploadDT;
        private int _SortNum;
        /// <summary>
        /// BelongUGuid starts as "" like the other strings, so an instance built with the
        /// parameterless constructor and never assigned this value carries an empty string here.
        /// </summary>
        private string _BelongUGuid = "";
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
        public string IGuid
        {
            get { return _IGuid; }
            set { _IGuid = value; }
        }
        public string PaperType
        {
            get { return _PaperType; }
            set { _PaperType = value; }
        }
        public string PaperClass
        {
            get { return _PaperClass; }
            set { _PaperClass = value; }
        }
        public string PaperUName
        {
            get { return _PaperUName; }
            set { _PaperUName = value; }
        }
        public string PaperNo
        {
            get { return _PaperNo; }
            set { _PaperNo = value; }
        }
        public string PaperName
        {
            get { return _PaperName; }
            set { _PaperName = value; }
        }
        public DateTime BanFaDateTime
        {
            get { return _BanFaDateTime; }
            set { _BanFaDateTime = value; }
        }
        public DateTime HuoDeDateTime
        {
            get { return _HuoDeDateTime; }
            set { _HuoDeDateTime = value; }
        }
        public string BanFaJiGou
        {
            get { return _BanFaJiGou; }
            set { _BanFaJiGou = value; }
        }
        public DateTime YouXiaoRiQi
        {
            get { return _YouXiaoRiQi; }
            set { _YouXiaoRiQi = value; }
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
        public string BelongUGuid
        {
            get { return _BelongUGuid; }
            set { _BelongUGuid = value; }
        }
    }
}
