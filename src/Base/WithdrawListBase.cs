/*
 * List of Withdraw items with a linear Find by string id. Find returns the first item whose Id
 * equals the argument under ==. It returns null when no item matches or the list is empty.
 */
using System;
using System.Collections.Generic;
namespace CloudPublish.Base
{
	 /// <summary>
	 /// 提现申请列表Base类
	 /// </summary>
	public class WithdrawListBase:List<CloudPublish.Model.Withdraw>
	{
        /// <summary>
        /// 按条件查找匹配项
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public CloudPublish.Model.Withdraw Find(String id)
        {
            CloudPublish.Model.Withdraw foundItem = null;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Id == id)
                {
                    foundItem = this[i];
                    break;
                }
            }
            return foundItem;
        }
	}
}
