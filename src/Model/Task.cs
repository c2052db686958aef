/*
 * A serializable TaskBase with a shallow MemberwiseClone copy, which falls back to a new empty
 * Task on error. It offers two JSON outputs: ToJson keyed by TaskDict, and toJSON through
 * JavaScriptConvert.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CloudPublish.Dict;
using CloudPublish.Base;
using dorvara.Common;
namespace CloudPublish.Model {
		
	
	[Serializable()]
	public class Task : TaskBase {

			public Task () {
			}
		
		public Task clone() {
			try
			{
			    return this.MemberwiseClone() as Task; 
			}catch(System.Exception) {
				return new Task ();
			}
		}
		
		public string ToJson() {
			return base.ToJson (this, typeof(TaskDict));
		}

		public string toJSON() {
			return JavaScriptConvert.SerializeObject (this);
		}
	}
}
