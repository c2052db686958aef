/*
 * Model for a named group that adds copying and two JSON forms to the base fields.
 */
using System;
using CloudPublish.Base;
using CloudPublish.Dict;

using Newtonsoft.Json;

namespace CloudPublish.Model
{
    [Serializable]
	public class FamiliarGroup: CloudPublish.Base.FamiliarGroupBase
    {

		public FamiliarGroup()
        {
			
		}

		public FamiliarGroup clone() {
            try {
				// Shallow copy of the string fields; if copying throws, a new empty group is
				// returned instead.
				return (FamiliarGroup)this.MemberwiseClone();
            }catch (Exception){
				return new FamiliarGroup();
			}
		}


        public string ToJson()
        {
            return ToJson(this, typeof(CloudPublish.Dict.FamiliarGroupDict));
        }

				public string toJSON() {
				// Serializes the public properties under their property names with Newtonsoft, not
				// the Group_ column names.
				return JavaScriptConvert.SerializeObject(this);
				}
	}
}
