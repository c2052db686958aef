using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// City集合基类
	/// </summary>
	public class CityListBase: List<City>
	{ 
		/// <summary>
		/// 根据ID查找
		/// </summary>
		/// <param name="id">主键，自动生成器</param>
		/// <returns>City</returns>
		public City Find(int id)
		{
			City model = null;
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
