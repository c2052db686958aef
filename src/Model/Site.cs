/*
 * Site model over SiteBase that adds a login name held only in this class and defaulting to empty,
 * plus a shallow clone and two JSON forms: ToJson through the base helper with SiteDict, and
 * toJSON via Newtonsoft over the whole object.
 */
using System;
using dorvara.Json;
using CloudPublish.Dict;
using CloudPublish.Base;
using CloudPublish.Manager;
namespace CloudPublish.Model
{
    /// <summary>
    /// 站点
    /// </summary>
    [Serializable]
    public class Site : SiteBase
    {
        #region private key
                private string siteLoginName = "";
        #endregion  

        #region initial
        public Site()
        {
        }
        #endregion


        #region SiteLoginName
        public string SiteLoginName
        {
            get { return siteLoginName; }
            set { siteLoginName = value; }
        }
        #endregion
        #region Clone Method
        public Site clone()
        {
            try
            {
              // Copies every field, siteLoginName included; a new empty Site is returned if
              // cloning throws.
              return (Site)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new Site();;          
            };
        }
        #endregion

        #region Attributes
        public string ToJson()
        {
            return base.ToJson(this, typeof(SiteDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
        #endregion

    }
}
