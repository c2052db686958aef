/*
 * Data access for the sys_SysLog table, keyed by LogId, built on Framework.Base.DALBase. The base
 * class supplies the Exists, Execute, Query, Count and GetPage helpers that run the statements.
 * Each method here builds SQL text, either with the dorvara builders (SqlBuilder, InsertBuilder,
 * UpdateBuilder, DeleteBuilder, SqlPage) or by concatenation, and hands the string to a base
 * helper. Reads come back as DataSets. Load(DataRow) maps one row onto a SysLog, and QueryLoad,
 * GetEntityList and LoadTable reuse it. SysLogManager inherits from this class.
 */
using System;
using System.Data;
using System.Collections.Generic;
using dorvara.data.sql;
using dorvara;
using dorvara.Common;
using CloudPublish.Dict;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublish.List;

namespace CloudPublish.DAL
{
	/// <summary>
	/// SysLog数据访问层
	/// </summary>
	public class SysLogDAL
		:Framework.Base.DALBase
	{
		/// <summary>
		/// Table and key column used by every statement here; KeyField is also passed to SqlPage as
		/// the key column for paging.
		/// </summary>
		public readonly string TableName="sys_SysLog";
		public readonly string KeyField="LogId";

		public SysLogDAL()
		{
		}
	
		/// <summary>
		/// 是否已存在
		/// </summary>
		/// <param name="keyValue">KeyValue</param>
		public bool Exists(string keyValue)
		{
			SqlBuilder query = new SqlBuilder();
			
			// The select returns count(1) of rows whose key equals keyValue, and the finished SQL
			// text is handed to base.Exists.
			query.fields.Add("count(1)");
			query.AddTables(TableName);
			query.where.AddQuery(KeyField, keyValue);
			
			return base.Exists(query.ToString());
		}
		
		/// <summary>
		/// 是否已存在
		/// </summary>
		/// <param name="keyField">KeyField</param>
		/// <param name="keyValue">KeyValue</param>
		public bool Exists(string keyField, string keyValue)
		{
			// Same as Exists(keyValue), but it matches on whatever column the caller names.
			SqlBuilder query = new SqlBuilder();
			
			query.fields.Add("count(1)");
			query.AddTables(TableName);
			query.where.AddQuery(keyField, keyValue);
			
			return base.Exists(query.ToString());
		}

		/// <summary>
		/// 获得更新SQL语句
		/// </summary>
		public string GetUpdateSql(SysLog entity)
		{
			UpdateBuilder query = new UpdateBuilder();
            query.addTable(TableName);
				// Every non-key column is written from the entity. Any property left at its
				// constructor default therefore overwrites the stored value.
				query.Add("UserId", entity.UserId);
				query.Add("Class", entity.Class);
				query.Add("Operate", entity.Operate);
				query.Add("Message", entity.Message);
				query.Add("CreateTime", entity.CreateTime);
				query.Add("IP", entity.IP);
				query.Add("ObjType", entity.ObjType);
				query.Add("ObjId", entity.ObjId);
				query.Add("UserParentID", entity.UserParentID);
				// LogId goes only into the WHERE condition, so the key itself is never rewritten.
				// It is converted to text for AddQuery.
				query.query.AddQuery("LogId",entity.LogId.ToString());

			return query.ToString();
		}

		/// <summary>
		/// 获得添加SQL语句
		/// </summary>
		public string GetInsertSql(SysLog entity)
		{
			InsertBuilder query = new InsertBuilder();
			query.tableName=TableName;
				query.Add("UserId", entity.UserId);
				query.Add("Class", entity.Class);
				query.Add("Operate", entity.Operate);
				query.Add("Message", entity.Message);
				query.Add("CreateTime", entity.CreateTime);
				query.Add("IP", entity.IP);
				query.Add("ObjType", entity.ObjType);
				query.Add("ObjId", entity.ObjId);
				query.Add("UserParentID", entity.UserParentID);
			 
			// IsAutoKey comes from the base class. When it is false, LogId is inserted explicitly,
			// so the caller must set it or the constructor's 0 is stored.
			if (!this.IsAutoKey)
			{
				 
				query.Add("LogId", entity.LogId);
			}
			return query.ToString();
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Insert(SysLog model)
		{
			string strSql= GetInsertSql(model);
			return this.Execute(strSql);
		}
		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(SysLog model)
		{
			string strSql = GetUpdateSql(model);
			return this.Execute(strSql);
		}
		
		/// <summary>
		/// 查询记录数
		/// </summary>
		public int Count(string where)
		{
			// Runs the base Count for this table with a raw WHERE string.
			return this.Count(TableName,where);
		}

		/// <summary>
		/// 条件查询记录数
		/// </summary>
		public int Count(QueryBuilder where)
		{
			return this.Count(TableName,where.ToString());
		}

		/// <summary>
		/// 查询单个实体
		/// </summary>
		/// <param name="fieldName">字段名</param>
		/// <param name="value">值</param>
		public SysLog Load(string fieldName,string value)
		{
			QueryBuilder query = new QueryBuilder();

            query.AddQuery(fieldName, value);
			
            // Returns the first matching row as a SysLog, or null when nothing matches; see
            // QueryLoad.
            return QueryLoad(query);
		}

		/// <summary>
		/// 查询分页数据
		/// </summary>
		public DataSet PageGet(int start,int limit)
		{
	        // All columns, with an empty condition.
	        return PageGet("*","",start,limit);
		}
		
		/// <summary>
		/// 查询分页数据
		/// </summary>
		public DataSet PageGet(string strWhere,int start,int limit)
		{
            return PageGet("*", strWhere, start, limit);
		}
	
		/// <summary>
		/// 查询分页数据
		/// </summary>
		public DataSet PageGet(string fields,string strWhere,int start,int limit)
		{
		    // simplePager receives the table, columns, condition, KeyField, start and limit
		    // unchanged and returns the page SQL.
		    string pageSql=SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);
            return this.Query(pageSql);
		}

		/// <summary>
		/// 用SqlBuilder删除一个数据对像
		/// </summary>
		public bool Delete(QueryBuilder Where)
		{
			// Deletes every row matching the given QueryBuilder condition.
			DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where(Where);
			return this.Execute(builder.ToString());
		}
		
		/// <summary>
		/// 删除一个数据对像
		/// </summary>
		public bool Delete(string fieldName,string value)
		{
			DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where(fieldName,value);
			return this.Execute(builder.ToString());
		}
		
		/// <summary>
		/// 删除一个数据对像
		/// </summary>
		public bool Delete(string keyValue)
		{
			DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			// Deletes the row or rows whose LogId equals keyValue.
			builder.where(KeyField,keyValue);
            return this.Execute(builder.ToString());
		}
		
		/// <summary>
		/// 删除一条或多条数据
		/// </summary>
		public bool DeleteList(string IdList )
		{
			List<string> ids = new List<string>();
			// A null IdList is treated as an empty string, so it produces no ids.
			foreach (string item in (IdList ?? "").Split(','))
			{
				int id;
				// Each entry is trimmed of spaces and single quotes, and is kept only if it parses
				// as an int. Its re-formatted number goes into the IN list, not the raw text.
				// Example: "3, '7',x" keeps 3 and 7 and builds "delete from sys_SysLog where LogId
				// in (3,7)".
				if (int.TryParse(item.Trim().Trim('\''), out id)) ids.Add(id.ToString());
			}
			// With no valid id, nothing is executed and false is returned, so an empty IN list is
			// never sent.
			if (ids.Count == 0) return false;
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("delete from " );
			strSql.Append(TableName);
			strSql.Append(" where "+KeyField+" in ("+string.Join(",", ids.ToArray()) + ")  ");
			return this.Execute(strSql.ToString());
		}
		
		/// <summary>
		/// 根据情况加载一个实例
		/// </summary>
		public SysLog Load(DataRow row)
		{
			SysLog model=new SysLog();
				// A column is copied only when it is not DBNull, so null columns keep the SysLog
				// constructor defaults. The direct casts need exactly int, string and DateTime
				// values: a bigint LogId, for example, throws InvalidCastException. A missing
				// column name makes the indexer throw.
				if (!(row["LogId"] is DBNull))model.LogId= (int)row["LogId"];
				if (!(row["UserId"] is DBNull))model.UserId= (string)row["UserId"];
				if (!(row["Class"] is DBNull))model.Class= (string)row["Class"];
				if (!(row["Operate"] is DBNull))model.Operate= (string)row["Operate"];
				if (!(row["Message"] is DBNull))model.Message= (string)row["Message"];
				if (!(row["CreateTime"] is DBNull))model.CreateTime=(DateTime) row["CreateTime"];
				if (!(row["IP"] is DBNull))model.IP= (string)row["IP"];
				if (!(row["ObjType"] is DBNull))model.ObjType= (int)row["ObjType"];
				if (!(row["ObjId"] is DBNull))model.ObjId= (int)row["ObjId"];
				if (!(row["UserParentID"] is DBNull))model.UserParentID= (string)row["UserParentID"];
			return model;
		}
		
		/// <summary>
		/// 根据keyValue加载一个实例
		/// </summary>
		/// <param name="keyValue">keyValue</param>
		public SysLog Load(string keyValue)
		{
			QueryBuilder query = new QueryBuilder();

            query.AddQuery(KeyField, keyValue);
			
            return QueryLoad(query);
		}

		/// <summary>
        /// 根据SqlBuilder查询实体
        /// </summary>
        /// <param name="where">条件</param>
        public SysLog QueryLoad(QueryBuilder where)
        {
			SqlBuilder query = new SqlBuilder();
			query.AddTables(TableName);
			query.fields.Add("*");
			// The caller's QueryBuilder replaces the builder's own where object.
			query.where = where;
			
			DataSet ds = this.Query(query.ToString());
			// Only the first row is mapped, so extra matches are ignored. An empty result returns
			// null.
			if (ds.Tables[0].Rows.Count > 0)
			{
				return Load(ds.Tables[0].Rows[0]);
			}
			return null;
		}
		
		/// <summary>
		/// 加载一个数据库集合
		/// </summary>
		/// <param name="strFields">查询字段</param>
        /// <param name="strWhere">SQL条件</param>
        public DataSet GetList(string strFields, string strWhere)
		{
        	SqlBuilder builder=new SqlBuilder();
		builder.fieldList = strFields;
		builder.tables = TableName;
			// strWhere must not be null, because Trim() would throw. A blank string leaves the
			// query without a condition.
			if (strWhere.Trim() != "")
			{
				builder.where.Add(strWhere);
			}
			return this.Query(builder.ToString());
		}
		
		/// <summary>
		/// 加载一个数据库集合
		/// </summary>
		/// <param name="strWhere">条件</param>
        public DataSet GetList(string strWhere)
        {
			return GetList("*",strWhere);
		}
		
		public SysLogList GetEntityList(string where)
		{
			SysLogList list = new SysLogList();
			
			DataSet ds = GetList(where);
			// Every row goes through Load(DataRow). An empty result gives an empty list, not null.
			if(ds.Tables[0].Rows.Count > 0)
			{
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					SysLog entity = Load(ds.Tables[0].Rows[i]);
					list.Add(entity);//绑定到对象里面
				}
			}
			return list;
		}
 /// <summary>
		/// 加载数据到实体对象List
		/// </summary>
		public SysLogList LoadTable(DataTable dt)
		{
			SysLogList list = new SysLogList();
			// Same mapping as GetEntityList, but over a table the caller already has.
			for (int i = 0; i < dt.Rows.Count; i++)
			{
                SysLog entity = Load(dt.Rows[i]);
				list.Add(entity);	 
			}
			return list;
		}
		
