using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// Site集合基类
	/// </summary>
	public class SiteListBase: List<Site>
	{ 
		/// <summary>
		/// 根据Id查找
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>Site</returns>
		public Site Find(string id)
		{
			Site model = null;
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
