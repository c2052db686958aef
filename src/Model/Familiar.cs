/*
 * Concrete quick-fill entry built on FamiliarBase with no extra state; it adds a shallow clone and
 * two JSON forms, one keyed by FamiliarDict through the base helper and one from Newtonsoft
 * serialization of the whole object.
 */
using System;
using dorvara.Json;
using CloudPublish.Dict;
using CloudPublish.Base;
namespace CloudPublish.Model
{
    /// <summary>
    /// 快速填写字段
    /// </summary>
    [Serializable]
    public class Familiar : FamiliarBase
    {
        #region private key
                #endregion  

        #region initial
        public Familiar()
        {
        }
        #endregion

        #region Clone Method
        public Familiar clone()
        {
            try
            {
              // Falls back to a new empty entry if cloning throws.
              return (Familiar)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new Familiar();;          
            };
        }
        #endregion

        #region Attributes
        public string ToJson()
        {
            return base.ToJson(this, typeof(FamiliarDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
        #endregion

    }
}
