/*
 * Builds and runs SQL against the sys_Dictionary table, keyed by Dic_ID, for existence checks,
 * counts, inserts, updates, deletes, single-row loads, lists and paged reads. Statements come from
 * the dorvara SqlBuilder family and go through the Execute, Query, Count and Exists helpers
 * inherited from DALBase. Result rows arrive as a DataSet and are mapped into Dictionary models by
 * Load(DataRow), which QueryLoad, GetEntityList and LoadTable all share. The paging overloads hand
 * the table, the condition and KeyField to SqlPage.simplePager.
 */
using System;
using System.Text;
using System.Data;
using dorvara.data.sql;
using dorvara.Json;
using SqlBuilder = dorvara.data.sql.SqlBuilder;

using Framework.Base;

using CloudPublish.Model;
namespace CloudPublish.DAL 
{
    public class DictionaryDAL:DALBase
    {
		
		public readonly string TableName = "sys_Dictionary";
		public readonly string KeyField = "Dic_ID";

		public DictionaryDAL() {


		}

		
		/// <summary>
		/// Counts rows whose Dic_ID equals keyValue, and the inherited Exists turns that count
		/// query into true or false.
		/// </summary>
		public bool Exists(string keyValue) {
			SqlBuilder builder = new SqlBuilder();
			builder.fields.Add("count(1)");
			builder.AddTables(new string[]{TableName});
			builder.where.AddQuery(KeyField, keyValue);
			return base.Exists(builder.ToString());
		}


		/// <summary>
		/// Same count-based check as above, but against whichever column the caller names.
		/// </summary>
		public bool Exists(string keyField, string keyValue) {
			SqlBuilder builder = new SqlBuilder();
			builder.fields.Add("count(1)");
			builder.AddTables(new string[] { TableName });
			builder.where.AddQuery(keyField, keyValue);
			return base.Exists(builder.ToString());
			
		}




		/// <summary>
		/// Sets Dic_Key and Dic_Value on the row whose Dic_ID matches the entity, so the entity's
		/// ID must already hold the stored key; the ID column itself is not changed.
		/// </summary>
		public string GetUpdateSql(Dictionary entity)
		{
			UpdateBuilder builder=new UpdateBuilder();
			builder.addTable(TableName);
				
					builder.Add("Dic_Key",entity.Key);
				builder.Add("Dic_Value",entity.Value);
				builder.query.AddQuery("Dic_ID", entity.ID.ToString());
			return builder.ToString();
		}

		public  string GetInsertSql(Dictionary entity)
		{
			InsertBuilder builder=new InsertBuilder();
			builder.tableName=TableName;
				builder.Add("Dic_Key",entity.Key);
				builder.Add("Dic_Value",entity.Value);
				        // When IsAutoKey is true Dic_ID is left out so the database supplies it;
				        // otherwise the entity's ID is written with the other columns.
				        if (!IsAutoKey)
                {
					builder.Add("Dic_ID",entity.ID);
                }
			return builder.ToString();
		}






		public bool Insert(Dictionary model)
		{
			string sql = GetInsertSql(model);
			return Execute(sql);
		}


		public bool Update(Dictionary model)
		{
			string sql = GetUpdateSql(model);
			return Execute(sql);
		}


		/// <summary>
		///  获取记录总数
		/// </summary>
		/// <param name="where"></param>
		/// <returns></returns>
		public int Count(string where)
		{
			
			return Count(TableName,where);
		}


        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int Count(QueryBuilder where)
        {

            // The count uses the builder's plain ToString() text, while the paged reads below
            // receive the ToString(false) form.
            return Count(TableName, where.ToString());
        }




		public Dictionary Load(string fieldName, string value) {
			QueryBuilder where = new QueryBuilder();
			where.AddQuery(fieldName, value);
			return QueryLoad(where);
		}


		public System.Data.DataSet PageGet(int start, int limit) {
			return PageGet("*", "", start, limit);
		}

		public System.Data.DataSet PageGet(string strWhere, int start, int limit) {
			return PageGet("*", strWhere, start, limit);
		}

