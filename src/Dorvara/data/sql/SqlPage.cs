/*
 * Builds a paged select with limit and offset, where the offset is page times rows: start 2 and
 * limit 20 give "limit 20 offset 40", and a negative start counts as page 0. A blank where is
 * skipped, and the six-argument form orders by key.
 */
namespace dorvara.data.sql
{
    /// <summary>
    /// 分页 SQL; start 为从 0 起的页号, limit 为每页行数
    /// </summary>
    public class SqlPage
    {
        public static string simplePager(string table, string fields, string where, string key, int start, int limit)
        {
            return simplePager(table, fields, where, key, key, start, limit);
        }

        public static string simplePager(string table, string fields, string where, string orderBy, string key, int start, int limit)
        {
            string sql = "select " + fields + " from " + table;
            if (where != null && where.Trim() != "")
            {
                sql += " where " + where;
            }
            return sql + " order by " + orderBy + " limit " + limit + " offset " + (start < 0 ? 0 : start) * limit;
        }
    }
}
