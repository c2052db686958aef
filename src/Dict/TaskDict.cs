/*
 * Column names for the Task table, one constant per task property, all under the lower-case task_
 * prefix. The class holds only compile-time constants, so each use is replaced by the string
 * itself when the referencing code compiles. Changing a value therefore requires rebuilding that
 * code.
 */
using System;
namespace CloudPublish.Dict
{
	/// <summary>
	/// 数据字典类 Task 的摘要说明
	/// </summary>
	public class TaskDict
	{
        public const string Id = "task_Id";
        public const string GroupId = "task_GroupId";
        public const string SiteId = "task_SiteId";
        public const string SiteName = "task_SiteName";
        public const string UserId = "task_UserId";
        public const string WakerId = "task_WakerId";
        public const string CreateTime = "task_CreateTime";
        public const string WakerTime = "task_WakerTime";
        public const string Status = "task_Status";
        public const string Remark = "task_Remark";
        public const string WakerRemark = "task_WakerRemark";
        public const string ResultUrl = "task_ResultUrl";
        public const string SummaryStatus = "task_SummaryStatus";
        public const string FinishTime = "task_FinishTime";
        public const string IsDelete = "task_IsDelete";
        public const string Type = "task_Type";
        public const string FigureStatus = "task_FigureStatus";
        public const string FigureId = "task_FigureId";
	}

}
