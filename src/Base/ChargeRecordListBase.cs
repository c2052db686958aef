/*
 * A List<ChargeRecord> with a Find(string) overload for lookup by Id. Find checks items from index
 * 0 upward with string == and returns the first match, or null if none matches.
 */
using System.Collections.Generic;
using CloudPublish.Model;

namespace CloudPublish.Base
{
    /// <summary>
    /// 充值记录_集合基类
    /// </summary>
    public class ChargeRecordListBase : List<ChargeRecord>
    {
        /// <summary>
        /// 按编号查找
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>找不到返回null</returns>
        public ChargeRecord Find(string id)
        {
            ChargeRecord record = null;
            for (int n = 0; n < Count; n++)
            {
                // The comparison is ordinal and case-sensitive. A null id matches only a record
                // whose Id is also null.
                if (this[n].Id == id)
                {
                    record = this[n];
                    break;
                }
            }
            return record;
        }
    }
}
