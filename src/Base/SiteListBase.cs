/*
 * Holds Site objects as a list and adds lookup by Id.
 */
using CloudPublish.Model;
using System.Collections.Generic;

namespace CloudPublish.Base
{
    /// <summary>
    /// SiteListBase 的摘要说明。
    /// </summary>
    public class SiteListBase : List<Site>
    {

        /// <summary>
        /// Scans in order and returns the first Site whose Id equals id, or null when none match.
        /// </summary>
        public Site Find(string id)
        {
            Site result = null;
            for(int i = 0 ; i < this.Count; i ++)
            {
                if(this[i].Id == id) {
                    result = this[i];
                    break;
                }
            }
            return result;
        }
    }
}
