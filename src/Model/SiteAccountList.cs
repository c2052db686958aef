/*
 * Serializes the whole SiteAccount list to a JSON string with JavaScriptConvert.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CloudPublish.Base;
namespace CloudPublish.Model {
				public class SiteAccountList : SiteAccountListBase
	{
		public string toJSON() {
				return JavaScriptConvert.SerializeObject (this);
		}
	}
	}
