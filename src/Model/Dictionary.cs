/*
 * A serializable DictionaryBase. It adds a shallow copy, which falls back to a fresh empty
 * instance if copying throws, and JSON output through the base ToJson keyed by DictionaryDict.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CloudPublish.Model;
using CloudPublish.Dict;
using CloudPublish.Base;
using dorvara.Common;
using dorvara.Json;

namespace CloudPublish.Model {
		
	
	[Serializable()]
	public class Dictionary : DictionaryBase {

			public Dictionary () {
			}
		
		public Dictionary clone() {
			try
			{
			    // MemberwiseClone copies field values, so the copy shares any referenced objects
			    // with the original.
			    return this.MemberwiseClone() as Dictionary; 
			}catch(System.Exception) {
				return new Dictionary ();
			}
		}
		
		public string ToJson() {
			return base.ToJson (this, typeof(DictionaryDict));
		}
	}
}
