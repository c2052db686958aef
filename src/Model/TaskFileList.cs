/*
 * Adds Json.NET serialization of the whole list to the task file list base.
 */
namespace CloudPublish.Model{
    using CloudPublish.Base;
    using Newtonsoft.Json;
	public class TaskFileList : TaskFileListBase 
	{
		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
