/*
 * Holds one task group record over ModelBase: string fields for ids, owner, creation time, status
 * code, remark, title, progress and result, plus an integer IsDelete flag. Every member is a
 * virtual property over a private field, with no validation or conversion in the setters.
 */
using System;
using Framework;
using Newtonsoft.Json;
using Framework.Base;


namespace CloudPublish.Base {
	public class TaskGroupBase : ModelBase {

/// <summary>
/// TaskGroup
/// </summary>
		public TaskGroupBase() {
			// The constructor gives every string property an empty string and IsDelete zero, so a
			// new instance has no null members until a caller assigns one.
			Id = "";
			InfoId = "";
			UserId = "";
			CreateTime = "";
			Status = "";
			Remark = "";
			Title = "";
			// Progress and Result are plain strings, so this class places no format or range on
			// them.
			Progress = "";
			Result = "";
			IsDelete = 0;
		} //TaskGroup

		private string m_Id;
		virtual  public string Id {
			get { return m_Id; }
			set { m_Id = value; }
		}

/// <summary>
/// 内容模板
/// </summary>
		private string m_InfoId;
		virtual  public string InfoId {
			get { return m_InfoId; }
			set { m_InfoId = value; }
		}

		private string m_UserId;
		virtual  public string UserId {
			get { return m_UserId; }
			set { m_UserId = value; }
		}

		private string m_CreateTime;
		virtual  public string CreateTime {
			get { return m_CreateTime; }
			set { m_CreateTime = value; }
		}

/// <summary>
/// 状态码
/// </summary>
		private string m_Status;
		virtual  public string Status {
			get { return m_Status; }
			set { m_Status = value; }
		}

		private string m_Remark;
		virtual  public string Remark {
			get { return m_Remark; }
			set { m_Remark = value; }
		}

/// <summary>
/// 群发标题
/// </summary>
		private string m_Title;
		virtual  public string Title {
			get { return m_Title; }
			set { m_Title = value; }
		}

/// <summary>
/// 进度
/// </summary>
		private string m_Progress;
		virtual  public string Progress {
			get { return m_Progress; }
			set { m_Progress = value; }
		}

		private string m_Result;
		virtual  public string Result {
			get { return m_Result; }
			set { m_Result = value; }
		}

		/// <summary>
		/// IsDelete is the only non-string field; it starts at 0 from the constructor.
		/// </summary>
		private int m_IsDelete;
		virtual  public int IsDelete {
			get { return m_IsDelete; }
			set { m_IsDelete = value; }
		}
	}
}
