using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 家庭成员表
    /// </summary>
    [Serializable]
    public class DA_FamilyMembers
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DA_FamilyMembers()
        {
            // Every string property starts as an empty string rather than null, so a fresh member
            // can be read without null checks; the setters still accept null.
            this.CYGuid = "";
            this.DisplayName = "";
            this.Sex = "";
            this.IdentityCard = "";
            this.ChengHu = "";
            this.BelongUGuid = "";
            this.HisName = "";
            this.Mobile = "";
            this.Nation = "";
            this.BirthAdd = "";
            this.JiGuan = "";
            this.ZJXY = "";
            this.ZZMM = "";
            this.WHCD = "";
        }
        /// <summary>
        /// ID stays 0 until assigned; nothing in this class keeps it unique.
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
        /// <summary>
        /// Because the class is marked Serializable, field-based formatters store these private
        /// field names, so renaming a backing field breaks reading data saved under the old name.
        /// </summary>
        private string _cYGuid;
        /// <summary>
        /// 成员的Guid
        /// </summary>
        public string CYGuid
        {
            get{ return _cYGuid; }
            set{ _cYGuid = value; }
        }
        private string _displayName;
        /// <summary>
        /// 成员姓名
        /// </summary>
        public string DisplayName
        {
            get{ return _displayName; }
            set{ _displayName = value; }
        }
        private string _sex;
        /// <summary>
        /// 成员性别
        /// </summary>
        public string Sex
        {
            get{ return _sex; }
            set{ _sex = value; }
        }
        /// <summary>
        /// The constructor never sets BirthDay, so an unset birthday reads as DateTime.MinValue
        /// (0001-01-01); compare with that value to tell it from a real date.
        /// </summary>
        private DateTime _birthDay;
        /// <summary>
        /// 成员生日
        /// </summary>
        public DateTime BirthDay
        {
            get{ return _birthDay; }
            set{ _birthDay = value; }
        }
        private string _identityCard;
        /// <summary>
        /// 成员身份证号
        /// </summary>
        public string IdentityCard
        {
            get{ return _identityCard; }
            set{ _identityCard = value; }
        }
        private string _chengHu;
        /// <summary>
        /// 成员称呼
        /// </summary>
        public string ChengHu
        {
            get{ return _chengHu; }
            set{ _chengHu = value; }
        }
        /// <summary>
        /// The household link is held as plain text, not a Guid, so no format is checked and any
        /// string is accepted.
        /// </summary>
        private string _belongUGuid;
        /// <summary>
        /// 成员家庭Guid
        /// </summary>
        public string BelongUGuid
        {
            get{ return _belongUGuid; }
            set{ _belongUGuid = value; }
        }
        /// <summary>
        /// SortNum defaults to 0 when never assigned, so unsorted members all share the same
        /// position.
        /// </summary>
        private int _sortNum;
        /// <summary>
        /// 成员序列
        /// </summary>
        public int SortNum
        {
            get{ return _sortNum; }
            set{ _sortNum = value; }
        }
        private string _hisName;
        /// <summary>
        /// 其他名字
        /// </summary>
        public string HisName
        {
            get{ return _hisName; }
            set{ _hisName = value; }
        }
        private string _mobile;
        /// <summary>
        /// 成员联系电话
        /// </summary>
        public string Mobile
        {
            get{ return _mobile; }
            set{ _mobile = value; }
        }
        private string _nation;
        /// <summary>
        /// 民族
        /// </summary>
        public string Nation
        {
            get{ return _nation; }
            set{ _nation = value; }
        }
        private string _birthAdd;
        /// <summary>
        /// 出生地
        /// </summary>
        public string BirthAdd
        {
            get{ return _birthAdd; }
            set{ _birthAdd = value; }
        }
        private string _jiGuan;
        /// <summary>
        /// 籍贯
        /// </summary>
        public string JiGuan
        {
            get{ return _jiGuan; }
            set{ _jiGuan = value; }
        }
        private string _zJXY;
        /// <summary>
        /// 宗教信仰
        /// </summary>
        public string ZJXY
        {
            get{ return _zJXY; }
            set{ _zJXY = value; }
        }
        private string _zZMM;
        /// <summary>
        /// 政治面貌
        /// </summary>
        public string ZZMM
        {
            get{ return _zZMM; }
            set{ _zZMM = value; }
        }
        private string _wHCD;
        /// <summary>
        /// 文化程度
        /// </summary>
        public string WHCD
        {
            get{ return _wHCD; }
            set{ _wHCD = value; }
        }
    }
}
