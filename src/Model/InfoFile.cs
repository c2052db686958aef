/*
 * Serializable attachment model. clone makes a shallow MemberwiseClone copy, with an empty
 * instance on error; ToJson passes InfoFileDict to the base conversion, and toJSON uses Json.NET.
 */
namespace CloudPublish.Model{
	using CloudPublish.Base;
	using System;
	using CloudPublish.Dict;
	using Newtonsoft.Json;

    [Serializable]
	public class InfoFile : InfoFileBase{
		public InfoFile(){
		}
		public InfoFile clone(){
			try{
				return (InfoFile)this.MemberwiseClone();
			}catch(Exception ){
				return new InfoFile();
			}
		}
		public string ToJson() {
			return base.ToJson(this, typeof(CloudPublish.Dict.InfoFileDict));
		}

		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
