/*
 * Column names for the task group table. Every value uses the Group_ prefix rather than the class
 * name, so search for Group_ when tracing these columns in SQL text.
 */
using System;
namespace CloudPublish.Dict
{
	/// <summary>
	/// 数据字典类 TaskGroup 的摘要说明
	/// </summary>
	public class TaskGroupDict
	{
        public const string Id = "Group_Id";
        public const string InfoId = "Group_InfoId";
        public const string UserId = "Group_UserId";
        public const string CreateTime = "Group_CreateTime";
        public const string Status = "Group_Status";
        public const string Remark = "Group_Remark";
        public const string Title = "Group_Title";
        public const string Progress = "Group_Progress";
        public const string Result = "Group_Result";
        public const string IsDelete = "Group_IsDelete";
	}







}
