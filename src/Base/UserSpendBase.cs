/*
 * Plain data holder for one spending record with Id, CreateTime, UserId, Name and Money, built on
 * the framework's ModelBase.
 */
namespace CloudPublish.Base
{
	/// <summary>
	/// UserSpendBase 的摘要说明。
	/// </summary>
	public class UserSpendBase:Framework.Base.ModelBase
	{
		private string _Id;
		/// <summary>
		/// CreateTime is kept as text, not a DateTime, so callers format and parse it themselves.
		/// </summary>
		private string _CreateTime;
		private string _UserId;
		private string _Name;
		private decimal _Money;

		//构造函数
		public UserSpendBase()
		{
			// Strings start empty and Money at zero, so a new instance never exposes null fields.
			this.Id = "";
			this.CreateTime = "";
			this.UserId = "";
			this.Name = "";
			this.Money = 0;
		}
		
		//属性：Id
		public virtual string Id
		{
			get 
			{ 
			return _Id;}
			set
			{
				_Id = value;
			}
		}
		
		//属性：CreateTime
		public virtual string CreateTime
		{
			get 
			{ 
			return _CreateTime;}
			set
			{
				_CreateTime = value;
			}
		}
		
		//属性：UserId
		public virtual string UserId
		{
			get 
			{ 
			return _UserId;}
			set
			{
				_UserId = value;
			}
		}
		
		//属性：Name
		public virtual string Name
		{
			get 
			{ 
			return _Name;}
			set
			{
				_Name = value;
			}
		}
		
		//属性：Money
		public virtual decimal Money
		{
			get 
			{ 
			return _Money;}
			set
			{
				_Money = value;
			}
		}

	}
}
