/*
 * Collection of Order models whose Find scans from the start and returns the first Order whose Id
 * equals the given string, or null.
 */
using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// Order集合基类
	/// </summary>
	public class OrderListBase: List<Order>
	{ 
		/// <summary>
		/// 根据id查找
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>Order</returns>
		public Order Find(string id)
		{
			Order model = null;
			for(int i=0;i<this.Count;i++)
			{
				if(this[i].Id==id )
				{ 
					model = this[i];
					break;
				}
			}

			return model;
		}
	} 
}
