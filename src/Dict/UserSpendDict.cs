namespace CloudPublish.Dict
{
    /// <summary>
    /// 用户花费 数据字典类 。 
    /// </summary>
    public class UserSpendDict
    {
        /// <summary>
        /// 编号
        /// </summary>
        public const string Id = "Spend_Id";
        /// <summary>
        /// 消费时间
        /// </summary>
        public const string CreateTime = "Spend_CreateTime";
        /// <summary>
        /// 用户编号
        /// </summary>
        public const string UserId = "Spend_UserId";
        /// <summary>
        /// 用户姓名
        /// </summary>
        public const string Name = "Spend_Name";
        /// <summary>
        /// 金额
        /// </summary>
        public const string Money = "Spend_Money";
    }
}
