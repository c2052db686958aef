/*
 * Column-name constants for system settings, including info price and info cost.
 */
namespace CloudPublish.Dict{
	public class SysSettingDict{

		public const string Id="Setting_Id";
		public const string InfoPrice="Setting_InfoPrice";
		public const string InfoCost="Setting_InfoCost";
	}
}
