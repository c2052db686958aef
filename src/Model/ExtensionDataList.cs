/*
 * An ExtensionData list with Id lookup from its base and a toJSON that serializes the whole list
 * through Newtonsoft.
 */
using CloudPublish.Base;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    /// <summary>
    /// >ExtensionDataList子类
    /// </summary>
    public class ExtensionDataList : ExtensionDataListBase
    {

        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
