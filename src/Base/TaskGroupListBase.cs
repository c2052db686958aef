/*
 * A list of TaskGroup items with a linear lookup by string Id.
 */
using CloudPublish.Model;
using System;
using System.Collections.Generic;

namespace CloudPublish.Base
{
    public class TaskGroupListBase : List<TaskGroup>
    {
        /// <summary>
        /// Returns the first item whose Id equals id, or null when none matches or the list is
        /// empty.
        /// </summary>
        public TaskGroup Find(String id)
        {
            TaskGroup item = null;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Id == id)
                {
                    item = this[i];
                    break;
                }
            }
            return item;
        }
    }
}
