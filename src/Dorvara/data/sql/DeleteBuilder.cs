/*
 * Builds a delete statement from a table name and a QueryBuilder, leaving out any ordering.
 * where(field, value) adds an equality condition to the current builder, while where(QueryBuilder)
 * replaces it and discards conditions added before. With no condition, only from("t") gives
 * "delete from t".
 */
namespace dorvara.data.sql
{
    /// <summary>
    /// delete 语句
    /// </summary>
    public class DeleteBuilder
    {
        private string tableName = "";
        private QueryBuilder query = new QueryBuilder();

        public void from(string table)
        {
            tableName = table;
        }

        public void where(string field, object value)
        {
            query.AddQuery(field, value);
        }

        public void where(QueryBuilder where)
        {
            query = where;
        }

        public override string ToString()
        {
            string condition = query.ToString(false);
            return "delete from " + tableName + (condition == "" ? "" : " where " + condition);
        }
    }
}
