using System.Xml.Serialization;
namespace CloudPublish.Model
{
	/// <summary>
	/// 数据实体类：Info 的数据集合
	/// </summary>
	public class InfoList : CloudPublish.Base.InfoListBase
	{

        /// <summary>
        ///JSON化处理
        /// </summary>
        public string toJSON()
        {
            // Serialises the whole list as a JSON array of Info objects.
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }

	}
}
