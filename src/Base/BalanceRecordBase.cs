/*
 * Holds the stored columns of a balance (top-up) record as virtual properties over private fields:
 * the receiving user, a decimal amount, the time, the admin who entered it, and remark, source and
 * status texts. The constructor starts every string at empty and the amount at zero, so a new
 * record has no null fields before a facade fills it from a request.
 */
using Framework.Base;
namespace CloudPublish.Base
{
    /// <summary>
    /// 充值记录基类
    /// </summary>
    public class BalanceRecordBase : ModelBase
    {
        #region private member
        private string _Id; 
        private string _UserId; 
        /// <summary>
        /// Kept as decimal, so amounts added to a user's balance keep exact cents; a fresh record
        /// holds 0.
        /// </summary>
        private decimal _Money; 
        /// <summary>
        /// Stored as text, not as a date; the facade writes DateTime.Now.ToString() here, whose
        /// format follows the server's culture.
        /// </summary>
        private string _CreateTime; 
        private string _AdminUserId; 
        private string _Remark; 
        private string _Source; 
        private string _Status; 
        #endregion

        #region  Attributes
        /// <summary>
        /// Id 
        /// </summary>
        public virtual string Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }
        /// <summary>
        /// 用户ID 
        /// </summary>
        public virtual string UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }
        /// <summary>
        /// 金额 
        /// </summary>
        public virtual decimal Money
        {
            get { return this._Money; }
            set { this._Money = value; }
        }
        /// <summary>
        /// 交易时间 
        /// </summary>
        public virtual string CreateTime
        {
            get { return this._CreateTime; }
            set { this._CreateTime = value; }
        }
        /// <summary>
        /// AdminUserId 
        /// </summary>
        public virtual string AdminUserId
        {
            get { return this._AdminUserId; }
            set { this._AdminUserId = value; }
        }
        /// <summary>
        /// Remark 
        /// </summary>
        public virtual string Remark
        {
            get { return this._Remark; }
            set { this._Remark = value; }
        }
        /// <summary>
        /// Source 
        /// </summary>
        public virtual string Source
        {
            get { return this._Source; }
            set { this._Source = value; }
        }
        /// <summary>
        /// Status 
        /// </summary>
        public virtual string Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Values are assigned through the virtual properties rather than the fields, so an
        /// override in a subclass runs during construction.
        /// </summary>
        public BalanceRecordBase()
        {
            Id="";
            UserId="";
            Money=0;
            CreateTime="";
            AdminUserId="";
            Remark="";
            Source="";
            Status="";
                    }
        #endregion
    }
    
}
