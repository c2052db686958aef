namespace CloudPublish.Dict
{
    /// <summary>
    /// 转账 数据字典类 。 
    /// </summary>
    public class WithdrawDict
    {
        /// <summary>
        /// 转账编号
        /// </summary>
        public const string Id = "Withdraw_Id";
        /// <summary>
        /// 用户编号
        /// </summary>
        public const string UserId = "Withdraw_UserId";
        /// <summary>
        /// 转账时间
        /// </summary>
        public const string CreateTime = "Withdraw_CreateTime";
        /// <summary>
        /// 金额
        /// </summary>
        public const string Money = "Withdraw_Money";
        /// <summary>
        /// 状态
        /// </summary>
        public const string Status = "Withdraw_Status";
        /// <summary>
        /// 转账人
        /// </summary>
        public const string Operator = "Withdraw_Operator";
        /// <summary>
        /// 备注
        /// </summary>
        public const string Remark = "Withdraw_Remark";
        /// <summary>
        /// 完成时间
        /// </summary>
        public const string FinishTime = "Withdraw_FinishTime";
    }
}