		public System.Data.DataSet PageGet(string fields, string strWhere, int start, int limit) {
			// start and limit pass straight to simplePager together with KeyField, with no range
			// check here.
			string sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
			return Query(sql);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool Delete(QueryBuilder Where)
		{
			DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where(Where);
			return Execute(builder.ToString());
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool Delete(string fieldName, string value) {
			DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where(fieldName,value);
			return Execute(builder.ToString());
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool Delete(string keyValue) {
			DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where(KeyField, keyValue);
			return Execute(builder.ToString());
		}
		
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IdList) {
			// Each id is parsed as a Guid and written back from the parsed value, so the IN list
			// holds only Guid text; for example "'A', ,'B'" with A and B valid Guids becomes in
			// ('a','b') with the Guids in their standard lowercase form.
			StringBuilder idValues = new StringBuilder();
			foreach (string item in IdList.Split(',')) {
				// Trims spaces, then surrounding single quotes, then spaces again, so both 'x' and
				// ' x ' forms are accepted.
				string value = item.Trim().Trim('\'').Trim();
				if (value == "") {
					continue;
				}
				Guid id;
				try {
					id = new Guid(value);
				} catch (FormatException) {
					return false;
				} catch (OverflowException) {
					return false;
				}
				if (idValues.Length > 0) {
					idValues.Append(",");
				}
				idValues.Append("'").Append(id.ToString()).Append("'");
			}
			// Input holding only blanks or commas returns false without touching the table.
			if (idValues.Length == 0) {
				return false;
			}
			StringBuilder strSql = new StringBuilder();
			strSql.Append("delete from ");
			strSql.Append(TableName);
			strSql.Append(" where ");
			strSql.Append(KeyField);
			strSql.Append(" in (" + idValues.ToString() + ")  ");
			return Execute(strSql.ToString());
		}


		public Dictionary Load(DataRow row) {
			Dictionary model = new Dictionary();
			        // DBNull columns are skipped so the model keeps its defaults; Dic_ID is
			        // unboxed straight to Guid, so the column must hold Guid values.
			        if(!(row["Dic_ID"] is System.DBNull)) model.ID = (System.Guid)row["Dic_ID"];
			        if(!(row["Dic_Key"] is System.DBNull)) model.Key = (System.String)row["Dic_Key"];
			        if(!(row["Dic_Value"] is System.DBNull)) model.Value = (System.String)row["Dic_Value"];
			return model;
		}

		public Dictionary Load(string keyValue) {
			QueryBuilder where = new QueryBuilder();
			where.AddQuery(KeyField, keyValue);
			return QueryLoad(where);
		}

		public Dictionary QueryLoad(QueryBuilder where) {



            SqlBuilder builder = new SqlBuilder();
            builder.AddTables(new string[] { TableName });
            builder.fields.Add("*");
            // The caller's where replaces the builder's own condition object entirely.
            builder.where = where;
			DataSet data = Query(builder.ToString());
			// Only the first matching row is mapped, and no match gives null, so both Load
			// overloads can return null.
			if (data.Tables[0].Rows.Count > 0) {
				return this.Load(data.Tables[0].Rows[0]);
			} else {
				return null;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="strFields">输出字段的字符串表达式:字段名以","分割</param>
		/// <param name="strWhere">查询条件:以WHERE子句的形式表现,注意:如果从外面传入SQL语句的话,要检查其中的敏感字符,预防SQL入侵</param>
		/// <returns>返回未经过排序的全部查询结果</returns>

		public DataSet GetList(string strFields, string strWhere) {
			SqlBuilder builder = new SqlBuilder();
			builder.fieldList = strFields;
			builder.tables = TableName;
			// strWhere must not be null because Trim is called on it; a blank or whitespace-only
			// value adds no condition and returns every row.
			if (strWhere.Trim() != "") {
				builder.where.Add(strWhere);
			}
			return Query(builder.ToString());
		}

		/// <summary>
		/// 获得查询列表
		/// </summary>
		public DataSet GetList(string strWhere) {
			return GetList("*", strWhere);
		}

		/// <summary>
		/// 获得查询列表
		/// </summary>
		public CloudPublish.List.DictionaryList GetEntityList(string where) {
			CloudPublish.List.DictionaryList returnList = new CloudPublish.List.DictionaryList();
			DataSet data = GetList(where);
			// Each row goes through Load(DataRow); an empty result gives an empty list, not null.
			if (data.Tables[0].Rows.Count > 0) {
				for (int j = 0; j < data.Tables[0].Rows.Count; j++) {
					Dictionary model=Load(data.Tables[0].Rows[j]);
					returnList.Add(model);
				}
			}


            
            return returnList;
        }


		/// <summary>
		/// 获得Table
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public CloudPublish.List.DictionaryList LoadTable(DataTable dt) {
			CloudPublish.List.DictionaryList returnList = new CloudPublish.List.DictionaryList();

			for (int i = 0; i < dt.Rows.Count; i++) {

				Dictionary model = this.Load(dt.Rows[i]);

				returnList.Add(model);

			}
			return returnList;
		}



        /// <summary>
        /// 获取表格分布数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            // The total comes from the full condition and the page rows from
            // where.ToString(false), and JsonBuilder.Convert combines the page and the total into
            // one JSON string; an empty string comes back when no DataSet is returned.
            int count = Count(where);
            DataSet pageRows = PageGet(where.ToString(false), start, limit);

            if (pageRows == null) return "";

            string json = JsonBuilder.Convert(pageRows.Tables[0], count);

            return json;
        }



			public System.Data.DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby) {
				string sql = "";
				// orderby must not be null; an empty string selects the simplePager overload
				// without an order clause, and any other value is passed on as the ordering.
				if (orderby.Equals("")) {
					sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
				} else {
					sql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
				}
				return Query(sql);
			}

			public System.Data.DataSet PageGet(int start, int limit, string strWhere, string orderby) {
				string sql = "";
				if (orderby.Equals("")) {
					sql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
				} else {
					sql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
				}
				return Query(sql);
			}

			/// <summary>
			/// 根据条件获得分页数据
			/// </summary>
			/// <param name="pageSize">每页数量</param>
			/// <param name="pageIndex">页码（从0开始）</param>
			/// <param name="recordCount">总记录数</param>
			/// <returns></returns>
			public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount) {

				// Uses the inherited GetPage with this table and all columns; the total number of
				// matching rows comes back through recordCount.
				return this.GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
			}
	}


}
