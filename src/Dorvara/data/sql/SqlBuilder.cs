/*
 * Builds a select from a field list, comma-joined tables and a QueryBuilder. An explicit fieldList
 * overrides the collected fields, and ToString includes the ordering, which without conditions
 * appears as "where 1=1 order by ...". Each From or AddTables call appends, so From("a") followed
 * by From("b") gives "from a,b".
 */
namespace dorvara.data.sql
{
    /// <summary>
    /// select 语句
    /// </summary>
    public class SqlBuilder
    {
        public Fields fields = new Fields();
        public QueryBuilder where = new QueryBuilder();
        public string tables = "";
        private string fieldText = null;

        public string fieldList
        {
            get { return fieldText ?? fields.ToString(); }
            set { fieldText = value; }
        }

        public void AddTables(params string[] names)
        {
            foreach (string table in names)
            {
                tables = tables == "" ? table : tables + "," + table;
            }
        }

        public void From(string table)
        {
            AddTables(table);
        }

        public override string ToString()
        {
            string condition = where.ToString();
            return "select " + fieldList + " from " + tables + (condition == "" ? "" : " where " + condition);
        }
    }
}
