/*
 * Collects column names for a select list; ToString joins them with commas, or gives * when none
 * were added.
 */
using System.Collections.Generic;

namespace dorvara.data.sql
{
    /// <summary>
    /// 字段列表
    /// </summary>
    public class Fields
    {
        private List<string> list = new List<string>();

        public void Add(string field)
        {
            list.Add(field);
        }

        public override string ToString()
        {
            return list.Count == 0 ? "*" : string.Join(",", list);
        }
    }
}
