/*
 * Adds a lookup by string Id to a list of AdminUser records.
 */
using System.Runtime;
using System.Collections.Generic;
namespace CloudPublish.Base{
	/// <summary>
	/// AdminUserListBase
	/// </summary>
	public class AdminUserListBase:List<CloudPublish.Model.AdminUser>
	{
		/// <summary>
		/// Scans the list in index order and returns the first element whose Id equals id under
		/// ordinal string ==, or null when nothing matches or the list is empty; it overloads
		/// List's own Find(Predicate) and does not replace it.
		/// </summary>
		public CloudPublish.Model.AdminUser Find(string id)
        {
            CloudPublish.Model.AdminUser model = null;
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
