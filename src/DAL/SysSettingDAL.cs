/*
 * Reads and writes rows of the cpp_SysSetting table, keyed by Setting_Id, which holds two decimal
 * columns, Setting_InfoPrice and Setting_InfoCost. SQL text is built with the dorvara.data.sql
 * builders and run through the inherited DALBase methods Query, Execute, Count, Exists and
 * GetPage. Load(DataRow) is the single place where columns become a SysSetting, and QueryLoad,
 * GetList and LoadTable all rely on it. SysSettingManager derives from this class and adds request
 * handling on top.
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
	/// 数据访问类:SysSettingDAL
	/// </summary>
    public class SysSettingDAL : DALBase
	{
		/// <summary>
		/// These names feed the builders below, and KeyField is also the key handed to
		/// SqlPage.simplePager.
		/// </summary>
		public readonly string TableName = "cpp_SysSetting";
		public readonly string KeyField = "Setting_Id";
		public SysSettingDAL()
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
            // Builds a count(1) select filtered on one field equal to keyValue, and base.Exists
            // reads the result.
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
        public string GetUpdateSql(SysSetting entity)
        {
            // Updates only the two price columns of the row whose Setting_Id equals entity.Id, so
            // the key is never rewritten.
            UpdateBuilder s = new UpdateBuilder();
            s.addTable(TableName);
s.Add("Setting_InfoPrice", entity.InfoPrice);
s.Add("Setting_InfoCost", entity.InfoCost);
            s.query.AddQuery("Setting_Id", entity.Id.ToString());
            return s.ToString();
        }
        public string GetInsertSql(SysSetting entity)
        {
            // Inserts the same two columns that GetUpdateSql sets.
            InsertBuilder s = new InsertBuilder();
            s.tableName = TableName;
s.Add("Setting_InfoPrice", entity.InfoPrice);
s.Add("Setting_InfoCost", entity.InfoCost);
            // With IsAutoKey true the key column is left out, otherwise entity.Id supplies it.
            if (!IsAutoKey)//非自增主键
            {
                s.Add("Setting_Id", entity.Id);
            }
            return s.ToString();
        }

		
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Insert(SysSetting model)
        {
            // Returns Execute's result for the built statement; SysSettingManager.AddEntity runs
            // its check before calling this.
            string sql = GetInsertSql(model);
            return Execute(sql);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(SysSetting model)
        {
            // Returns Execute's result; a false result is turned into a failure message by
            // SysSettingManager.UpdateEntity.
            string sql = GetUpdateSql(model);
            return Execute(sql);
        }
        public int Count(string where)
        {
            return Count(TableName, where);
        }
        public int Count(QueryBuilder where)
        {
            // Counts with the builder's plain ToString form, while the paging calls use
            // ToString(false).
            return Count(TableName, where.ToString());
        }
        /// <summary>
        /// 根据字段加载实体
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public SysSetting Load(string fieldName, string value)
        {
            // Matches one field by equality and returns the first matching row or null.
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
            // KeyField is the key column for simplePager, and start and limit pass through as
            // given.
            string strSql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            return Query(strSql);
        }
        public bool Delete(QueryBuilder Where)
        {
            // Removes every row the builder matches.
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(Where);
            return Execute(s.ToString());
        }
        public bool Delete(string fieldName, string value)
        {
            // Deletes where one named field equals the value, which can match several rows.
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
            // Deletes one key; SysSettingManager.DeleteEntity calls this once for each id in its
            // comma list.
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(KeyField, keyValue);
            return Execute(s.ToString());
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IdList)
        {
            // Ids go through QuoteIdList before entering the IN list, so each reaches SQL as a
            // parameter.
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
            // Each comma-separated item is trimmed of spaces and outer single quotes. For example,
            // "1, '2',a'b" gives the values 1, 2 and a'b. An empty item, as in "1,,2", gives an
            // empty value.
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
        public SysSetting Load(DataRow row)
        {
            // A column is copied only when present in the row, so a partial field list leaves the
            // rest at their defaults. The two price columns are cast to decimal, so a DBNull in
            // one makes the cast throw.
            SysSetting model = new SysSetting();
if (FieldExists(row, "Setting_Id")) model.Id = (string)row["Setting_Id"];
if (FieldExists(row, "Setting_InfoPrice")) model.InfoPrice = (decimal)row["Setting_InfoPrice"];
if (FieldExists(row, "Setting_InfoCost")) model.InfoCost = (decimal)row["Setting_InfoCost"];
            return model;
        }
        /// <summary>
        /// 根据主键加载记录
        /// </summary>
        public SysSetting Load(string keyValue)
        {
            QueryBuilder s = new QueryBuilder();
            s.AddQuery(KeyField, keyValue);
            return QueryLoad(s);
        }
        /// <summary>
        /// Swaps in the caller's where clause and keeps only the first row, returning null when
        /// nothing matches.
        /// </summary>
        public SysSetting QueryLoad(QueryBuilder where)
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
            // A blank or whitespace-only filter selects the whole table, and a null one throws at
            // Trim.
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
        public SysSettingList GetList(QueryBuilder where)
        {
            // Turns the builder into text and reuses GetList with all columns.
            return GetList("*", where.ToString());
        }
        public SysSettingList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
        }
        public SysSettingList GetList(string where)
        {
            return GetList("*", where);
        }
        public SysSettingList GetList(SqlBuilder sql)
        {
            // Runs the caller's full statement, so its selected columns decide which properties
            // are filled.
            DataSet ds = Query(sql.ToString());
            return LoadTable(ds.Tables[0]);
        }
        public SysSettingList QueryList(string sql)
        {
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        ///
        /// </summary>
        public SysSettingList GetList(string fields, string where)
        {
            // Always returns a list, empty when no row matches.
            SysSettingList list = new SysSettingList();
            DataSet ds = GetDataSet(fields, where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    SysSetting entity = Load(ds.Tables[0].Rows[i]);
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 根据表加载SysSetting对象集合
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public SysSettingList LoadTable(DataTable dt)
        {
            // Keeps table order, and an empty table gives an empty list.
            SysSettingList list = new SysSettingList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SysSetting vo = Load(dt.Rows[i]);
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
            // The total comes from a separate Count call, so the JSON holds one page plus the
            // number of all matching rows.
            int count = this.Count(where);
            DataSet ds = PageGet(where.ToString(false), start, limit);
            // A null DataSet gives an empty string rather than JSON.
            if (ds == null) return "";
            string json = dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);
            return json;
        }
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {

            string strSql = "";
            // An empty orderby uses the key-only pager and any other value is passed as the order
            // clause. A null orderby throws at Equals.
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
        /// Takes start and limit first; SysSettingManager.Query and getTreeQuery call this with an
        /// empty orderby.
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
            // Hands off to the base paging helper, which returns the total count through
            // recordCount.
            return base.GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }
        #endregion  BasicMethod
    }
}
