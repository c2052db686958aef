/*
 * Serializable HouseTenant model that adds a shallow copy and two JSON outputs: one built by the
 * base ToJson using HouseTenantDict, and one from Newtonsoft serialization of the whole object.
 */
using System;
using CloudPublish.Base;

namespace CloudPublish.Model
{
    [Serializable]
    public class HouseTenant : HouseTenantBase
    {
        public HouseTenant()
            : base()
        {
        }

        public HouseTenant clone()
        {
            try
            {
                // MemberwiseClone makes a shallow copy, so reference-type fields stay shared with
                // the original. If copying throws, a fresh empty instance is returned.
                return (HouseTenant)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new HouseTenant();
            }
        }

        public string ToJson()
        {
            return base.ToJson(this, typeof(Dict.HouseTenantDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
    }
}
