/*
 * Holds one dated entry linked by the BelongUGuid and IGuid keys, as a plain serializable data
 * object. The constructor sets the five string properties to empty strings. ID, SortNum,
 * JLRDateTime and UploadDT keep their type defaults of 0 and DateTime.MinValue until assigned.
 * Each property passes values straight to its backing field without validation.
 */
using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 记念日名称
    /// </summary>
    [Serializable]
    public class DA_JiNianRi
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DA_JiNianRi()
        {
            this.BelongUGuid = "";
            this.IGuid = "";
            this.JLRTitle = "";
            this.JLRContent = "";
            this.JLRClassName = "";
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
        private string _belongUGuid;
        /// <summary>
        /// 隶属户
        /// </summary>
        public string BelongUGuid
        {
            get{ return _belongUGuid; }
            set{ _belongUGuid = value; }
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
        private string _jLRTitle;
        /// <summary>
        /// 纪念日标题
        /// </summary>
        public string JLRTitle
        {
            get{ return _jLRTitle; }
            set{ _jLRTitle = value; }
        }
        /// <summary>
        /// Nothing here checks this date against UploadDT or any range; an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _jLRDateTime;
        /// <summary>
        /// 纪念日日期
        /// </summary>
        public DateTime JLRDateTime
        {
            get{ return _jLRDateTime; }
            set{ _jLRDateTime = value; }
        }
        private string _jLRContent;
        /// <summary>
        /// 纪念日内容
        /// </summary>
        public string JLRContent
        {
            get{ return _jLRContent; }
            set{ _jLRContent = value; }
        }
        private string _jLRClassName;
        /// <summary>
        /// 纪念日类型
        /// </summary>
        public string JLRClassName
        {
            get{ return _jLRClassName; }
            set{ _jLRClassName = value; }
        }
        /// <summary>
        /// Nothing in this class updates it when other properties change; it holds whatever the
        /// caller last assigned.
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
        /// <summary>
        /// Defaults to 0, so records that are never given a value all share the same number and tie
        /// under any ordering on it.
        /// </summary>
        private int _sortNum;
        /// <summary>
        /// 序列号
        /// </summary>
        public int SortNum
        {
            get{ return _sortNum; }
            set{ _sortNum = value; }
        }
    }
}
