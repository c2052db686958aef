/*
 * A folder model with four string properties. Each property is a virtual get/set over a private
 * field, so a subclass can override any of them.
 */
using Framework.Base;

namespace CloudPublish.Base
{
    /// <summary>
    /// 文件夹_基类
    /// </summary>
    public class InfoFolderBase : ModelBase
    {
        private string id;
        private string name;
        private string userId;
        private string createTime;

        /// <summary>
        /// 构造函数
        /// </summary>
        public InfoFolderBase()
        {
            // All four properties start as empty strings, so a new instance reads "" rather than
            // null until something assigns them. CreateTime is held as a string, not as a date.
            Id = "";
            Name = "";
            UserId = "";
            CreateTime = "";
        }

        /// <summary>
        /// 编号
        /// </summary>
        public virtual string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 用户编号
        /// </summary>
        public virtual string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual string CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
    }
}
