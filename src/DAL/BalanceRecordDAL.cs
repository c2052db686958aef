/*
 * Reads and writes rows of the cpp_BalanceRecord table, keyed by Balance_Id, using the DALBase
 * helpers Query, Execute, Count, Exists and GetPage. Statements are built with the
 * dorvara.data.sql builders and run through the base class. Every load goes through QueryLoad,
 * GetList or LoadTable, which pass each DataRow to Load(DataRow) to copy columns onto a
 * BalanceRecord. The paging overloads call SqlPage.simplePager with this table and its key, and
 * one of them wraps a page and a total count as grid JSON. An instance holds no state beyond the
 * table and key names.
 */
using dorvara.data;
using dorvara.data.sql;
using Framework.Base;
using CloudPublish.Model;
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace CloudPublish.DAL
{
	/// <summary>
	/// 数据访问类:BalanceRecordDAL
	/// </summary>
    public class BalanceRecordDAL : DALBase
	{
		/// <summary>
		/// TableName and KeyField feed the statement builders below, and KeyField is also the key
		/// column handed to SqlPage.simplePager in the paging methods.
		/// </summary>
		public readonly string TableName = "cpp_BalanceRecord";
		public readonly string KeyField = "Balance_Id";
		public BalanceRecordDAL()
		{}

		

		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string keyValue)
        {
            // Checks by primary key by passing KeyField to the two-argument overload.
            return Exists(KeyField, keyValue);
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string keyField, string keyValue)
        {
            // Builds a count(1) select filtered on keyField equal to keyValue and leaves it to
            // base.Exists to read the result.
            SqlBuilder s = new SqlBuilder();
            s.fields.Add("count(1)");
            s.AddTables(TableName);
            s.where.AddQuery(keyField, keyValue);
            return base.Exists(s.ToString());
        }
		#endregion  BasicMethod


		
		#region GetEntity

        /// <summary>
        /// 生成更新语句
        /// </summary>
        public string GetUpdateSql(BalanceRecord entity)
        {
            // Sets every non-key column from the entity and targets the row whose Balance_Id
            // equals entity.Id, so the key itself is never changed.
            UpdateBuilder s = new UpdateBuilder();
            s.addTable(TableName);
s.Add("Balance_UserId", entity.UserId);
s.Add("Balance_Money", entity.Money);
s.Add("Balance_CreateTime", entity.CreateTime);
s.Add("Balance_AdminUserId", entity.AdminUserId);
s.Add("Balance_Remark", entity.Remark);
s.Add("Balance_Source", entity.Source);
s.Add("Balance_Status", entity.Status);
            s.query.AddQuery("Balance_Id", entity.Id.ToString());
            return s.ToString();
        }
        public string GetInsertSql(BalanceRecord entity)
        {
            // Writes the same seven columns that GetUpdateSql sets.
            InsertBuilder s = new InsertBuilder();
            s.tableName = TableName;
s.Add("Balance_UserId", entity.UserId);
s.Add("Balance_Money", entity.Money);
s.Add("Balance_CreateTime", entity.CreateTime);
s.Add("Balance_AdminUserId", entity.AdminUserId);
s.Add("Balance_Remark", entity.Remark);
s.Add("Balance_Source", entity.Source);
s.Add("Balance_Status", entity.Status);
            // When IsAutoKey is true the Balance_Id column is left out of the insert; otherwise
            // entity.Id supplies it.
            if (!IsAutoKey)//非自增主键
            {
                s.Add("Balance_Id", entity.Id);
            }
            return s.ToString();
        }

		
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Insert(BalanceRecord model)
        {
            // Returns Execute's result for the generated statement, and no checks run on the model
            // here.
            string sql = GetInsertSql(model);
            return Execute(sql);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(BalanceRecord model)
        {
            string sql = GetUpdateSql(model);
            return Execute(sql);
        }
        public int Count(string where)
        {
            return Count(TableName, where);
        }
        /// <summary>
        /// Counts with the builder's plain ToString form, while the JSON PageGet overload pages
        /// with ToString(false).
        /// </summary>
        public int Count(QueryBuilder where)
        {
            return Count(TableName, where.ToString());
        }
        /// <summary>
        /// 根据字段加载实体
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public BalanceRecord Load(string fieldName, string value)
        {
            // Matches one field by equality and returns the first row found, or null when nothing
            // matches.
            QueryBuilder s = new QueryBuilder();
            s.AddQuery(fieldName, value);
            return QueryLoad(s);
        }
        /// <summary>
        /// 获得数据列表，分页的方式，效率考虑，要求主表有序
        /// </summary>
        public DataSet PageGet( int start, int limit)
        {
            
            // An empty where string pages over the whole table.
            return PageGet("*", "", start, limit);
        }
        public DataSet PageGet( string strWhere, int start, int limit)
        {
            
            return PageGet("*", strWhere, start, limit);
        }
        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {
            // KeyField goes to simplePager as the key column, and start and limit pass through
            // unchanged.
            string strSql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            return Query(strSql);
        }
        public bool Delete(QueryBuilder Where)
        {
            // Removes every row the builder matches and returns Execute's result.
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(Where);
            return Execute(s.ToString());
        }
        public bool Delete(string fieldName, string value)
        {
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(fieldName, value);
            return Execute(s.ToString());
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string keyValue)
        {
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            // Targets one key value; DeleteList handles several ids in one statement.
            s.where(KeyField, keyValue);
            return Execute(s.ToString());
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IdList)
        {
            // The id list passes through QuoteIdList first, so each id reaches SQL as a parameter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            strSql.Append(KeyField);
            strSql.Append(" in (" + QuoteIdList(IdList) + ")  ");
            return Execute(strSql.ToString());
        }
        private static string QuoteIdList(string IdList)
        {
            // Null or empty input gives one empty value, so only an empty key can match.
            if (string.IsNullOrEmpty(IdList)) return QueryBuilder.Value("");
            List<string> ids = new List<string>();
            // Items are split on commas and stripped of surrounding spaces and single quotes. For
            // example, " 7,'8' ,x'y" gives the values 7, 8 and x'y.
            foreach (string id in IdList.Split(','))
            {
                string value = id.Trim().Trim('\'');
                ids.Add(QueryBuilder.Value(value));
            }
            // The values are joined with bare commas to form the inside of DeleteList's IN clause.
            return string.Join(",", ids);
        }

        /// <summary>
        /// 根据行创建实体
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public BalanceRecord Load(DataRow row)
        {
            // A column is copied only when FieldExists finds it, so a row selected with only some
            // fields leaves the other properties at their defaults. Present columns are cast
            // directly, so a DBNull in any of them makes the cast throw.
            BalanceRecord model = new BalanceRecord();
if (FieldExists(row, "Balance_Id")) model.Id = (string)row["Balance_Id"];
if (FieldExists(row, "Balance_UserId")) model.UserId = (string)row["Balance_UserId"];
if (FieldExists(row, "Balance_Money")) model.Money = (decimal)row["Balance_Money"];
if (FieldExists(row, "Balance_CreateTime")) model.CreateTime = (string)row["Balance_CreateTime"];
if (FieldExists(row, "Balance_AdminUserId")) model.AdminUserId = (string)row["Balance_AdminUserId"];
if (FieldExists(row, "Balance_Remark")) model.Remark = (string)row["Balance_Remark"];
if (FieldExists(row, "Balance_Source")) model.Source = (string)row["Balance_Source"];
if (FieldExists(row, "Balance_Status")) model.Status = (string)row["Balance_Status"];
            return model;
        }
        /// <summary>
        /// 根据主键加载记录
        /// </summary>
        public BalanceRecord Load(string keyValue)
        {
            QueryBuilder s = new QueryBuilder();
            s.AddQuery(KeyField, keyValue);
            return QueryLoad(s);
        }
        /// <summary>
        /// Replaces the builder's where clause with the caller's and uses only the first row. An
        /// empty result gives null, so callers must check before using the model.
        /// </summary>
        public BalanceRecord QueryLoad(QueryBuilder where)
        {
            SqlBuilder s = new SqlBuilder();
            s.AddTables(TableName);
            s.fields.Add("*");
            s.where = where;
            DataSet ds = Query(s.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Load(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }
        
        
        /// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(string strFields, string strWhere)
		{
            SqlBuilder sql = new SqlBuilder();
            sql.fieldList = strFields;
            sql.tables = TableName;
            // A blank or whitespace-only where string adds no condition and selects the whole
            // table, and a null one throws at Trim.
            if (strWhere.Trim() != "")
            {
                sql.where.Add(strWhere);
            }
            return Query(sql.ToString());
		}
        public DataSet GetDataSet(string strWhere)
		{
			return GetDataSet("*", strWhere);
		}
        public BalanceRecordList GetList(QueryBuilder where)
        {
            // Turns the builder into text and reuses the string-based GetList with all columns.
            return GetList("*", where.ToString());
        }
        public BalanceRecordList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
        }
        public BalanceRecordList GetList(string where)
        {
            return GetList("*", where);
        }
        public BalanceRecordList GetList(SqlBuilder sql)
        {
            // Runs the caller's complete statement, so the columns it selects decide which
            // properties Load(DataRow) fills.
            DataSet ds = Query(sql.ToString());
            return LoadTable(ds.Tables[0]);
        }
        public BalanceRecordList QueryList(string sql)
        {
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        ///
        /// </summary>
        public BalanceRecordList GetList(string fields, string where)
        {
            // Never returns null: an empty result gives an empty list.
            BalanceRecordList list = new BalanceRecordList();
            DataSet ds = GetDataSet(fields, where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    BalanceRecord entity = Load(ds.Tables[0].Rows[i]);
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 根据表加载BalanceRecord对象集合
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public BalanceRecordList LoadTable(DataTable dt)
        {
            BalanceRecordList list = new BalanceRecordList();
            // Maps rows in table order through Load(DataRow), and an empty table gives an empty
            // list.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BalanceRecord vo = Load(dt.Rows[i]);
                list.Add(vo);
            }
            return list;
        }
        /// <summary>
        /// Json,Easyui中的Datagrid控件是用
        /// </summary>
        /// <param name="where"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            // The total comes from a separate Count call, so the JSON holds one page of rows
            // together with the number of all matching rows.
            int count = this.Count(where);
            DataSet ds = PageGet(where.ToString(false), start, limit);
            // A null DataSet gives an empty string instead of JSON.
            if (ds == null) return "";
            string json = dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);
            return json;
        }
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {

            string strSql = "";
            // An empty orderby uses the key-only pager and any other value goes to the overload
            // that also takes an order clause. A null orderby throws at Equals.
            if (orderby.Equals(""))
            {
                strSql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            }
            else
            {
                strSql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }
            return Query(strSql);
        }
        /// <summary>
        /// Makes the same orderby choice as the overload above with all columns, but takes start
        /// and limit before the where string.
        /// </summary>
        public DataSet PageGet( int start, int limit, string strWhere, string orderby)
        {
            string strSql = "";
            if (orderby.Equals(""))
            {
                strSql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
            }
            else
            {
                strSql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
            }
            return Query(strSql);
        }
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            // Hands off to the base paging helper, which returns the total match count through
            // recordCount.
            return base.GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }
        public BalanceRecordList GetList(Fields fields, QueryBuilder where, List<string> relationTable)
        {
            return GetList(fields.ToString(), where.ToString());
        }
        #endregion  BasicMethod
    }
}
