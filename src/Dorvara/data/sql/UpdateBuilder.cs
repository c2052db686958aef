/*
 * Builds an update from a table, field=marker assignments in the order Add was called, and the
 * public query as its where clause, without ordering. When no condition is added the where clause
 * is left out entirely, so the statement sets every row of the table.
 */
using System.Collections.Generic;

namespace dorvara.data.sql
{
    /// <summary>
    /// update 语句
    /// </summary>
    public class UpdateBuilder
    {
        public QueryBuilder query = new QueryBuilder();
        private string tableName = "";
        private List<string> sets = new List<string>();

        public void addTable(string table)
        {
            tableName = table;
        }

        public void Add(string field, object value)
        {
            sets.Add(field + "=" + QueryBuilder.Value(value));
        }

        public override string ToString()
        {
            string condition = query.ToString(false);
            return "update " + tableName + " set " + string.Join(",", sets) + (condition == "" ? "" : " where " + condition);
        }
    }
}
