/*
 * Adds a lookup by string Id to a list of BalanceRecord records, with nothing else beyond what
 * List provides.
 */
using System.Runtime;
using System.Collections.Generic;

namespace CloudPublish.Base{
	/// <summary>
	/// BalanceRecordListBase
	/// </summary>
    public class BalanceRecordListBase : List<CloudPublish.Model.BalanceRecord>
    {
        /// <param name="id"></param>
        /// <returns></returns>
        public CloudPublish.Model.BalanceRecord Find(string id)
        {
            // Stays null unless a match is found; the loop breaks at the first element whose Id
            // equals id, so later duplicates are never returned, and an empty list gives null.
            CloudPublish.Model.BalanceRecord model = null;
            for (int i = 0; i < this.Count; i ++)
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
