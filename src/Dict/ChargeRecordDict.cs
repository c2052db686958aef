/*
 * String constants giving each charge-record property a name formed as entity, underscore,
 * property; for example, PayMoney is "ChargeRecord_PayMoney".
 */
namespace CloudPublish.Dict
{
	public class ChargeRecordDict
	{
		public const string Id = "ChargeRecord_Id";
		public const string UserId = "ChargeRecord_UserId";
		public const string CreateTime = "ChargeRecord_CreateTime";
		public const string PayMoney = "ChargeRecord_PayMoney";
		public const string Source = "ChargeRecord_Source";
		public const string AdminId = "ChargeRecord_AdminId";
		public const string UserName = "ChargeRecord_UserName";
		public const string Status = "ChargeRecord_Status";
	}
}
