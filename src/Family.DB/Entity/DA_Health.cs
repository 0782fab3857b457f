using System;

namespace Family.DB.Entity
{
    /// <summary>
    /// 成员健康体检表
    /// </summary>
    [Serializable]
    public class DA_Health
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DA_Health()
        {
            // Strings begin empty rather than null; the DateTime fields and Price keep their type
            // defaults.
            this.CateGuid = "";
            this.IGuid = "";
            this.CYName = "";
            this.JianYaoXinXi = "";
            this.JianChaXiangMu = "";
            this.JCAddress = "";
            this.JCResult = "";
            this.ZhiLiaoQK = "";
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
        private string _cateGuid;
        /// <summary>
        /// 类别Guid
        /// </summary>
        public string CateGuid
        {
            get{ return _cateGuid; }
            set{ _cateGuid = value; }
        }
        /// <summary>
        /// IGuid and CYName are stored separately; nothing here keeps the name in step with the
        /// member the Guid points to.
        /// </summary>
        private string _iGuid;
        /// <summary>
        /// 成员Guid
        /// </summary>
        public string IGuid
        {
            get{ return _iGuid; }
            set{ _iGuid = value; }
        }
        private string _cYName;
        /// <summary>
        /// 成员名称
        /// </summary>
        public string CYName
        {
            get{ return _cYName; }
            set{ _cYName = value; }
        }
        private string _jianYaoXinXi;
        /// <summary>
        /// 建档摘要信息
        /// </summary>
        public string JianYaoXinXi
        {
            get{ return _jianYaoXinXi; }
            set{ _jianYaoXinXi = value; }
        }
        private string _jianChaXiangMu;
        /// <summary>
        /// 检查项目
        /// </summary>
        public string JianChaXiangMu
        {
            get{ return _jianChaXiangMu; }
            set{ _jianChaXiangMu = value; }
        }
        /// <summary>
        /// An unset check date stays DateTime.MinValue, the only way to tell a missing date from a
        /// real one.
        /// </summary>
        private DateTime _jCDateTime;
        /// <summary>
        /// 检查时间
        /// </summary>
        public DateTime JCDateTime
        {
            get{ return _jCDateTime; }
            set{ _jCDateTime = value; }
        }
        private string _jCAddress;
        /// <summary>
        /// 检查地点
        /// </summary>
        public string JCAddress
        {
            get{ return _jCAddress; }
            set{ _jCAddress = value; }
        }
        private string _jCResult;
        /// <summary>
        /// 成员检查结果
        /// </summary>
        public string JCResult
        {
            get{ return _jCResult; }
            set{ _jCResult = value; }
        }
        private string _zhiLiaoQK;
        /// <summary>
        /// 诊疗情况
        /// </summary>
        public string ZhiLiaoQK
        {
            get{ return _zhiLiaoQK; }
            set{ _zhiLiaoQK = value; }
        }
        /// <summary>
        /// Price is decimal, so an amount such as 12.30 keeps its exact digits with no binary
        /// rounding; an unset fee stays 0, indistinguishable from an explicit zero.
        /// </summary>
        private decimal _price;
        /// <summary>
        /// 费用
        /// </summary>
        public decimal Price
        {
            get{ return _price; }
            set{ _price = value; }
        }
        /// <summary>
        /// UploadDT is never stamped by this class; the saving code must set it, otherwise it stays
        /// DateTime.MinValue.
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
