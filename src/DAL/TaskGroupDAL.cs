/*
 * Reads and writes rows of the cpp_TaskGroup table for TaskGroup entities, building each SQL
 * statement as text with the SqlBuilder, InsertBuilder, UpdateBuilder, DeleteBuilder and
 * QueryBuilder helpers and running it through the DALBase methods Exists, Execute, Query, Count
 * and GetPage. Columns map one to one onto TaskGroup properties through a Group_ prefix. Every
 * read that returns TaskGroup objects ends in Load(DataRow), directly or via QueryLoad, LoadTable
 * or GetList, so that method decides how a column becomes a property.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using dorvara.data.sql;
using dorvara.Json;
using Framework.Base;
using CloudPublish.Model;


namespace  CloudPublish.DAL {
	/// <summary>
	/// 数据访问类:TaskGroup
	/// </summary>
	public class TaskGroupDAL:DALBase 
       {

		
		/// <summary>
		/// Table and key column used by every statement built here; the key-value overloads of
		/// Exists, Delete and Load and all paging calls key on Group_Id through KeyField.
		/// </summary>
		public readonly string TableName = "cpp_TaskGroup";
		public readonly string KeyField = "Group_Id";
		#region  构造函数

		public TaskGroupDAL()
		{}
		
		#endregion  构造函数
	
		#region  方法
		// <summary>
		/// 判断是否存在
		/// </summary>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		public bool Exists(string keyValue)
		{
			return  Exists(KeyField,keyValue);
		}
	
		// <summary>
		/// 判断是否存在
		/// </summary>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		public bool Exists(string keyField, string keyValue)
		{ 
			// Builds a count(1) query with a single equality condition on the given column and
			// hands the SQL text to the base Exists.
			SqlBuilder sql=new SqlBuilder();
			sql.fields.Add("count(1)");
			sql.AddTables(TableName);
			sql.where.AddQuery(keyField,keyValue);
			return base.Exists(sql.ToString());
		}
        
		public string GetUpdateSql(TaskGroup entity)
		{
			// Every column except the key is written, so an unset TaskGroup property overwrites
			// the stored column with its current value instead of leaving it unchanged.
			UpdateBuilder ub = new UpdateBuilder();
			ub.addTable(TableName);
			
			
			ub.Add("Group_InfoId",entity.InfoId);
			ub.Add("Group_UserId",entity.UserId);
			ub.Add("Group_CreateTime",entity.CreateTime);
			ub.Add("Group_Status",entity.Status);
			ub.Add("Group_Remark",entity.Remark);
			ub.Add("Group_Title",entity.Title);
			ub.Add("Group_Progress",entity.Progress);
			ub.Add("Group_Result",entity.Result);
			ub.Add("Group_IsDelete",entity.IsDelete);

			// The key only goes into the WHERE clause, so this statement cannot change Group_Id;
			// if no row has that Id the update matches nothing.
			ub.query.AddQuery("Group_Id", entity.Id.ToString());

			return ub.ToString();
		}



		public string GetInsertSql(TaskGroup entity)
		{
			InsertBuilder ib = new InsertBuilder();
			ib.tableName = TableName;
			
			ib.Add("Group_InfoId",entity.InfoId);
			ib.Add("Group_UserId",entity.UserId);
			ib.Add("Group_CreateTime",entity.CreateTime);
			ib.Add("Group_Status",entity.Status);
			ib.Add("Group_Remark",entity.Remark);
			ib.Add("Group_Title",entity.Title);
			ib.Add("Group_Progress",entity.Progress);
			ib.Add("Group_Result",entity.Result);
			ib.Add("Group_IsDelete",entity.IsDelete);

			// IsAutoKey comes from DALBase: when it is true, Group_Id is left out of the insert
			// and entity.Id is not used.
			if (!IsAutoKey) 
			{
				ib.Add("Group_Id", entity.Id);
			}

			
			return ib.ToString();
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool  Insert(TaskGroup model)
		{
			string strSql= GetInsertSql(model);
			 
			return Execute(strSql);
		}
	
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(TaskGroup model)
		{
			string strSql= GetUpdateSql(model);
			return Execute(strSql);
		}
	
		/// <summary>
        /// 计算记录个数
		/// </summary>
		/// <param name="strWhere"></param>
		/// <returns></returns>
		public int Count(string Where)
		{
			return Count(TableName, Where);
		}
		
		/// <summary>
		/// 计算记录个数
		/// </summary>
		/// <param name="strWhere"></param>
		/// <returns></returns>
		public int Count(QueryBuilder where)
		{
			return Count(TableName,where.ToString());
		}
		
		
		/// <summary>
		/// 获得一个对象实体
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="valueName"></param>
		/// <returns></returns>
		public TaskGroup Load(string fieldName,string value)
		{
			QueryBuilder query =new QueryBuilder();
			query.AddQuery(fieldName,value);
			return QueryLoad(query);
		}
	
		// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="start"></param>
		/// <param name="limit"></param>
		/// <returns></returns>
		public DataSet PageGet(int start,int limit)
		{

			return PageGet( "*","", start, limit );
		}
		
		// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="start"></param>
		/// <param name="limit"></param>
		/// <returns></returns>
		public DataSet PageGet(string strWhere,int start,int limit)
		{

			return PageGet( "*",strWhere, start, limit );
		}
		
		// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="start"></param>
		/// <param name="limit"></param>
		/// <returns></returns>
		public DataSet PageGet(string fields,string strWhere,int start,int limit)
		{

			string sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);

			return Query(sql);
		}

		 public bool Delete(QueryBuilder Where)
        {
			DeleteBuilder db = new DeleteBuilder();
			db.from(TableName);
			db.where(Where);
			return Execute(db.ToString());
		}
		
		 public bool Delete(string fieldName,string value)
        {
			DeleteBuilder db = new DeleteBuilder();
			db.from(TableName);
			db.where(fieldName,value);
			return Execute(db.ToString());
		}
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string keyValue)
		{
			DeleteBuilder db = new DeleteBuilder();
			db.from(TableName);
			db.where(KeyField, keyValue);
			return Execute(db.ToString());
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IdList )
		{
			// Each comma-separated item, after trimming, must be a quoted or unquoted run of word
			// characters and hyphens (the unquoted form must be non-empty); one failing item ends
			// the call with false before any SQL runs. Example: "'a-1', 7" splits into "'a-1'" and
			// " 7", both pass, while "7 or 1" fails on its spaces.
			if (!string.IsNullOrEmpty(IdList))
			{
				foreach (string id in IdList.Split(','))
				{
					if (!Regex.IsMatch(id.Trim(), @"^('[\w\-]*'|[\w\-]+)$"))
						return false;
				}
			}
			// A null or empty IdList skips the check above and reaches QueryBuilder.IdList as is;
			// its output is placed inside the IN (...) list of one delete statement.
			StringBuilder sql=new StringBuilder();
			sql.Append("delete from ");
			sql.Append(TableName);
			sql.Append(" where ");
			sql.Append(KeyField);
			sql.Append(" in ("+QueryBuilder.IdList(IdList) + ")  ");
		 
			return Execute(sql.ToString());
		}

		/// <summary>
		/// 由数据行获得一个对象实体
		/// </summary>
		public TaskGroup Load(DataRow row)
		{
			
		
		TaskGroup model = new TaskGroup();   
		
				// A column is copied only when the row has it, so rows from a narrower field list
				// leave the other properties at their TaskGroup defaults. The direct casts need
				// each value to already be of that type; a NULL arrives as DBNull and makes the
				// cast throw.
				if (FieldExists(row,"Group_Id")) model.Id = (string) row["Group_Id"];
				if (FieldExists(row,"Group_InfoId")) model.InfoId = (string) row["Group_InfoId"];
				if (FieldExists(row,"Group_UserId")) model.UserId = (string) row["Group_UserId"];
				if (FieldExists(row,"Group_CreateTime")) model.CreateTime = (string) row["Group_CreateTime"];
				if (FieldExists(row,"Group_Status")) model.Status = (string) row["Group_Status"];
				if (FieldExists(row,"Group_Remark")) model.Remark = (string) row["Group_Remark"];
				if (FieldExists(row,"Group_Title")) model.Title = (string) row["Group_Title"];
				if (FieldExists(row,"Group_Progress")) model.Progress = (string) row["Group_Progress"];
				if (FieldExists(row,"Group_Result")) model.Result = (string) row["Group_Result"];
				// Group_IsDelete is the only column read as int; a value boxed as any other
				// numeric type fails this unboxing cast.
				if (FieldExists(row,"Group_IsDelete")) model.IsDelete = (int) row["Group_IsDelete"];

            
           return model;
		}
		
		/// <summary>
		/// 获得一个对象实体
		/// </summary>
		public TaskGroup Load(string keyValue)
		{
			QueryBuilder query =new QueryBuilder();
			query.AddQuery(KeyField,keyValue);
			return QueryLoad(query);
		}

		
		/// <summary>
		/// 按条件获得一个对象实体
		/// </summary>
		public TaskGroup QueryLoad(QueryBuilder where)
		{
			SqlBuilder sql=new SqlBuilder();
			sql.AddTables(TableName);
			sql.fields.Add("*");
			sql.where=where;
			
			DataSet ds = Query(sql.ToString());
			// Returns null when nothing matches, so callers of every Load overload must check for
			// null; with several matches only the first row is used.
			if(ds.Tables[0].Rows.Count>0){
				return Load(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}
		
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(string strFields,string strWhere)
		{
			SqlBuilder sql=new SqlBuilder();
			sql.fieldList=strFields;
			sql.tables=TableName;
			// An empty or whitespace-only condition yields a query without a WHERE clause, that is
			// every row; a null strWhere throws here on Trim.
			if(strWhere.Trim()!=""){
				sql.where.Add(strWhere);
			}
			return Query(sql.ToString());
		}

		
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(string strWhere)
		{
			return GetDataSet("*",strWhere);
		}


		 public TaskGroupList GetList( QueryBuilder where)
		{
			return GetList("*", where.ToString());
		}



		public TaskGroupList GetList(Fields fields,QueryBuilder where)
		{
			return GetList(fields.ToString(), where.ToString());
		}
		
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public TaskGroupList GetList(string where)
		{
			return GetList("*", where);
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public TaskGroupList GetList(SqlBuilder sql)
		{
			// GetList(SqlBuilder) and QueryList run caller-built SQL as given, so the selected
			// columns need their Group_ names for Load to fill the entity.
			DataSet ds=  Query(sql.ToString()); 
			return LoadTable(ds.Tables[0]);
		}
		
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public TaskGroupList QueryList(string sql)
		{
			DataSet ds=  Query(sql); 
			return LoadTable(ds.Tables[0]);
		}
		
		

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public TaskGroupList GetList(string fields,string where)
		{
			// Returns an empty list, never null, when no rows match.
			TaskGroupList list =new TaskGroupList();
			DataSet ds = GetDataSet(fields,where);
			if (ds.Tables[0].Rows.Count > 0)
			{
				for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
				{
					TaskGroup entity=Load(ds.Tables[0].Rows[n]);
					list.Add(entity);
				}
			}
			return list;
		}
		
		
		
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public TaskGroupList LoadTable(DataTable dt)
		{
			TaskGroupList list =new TaskGroupList();
			for (int n = 0; n < dt.Rows.Count; n++)
			{
				TaskGroup entity =Load(dt.Rows[n]);
				list.Add(entity);
			}
			return list;
		}



	public string PageGet(QueryBuilder where,int start,int limit)
	{
		// The count uses the same condition text as the page, so total is the number of all
		// matching rows, not the size of this page.
		int total = Count(where);
		DataSet ds = PageGet( where.ToString(), start, limit );
		// An empty string rather than JSON is returned when the paged query yields no DataSet.
		if (ds == null)
			return "";
		string json = JsonBuilder.Convert(ds.Tables[0], total);
		return json;
	}

		 // <summary>
		/// 分页查询
		/// </summary>
		/// <param name="start"></param>
		/// <param name="limit"></param>
		/// <returns></returns>
		public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
		{
			string sql = "";
			// An empty orderby chooses the simplePager overload without an order argument; a null
			// orderby throws on Equals.
			if (orderby.Equals(""))
			{
				 sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
			}
			else
			{
				 sql = SqlPage.simplePager(TableName, fields, strWhere,orderby, KeyField, start, limit);
			}

			return Query(sql);
		}
		
		public DataSet PageGet(int start,int limit, string strWhere ,string orderby)
		{
			string sql="";
			if (orderby.Equals(""))
			{
				sql = SqlPage.simplePager(TableName, "*", strWhere,  KeyField, start, limit);
			}
			else
			{
				sql = SqlPage.simplePager(TableName, "*", strWhere, orderby,KeyField, start, limit);
			}

			
			return  Query(sql);
		}
		
		 // <summary>
		/// 分页查询
		/// </summary>
		/// <param name="whereStr"></param>
		/// <param name="orderStr"></param>
		/// <param name="pageSize"></param>
		/// <param name="pageIndex"></param>
		/// <param name="recordCount"></param>
		/// <returns></returns>
		public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
		{
			// Fills recordCount through the DALBase GetPage, which takes page size and index
			// rather than start and limit.
			return GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out  recordCount) ;
		}

		#endregion  方法
	} // end 数据访问类:TaskGroup

	
}