		/// <summary>
		/// 获取一页中的数据集
		/// </summary>
		/// <param name="start">开始页</param>
		/// <param name="limit">每页记录数</param>
		public string PageGet(QueryBuilder where,int start,int limit)
		{
			// All matching rows are counted before the page is fetched. JsonBuilder.Convert gets
			// the page rows together with that overall total.
			int count = Count(where);
			
			DataSet ds = PageGet(where.ToString(false),start,limit);
			// A null page DataSet yields an empty string instead of JSON.
			if (ds == null) return "";
			
			String ret =  dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);  
			return ret;              
    	}             

		/// <summary>
        /// 查询分页数据
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string pageSql = "";
            // orderby must not be null. An empty string picks the simplePager overload that takes
            // no order argument.
            if (orderby.Equals(""))
            {
                pageSql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            }
            else
            {
                pageSql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }
            return this.Query(pageSql);
        }

		/// <summary>
        /// 查询分页数据
        /// </summary>
        public DataSet PageGet(int start, int limit,string strWhere,string orderby)
        {
            string pageSql = "";
            if (orderby.Equals(""))
            {
                pageSql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
            }
            else
            {
                pageSql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
            }
            return this.Query(pageSql);
        }

		#region  BasicMethod

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public System.Data.DataSet GetPage(string whereStr,string orderStr,int pageSize,int pageIndex,out int recordCount)
		{
            // Passes this table and all columns to the base GetPage, which fills recordCount.
            return this.GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
		}

		#endregion  BasicMethod

    }
}
