/*
 * Names the database columns for task file records, mapping each property name to its
 * File_-prefixed column.
 */
namespace CloudPublish.Dict 
{
    public class TaskFileDict
    {

	//FileId
		public const string Id = "File_Id";
	//FileCreateTime
		public const string CreateTime = "File_CreateTime";
	//FileFileType
		public const string FileType = "File_FileType";
	//FileTaskId
		public const string TaskId = "File_TaskId";
	//FileWakerId
		public const string WakerId = "File_WakerId";
	
	}
} 
