/*
 * Adds a lookup by string Id to a list of Employ records.
 */
using System.Runtime;
using System.Collections.Generic;

namespace CloudPublish.Base{
	/// <summary>
	/// EmployListBase
	/// </summary>
    public class EmployListBase : List<CloudPublish.Model.Employ>
    {
        /// <param name="id"></param>
        /// <returns></returns>
        public CloudPublish.Model.Employ Find(string id)
        {
            // Walks the list from index zero and keeps the first element whose Id equals id;
            // returns null when nothing matches or the list is empty, and duplicates after the
            // first are ignored.
            CloudPublish.Model.Employ model = null;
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
