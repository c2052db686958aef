/*
 * Names of database views, each qualified with the dbo schema and kept as constants so every query
 * uses the same spelling. They cover area and account bindings, account rights, person and proxy
 * accounts, device alarms, online state and last positions, orders, language, device clients and
 * logs.
 */
namespace CloudPublish.Dict{
	public class ViewDict{

		public const string AreaBindView = "dbo.AreaBindView";
		public const string AccountBindView = "dbo.AccountBindView";
		public const string DeviceAlarmView = "dbo.DeviceAlarmView";
		public const string AccountRightView = "dbo.AccountRightView";
		public const string PersonAccountView = "dbo.PersonAccountView";
		public const string ProxyPersonAccountView = "dbo.ProxyPersonAccountView";
		public const string AlarmView = "dbo.AlarmView";
		public const string LanguageView = "dbo.LanguageView";
		public const string OrderView = "dbo.OrderView";
		public const string DeviceOnlineView = "dbo.DeviceOnlineView";
		public const string LastPositionView = "dbo.LastPositionView";
		public const string DeviceClientView = "dbo.DeviceClientView";
		public const string ClientProxyUserView = "dbo.ClientProxyUserView";
		public const string DeviceAreaBindView = "dbo.DeviceAreaBindView";
		public const string LogView = "dbo.LogView";
	}
}
