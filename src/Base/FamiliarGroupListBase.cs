/*
 * A list of FamiliarGroup items with a linear lookup by string Id.
 */
using CloudPublish.Model;
using System;
using System.Collections.Generic;

namespace CloudPublish.Base
{
    public class FamiliarGroupListBase : List<FamiliarGroup>
    {
        /// <summary>
        /// Scans from the start and returns the first item whose Id equals id, or null when none
        /// matches or the list is empty.
        /// </summary>
        public FamiliarGroup Find(String id)
        {
            FamiliarGroup item = null;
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
