/*
 * Adds JSON output to the extension field list by serializing the whole object with
 * Newtonsoft.Json.
 */
using dorvara.ext;
using CloudPublish.Base;

namespace CloudPublish.Model
{
	/// <summary>
	/// ExtensionFieldList
	/// </summary>
	public class ExtensionFieldList : ExtensionFieldListBase
	{
		public string toJSON()
		{
			return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
		}
	}
}
