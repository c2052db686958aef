/*
 * Collection of SysLog entries whose Find returns the first entry whose integer LogId equals the
 * given value, or null when none does.
 */
using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// SysLog集合基类
	/// </summary>
	public class SysLogListBase: List<SysLog>
	{ 
		/// <summary>
		/// 根据LogId查找
		/// </summary>
		/// <param name="logId">操作ID</param>
		/// <returns>SysLog</returns>
		public SysLog Find(int logId)
		{
			SysLog model = null;
			for(int i=0;i<this.Count;i++)
			{
				if(this[i].LogId==logId )
				{ 
					model = this[i];
					break;
				}
			}

			return model;
		}
	} 
}
