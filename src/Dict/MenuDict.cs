namespace CloudPublish.Dict
{
    /// <summary>
    /// 菜单栏数据字典
    /// </summary>
    public class MenuDict
    {
        /// <summary>
        /// 主键
        /// </summary>
        public const string Id = "Mn_id";
        /// <summary>
        /// 名称
        /// </summary>
        public const string Name = "Mn_name";

        /// <summary>
        /// 图标
        /// </summary>
        public const string Icon = "Mn_icon";
        /// <summary>
        /// 打开地址
        /// </summary>
        public const string PageUrl = "Mn_pageUrl";
        /// <summary>
        /// 父菜单
        /// </summary>
        public const string ParentMenu = "Mn_parentMenu";
        /// <summary>
        /// 英文名称
        /// </summary>
        public const string Title = "Mn_title";
        /// <summary>
        /// 类型竖杆还是横杆
        /// </summary>
        public const string Type = "Mn_type";

        /// <summary>
        /// 排序号
        /// </summary>
        public const string Order = "Mn_order";
        /// <summary>
        /// 状态
        /// </summary>
        public const string Status = "Mn_Status";
        /// <summary>
        /// 角色
        /// </summary>
        public const string Right = "Mn_right";
        /// <summary>
        /// 自带样式
        /// </summary>
        public const string Css = "Mn_css";

        /// <summary>
        /// 产品线
        /// </summary>
        public const string ProductLine = "mn_productLine";

        /// <summary>
        /// 商店菜单
        /// </summary>
        public const string ShopMenu = "mn_shopMenu";
    }
}
