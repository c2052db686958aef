/*
 * A list of SiteFolder whose Find scans by Id and returns the first match, or null when none
 * matches.
 */
using Framework;
using System.Collections.Generic;
using CloudPublish.Model;


namespace CloudPublish.Base {
	public class SiteFolderListBase : System.Collections.Generic.List<SiteFolder> {
		public SiteFolder Find(string id) {
			SiteFolder folder = null;
			for (int i = 0; i < this.Count; i++) {
				if (this[i].Id == id) {
					folder = this[i];
					break;
				}
			}
			return folder;
}
	}
}
