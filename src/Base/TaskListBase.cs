/*
 * Holds a list of Task entities and adds a linear lookup by Id that returns the first match, or
 * null when the list is empty or no Id matches.
 */
namespace CloudPublish.Base
{
    using System;
    using System.Collections.Generic;

    using CloudPublish.Model;

    /// <summary>
    /// 实体对象集合
    /// </summary>
    [Serializable]
    public class TaskListBase : List<Task>
    {
		
		/// <summary>
		///  按ID查找对象
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Task Find(string id)
        {
            Task model = null;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == id)
                {
                    model = this[i];
                    break;
                }
            }
            return model;
        }
    }
}
