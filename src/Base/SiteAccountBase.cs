/*
 * Base data shape for a site account; the constructor starts all six string properties at "", so
 * none is null until a caller assigns one.
 */
namespace CloudPublish.Base
{
	/// <summary>
	/// 数据实体类 SiteAccount
	/// </summary>
	public class SiteAccountBase : Framework.Base.ModelBase
	{
		public SiteAccountBase()
        {
            this.Id = "";
            this.LoginName = "";
            this.Password = "";
            this.SiteId = "";
            this.UserId = "";
            this.Remark = "";
        }

	    public virtual string Id{get;set;}
		public virtual string LoginName{get;set;}
		public virtual string Password{get;set;}
		public virtual string SiteId{get;set;}
		public virtual string UserId{get;set;}
		public virtual string Remark{get;set;}
	}
}
