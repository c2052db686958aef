/*
 * Holds one task-file record as five string fields, each with a virtual pass-through property, on
 * Framework.Base.ModelBase. The constructor starts every field as an empty string, so none is
 * null. CreateTime is held as text, so its format depends entirely on whoever sets it.
 */
using dorvara.data.sql;

namespace CloudPublish.Base
{
	/// <summary>
	/// tk_File:用户文件DB操作类Base
	/// </summary>
	public class TaskFileBase
		: Framework.Base.ModelBase
	{
		#region Model
		
		private string id;
		private string createtime;
		private string filetype;
		private string taskid;
		private string wakerid;
		
		/// <summary>
		/// 构造器
		/// </summary>
		public TaskFileBase()
		{
			this.Id=""; 
			this.CreateTime=""; 
			this.FileType=""; 
			this.TaskId=""; 
			this.WakerId="";
		}
		
		public virtual string Id
		{
			get { return id; }
			set { id = value; }
		}
		public virtual string CreateTime
		{
			get { return createtime; }
			set { createtime = value; }
		}
		public virtual string FileType
		{
			get { return filetype; }
			set { filetype = value; }
		}
		public virtual string TaskId
		{
			get { return taskid; }
			set { taskid = value; }
		}
		public virtual string WakerId
		{
			get { return wakerid; }
			set { wakerid = value; }
		}
		#endregion
	}
}
