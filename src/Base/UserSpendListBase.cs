/*
 * Collection of UserSpend models whose Find returns the first element, in list order, whose Id
 * equals the given string, or null when none matches.
 */
using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// UserSpend集合基类
	/// </summary>
	public class UserSpendListBase: List<UserSpend>
	{ 
		/// <summary>
		/// 根据Id查找
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>UserSpend</returns>
		public UserSpend Find(string id)
		{
			UserSpend model = null;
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
