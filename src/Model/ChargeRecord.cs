/*
 * A serializable charge record that adds cloning and two JSON forms to ChargeRecordBase. ToJson
 * passes the instance and ChargeRecordDict's type to the inherited ModelBase.ToJson, while toJSON
 * serializes the object with Newtonsoft.Json.
 */
using System;
using System.Xml.Serialization;

namespace CloudPublish.Model
{
    #region DataContract
    /// <summary>
    /// 数据实体类 ChargeRecord
    /// </summary>
    [Serializable()]
    #endregion
    public class ChargeRecord : CloudPublish.Base.ChargeRecordBase
    {

        public ChargeRecord() { }
		private string _UserName = "";
		/// <summary>
		/// Hides the inherited virtual UserName instead of overriding it. A ChargeRecordBase
		/// reference therefore reads the base property, while a ChargeRecord reference reads
		/// _UserName.
		/// </summary>
		public string UserName
		{
			set{ _UserName = value;}
			get{return _UserName;}
		}

        /// <summary>
        ///拷贝
        /// </summary>
        /// <returns></returns>
        public ChargeRecord clone()
        {
            try
            {
                return (ChargeRecord)MemberwiseClone();
            }
            catch (Exception)
            {
                return new ChargeRecord();
            }
        }
        /// <summary>
        /// json城
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            return base.ToJson(this, typeof(CloudPublish.Dict.ChargeRecordDict));
        }

        /// <summary>
        ///JSON化处理
        /// </summary>
        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }

    }
}
