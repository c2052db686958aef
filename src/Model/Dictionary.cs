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
			    Dictionary o= this.MemberwiseClone() as Dictionary; 
			    return o; 
			}catch(System.Exception) {
				return new Dictionary ();
			}
		}
		
		public string ToJson() {
			return base.ToJson (this, typeof(DictionaryDict));
		}
	}
}
