/*
 * Task file model over TaskFileBase with no state of its own; it adds a shallow clone that falls
 * back to a new empty instance on failure, a TaskFileDict-keyed ToJson through the base helper,
 * and a toJSON that serializes the whole object with Newtonsoft.
 */
using System;
using dorvara.Json;
using CloudPublish.Dict;
using CloudPublish.Base;
namespace CloudPublish.Model
{
    /// <summary>
    /// 任务文件
    /// </summary>
    [Serializable]
    public class TaskFile : TaskFileBase
    {
        #region private key
                #endregion  

        #region initial
        public TaskFile()
        {
        }
        #endregion

        #region Clone Method
        public TaskFile clone()
        {
            try
            {
              return (TaskFile)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new TaskFile();;          
            };
        }
        #endregion

        #region Attributes
        public string ToJson()
        {
            return base.ToJson(this, typeof(TaskFileDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
        #endregion

    }
}
