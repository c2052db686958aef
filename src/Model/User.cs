/*
 * Serializable User model that adds a shallow copy and two JSON outputs: one built by the base
 * ToJson using UserDict, and one from Newtonsoft serialization of the whole object.
 */
using System;
using CloudPublish.Base;

namespace CloudPublish.Model
{
    [Serializable]
    public class User : UserBase
    {
        public User()
            : base()
        {
        }

        public User clone()
        {
            try
            {
                // This is a shallow copy. If copying throws, a new empty User is returned instead.
                return (User)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new User();
            }
        }

        public string ToJson()
        {
            return base.ToJson(this, typeof(Dict.UserDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
    }
}
