/*
 * Runs SQL on MariaDB and returns data sets, row counts or scalars. Each call opens its own
 * connection and disposes it at the end. CreateCommand turns the Base64 parameter marks in the SQL
 * into bound command parameters. GetPage combines Count and a paging query built by SqlPage.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Framework.Base
{
    /// <summary>
    /// 数据访问基类: 在 MariaDB 上执行 SQL。连接串取自配置的 connectionStrings 中的 CloudPublish。
    /// SQL 中由 dorvara.data.sql 写入的参数标记 {@p:Base64} (文本) 与 {@b:Base64} (字节) 绑定为命令参数。
    /// </summary>
    public class DALBase
    {
        /// <summary>
        /// Group 1 is the kind (p for text, b for bytes) and group 2 is the Base64 payload. An
        /// empty payload is also matched.
        /// </summary>
        private static readonly Regex ParameterMark = new Regex(@"\{@([pb]):([A-Za-z0-9+/=]*)\}");

        /// <summary>
        /// 主键是否由数据库生成; 为 false 时插入语句带上主键
        /// </summary>
        public virtual bool IsAutoKey
        {
            get { return false; }
        }

        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["CloudPublish"].ConnectionString; }
        }

        private static MySqlCommand CreateCommand(MySqlConnection connection, string sql)
        {
            MySqlCommand command = connection.CreateCommand();
            int index = 0;
            // Marks are numbered in the order they appear. For example, "a = {@p:…} and b =
            // {@b:…}" becomes "a = @p0 and b = @p1". The text payload is decoded as UTF-8, and a
            // payload that is not valid Base64 makes FromBase64String throw.
            command.CommandText = ParameterMark.Replace(sql, m =>
            {
                string name = "@p" + index++;
                byte[] value = Convert.FromBase64String(m.Groups[2].Value);
                command.Parameters.AddWithValue(name, m.Groups[1].Value == "b" ? (object)value : Encoding.UTF8.GetString(value));
                return name;
            });
            return command;
        }

        public DataSet Query(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                DataSet ds = new DataSet();
                new MySqlDataAdapter(CreateCommand(connection, sql)).Fill(ds);
                return ds;
            }
        }

        public bool Execute(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return CreateCommand(connection, sql).ExecuteNonQuery() > 0;
            }
        }

        private object Scalar(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return CreateCommand(connection, sql).ExecuteScalar();
            }
        }

        public bool Exists(string sql)
        {
            // A null scalar converts to 0, so it reads as not existing.
            return Convert.ToInt32(Scalar(sql)) > 0;
        }

        public int Count(string table, string where)
        {
            string sql = "select count(1) from " + table;
            // When where is null or only whitespace, every row is counted.
            if (where != null && where.Trim() != "")
            {
                sql += " where " + where;
            }
            return Convert.ToInt32(Scalar(sql));
        }

        public bool FieldExists(DataRow row, string field)
        {
            // A column that is missing and a column holding DBNull both give false.
            return row.Table.Columns.Contains(field) && row[field] != DBNull.Value;
        }

        /// <summary>
        /// 第 pageIndex 页(从 1 起), 每页 pageSize 行, recordCount 为总行数
        /// </summary>
        public DataSet GetPage(string table, string fields, string where, string order, int pageSize, int pageIndex, out int recordCount)
        {
            // The total comes from a separate count query. pageIndex is then made zero-based, so
            // page 3 of 20 rows passes 2 and 20 to simplePager, and order is passed as both of its
            // order arguments.
            recordCount = Count(table, where);
            string sql = dorvara.data.sql.SqlPage.simplePager(table, fields, where, order, order, pageIndex - 1, pageSize);
            return Query(sql);
        }
    }
}
