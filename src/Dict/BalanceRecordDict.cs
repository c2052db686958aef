using dorvara.validate;
namespace CloudPublish.Dict {
/// <summary>
/// 提现表
/// </summary>
public class BalanceRecordDict
{	
	/// <summary>
	/// 提现编码
	/// </summary>
	public const string Id="Balance_Id";
	
	/// <summary>
	/// 用户
	/// </summary>
	public const string UserId="Balance_UserId";
	
	/// <summary>
	/// 金额
	/// </summary>
	[validate ("必须填写或数字有误")]
	public const string Money="Balance_Money";
	
	/// <summary>
	/// 创建时间
	/// </summary>
	public const string CreateTime="Balance_CreateTime";
	
	/// <summary>
	/// 处理人
	/// </summary>
	public const string AdminUserId="Balance_AdminUserId";

	/// <summary>
	/// 备注
	/// </summary>
	[validate ("必须填写")]
	public const string Remark="Balance_Remark";

	/// <summary>
	/// 申请单来源
	/// </summary>
	[validate ("必须填写")]
	public const string Source="Balance_Source";
	
	/// <summary>
	/// 处理状态
	/// </summary>
	[validate ("必须填写")]
	public const string Status="Balance_Status";

	/// <summary>
	/// 用户
	/// </summary>
	public const string UserName="Balance_UserName";

}
}
