-- 家庭档案数据库建库脚本：数据库文件不存在时由 DBCommon.CreateDB 执行

CREATE TABLE DA_Users (ID INTEGER PRIMARY KEY AUTOINCREMENT, UGuid TEXT, DisplayName TEXT, Passwrd TEXT, LastLoginTime DATETIME, SortNum INT, LoginId TEXT, Mobile TEXT, Email TEXT);

CREATE TABLE DA_FamilyMembers (ID INTEGER PRIMARY KEY AUTOINCREMENT, CYGuid TEXT, DisplayName TEXT, Sex TEXT, BirthDay DATETIME, IdentityCard TEXT, ChengHu TEXT, BelongUGuid TEXT, SortNum INT, HisName TEXT, Mobile TEXT, Nation TEXT, BirthAdd TEXT, JiGuan TEXT, ZJXY TEXT, ZZMM TEXT, WHCD TEXT);

CREATE TABLE DA_Education (ID INTEGER PRIMARY KEY AUTOINCREMENT, BelongUGuid TEXT, EduUGuid TEXT, BYYX TEXT, ZY TEXT, BYRQ DATETIME);

CREATE TABLE DA_Health (ID INTEGER PRIMARY KEY AUTOINCREMENT, CateGuid TEXT, IGuid TEXT, CYName TEXT, JianYaoXinXi TEXT, JianChaXiangMu TEXT, JCDateTime DATETIME, JCAddress TEXT, JCResult TEXT, ZhiLiaoQK TEXT, Price DECIMAL, UploadDT DATETIME, SortNum INT, BelongUGuid TEXT);

CREATE TABLE DA_JiNianRi (ID INTEGER PRIMARY KEY AUTOINCREMENT, BelongUGuid TEXT, IGuid TEXT, JLRTitle TEXT, JLRDateTime DATETIME, JLRContent TEXT, JLRClassName TEXT, UploadDT DATETIME, SortNum INT);

CREATE TABLE DA_JobUser (ID INTEGER PRIMARY KEY AUTOINCREMENT, BelongUGuid TEXT, JobUGuid TEXT, JobUserName TEXT, ChengHu TEXT, UploadDT DATETIME, SortNum INT);

CREATE TABLE DA_JobList (ID INTEGER PRIMARY KEY AUTOINCREMENT, JobUGuid TEXT, IGuid TEXT, GongzuoDanWei TEXT, FromDateTime DATETIME, ToDateTime DATETIME, Address TEXT, ZhiWu TEXT, BeiZhu TEXT, UploadDT DATETIME, SortNum INT, BelongUGuid TEXT);

-- Price 用 REAL：整数金额也存成小数，sum(Price) 各行类型一致，DataTable 不会按首行的整数类型截掉角分
CREATE TABLE DA_LiCai (ID INTEGER PRIMARY KEY AUTOINCREMENT, BelongUGuid TEXT, IGuid TEXT, FirstClassID TEXT, SecondClassID TEXT, FDateTime DATETIME, Price REAL, BeiZhu TEXT, UploadDT DATETIME, SortNum INT);

CREATE TABLE DA_Collect (ID INTEGER PRIMARY KEY AUTOINCREMENT, CateGuid TEXT, IGuid TEXT, BianHao TEXT, WuPingName TEXT, ShouCangJiaGe TEXT, ShouCangDateTime DATETIME, ShouCangJIngLi TEXT, BeiHouGuoShi TEXT, UploadDT DATETIME, SortNum INT, BelongUGuid TEXT, BoolIsDelete TEXT);

CREATE TABLE DA_Codes (ID INTEGER PRIMARY KEY AUTOINCREMENT, IGuid TEXT, FirstClassName TEXT, SecondClassName TEXT, BelongUGuid TEXT, SortNum INT);

CREATE TABLE DA_CateGory (ID INTEGER PRIMARY KEY AUTOINCREMENT, CateGuid TEXT, CateName TEXT, BelongUGuid TEXT, SortNum INT, TreeLeaf INT, TypeName TEXT, ParentCateGuid TEXT);

CREATE TABLE DA_DaShiJi (ID INTEGER PRIMARY KEY AUTOINCREMENT, BelongUGuid TEXT, IGuid TEXT, DSJTitle TEXT, DSJDateTime DATETIME, DSJContent TEXT, DSJClassName TEXT, UploadDT DATETIME, SortNum INT, DataType TEXT);

CREATE TABLE DA_ZuoPinWenZhai (ID INTEGER PRIMARY KEY AUTOINCREMENT, BelongUGuid TEXT, IGuid TEXT, MingCheng TEXT, NianDu INT, ZuoZhe TEXT, XingChengDateTime DATETIME, FaBiaoDateTime DATETIME, FaBiaoKanWu TEXT, ChuBanDateTime DATETIME, ChuBanKanWu TEXT, UploadDT DATETIME, SortNum INT);

CREATE TABLE DA_Attah (ID INTEGER PRIMARY KEY AUTOINCREMENT, AttachID TEXT, AttahName TEXT, AttahPath TEXT, IsEncrpt INT, UploadDT DATETIME, BusinessID TEXT, FileLength INT, BelongUGuid TEXT);

