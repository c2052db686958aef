/*
 * Serializable Withdraw model that adds a shallow copy and two JSON outputs: one built by the base
 * ToJson using WithdrawDict, and one from Newtonsoft serialization of the whole object.
 */
using System;
using CloudPublish.Base;

namespace CloudPublish.Model
{
    [Serializable]
    public class Withdraw : WithdrawBase
    {
        public Withdraw()
            : base()
        {
        }

        public Withdraw clone()
        {
            try
            {
                // This is a shallow copy. If copying throws, a new empty Withdraw is returned
                // instead.
                return (Withdraw)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new Withdraw();
            }
        }

        public string ToJson()
        {
            return base.ToJson(this, typeof(Dict.WithdrawDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
    }
}
