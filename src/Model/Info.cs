/*
 * Serializable Info model that adds a shallow copy and two JSON outputs: one built by the base
 * ToJson using InfoDict, and one from Newtonsoft serialization of the whole object.
 */
using System;
using CloudPublish.Base;

namespace CloudPublish.Model
{
    [Serializable]
    public class Info : InfoBase
    {
        public Info()
            : base()
        {
        }

        public Info clone()
        {
            try
            {
                // This is a shallow copy. If copying throws, a new empty Info is returned instead.
                return (Info)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new Info();
            }
        }

        public string ToJson()
        {
            return base.ToJson(this, typeof(Dict.InfoDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
    }
}
