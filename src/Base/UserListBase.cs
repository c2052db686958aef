/*
 * Collection of User models whose Find scans in list order and returns the first User whose Id
 * equals the given string, or null.
 */
using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// User集合基类
	/// </summary>
	public class UserListBase: List<User>
	{ 
		/// <summary>
		/// 根据id查找
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>User</returns>
		public User Find(string id)
		{
			User model = null;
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
