/*
 * Holds the column-name constants for Employ, each prefixed Employ_, which Employ.ToJson uses to
 * name fields.
 */
namespace CloudPublish.Dict
{
	/// <summary>
	/// Employ 的摘要说明
	/// </summary>
	public  class EmployDict
	{
		public const string Id="Employ_Id";
		public const string Person="Employ_Person";
		public const string Salary="Employ_Salary";
		public const string Province="Employ_Province";
		public const string City="Employ_City";
		public const string Area="Employ_Area";
		public const string College="Employ_College";
		
	}
}
