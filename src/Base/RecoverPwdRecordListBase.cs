/*
 * Collection of RecoverPwdRecord models whose Find walks the list in order and returns the first
 * record whose Id equals the given string, or null when nothing matches.
 */
using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// RecoverPwdRecord集合基类
	/// </summary>
	public class RecoverPwdRecordListBase: List<RecoverPwdRecord>
	{ 
		/// <summary>
		/// 根据Id查找
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>RecoverPwdRecord</returns>
		public RecoverPwdRecord Find(string id)
		{
			RecoverPwdRecord model = null;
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
