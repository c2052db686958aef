/*
 * Holds ExtensionData records as a list and looks one up by Id, scanning from index zero.
 */
using System.Collections.Generic;
using CloudPublish.Model;

namespace CloudPublish.Base
{
    /// <summary>
    /// >ExtensionDataList基类
    /// </summary>
    public class ExtensionDataListBase : List<CloudPublish.Model.ExtensionData>
    {
        public CloudPublish.Model.ExtensionData Find(string id)
        {
            CloudPublish.Model.ExtensionData result = null;
            for (int i = 0; i < this.Count; i++)
            {
                // The loop stops at the first equal Id; an empty list or no match leaves result
                // null.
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
