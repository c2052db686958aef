/*
 * Column-name constants for the site folder table, used when composing SQL so that each
 * siteFolder_ column is spelled in one place.
 */
namespace CloudPublish.Dict
{
    /// <summary>
    /// 描述表的数据词典，此部分类似数据库中的数据词典
    /// 用于SQL组合时使用，相关说明以表为单位。
    /// </summary>
    public class SiteFolderDict
    {
        public const string Id = "siteFolder_Id";
        public const string Name = "siteFolder_Name";
        public const string UserId = "siteFolder_UserId";
        public const string CreateTime = "siteFolder_CreateTime";


    }
}
