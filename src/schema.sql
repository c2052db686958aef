-- Schema of the CloudPublish database on MariaDB; loaded by the start command and CI.

CREATE TABLE IF NOT EXISTS cpp_AdminUser (
    admin_Id VARCHAR(64) NOT NULL,
    admin_LoginName VARCHAR(255) NULL,
    admin_Password VARCHAR(255) NULL,
    admin_Type VARCHAR(64) NULL,
    admin_money DECIMAL(18,2) NULL,
    admin_CreateTime VARCHAR(64) NULL,
    admin_Mobile VARCHAR(64) NULL,
    admin_RealName VARCHAR(255) NULL,
    admin_Email VARCHAR(255) NULL,
    admin_OnlineTime VARCHAR(64) NULL,
    admin_ReferId VARCHAR(64) NULL,
    PRIMARY KEY (admin_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_BalanceRecord (
    Balance_Id VARCHAR(64) NOT NULL,
    Balance_UserId VARCHAR(64) NULL,
    Balance_Money DECIMAL(18,2) NULL,
    Balance_CreateTime VARCHAR(64) NULL,
    Balance_AdminUserId VARCHAR(64) NULL,
    Balance_Remark TEXT NULL,
    Balance_Source VARCHAR(64) NULL,
    Balance_Status VARCHAR(64) NULL,
    PRIMARY KEY (Balance_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_ChargeRecord (
    ChargeRecord_Id VARCHAR(64) NOT NULL,
    ChargeRecord_UserId VARCHAR(64) NULL,
    ChargeRecord_CreateTime VARCHAR(64) NULL,
    ChargeRecord_PayMoney DECIMAL(18,2) NULL,
    ChargeRecord_Source VARCHAR(64) NULL,
    ChargeRecord_AdminId VARCHAR(64) NULL,
    ChargeRecord_UserName VARCHAR(255) NULL,
    ChargeRecord_Status VARCHAR(64) NULL,
    PRIMARY KEY (ChargeRecord_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_ElementBind (
    Element_Id VARCHAR(64) NOT NULL,
    Element_ElementId VARCHAR(255) NULL,
    Element_Name VARCHAR(255) NULL,
    Element_Value TEXT NULL,
    Element_Src VARCHAR(255) NULL,
    Element_TagName VARCHAR(64) NULL,
    Element_Type VARCHAR(64) NULL,
    Element_BindField VARCHAR(255) NULL,
    Element_PageId VARCHAR(64) NULL,
    Element_IsClassify INT NULL,
    Element_SiteId VARCHAR(64) NULL,
    Element_ImgId VARCHAR(64) NULL,
    PRIMARY KEY (Element_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_Employ (
    Employ_Id VARCHAR(64) NOT NULL,
    Employ_Person INT NULL,
    Employ_Salary INT NULL,
    Employ_Province VARCHAR(255) NULL,
    Employ_City VARCHAR(255) NULL,
    Employ_Area BLOB NULL,
    Employ_College VARCHAR(255) NULL,
    PRIMARY KEY (Employ_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_HouseTenant (
    House_Id VARCHAR(64) NOT NULL,
    House_TenantType VARCHAR(64) NULL,
    House_AreaName VARCHAR(255) NULL,
    House_Address VARCHAR(255) NULL,
    House_Floor VARCHAR(64) NULL,
    House_RoomCount INT NULL,
    House_LivingRoom INT NULL,
    House_BathRoom INT NULL,
    House_Area DECIMAL(18,2) NULL,
    House_Decoration VARCHAR(64) NULL,
    House_Type VARCHAR(64) NULL,
    House_Direction VARCHAR(64) NULL,
    House_DepositType VARCHAR(64) NULL,
    House_Series VARCHAR(255) NULL,
    PRIMARY KEY (House_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_Info (
    Info_Id VARCHAR(64) NOT NULL,
    Info_Title VARCHAR(255) NULL,
    Info_Content TEXT NULL,
    Info_CreateTime VARCHAR(64) NULL,
    Info_UserId VARCHAR(64) NULL,
    Info_FolderId VARCHAR(64) NULL,
    Info_Price VARCHAR(64) NULL,
    Info_Category VARCHAR(64) NULL,
    Info_Type VARCHAR(64) NULL,
    Info_PublishTime VARCHAR(64) NULL,
    PRIMARY KEY (Info_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_InfoFile (
    File_Id VARCHAR(64) NOT NULL,
    File_Name VARCHAR(255) NULL,
    File_Size INT NULL,
    File_InfoId VARCHAR(64) NULL,
    PRIMARY KEY (File_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_InfoFolder (
    infoFolder_Id VARCHAR(64) NOT NULL,
    infoFolder_Name VARCHAR(255) NULL,
    infoFolder_UserId VARCHAR(64) NULL,
    infoFolder_CreateTime VARCHAR(64) NULL,
    PRIMARY KEY (infoFolder_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_Site (
    site_Id VARCHAR(64) NOT NULL,
    site_Name VARCHAR(255) NULL,
    site_Url VARCHAR(255) NULL,
    site_Info TEXT NULL,
    site_UserId VARCHAR(64) NULL,
    site_CreateTime VARCHAR(64) NULL,
    site_FolderId VARCHAR(64) NULL,
    site_RegisterUrl VARCHAR(255) NULL,
    site_LoginUrl VARCHAR(255) NULL,
    site_PublishUrl VARCHAR(255) NULL,
    PRIMARY KEY (site_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_SiteAccount (
    SiteAccount_Id VARCHAR(64) NOT NULL,
    SiteAccount_LoginName VARCHAR(255) NULL,
    SiteAccount_Password VARCHAR(255) NULL,
    SiteAccount_SiteId VARCHAR(64) NULL,
    SiteAccount_UserId VARCHAR(64) NULL,
    SiteAccount_Remark TEXT NULL,
    PRIMARY KEY (SiteAccount_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_SiteFolder (
    siteFolder_Id VARCHAR(64) NOT NULL,
    siteFolder_Name VARCHAR(255) NULL,
    siteFolder_UserId VARCHAR(64) NULL,
    siteFolder_CreateTime VARCHAR(64) NULL,
    PRIMARY KEY (siteFolder_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_SysSetting (
    Setting_Id VARCHAR(64) NOT NULL,
    Setting_InfoPrice DECIMAL(18,2) NULL,
    Setting_InfoCost DECIMAL(18,2) NULL,
    PRIMARY KEY (Setting_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_Task (
    task_Id VARCHAR(64) NOT NULL,
    task_GroupId VARCHAR(64) NULL,
    task_SiteId VARCHAR(64) NULL,
    task_SiteName VARCHAR(255) NULL,
    task_UserId VARCHAR(64) NULL,
    task_WakerId VARCHAR(64) NULL,
    task_CreateTime VARCHAR(64) NULL,
    task_WakerTime VARCHAR(64) NULL,
    task_Status VARCHAR(64) NULL,
    task_Remark TEXT NULL,
    task_WakerRemark TEXT NULL,
    task_ResultUrl VARCHAR(255) NULL,
    task_SummaryStatus VARCHAR(64) NULL,
    task_FinishTime VARCHAR(64) NULL,
    task_IsDelete INT NULL,
    task_Type VARCHAR(64) NULL,
    task_FigureStatus INT NULL,
    task_FigureId VARCHAR(64) NULL,
    PRIMARY KEY (task_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_TaskFile (
    File_Id VARCHAR(64) NOT NULL,
    File_CreateTime VARCHAR(64) NULL,
    File_FileType VARCHAR(64) NULL,
    File_TaskId VARCHAR(64) NULL,
    File_WakerId VARCHAR(64) NULL,
    PRIMARY KEY (File_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_TaskGroup (
    Group_Id VARCHAR(64) NOT NULL,
    Group_InfoId VARCHAR(64) NULL,
    Group_UserId VARCHAR(64) NULL,
    Group_CreateTime VARCHAR(64) NULL,
    Group_Status VARCHAR(64) NULL,
    Group_Remark TEXT NULL,
    Group_Title VARCHAR(255) NULL,
    Group_Progress VARCHAR(64) NULL,
    Group_Result TEXT NULL,
    Group_IsDelete INT NULL,
    PRIMARY KEY (Group_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_User (
    User_Id VARCHAR(64) NOT NULL,
    User_LoginName VARCHAR(255) NULL,
    User_Password VARCHAR(255) NULL,
    User_Status VARCHAR(64) NULL,
    User_Mobile VARCHAR(64) NULL,
    User_Email VARCHAR(255) NULL,
    User_Money DECIMAL(18,2) NULL,
    User_Type VARCHAR(64) NULL,
    User_CreateTime VARCHAR(64) NULL,
    User_Source VARCHAR(64) NULL,
    User_CompanyName VARCHAR(255) NULL,
    User_CompanyUrl VARCHAR(255) NULL,
    User_CompanyTel VARCHAR(64) NULL,
    User_CompanyAddress VARCHAR(255) NULL,
    User_CompanyZip VARCHAR(64) NULL,
    User_ValidDate VARCHAR(64) NULL,
    User_ReferId VARCHAR(64) NULL,
    user_RealName VARCHAR(255) NULL,
    user_Remark TEXT NULL,
    User_OnlineTime VARCHAR(64) NULL,
    User_OffenName VARCHAR(255) NULL,
    User_OffenPassword VARCHAR(255) NULL,
    User_CompanyProvince VARCHAR(255) NULL,
    User_CompanyCity VARCHAR(255) NULL,
    User_CompanyBussiness VARCHAR(255) NULL,
    User_CompanyEnglishName VARCHAR(255) NULL,
    User_Country VARCHAR(255) NULL,
    PRIMARY KEY (User_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_UserSpend (
    Spend_Id VARCHAR(64) NOT NULL,
    Spend_CreateTime VARCHAR(64) NULL,
    Spend_UserId VARCHAR(64) NULL,
    Spend_Name VARCHAR(255) NULL,
    Spend_Money DECIMAL(18,2) NULL,
    PRIMARY KEY (Spend_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS cpp_Withdraw (
    Withdraw_Id VARCHAR(64) NOT NULL,
    Withdraw_UserId VARCHAR(64) NULL,
    Withdraw_CreateTime VARCHAR(64) NULL,
    Withdraw_Money DECIMAL(18,2) NULL,
    Withdraw_Status VARCHAR(64) NULL,
    Withdraw_Operator VARCHAR(255) NULL,
    Withdraw_Remark TEXT NULL,
    Withdraw_FinishTime VARCHAR(64) NULL,
    PRIMARY KEY (Withdraw_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS ff_Familiar (
    Familiar_Id VARCHAR(64) NOT NULL,
    Familiar_BindField VARCHAR(255) NULL,
    Familiar_Label VARCHAR(255) NULL,
    Familiar_LabelCode TEXT NULL,
    Familiar_IdCode VARCHAR(255) NULL,
    Familiar_GroupId VARCHAR(64) NULL,
    Familiar_CreateTime VARCHAR(64) NULL,
    Familiar_IsValid INT NULL,
    PRIMARY KEY (Familiar_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS ff_FamiliarGroup (
    Group_Id VARCHAR(64) NOT NULL,
    Group_Name VARCHAR(255) NULL,
    Group_Language VARCHAR(64) NULL,
    PRIMARY KEY (Group_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS sys_city (
    c_id INT NOT NULL AUTO_INCREMENT,
    c_parent INT NULL,
    c_name VARCHAR(255) NULL,
    c_phone VARCHAR(64) NULL,
    c_zipcode VARCHAR(64) NULL,
    c_order INT NULL,
    c_del VARCHAR(64) NULL,
    c_code VARCHAR(64) NULL,
    PRIMARY KEY (c_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS sys_Dictionary (
    Dic_ID CHAR(36) NOT NULL,
    Dic_Key VARCHAR(255) NULL,
    Dic_Value TEXT NULL,
    PRIMARY KEY (Dic_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS Sys_ExtensionData (
    ed_Id VARCHAR(64) NOT NULL,
    ed_FieldId VARCHAR(64) NULL,
    ed_ObjectId VARCHAR(64) NULL,
    ed_Value TEXT NULL,
    PRIMARY KEY (ed_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS Sys_ExtensionField (
    ef_Id VARCHAR(64) NOT NULL,
    ef_FieldName VARCHAR(255) NULL,
    ef_FieldType VARCHAR(64) NULL,
    ef_Length INT NULL,
    ef_Default VARCHAR(255) NULL,
    ef_RelationId VARCHAR(64) NULL,
    PRIMARY KEY (ef_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS Sys_ExtField (
    ExtField_Id VARCHAR(64) NOT NULL,
    ExtField_Name VARCHAR(255) NULL,
    ExtField_FieldType VARCHAR(64) NULL,
    ExtField_Value TEXT NULL,
    ExtField_UserId VARCHAR(64) NULL,
    ExtField_ObjectId VARCHAR(64) NULL,
    PRIMARY KEY (ExtField_Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS sys_LanguageType (
    LanT_ID CHAR(36) NOT NULL,
    LanT_Name VARCHAR(255) NULL,
    LanT_Remark TEXT NULL,
    LanT_Code VARCHAR(64) NULL,
    PRIMARY KEY (LanT_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS sys_LanguageValus (
    Lan_ID CHAR(36) NOT NULL,
    Lan_Key VARCHAR(255) NULL,
    Lan_Value TEXT NULL,
    Lan_type CHAR(36) NULL,
    Lan_Remark TEXT NULL,
    PRIMARY KEY (Lan_ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS sys_menu (
    Mn_id VARCHAR(64) NOT NULL,
    Mn_name VARCHAR(255) NULL,
    Mn_icon VARCHAR(255) NULL,
    Mn_pageUrl VARCHAR(255) NULL,
    Mn_parentMenu VARCHAR(64) NULL,
    Mn_title VARCHAR(255) NULL,
    Mn_type INT NULL,
    Mn_order INT NULL,
    Mn_Status INT NULL,
    Mn_right VARCHAR(255) NULL,
    Mn_css VARCHAR(255) NULL,
    mn_productLine VARCHAR(64) NULL,
    mn_shopMenu INT NULL,
    PRIMARY KEY (Mn_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS sys_SysLog (
    LogId INT NOT NULL AUTO_INCREMENT,
    UserId VARCHAR(64) NULL,
    Class VARCHAR(255) NULL,
    Operate VARCHAR(255) NULL,
    Message TEXT NULL,
    CreateTime DATETIME NULL,
    IP VARCHAR(64) NULL,
    ObjType INT NULL,
    ObjId INT NULL,
    UserParentID VARCHAR(64) NULL,
    PRIMARY KEY (LogId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- LanguageValusManager.GetEntityListByTypeCode reads the texts with their language's code from this view
CREATE OR REPLACE VIEW LanguageView AS
    SELECT v.Lan_ID, v.Lan_Key, v.Lan_Value, v.Lan_type, v.Lan_Remark, t.LanT_Name, t.LanT_Code
    FROM sys_LanguageValus v JOIN sys_LanguageType t ON v.Lan_type = t.LanT_ID;

-- the default language type: LanguageTypeManager.GetDefaultType loads the type whose id is the empty Guid
INSERT IGNORE INTO sys_LanguageType (LanT_ID, LanT_Name, LanT_Code)
    VALUES ('00000000-0000-0000-0000-000000000000', '默认', 'default');
