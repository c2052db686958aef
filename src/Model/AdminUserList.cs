/*
 * Subclass of AdminUserListBase that serializes itself to JSON with JavaScriptConvert.
 */
using CloudPublish.Base;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    /// <summary>
    /// >AdminUserList子类
    /// </summary>
    public class AdminUserList : AdminUserListBase
    {

        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
