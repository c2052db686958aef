/*
 * Column-name constants for the info folder table, used when composing SQL so that each
 * infoFolder_ column is spelled in one place.
 */
namespace CloudPublish.Dict
{
    /// <summary>
    /// 描述表的数据词典，此部分类似数据库中的数据词典
    /// 用于SQL组合时使用，相关说明以表为单位。
    /// </summary>
    public class InfoFolderDict
    {
        public const string Id = "infoFolder_Id";
        public const string Name = "infoFolder_Name";
        public const string UserId = "infoFolder_UserId";
        public const string CreateTime = "infoFolder_CreateTime";

        


    }
}
