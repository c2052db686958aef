using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
namespace CloudPublish.Base 
{
	/// <summary>
	/// Task集合基类
	/// </summary>
	public class TaskListBase: List<Task>
	{ 
		/// <summary>
		/// 根据Id查找
		/// </summary>
		/// <param name="id">ID</param>
		/// <returns>Task</returns>
		public Task Find(string id)
		{
			Task model = null;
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
