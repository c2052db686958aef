/*
 * Site list that serializes itself with Json.NET and can join the Ids of its sites into one
 * comma-separated string.
 */
namespace CloudPublish.Model{
	using CloudPublish.Base;
    using System.Text;
	using Newtonsoft.Json;
	public class SiteList : SiteListBase 
	{
		public string toJSON() {
			return JavaScriptConvert.SerializeObject(this);
		}

        /// <summary>
        /// 返回以逗号分隔的字符串
        /// </summary>
        /// <returns></returns>
        public string toStrings()
        {
            StringBuilder jo = new StringBuilder();
            for (int i = 0; i < this.Count; i++)
            {
                // A comma goes before every Id except the first, so Ids A, B, C give "A,B,C" and
                // an empty list gives an empty string.
                if (i != 0)
                {
                    jo.Append(",");
                }
                jo.Append(this[i].Id);
            }
            return jo.ToString();
        }
	}
}
