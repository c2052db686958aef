/*
 * Serializes the whole list to a JSON string with Newtonsoft's JavaScriptConvert.
 */
using System;
using CloudPublish.Base;
using Newtonsoft.Json;
namespace CloudPublish.Model {
    public class EmployList : EmployListBase
    {
        public String toJSON() {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
