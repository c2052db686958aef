/*
 * Holds one administrator record as eleven private fields on top of Framework.Base.ModelBase. Each
 * field has a virtual get/set property that does nothing but read or write it. The constructor
 * writes an empty string to every string property and 0 to Money, so a fresh instance has no null
 * strings. CreateTime and OnlineTime are plain strings, not dates, so their format is whatever the
 * caller stores. AdminUser derives from this class and adds cloning and JSON output.
 */
using System;

namespace CloudPublish.Base
{
	/// <summary>
	/// 管理员表Base
	/// </summary>
	public class AdminUserBase
		: Framework.Base.ModelBase
	{
		#region Model
		
		private string id;
		private string loginName;
		private string password;
		private string type;
		/// <summary>
		/// decimal stores money amounts without binary floating-point rounding.
		/// </summary>
		private decimal money;
		private string createTime;
		private string mobile;
		private string realName;
		private string email;
		private string onlineTime;
		private string referId;
		
		/// <summary>
		/// 构造器
		/// </summary>
		public AdminUserBase()
		{
			// The constructor assigns through the virtual properties, so an override in a subclass
			// also receives these starting values.
			this.Id=""; 
			this.LoginName=""; 
			this.Password=""; 
			this.Type=""; 
			this.Money=0; 
			this.CreateTime=""; 
			this.Mobile=""; 
			this.RealName=""; 
			this.Email=""; 
			this.OnlineTime=""; 
			this.ReferId="";
		}
		
		public virtual string Id
		{
			get { return id; }
			set { id = value; }
		}
		public virtual string LoginName
		{
			get { return loginName; }
			set { loginName = value; }
		}
		public virtual string Password
		{
			get { return password; }
			set { password = value; }
		}
		public virtual string Type
		{
			get { return type; }
			set { type = value; }
		}
		public virtual decimal Money
		{
			get { return money; }
			set { money = value; }
		}
		public virtual string CreateTime
		{
			get { return createTime; }
			set { createTime = value; }
		}
		public virtual string Mobile
		{
			get { return mobile; }
			set { mobile = value; }
		}
		public virtual string RealName
		{
			get { return realName; }
			set { realName = value; }
		}
		public virtual string Email
		{
			get { return email; }
			set { email = value; }
		}
		public virtual string OnlineTime
		{
			get { return onlineTime; }
			set { onlineTime = value; }
		}
		public virtual string ReferId
		{
			get { return referId; }
			set { referId = value; }
		}
		#endregion
	}
}
