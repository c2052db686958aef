/*
 * Serializable extension field model. clone makes a shallow MemberwiseClone copy, with an empty
 * instance on error; ToJson passes ExtFieldDict to the base conversion, and toJSON uses Json.NET.
 */
namespace CloudPublish.Model{
	using CloudPublish.Base;
	using System;
	using CloudPublish.Dict;
	using Newtonsoft.Json;

    [Serializable]
	public class ExtField : ExtFieldBase{
		public ExtField(){
		}
		public ExtField clone(){
			try{
				return (ExtField)this.MemberwiseClone();
			}catch(Exception ){
				return new ExtField();
			}
		}
		public string ToJson() {
			return base.ToJson(this, typeof(CloudPublish.Dict.ExtFieldDict));
		}

		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
