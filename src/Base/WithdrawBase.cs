/*
 * Holds one record with an id, a user id, creation and finish times, an amount, a status, an
 * operator and a remark, each in a private field behind a virtual property that reads and writes
 * it with no checks. Times are kept as text and only the amount is numeric. The constructor starts
 * every text value as empty and the amount at zero, so a new object has no null fields until a
 * caller assigns one.
 */
using System.Web;
using Framework.Base;
using System.Data.Common;

namespace CloudPublish.Base
{
    /// <summary>
    /// Derives from ModelBase and adds only stored values. Any string or decimal is accepted as
    /// given, including a negative amount or a time in any format.
    /// </summary>
    public class WithdrawBase : ModelBase
    {
    
        private string _Id;
        private string _UserId;
        /// <summary>
        /// Creation and finish times are plain strings, so no parsing or date checking happens in
        /// this class.
        /// </summary>
        private string _CreateTime;
        /// <summary>
        /// The only numeric field; it is a decimal, so amounts are held without binary rounding.
        /// </summary>
        private decimal _Money;
        private string _Status;
        private string _Operator;
        private string _Remark;
        private string _FinishTime;

        /// <summary>
        /// The assignments run through the virtual setters, so an override in a subclass is called
        /// here, before that subclass's own constructor body. Empty strings rather than nulls let
        /// callers read any property of a fresh object without a null check.
        /// </summary>
        public WithdrawBase()
        {
            Id = "";
            UserId = "";
            CreateTime = "";
            Money = 0;
            Status = "";
            Operator = "";
            Remark = "";
            FinishTime = "";
        }

        /// <summary>
        /// 转账编号
        /// </summary>
        public virtual string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }
        /// <summary>
        /// 用户编号
        /// </summary>
        public virtual string UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }
        /// <summary>
        /// 转账时间
        /// </summary>
        public virtual string CreateTime
        {
            get
            {
                return _CreateTime;
            }
            set
            {
                _CreateTime = value;
            }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public virtual decimal Money
        {
            get
            {
                return _Money;
            }
            set
            {
                _Money = value;
            }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public virtual string Status
        {
            get
            {
            return _Status;
            }
            set
            {
                _Status  = value;
            }
        }
        /// <summary>
        /// 转账人
        /// </summary>
        public virtual string Operator
        {
            get
            {
                return _Operator;
            }
            set
            {
                _Operator = value;
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public virtual string Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
            }
        }
        /// <summary>
        /// 完成时间
        /// </summary>
        public virtual string FinishTime
        {
            get
            {
                return _FinishTime;
            }
            set
            {
                _FinishTime = value;
            }
        }
    }
}
