/*
 * Serializes the whole ElementBind list to a JSON string with Newtonsoft's JavaScriptConvert.
 */
namespace CloudPublish.Model{
    public class ElementBindList:CloudPublish.Base.ElementBindListBase{

        public string toJSON() {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }

    }
}
