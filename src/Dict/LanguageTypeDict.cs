/*
 * Column-name constants for language types, all with the "LanT_" prefix.
 */
namespace CloudPublish.Dict{
	public class LanguageTypeDict{
		public const string ID="LanT_ID";
		public const string Name="LanT_Name";
		public const string Remark="LanT_Remark";
		public const string Code="LanT_Code";

	}
}
