/*
 * Holds one record keyed by JobUGuid and linked through IGuid and BelongUGuid, as a plain
 * serializable data object. The constructor sets all seven string properties to empty strings. ID
 * and SortNum keep 0, and the three DateTime properties keep DateTime.MinValue until assigned.
 * Each property reads and writes its backing field with no validation, so a caller can set null or
 * any date pair.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// Runtime serializers that honour this attribute write the private backing fields, so renaming
    /// a field changes the serialized form even if the property names stay the same.
    /// </summary>
    [Serializable]
    public class DA_JobList
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DA_JobList()
        {
            // BelongUGuid is set here as well, although it is declared after every other member;
            // member order has no effect on behaviour.
            this.JobUGuid = "";
            this.IGuid = "";
            this.GongzuoDanWei = "";
            this.Address = "";
            this.ZhiWu = "";
            this.BeiZhu = "";
            this.BelongUGuid = "";
        }
        private int _id;
        /// <summary>
        /// 主键
        /// </summary>
        public int ID
        {
            get{ return _id; }
            set{ _id = value; }
        }
        private string _jobUGuid;
        /// <summary>
        /// 工作Guid
        /// </summary>
        public string JobUGuid
        {
            get{ return _jobUGuid; }
            set{ _jobUGuid = value; }
        }
        private string _iGuid;
        /// <summary>
        /// 隶属个人
        /// </summary>
        public string IGuid
        {
            get{ return _iGuid; }
            set{ _iGuid = value; }
        }
        private string _gongzuoDanWei;
        /// <summary>
        /// 工作单位
        /// </summary>
        public string GongzuoDanWei
        {
            get{ return _gongzuoDanWei; }
            set{ _gongzuoDanWei = value; }
        }
        /// <summary>
        /// FromDateTime and ToDateTime are independent. Neither setter checks that the start comes
        /// before the end, and both read DateTime.MinValue until they are set.
        /// </summary>
        private DateTime _fromDateTime;
        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime FromDateTime
        {
            get{ return _fromDateTime; }
            set{ _fromDateTime = value; }
        }
        private DateTime _toDateTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime ToDateTime
        {
            get{ return _toDateTime; }
            set{ _toDateTime = value; }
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
        private string _zhiWu;
        /// <summary>
        /// 职务
        /// </summary>
        public string ZhiWu
        {
            get{ return _zhiWu; }
            set{ _zhiWu = value; }
        }
        private string _beiZhu;
        /// <summary>
        /// 备注
        /// </summary>
        public string BeiZhu
        {
            get{ return _beiZhu; }
            set{ _beiZhu = value; }
        }
        /// <summary>
        /// Left at DateTime.MinValue by the constructor, and no other setter in this class changes
        /// it.
        /// </summary>
        private DateTime _uploadDT;
        /// <summary>
        /// 上次操作时间
        /// </summary>
        public DateTime UploadDT
        {
            get{ return _uploadDT; }
            set{ _uploadDT = value; }
        }
        private int _sortNum;
        /// <summary>
        /// 序列号
        /// </summary>
        public int SortNum
        {
            get{ return _sortNum; }
            set{ _sortNum = value; }
        }
        /// <summary>
        /// Carries the same name as the BelongUGuid property in the other entity classes and, like
        /// them, starts as an empty string.
        /// </summary>
        private string _belongUGuid;
        /// <summary>
        /// 隶属户
        /// </summary>
        public string BelongUGuid
        {
            get{ return _belongUGuid; }
            set{ _belongUGuid = value; }
        }
    }

}
