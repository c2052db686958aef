/*
 * Column names for the User table, one constant per user property; callers use these strings
 * exactly as written.
 */
using System;
namespace CloudPublish.Dict
{
	/// <summary>
	/// 数据字典类 User 的摘要说明
	/// </summary>
	public class UserDict
	{
        public const string Id = "User_Id";
        public const string LoginName = "User_LoginName";
        public const string Password = "User_Password";
        public const string Status = "User_Status";
        public const string Mobile = "User_Mobile";
        public const string Email = "User_Email";
        public const string Money = "User_Money";
        public const string Type = "User_Type";
        public const string CreateTime = "User_CreateTime";
        public const string Source = "User_Source";
        public const string CompanyName = "User_CompanyName";
        public const string CompanyUrl = "User_CompanyUrl";
        public const string CompanyTel = "User_CompanyTel";
        public const string CompanyAddress = "User_CompanyAddress";
        public const string CompanyZip = "User_CompanyZip";
        public const string ValidDate = "User_ValidDate";
        public const string ReferId = "User_ReferId";
        /// <summary>
        /// RealName and Remark use the lower-case prefix user_, while every other constant uses
        /// User_. Keep each string as it is, since it is passed on verbatim wherever the constant
        /// is used.
        /// </summary>
        public const string RealName = "user_RealName";
        public const string Remark = "user_Remark";
        public const string OnlineTime = "User_OnlineTime";
        public const string OffenName = "User_OffenName";
        public const string OffenPassword = "User_OffenPassword";
        public const string CompanyProvince = "User_CompanyProvince";
        public const string CompanyCity = "User_CompanyCity";
        public const string CompanyBussiness = "User_CompanyBussiness";
        public const string CompanyEnglishName = "User_CompanyEnglishName";
        public const string Country = "User_Country";
	}

}
