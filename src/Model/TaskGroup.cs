/*
 * Extends the task group record with two display fields, InfoName and SiteCount, and offers a
 * shallow copy and two JSON forms. The constructor stamps CreateTime with the current local time
 * as text, in the current culture's format, in place of the base's empty string.
 */
using System;
using Framework;
using CloudPublish.Dict;

namespace CloudPublish.Model {

	[Serializable]
	public class TaskGroup : Base.TaskGroupBase {
		public TaskGroup()
				: base() {
			IsDelete = 0;
			CreateTime = DateTime.Now.ToString();
			m_InfoName = "";
			m_SiteCount = 0;
		}

		private string m_InfoName = "";
		public string InfoName {
			get {
				return m_InfoName;
			}
			set {
				m_InfoName = value;
			}
		} //InfoName 


		private int m_SiteCount = 0;
		public int SiteCount {
			get {
				return m_SiteCount;
			}
			set {
				m_SiteCount = value;
			}
		}


		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public TaskGroup clone() {
			try {
				// MemberwiseClone makes a shallow copy; the catch returns a fresh default
				// TaskGroup instead.
				return (TaskGroup)(this.MemberwiseClone());
			}
			catch (Exception e) {
				#region catch - exception handler
				e = null; // NO-OP
				return new TaskGroup();
				#endregion
			}
		} // clone

		/// <summary>
		/// ToJson passes TaskGroupDict to a two-argument ToJson, while toJSON serializes the object
		/// with Newtonsoft's serializer.
		/// </summary>
		public string ToJson() {
			return ToJson(this, typeof (TaskGroupDict));
		}


		public string toJSON() {
			return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
		}

	} // class TaskGroup


} // end of namespace CloudPublish
