/*
 * Model for an extension value that adds copying and two JSON forms to the base fields.
 */
using System;
using CloudPublish.Base;
using CloudPublish.Dict;

using Newtonsoft.Json;

namespace CloudPublish.Model
{
    [Serializable]
	public class ExtensionData: CloudPublish.Base.ExtensionDataBase
    {

		public ExtensionData()
        {
			
		}

		public ExtensionData clone() {
            try {
				// Shallow copy; the fields are immutable strings, so changing the copy leaves the
				// original untouched, and if copying throws a new empty instance comes back.
				return (ExtensionData)this.MemberwiseClone();
            }catch (Exception){
				return new ExtensionData();
			}
		}


        public string ToJson()
        {
            // Passes ExtensionDataDict so the inherited ToJson can use its column names.
            return ToJson(this, typeof(CloudPublish.Dict.ExtensionDataDict));
        }

				public string toJSON() {
				return JavaScriptConvert.SerializeObject(this);
				}
	}
}
