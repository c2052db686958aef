/*
 * Json.NET serializes the DataTable itself as the rows array. The one-argument form uses the
 * table's row count as total, while the two-argument form lets a page of, say, 20 rows report 135
 * overall. Both ConvertJQuery overloads return the same text as the matching Convert.
 */
using System.Data;
using Newtonsoft.Json;

namespace dorvara.Json
{
    /// <summary>
    /// 数据表转为表格的 JSON: {"total":总数,"rows":[{列名:值,…},…]}
    /// </summary>
    public class JsonBuilder
    {
        public static string Convert(DataTable table)
        {
            return Convert(table, table.Rows.Count);
        }

        public static string Convert(DataTable table, int total)
        {
            return JsonConvert.SerializeObject(new { total = total, rows = table });
        }

        public static string ConvertJQuery(DataTable table)
        {
            return Convert(table);
        }

        public static string ConvertJQuery(DataTable table, int total)
        {
            return Convert(table, total);
        }
    }
}
