/*
 * A concrete extension field model that adds copying and two JSON forms: ToJson goes through the
 * base class with ExtensionFieldDict, and toJSON goes through Newtonsoft.
 */
using System;
using CloudPublish.Base;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    // 扩展字段类
    [Serializable]
    public class ExtensionField : ExtensionFieldBase
    {
        public ExtensionField():base()
        {  }

        public ExtensionField clone()
        {
            try
            {
                // MemberwiseClone makes a shallow copy; if it throws, a default instance with
                // empty fields and Length 50 is returned instead.
                return  (ExtensionField)MemberwiseClone();
            }
            catch (Exception)
            {
                return new ExtensionField();
            }      
        }

        public string ToJson()
        {
            return base.ToJson(this,typeof(CloudPublish.Dict.ExtensionFieldDict));
        }

        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }

}
