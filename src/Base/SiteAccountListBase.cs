/*
 * A list of SiteAccount items with a linear lookup by Id.
 */
using System.Collections.Generic;
using CloudPublish.Model;
namespace CloudPublish.Base {
			public class SiteAccountListBase : List<SiteAccount>  {
		/// <summary>
		/// 根据UID查询
		/// </summary>
		public SiteAccount Find(string id) {
			// Stays null unless a match is found. The scan stops at the first element whose Id
			// equals id, so when Ids repeat, the earliest one wins.
			SiteAccount account=null;
			for(int i=0;i<this.Count;i++) {
				if(this[i].Id == id) {
					account = this[i];
					break;
				}
			}
			return account;
		}
			}
		}
