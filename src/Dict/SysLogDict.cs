using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using dorvara.Common;
namespace CloudPublish.Dict {
	/// <summary>
	/// Column-name constants for the system log. Callers use these constants to refer to each field
	/// instead of writing string literals.
	/// </summary>
	public  class SysLogDict {
					/// <summary>
		/// 日志ID
		/// </summary>
		public const string LogId = "LogId";
				/// <summary>
		/// 操作用户ID
		/// </summary>
		public const string UserId = "UserId";
		public const string Class = "Class";
				/// <summary>
		/// 操作
		/// </summary>
		public const string Operate = "Operate";
				/// <summary>
		/// 消息体
		/// </summary>
		public const string Message = "Message";
				/// <summary>
		/// 记录时间
		/// </summary>
		public const string CreateTime = "CreateTime";
				/// <summary>
		/// IP
		/// </summary>
		public const string IP = "IP";
				/// <summary>
		/// 对像类型
		/// </summary>
		public const string ObjType = "ObjType";
				/// <summary>
		/// 对像ID
		/// </summary>
		public const string ObjId = "ObjId";
				/// <summary>
		/// 所属用户授权ID
		/// </summary>
		public const string UserParentID = "UserParentID";
			}
		}
