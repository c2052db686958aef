/*
 * Base data shape for a charge record: the constructor sets every string property to "" and
 * PayMoney to 0, so a new instance has no null fields.
 */
namespace CloudPublish.Base
{
	/// <summary>
	/// 数据实体类 ChargeRecord
	/// </summary>
	public class ChargeRecordBase : Framework.Base.ModelBase
	{
		public ChargeRecordBase()
        {
            this.Id = "";
            this.UserId = "";
            this.CreateTime = "";
            this.PayMoney = 0;
            this.Source = "";
            this.AdminId = "";
            this.UserName = "";
            this.Status = "";
        }

	    public virtual string Id{get;set;}
		public virtual string UserId{get;set;}
		public virtual string CreateTime{get;set;}
		/// <summary>
		/// PayMoney is the only decimal property; every other one, CreateTime included, is a
		/// string.
		/// </summary>
		public virtual decimal PayMoney{get;set;}
		public virtual string Source{get;set;}
		public virtual string AdminId{get;set;}
		public virtual string UserName{get;set;}
		public virtual string Status{get;set;}
	}
}
