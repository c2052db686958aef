/*
 * A list of Menu objects that adds Find, a linear scan returning the first entry whose Id equals
 * the given id, or null when none matches.
 */
using System.Collections.Generic;
using CloudPublish.Model;

namespace CloudPublish.Base
{
    /// <summary>
    /// 此类可用于Web中显示对象值列表
    /// </summary>
    public class MenuListBase : List<CloudPublish.Model.Menu>
    {
        //查找指定ID的对象
        public Menu Find(string id)
        {
            Menu result = null;
            for (int i = 0; i < Count; i++)
            {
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
