/*
 * Builds an insert statement with column names and QueryBuilder.Value markers kept in parallel
 * lists, so the n-th column pairs with the n-th value. Add("a", null) writes the bare NULL in
 * place of a marker.
 */
using System.Collections.Generic;

namespace dorvara.data.sql
{
    /// <summary>
    /// insert 语句
    /// </summary>
    public class InsertBuilder
    {
        public string tableName = "";
        private List<string> names = new List<string>();
        private List<string> values = new List<string>();

        public void Add(string field, object value)
        {
            names.Add(field);
            values.Add(QueryBuilder.Value(value));
        }

        public override string ToString()
        {
            return "insert into " + tableName + " (" + string.Join(",", names) + ") values (" + string.Join(",", values) + ")";
        }
    }
}
