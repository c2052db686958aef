/*
 * Adds Json.NET serialization of the whole list to the info folder list base.
 */
namespace CloudPublish.Model{
    using CloudPublish.Base;
    using Newtonsoft.Json;
	public class InfoFolderList : InfoFolderListBase 
	{
		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
