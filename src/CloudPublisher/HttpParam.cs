using System;
using System.Text;

namespace CloudPublisher
{
    /// <summary>
    /// Builds "name=value" pairs joined by "&amp;", e.g. add("a","1"); add("b",2) gives
    /// "a=1&amp;b=2". Nothing is escaped.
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
            sb.Append(value);
        }
        public void add(String param, int value)
        {
            add(param, "" + value);
        }

        public void add(String param, decimal value)
        {
            // Decimal text follows the current culture, so 1.5 can come out as "1,5".
            add(param, "" + value);
        }

        public string toString()
        {
            return sb.ToString();
        }
    }
}
