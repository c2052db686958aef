/*
 * Adds Json.NET serialization of the whole list to the familiar group list base.
 */
namespace CloudPublish.Model{
    using CloudPublish.Base;
    using Newtonsoft.Json;
	public class FamiliarGroupList : FamiliarGroupListBase 
	{
		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
