/*
 * A city record with copy and JSON helpers. clone makes a shallow copy, falling back to an empty
 * City if copying throws. ToJson serializes through the base class using the CityDict column
 * names, and toJSON uses Newtonsoft directly.
 */
using System;
using CloudPublish.Dict;
using dorvara.data.sql;

namespace CloudPublish.Model{
	/// <summary>
	/// City
	/// </summary>
    [Serializable]
	public class City : CloudPublish.Base.CityBase{
		
		#region constructor 构造函数
        public City()
        {

        }
        #endregion

        #region clone

        public City clone()
        {
            try
            {
                 return (City)(this.MemberwiseClone());
            }
            catch (Exception)
            {
                return new City();
            }
        }

        #endregion
		#region ToJson
        public string ToJson() {
			return base.ToJson(this,typeof(CityDict));
		}
        #endregion
		
		#region JQuerySerialization
		
		public string toJSON(){			

			return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
		}
		#endregion
	}
}
