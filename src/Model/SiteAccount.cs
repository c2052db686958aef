/*
 * A serializable site account that adds cloning and two JSON forms to SiteAccountBase. ToJson
 * hands SiteAccountDict's type to the inherited ModelBase.ToJson, and toJSON uses Newtonsoft.Json
 * on the whole object.
 */
using System;
using System.Xml.Serialization;

namespace CloudPublish.Model
{
	/// <summary>
	/// 数据实体类 SiteAccount
	/// </summary>
	[Serializable()]
    public class SiteAccount : CloudPublish.Base.SiteAccountBase
    {

        public SiteAccount() { }
        /// <summary>
        ///拷贝
        /// </summary>
        /// <returns></returns>
        public SiteAccount clone()
        {
            // MemberwiseClone gives a shallow copy; the catch returns a new SiteAccount with all
            // properties at "".
            try
            {
                return (SiteAccount)MemberwiseClone();
            }
            catch (Exception)
            {
                return new SiteAccount();
            }
        }
        /// <summary>
        /// json城
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            return base.ToJson(this, typeof(CloudPublish.Dict.SiteAccountDict));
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
