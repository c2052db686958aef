/*
 * Extends CityListBase with toJSON, which serializes the whole collection through Newtonsoft's
 * JavaScriptConvert.
 */
using CloudPublish.Base;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    public class CityList : CityListBase
    {
        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
