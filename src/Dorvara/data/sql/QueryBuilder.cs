/*
 * Accumulates a where clause as text, each condition starting with " and " or " or ", until
 * ToString strips the first connector and optionally appends the ordering. Conditions are joined
 * in call order without parentheses, so AddQuery("a",1), Or("b","=",2), AddQuery("c",3) gives "a =
 * M1 or b = M2 and c = M3", which SQL precedence groups as a, or b and c together. The M names
 * stand for the markers that Value produces.
 */
using System;
using System.Globalization;
using System.Text;

namespace dorvara.data.sql
{
    /// <summary>
    /// 查询条件。条件中的值不拼进 SQL, 以参数标记 {@p:Base64} (字节数组为 {@b:Base64}) 写入,
    /// DALBase 执行时绑定为命令参数。
    /// ToString() 带排序, ToString(false) 不带排序。
    /// </summary>
    public class QueryBuilder
    {
        private StringBuilder conditions = new StringBuilder();
        private string orderBy = "";

        /// <summary>
        /// 值的参数标记; null 为 SQL 的 NULL
        /// </summary>
        public static string Value(object value)
        {
            if (value == null || value is DBNull)
            {
                return "NULL";
            }
            if (value is byte[])
            {
                return "{@b:" + Convert.ToBase64String((byte[])value) + "}";
            }
            string text = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss")
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            return "{@p:" + Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + "}";
        }

        /// <summary>
        /// 逗号分隔的主键列表的参数标记, 以逗号连接; 每个主键先去掉两边的空格和单引号
        /// </summary>
        public static string IdList(string idList)
        {
            string[] ids = (idList ?? "").Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = Value(ids[i].Trim().Trim('\''));
            }
            return string.Join(",", ids);
        }

        public void AddQuery(string field, object value)
        {
            AddQuery(field, "=", value);
        }

        /// <summary>
        /// Only the value becomes a marker; the field and the trimmed operator are written as
        /// given. For example, ("age", " &gt;= ", 18) appends " and age &gt;= M".
        /// </summary>
        public void AddQuery(string field, string op, object value)
        {
            conditions.Append(" and " + field + " " + op.Trim() + " " + Value(value));
        }

        public void AndNot(string field, object value)
        {
            AddQuery(field, "<>", value);
        }

        public void Or(string field, string op, object value)
        {
            conditions.Append(" or " + field + " " + op.Trim() + " " + Value(value));
        }

        /// <summary>
        /// Writes no value and therefore no marker.
        /// </summary>
        public void OrIsNull(string field)
        {
            conditions.Append(" or " + field + " is null");
        }

        /// <summary>
        /// 追加一个条件
        /// </summary>
        public void Add(string condition)
        {
            if (condition != null && condition.Trim() != "")
            {
                conditions.Append(" and " + condition);
            }
        }

        /// <summary>
        /// 原样追加 SQL 片段
        /// </summary>
        public void AddSql(string sql)
        {
            conditions.Append(sql);
        }

        /// <summary>
        /// Replaces any earlier ordering; called with no arguments it becomes empty, so no order by
        /// is written.
        /// </summary>
        public void setOrderBy(params string[] fields)
        {
            orderBy = string.Join(",", fields);
        }

        /// <summary>
        /// Also replaces any earlier ordering rather than adding to it.
        /// </summary>
        public void SetOrderByDesc(string field)
        {
            orderBy = field + " desc";
        }

        public override string ToString()
        {
            return ToString(true);
        }

        /// <summary>
        /// The first connector is removed case-insensitively after trimming, so " and a = M"
        /// becomes "a = M". With an ordering but no conditions, "1=1" keeps the text valid after
        /// "where", as in "1=1 order by id".
        /// </summary>
        public string ToString(bool withOrder)
        {
            string text = conditions.ToString().Trim();
            if (text.StartsWith("and ", StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(4);
            }
            else if (text.StartsWith("or ", StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(3);
            }
            if (withOrder && orderBy != "")
            {
                text = (text == "" ? "1=1" : text) + " order by " + orderBy;
            }
            return text;
        }
    }
}
