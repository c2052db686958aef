/*
 * Keeps a list of ExtField records and finds one by Id with a linear scan, returning the first
 * match or null.
 */
using System.Collections.Generic;
using CloudPublish.Model;

namespace CloudPublish.Base
{
    /// <summary>
    /// >ExtFieldList基类
    /// </summary>
    public class ExtFieldListBase : List<CloudPublish.Model.ExtField>
    {
        public CloudPublish.Model.ExtField Find(string id)
        {
            CloudPublish.Model.ExtField result = null;
            for (int i = 0; i < this.Count; i++)
            {
                // String == compares by value, so when Ids repeat the earliest entry wins.
                if (this[i].Id == id)
                {
                    result = this[i];
                    break;
                }
            }
            return result;
        }

    }

}
