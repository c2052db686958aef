/*
 * List of Dictionary items with a linear Find by Guid ID. Find returns the first item whose ID
 * equals the argument, or null when no item matches or the list is empty.
 */
using System;
using System.Collections.Generic;
namespace CloudPublish.Base
{
	 /// <summary>
	 /// 字典项表列表Base类
	 /// </summary>
	public class DictionaryListBase:List<CloudPublish.Model.Dictionary>
	{
		    /// <summary>
        /// 按条件查找匹配项
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public CloudPublish.Model.Dictionary Find(Guid id)
		{
			CloudPublish.Model.Dictionary foundItem = null;
			for(int i=0;i < Count;i++)
			{
            	if(this[i].ID == id)
				{
					foundItem = this[i];
					break;
				}
			}
			return foundItem;
		}
	}
}
