/*
 * Holds one record's values as a plain serializable data object with no behaviour beyond storing
 * them. The constructor sets every string property to an empty string, so a new instance returns
 * no null strings until a caller assigns one. ID keeps 0 and CWRQ keeps DateTime.MinValue until
 * they are set. Each property reads and writes its private backing field directly, with no checks
 * or conversion, so callers own all validation.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 档案信息管理
    /// </summary>
    [Serializable]
    public class DA_InfoManage
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DA_InfoManage()
        {
            // Going through the setters here has the same effect as writing the fields, since each
            // setter stores its value unchanged; CWRQ is not touched because a DateTime cannot be
            // null.
            this.InfoGuid = "";
            this.BelongUGuid = "";
            this.CateGoryUGuid = "";
            this.JH = "";
            this.TM = "";
            this.ZRZ = "";
            this.Address = "";
            this.YS = "";
            this.BZ = "";
            this.Status = "";
        }
        /// <summary>
        /// Stays 0 after construction; nothing in this class assigns or generates it.
        /// </summary>
        private int _id;
        /// <summary>
        /// 主键
        /// </summary>
        public int ID
        {
            get{ return _id; }
            set{ _id = value; }
        }
        private string _infoGuid;
        /// <summary>
        /// 信息Guid
        /// </summary>
        public string InfoGuid
        {
            get{ return _infoGuid; }
            set{ _infoGuid = value; }
        }
        private string _belongUGuid;
        /// <summary>
        /// 隶属户Guid
        /// </summary>
        public string BelongUGuid
        {
            get{ return _belongUGuid; }
            set{ _belongUGuid = value; }
        }
        private string _categoryUGuid;
        /// <summary>
        /// 类别Guid
        /// </summary>
        public string CateGoryUGuid
        {
            get{ return _categoryUGuid; }
            set{ _categoryUGuid = value; }
        }
        private string _jH;
        /// <summary>
        /// 卷号
        /// </summary>
        public string JH
        {
            get{ return _jH; }
            set{ _jH = value; }
        }
        private string _tM;
        /// <summary>
        /// 条码
        /// </summary>
        public string TM
        {
            get{ return _tM; }
            set{ _tM = value; }
        }
        private string _zRZ;
        /// <summary>
        /// 责任者
        /// </summary>
        public string ZRZ
        {
            get{ return _zRZ; }
            set{ _zRZ = value; }
        }
        /// <summary>
        /// A record never given a date reads DateTime.MinValue, the zero value of DateTime.
        /// </summary>
        private DateTime _cWRQ;
        /// <summary>
        /// 存文日期
        /// </summary>
        public DateTime CWRQ
        {
            get{ return _cWRQ; }
            set{ _cWRQ = value; }
        }
        private string _address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get{ return _address; }
            set{ _address = value; }
        }
        /// <summary>
        /// Held as text, so nothing here parses it or checks it as a number.
        /// </summary>
        private string _yS;
        /// <summary>
        /// 页数
        /// </summary>
        public string YS
        {
            get{ return _yS; }
            set{ _yS = value; }
        }
        private string _bZ;
        /// <summary>
        /// 备注
        /// </summary>
        public string BZ
        {
            get{ return _bZ; }
            set{ _bZ = value; }
        }
        /// <summary>
        /// No set of allowed values is enforced; the setter accepts any string, including null,
        /// which replaces the empty default.
        /// </summary>
        private string _status;
        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get{ return _status; }
            set{ _status = value; }
        }
    }
}
