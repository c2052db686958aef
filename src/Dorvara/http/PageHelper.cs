using System.Web;

namespace dorvara.http
{
    /// <summary>
    /// 请求参数 (查询串、表单), 参数名不区分大小写
    /// </summary>
    public class PageHelper
    {
        /// <summary>
        /// 参数值, 没有时为空串
        /// </summary>
        public static string GetParameter(HttpRequest request, string name)
        {
            return request.QueryString[name] ?? request.Form[name] ?? "";
        }

        /// <summary>
        /// 整数参数, 没有或不是整数时为 0
        /// </summary>
        public static int getIntParameter(HttpRequest request, string name)
        {
            int value;
            return int.TryParse(GetParameter(request, name), out value) ? value : 0;
        }
    }
}
