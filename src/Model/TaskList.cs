/*
 * Extends TaskListBase with toJSON, which serializes the whole collection through Newtonsoft's
 * JavaScriptConvert.
 */
using CloudPublish.Base;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    public class TaskList : TaskListBase
    {
        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
