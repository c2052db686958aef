/*
 * Adds Json.NET serialization of the whole list to the site folder list base.
 */
namespace CloudPublish.Model{
    using CloudPublish.Base;
    using Newtonsoft.Json;
	public class SiteFolderList : SiteFolderListBase 
	{
		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
