using System;
using Framework;


namespace CloudPublish.Model {

	[Serializable]
	public class SiteFolder : Base.SiteFolderBase{
		public SiteFolder()
			: base() {
		}

		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public SiteFolder clone() {
			// MemberwiseClone gives a shallow copy; every field here is a string. On failure, a
			// new empty folder is returned.
			try {
				return (SiteFolder)(this.MemberwiseClone());
			}
			catch (Exception e) {
				#region catch - exception handler
				e = null; // NO-OP
				return new SiteFolder();
				#endregion
			}
		} // clone

		public string toJSON() {
			return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);

		}

	} // class SiteFolder


} // end of namespace CloudPublish
