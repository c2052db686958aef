namespace CloudPublish.Dict
{
	/// <summary>
	/// City列表的字段
	/// </summary>
	public class CityDict
	{
		/// <summary>
		/// 主键，自动生成器
		/// </summary>
		public const string Id = "c_id";
		/// <summary>
		/// 父id
		/// </summary>
		public const string Parent = "c_parent";
		/// <summary>
		/// 地区名称
		/// </summary>
		public const string Name = "c_name";
		/// <summary>
		/// 区号
		/// </summary>
		public const string Phone = "c_phone";
		/// <summary>
		/// 邮编
		/// </summary>
		public const string Zipcode = "c_zipcode";
		/// <summary>
		/// 排序
		/// </summary>
		public const string Order = "c_order";
		/// <summary>
		/// 删除
		/// </summary>
		public const string Del = "c_del";
		/// <summary>
		/// 编码
		/// </summary>
		public const string Code = "c_code";
	} 
}
