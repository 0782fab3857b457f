/*
 * Holds one record of thirteen values as read-write properties over private fields, with no checks
 * in any setter. The constructor gives the six string properties empty strings, while the four
 * DateTime values, NianDu, ID and SortNum keep their type defaults.
 */
using System;
using XD.Base;

namespace Family.DB.Entity
{
    [Serializable]
    public class DA_ZuoPinWenZhai
    {
        /// <summary>
        /// Each setter only stores its value, so assigning through the properties gives the same
        /// result as assigning the fields; a new instance therefore returns "" rather than null for
        /// these six strings until null is assigned.
        /// </summary>
        public DA_ZuoPinWenZhai()
        {
            BelongUGuid = "";
            IGuid = "";
            MingCheng = "";
            ZuoZhe = "";
            FaBiaoKanWu = "";
            ChuBanKanWu = "";
        }

        public int ID
        {
            get { return id; }
            set { id=value;}
        }
        public string BelongUGuid
        {
            get { return belongUGuid; }
            set { belongUGuid=value;}
        }
        public string IGuid
        {
            get { return iGuid; }
            set { iGuid=value;}
        }
        public string MingCheng
        {
            get { return mingCheng; }
            set { mingCheng=value;}
        }
        /// <summary>
        /// A plain int with no range check, so it reads zero until set and accepts negative values.
        /// </summary>
        public int NianDu
        {
            get { return nianDu; }
            set { nianDu=value;}
        }
        public string ZuoZhe
        {
            get { return zuoZhe; }
            set { zuoZhe=value;}
        }
        /// <summary>
        /// This and the other three DateTime properties read DateTime.MinValue until assigned,
        /// since the constructor leaves them out.
        /// </summary>
        public DateTime XingChengDateTime
        {
            get { return xingChengDateTime; }
            set { xingChengDateTime=value;}
        }
        public DateTime FaBiaoDateTime
        {
            get { return faBiaoDateTime; }
            set { faBiaoDateTime=value;}
        }
        public string FaBiaoKanWu
        {
            get { return faBiaoKanWu; }
            set { faBiaoKanWu=value;}
        }
        public DateTime ChuBanDateTime
        {
            get { return chuBanDateTime; }
            set { chuBanDateTime=value;}
        }
        public string ChuBanKanWu
        {
            get { return chuBanKanWu; }
            set { chuBanKanWu=value;}
        }
        public DateTime UploadDT
        {
            get { return uploadDT; }
            set { uploadDT=value;}
        }
        public int SortNum
        {
            get { return sortNum; }
            set { sortNum=value;}
        }
        private Int32 id;
        private string belongUGuid;
        private string iGuid;
        private string mingCheng;
        private int nianDu;
        private string zuoZhe;
        private DateTime xingChengDateTime;
        private DateTime faBiaoDateTime;
        private string faBiaoKanWu;
        private DateTime chuBanDateTime;
        private string chuBanKanWu;
        private DateTime uploadDT;
        private int sortNum;
    }
}
