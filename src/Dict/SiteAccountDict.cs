/*
 * Column names for the SiteAccount table, one per SiteAccountBase property; SiteAccount.ToJson
 * passes this class's type to ModelBase.ToJson.
 */
namespace CloudPublish.Dict
{
	/// <summary>
	/// 数据字典类 SiteAccount 的摘要说明
	/// </summary>
	public class SiteAccountDict
	{
        public const string Id = "SiteAccount_Id";
        public const string LoginName = "SiteAccount_LoginName";
        public const string Password = "SiteAccount_Password";
        public const string SiteId = "SiteAccount_SiteId";
        public const string UserId = "SiteAccount_UserId";
        public const string Remark = "SiteAccount_Remark";
	}








}
