/*
 * Defines the base task record. Nearly every field is a string, including the times, which are
 * kept as text rather than DateTime values. IsDelete and FigureStatus are ints. Each field is a
 * private backing field behind a virtual property, so derived classes such as Task can override
 * any accessor. The constructor sets every field, so a new instance never carries a null.
 */
using System;
using Framework.Base;

using CloudPublish.Model;
using CloudPublish.Manager;
namespace CloudPublish.Base
{
	
	public class TaskBase:ModelBase
	{
		/// <summary>
		/// Every string starts as "" and both ints start at 0. Code that reads a new Task can
		/// therefore test for "" instead of null. A property added later should be given a default
		/// here as well.
		/// </summary>
		public TaskBase()
		{
			this.Id = "";
			this.GroupId = "";
			this.SiteId = "";
			this.SiteName = "";
			this.UserId = "";
			this.WakerId = "";
			this.CreateTime = "";
			this.WakerTime = "";
			this.Status = "";
			this.Remark = "";
			this.WakerRemark = "";
			this.ResultUrl = "";
			this.SummaryStatus = "";
			this.FinishTime = "";
			// A plain int set to 0 here; the shown code assigns no other values.
			this.IsDelete = 0;
			this.Type = "";
			this.FigureStatus = 0;
			this.FigureId = "";

		}
		private string _id;
		public virtual string Id{
		get {return _id;}
		set {_id=value;}
		}
		private string _groupId;
		public virtual string GroupId{
		get {return _groupId;}
		set {_groupId=value;}
		}
		private string _siteId;
		public virtual string SiteId{
		get {return _siteId;}
		set {_siteId=value;}
		}
		private string _siteName;
		public virtual string SiteName{
		get {return _siteName;}
		set {_siteName=value;}
		}		
		private string _userId;
		public virtual string UserId{
		get {return _userId;}
		set {_userId=value;}
		}
		private string _wakerId;
		public virtual string WakerId{
		get {return _wakerId;}
		set {_wakerId=value;}
		}
		private string _createTime;
		public virtual string CreateTime{
		get {return _createTime;}
		set {_createTime=value;}
		}
		private string _wakerTime;
		public virtual string WakerTime{
		get {return _wakerTime;}
		set {_wakerTime=value;}
		}
		private string _status;
		public virtual string Status{
		get {return _status;}
		set {_status=value;}
		}
		private string _remark;
		public virtual string Remark{
		get {return _remark;}
		set {_remark=value;}
		}
		private string _wakerRemark;
		public virtual string WakerRemark{
		get {return _wakerRemark;}
		set {_wakerRemark=value;}
		}
		private string _resultUrl;
		public virtual string ResultUrl{
		get {return _resultUrl;}
		set {_resultUrl=value;}
		}
		private string _summaryStatus;
		public virtual string SummaryStatus{
		get {return _summaryStatus;}
		set {_summaryStatus=value;}
		}
		private string _finishTime;
		public virtual string FinishTime{
		get {return _finishTime;}
		set {_finishTime=value;}
		}
		private int _isDelete;
		public virtual int IsDelete{
		get {return _isDelete;}
		set {_isDelete=value;}
		}
		
		private string _type;
		public virtual string Type{
		get {return _type;}
		set {_type=value;}
		}
		private int _figureStatus;
		public virtual int FigureStatus{
		get {return _figureStatus;}
		set {_figureStatus=value;}
		}
		private string _figureId;
		public virtual string FigureId{
		get {return _figureId;}
		set {_figureId=value;}
		}
	}
	
}
