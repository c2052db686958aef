/*
 * A list of InfoFile items whose Find scans in list order and returns the first item whose Id
 * equals the given id, or null when none matches.
 */
using System.Collections.Generic;
using CloudPublish.Model;
using CloudPublish.Manager;

namespace CloudPublish.Base
{
    public class InfoFileListBase:List<InfoFile>
    {
        public InfoFile Find(string id) {
            InfoFile ret = null;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == id)
                {
                  ret = this[i];
                  break ;
                }
            }
            return ret;
        }


    }
}
