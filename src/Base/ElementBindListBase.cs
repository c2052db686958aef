/*
 * Adds a lookup by string Id to a list of ElementBind records.
 */
using System.Collections.Generic;
namespace CloudPublish.Base{
	/// <summary>
	/// ElementBindListBase
	/// </summary>
	public class ElementBindListBase:List<CloudPublish.Model.ElementBind>
	{
		public CloudPublish.Model.ElementBind Find(string id)
        {
            // Returns the first ElementBind whose Id compares equal with ordinal ==, or null when
            // none does, including on an empty list; the scan is linear.
            CloudPublish.Model.ElementBind model = null;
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
