/*
 * Holds one system log record as ten private fields on Framework.Base.ModelBase, each with a
 * virtual pass-through property. The constructor sets strings to empty, LogId, ObjType and ObjId
 * to 0, and CreateTime to the local DateTime.Now. An entry inserted without an explicit CreateTime
 * is therefore stamped with the moment it was constructed. The Class property is backed by the
 * field logClass. SysLogDAL reads and writes these properties one column at a time under the same
 * names.
 */
using System;
using dorvara.data.sql;

namespace CloudPublish.Base
{
	/// <summary>
	/// sys_SysLog:DB操作类Base
	/// </summary>
	public class SysLogBase
		: Framework.Base.ModelBase
	{
		#region Model
		
		private int logId;
		private string userId;
		private string logClass;
		private string operate;
		private string message;
		private System.DateTime createTime;
		private string ip;
		private int objType;
		private int objId;
		private string userParentId;
		
		/// <summary>
		/// 构造器
		/// </summary>
		public SysLogBase()
		{
			this.LogId=0; 
			this.UserId=""; 
			this.Class=""; 
			this.Operate=""; 
			this.Message=""; 
			// Local time, not UTC, taken when the object is created rather than when it is saved.
			this.CreateTime=DateTime.Now; 
			this.IP=""; 
			this.ObjType=0; 
			this.ObjId=0; 
			this.UserParentID="";
		}
		
		public virtual int LogId
		{
			get { return logId; }
			set { logId = value; }
		}
		public virtual string UserId
		{
			get { return userId; }
			set { userId = value; }
		}
		public virtual string Class
		{
			get { return logClass; }
			set { logClass = value; }
		}
		public virtual string Operate
		{
			get { return operate; }
			set { operate = value; }
		}
		public virtual string Message
		{
			get { return message; }
			set { message = value; }
		}
		public virtual System.DateTime CreateTime
		{
			get { return createTime; }
			set { createTime = value; }
		}
		public virtual string IP
		{
			get { return ip; }
			set { ip = value; }
		}
		public virtual int ObjType
		{
			get { return objType; }
			set { objType = value; }
		}
		public virtual int ObjId
		{
			get { return objId; }
			set { objId = value; }
		}
		public virtual string UserParentID
		{
			get { return userParentId; }
			set { userParentId = value; }
		}
		#endregion
	}
}
