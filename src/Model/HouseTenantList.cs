/*
 * Adds Json.NET serialization of the whole list to the house tenant list base.
 */
namespace CloudPublish.Model{
    using CloudPublish.Base;
    using Newtonsoft.Json;
	public class HouseTenantList : HouseTenantListBase 
	{
		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