CREATE TABLE DA_AlterLst (ID INTEGER PRIMARY KEY AUTOINCREMENT, AlterID TEXT, BelongUGuid TEXT, AlterTableName TEXT, AlterSourcGuid TEXT, OpType INT, IsHandled INT DEFAULT 0, AlterDT DATETIME);

CREATE TABLE DA_Papers (ID INTEGER PRIMARY KEY AUTOINCREMENT, CateGuid TEXT, IGuid TEXT, PaperType TEXT, PaperClass TEXT, PaperUName TEXT, PaperNo TEXT, PaperName TEXT, BanFaDateTime DATETIME, HuoDeDateTime DATETIME, BanFaJiGou TEXT, YouXiaoRiQi DATETIME, BeiZhu TEXT, UploadDT DATETIME, SortNum INT, BelongUGuid TEXT);

CREATE TABLE DA_TXLCateGory (ID INTEGER PRIMARY KEY AUTOINCREMENT, CateGuid TEXT, CateName TEXT, BelongUGuid TEXT, SortNum INT, ParentCateGuid TEXT, IsExist INT DEFAULT 1);

CREATE TABLE DA_TXLUser (ID INTEGER PRIMARY KEY AUTOINCREMENT, CateGuid TEXT, IGuid TEXT, XianShiName TEXT, Sex TEXT, Mobile TEXT, ZhiWu TEXT, JiaTDianhua TEXT, JiaTAddress TEXT, JiaTPostCode TEXT, GongsDianhua TEXT, GongsAddress TEXT, GongsPostCode TEXT, EMail TEXT, QQNumber TEXT, WeiXinNumber TEXT, BirthDay DATETIME, UploadDT DATETIME, SortNum INT, BelongUGuid TEXT);

CREATE TABLE DA_InfoManage (ID INTEGER PRIMARY KEY AUTOINCREMENT, InfoGuid TEXT, BelongUGuid TEXT, CateGoryUGuid TEXT, JH TEXT, TM TEXT, ZRZ TEXT, CWRQ DATETIME, Address TEXT, YS TEXT, BZ TEXT, Status TEXT, Relationship TEXT, OP TEXT, Photo TEXT);

CREATE TABLE S_Department (DGuid TEXT, DName TEXT, EnabledMark INT);

-- 相册
CREATE TABLE T_PhotoAlbum (ID INTEGER PRIMARY KEY AUTOINCREMENT, CateGuid TEXT, AlbumGuid TEXT, AlbumName TEXT, SortNum INT, BelongUGuid TEXT, UploadDT DATETIME, Description TEXT,
    ADD_UGUID TEXT, ADD_UNAME TEXT, ADD_UORGGUID TEXT, ADD_UORGNAME TEXT, ADD_UORGCODE TEXT, ADD_UYX TEXT, ADD_DT DATETIME,
    MODIFY_UGUID TEXT, MODIFY_UNAME TEXT, MODIFY_UORGGUID TEXT, MODIFY_UORGNAME TEXT, MODIFY_UORGCODE TEXT, MODIFY_UYX TEXT, MODIFY_DT DATETIME,
    DataIsValid INT, PhotoCount INT DEFAULT 0);

-- 照片
CREATE TABLE T_Photo (ID INTEGER PRIMARY KEY AUTOINCREMENT, AlbumGuid TEXT, PhotoGuid TEXT, PhotoName TEXT, FengBianl TEXT, LaiYuan TEXT, CameraXingHao TEXT, PaiSheDateTime DATETIME, PaiSheRenYuan TEXT, PaiSheAddress TEXT, Beizhu TEXT, tbAddress TEXT, UploadDT DATETIME, SortNum INT);

-- 照片标识
CREATE TABLE T_PhotoLogo (PhotoGuid TEXT, Logo TEXT);

-- 关系表：BelongUGuid 归属谁，InfoUGuid 那条数据的guid，InfoTableName 那个表
CREATE TABLE T_Relation (BelongUGuid TEXT, InfoUGuid TEXT, InfoTableName TEXT);

-- 系统用户：即本机的用户
CREATE VIEW T_SysUser AS SELECT UGuid, DisplayName AS UName, '' AS UorgGuid, '' AS UorgName, '' AS UorgCode FROM DA_Users;

CREATE VIEW S_User AS SELECT UGuid, DisplayName AS UName, '' AS DGuid, 1 AS EnabledMark FROM DA_Users;

-- 档案的参与人：与档案有关系的家庭成员
CREATE VIEW DA_JiBenRenKou AS
SELECT r.InfoUGuid AS DangAnGuid, f.CYGuid AS JM, f.DisplayName AS Name, f.Sex AS Sex,
    strftime('%Y','now','localtime') - strftime('%Y',f.BirthDay) - (strftime('%m-%d','now','localtime') < strftime('%m-%d',f.BirthDay)) AS Age,
    f.IdentityCard AS IDCardNo, f.SortNum AS SortCode
FROM T_Relation r INNER JOIN DA_FamilyMembers f ON f.CYGuid = r.BelongUGuid;
