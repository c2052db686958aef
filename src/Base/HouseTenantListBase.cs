/*
 * Collection of HouseTenant models that adds Find, a linear search returning the first element
 * whose Id string equals the given id, or null when none matches.
 */
using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// HouseTenant集合基类
	/// </summary>
	public class HouseTenantListBase: List<HouseTenant>
	{ 
		/// <summary>
		/// 根据Id查找
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>HouseTenant</returns>
		public HouseTenant Find(string id)
		{
			HouseTenant model = null;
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
