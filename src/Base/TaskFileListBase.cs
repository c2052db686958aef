/*
 * A List<TaskFile> with a Find(string) overload. Find walks the items in order and returns the
 * first whose Id equals the argument under string ==. It returns null when the list is empty or
 * nothing matches.
 */
using System.Collections.Generic;
using CloudPublish.Model;

namespace CloudPublish.Base
{
    /// <summary>
    /// 任务文件_集合基类
    /// </summary>
    public class TaskFileListBase : List<TaskFile>
    {
        /// <summary>
        /// 按编号查找
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>找不到返回null</returns>
        public TaskFile Find(string id)
        {
            TaskFile file = null;
            for (int n = 0; n < Count; n++)
            {
                if (this[n].Id == id)
                {
                    file = this[n];
                    break;
                }
            }
            return file;
        }
    }
}
