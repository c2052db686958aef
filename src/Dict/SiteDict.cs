/*
 * Column names for the Site table, keyed by property name. Every value starts with lower-case
 * site_, unlike the capitalised prefixes of the SiteAccount and User dictionaries, where User has
 * two lower-case exceptions.
 */
namespace CloudPublish.Dict
{
	/// <summary>
	/// 数据字典类 Site 的摘要说明
	/// </summary>
	public class SiteDict
	{
        public const string Id = "site_Id";
        public const string Name = "site_Name";
        public const string Url = "site_Url";
        public const string Info = "site_Info";
        public const string UserId = "site_UserId";
        public const string CreateTime = "site_CreateTime";
        public const string FolderId = "site_FolderId";
        public const string RegisterUrl = "site_RegisterUrl";
        public const string LoginUrl = "site_LoginUrl";
        public const string PublishUrl = "site_PublishUrl";
	}

}
