/*
 * Holds fixed display text as public string fields, one per label, ready to use as soon as an
 * instance is created.
 */
namespace CloudPublish.Manager.Language
{
	/// <summary>
	/// 语言包类
	/// </summary>
	public class Language
	{
		public string man = "男";
		public string woman = "女";
		public string name="姓名";
		public string address="地址";
		public string tel="电话";
		public string state="状态";
		public Language()
		{
		}
	}
}
