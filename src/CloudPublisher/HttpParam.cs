using System;
using System.Globalization;
using System.Text;
using System.Web;

namespace CloudPublisher
{
    /// <summary>
    /// Builds "name=value" pairs joined by "&amp;", e.g. add("a","1"); add("b",2) gives
    /// "a=1&amp;b=2". Values are URL-encoded, so "&amp;", "+" or "%" in a value stay in it.
    /// </summary>
    public class HttpParam
    {
        private StringBuilder sb = new StringBuilder();

        public void add(String param, String value)
        {
            if (sb.Length != 0)
            {
                sb.Append("&");
            }

            sb.Append(param);
            sb.Append("=");
            sb.Append(HttpUtility.UrlEncode(value));
        }
        public void add(String param, int value)
        {
            add(param, "" + value);
        }

        public void add(String param, decimal value)
        {
            add(param, value.ToString(CultureInfo.InvariantCulture));
        }

        public string toString()
        {
            return sb.ToString();
        }
    }
}
