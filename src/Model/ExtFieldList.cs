/*
 * A list of ExtField records that takes its Id lookup from the base class and serializes itself to
 * JSON with Newtonsoft.
 */
using CloudPublish.Base;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    /// <summary>
    /// >ExtFieldList子类
    /// </summary>
    public class ExtFieldList : CloudPublish.Base.ExtFieldListBase
    {

        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
