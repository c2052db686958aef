/*
 * An info folder record with copy and JSON helpers. clone makes a shallow copy, which shares
 * reference-type fields with the original, and falls back to an empty InfoFolder if copying
 * throws. ToJson uses the base serializer with the InfoFolderDict column names, and toJSON uses
 * Newtonsoft directly.
 */
using System;
using CloudPublish.Dict;
using dorvara.data.sql;

namespace CloudPublish.Model{
	/// <summary>
	/// InfoFolder
	/// </summary>
    [Serializable]
	public class InfoFolder : CloudPublish.Base.InfoFolderBase{
		#region constructor 构造函数
        public InfoFolder()
        {

        }

        #endregion

        #region clone

        public InfoFolder clone()
        {
            try
            {
                 return (InfoFolder)(this.MemberwiseClone());
            }
            catch (Exception)
            {
                return new InfoFolder();
            }
        }

        #endregion
        #region ToJson
        public string ToJson() {
            return base.ToJson(this, typeof(InfoFolderDict));
        }
        #endregion
		
		#region JQuerySerialization
		
		public string toJSON(){			

			return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
		}
		#endregion
	}
}
