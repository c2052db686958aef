/*
 * Serializable user spend model. clone makes a shallow MemberwiseClone copy, with an empty
 * instance on error; ToJson passes UserSpendDict to the base conversion, and toJSON uses Json.NET.
 */
namespace CloudPublish.Model{
	using CloudPublish.Base;
	using System;
	using CloudPublish.Dict;
	using Newtonsoft.Json;

    [Serializable]
	public class UserSpend : UserSpendBase{
		public UserSpend(){
		}
		public UserSpend clone(){
			try{
				return (UserSpend)this.MemberwiseClone();
			}catch(Exception ){
				return new UserSpend();
			}
		}
		public string ToJson() {
			return base.ToJson(this, typeof(CloudPublish.Dict.UserSpendDict));
		}
		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
