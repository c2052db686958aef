/*
 * Adds Json.NET serialization of the whole list to the user spend list base.
 */
namespace CloudPublish.Model{
    using CloudPublish.Base;
	using Newtonsoft.Json;
	public class UserSpendList : UserSpendListBase {
		 public string toJSON()
		{
            return JavaScriptConvert.SerializeObject(this);
		}
	}
}
