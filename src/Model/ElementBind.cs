/*
 * Serializable element binding model. clone makes a shallow MemberwiseClone copy and falls back to
 * an empty instance on error; ToJson uses the base conversion with ElementBindDict, and toJSON
 * uses Json.NET.
 */
using System;
using CloudPublish.Dict;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    using CloudPublish.Base;
	[Serializable]
	public class ElementBind : ElementBindBase{
		public ElementBind(){
		}
		public ElementBind clone(){
			try{
				return (ElementBind)this.MemberwiseClone();
			}catch(Exception ){
				return new ElementBind();
			}
		}

		public string ToJson() {
			return base.ToJson(this, typeof(ElementBindDict));
		}

        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
	}
}
