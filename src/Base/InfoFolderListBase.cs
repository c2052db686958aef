/*
 * Extends a list of InfoFolder items with a linear lookup by Id.
 */
using System.Collections.Generic;

namespace CloudPublish.Base
{

    /// <summary>
    /// 信息栏目列表
    /// </summary>		
    public class InfoFolderListBase : List<Model.InfoFolder>
    {
        /// <summary>
        /// Scans in list order and returns the first folder whose Id equals id by string ==, or
        /// null when none matches or the list is empty.
        /// </summary>
        public Model.InfoFolder Find(string id)
        {
            Model.InfoFolder folder = null;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == id)
                {
                    folder = this[i];
                    break;
                }
            }
            return folder;
        }
    }
}
