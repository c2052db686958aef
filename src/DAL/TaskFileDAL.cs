/*
 * Persists rows of the cpp_TaskFile table, keyed by File_Id. SQL text is built with SqlBuilder,
 * InsertBuilder, UpdateBuilder and DeleteBuilder and run through DALBase's Query, Execute, Exists,
 * Count and GetPage. Reads return a DataSet that Load(DataRow) maps column by column into a
 * TaskFile, and LoadTable and GetList collect those models into a TaskFileList. Writes turn a
 * TaskFile into an insert or update statement for Execute. TaskFileManager derives from this class
 * and calls these methods from its HTTP handlers.
 */
namespace CloudPublish.DAL
{
	using System;
	using System.Data;
	using System.Text;
	using dorvara.data.sql;
	using Framework.Base;

	/// <summary>
	/// 数据访问类:TaskFileDAL
	/// </summary>
	public class TaskFileDAL : DALBase
	{
		/// <summary>
		/// TableName names the table in every statement below; KeyField is the default column for
		/// single-key lookups, deletes and paging order.
		/// </summary>
		public readonly string TableName="cpp_TaskFile";
		public readonly string KeyField="File_Id";
        
		public TaskFileDAL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string keyValue)
		{
			return Exists(KeyField, keyValue);
		}
		
		/// <summary>
		/// The result comes from base.Exists applied to a select count(1) with one keyField =
		/// keyValue condition; the one-argument form uses File_Id.
		/// </summary>
		public bool Exists(string keyField, string keyValue)
		{
			SqlBuilder sql = new SqlBuilder();
    		sql.fields.Add("count(1)");
    		sql.AddTables(TableName);
    		sql.where.AddQuery(keyField, keyValue);
			return base.Exists(sql.ToString());
		}
		

		public string GetUpdateSql(CloudPublish.Model.TaskFile entity)
		{
		
			// Writes all four non-key columns, so the model must carry the current values of any
			// it does not mean to change. The target row is the one whose File_Id equals
			// entity.Id.
			UpdateBuilder sql = new UpdateBuilder();
			sql.addTable(TableName);
			sql.Add("File_CreateTime",entity.CreateTime);
			sql.Add("File_FileType",entity.FileType);
			sql.Add("File_TaskId",entity.TaskId);
			sql.Add("File_WakerId",entity.WakerId);
			sql.query.AddQuery("File_Id",entity.Id.ToString());
			return sql.ToString() ;
		}

		public string GetInsertSql(CloudPublish.Model.TaskFile entity)
		{
			InsertBuilder sql = new InsertBuilder();
			sql.tableName = TableName;

			sql.Add("File_CreateTime",entity.CreateTime);
			sql.Add("File_FileType",entity.FileType);
			sql.Add("File_TaskId",entity.TaskId);
			sql.Add("File_WakerId",entity.WakerId);
			
			// When the inherited IsAutoKey flag is set, File_Id is not part of the insert;
			// otherwise entity.Id supplies it.
			if(!IsAutoKey)
			{
			    sql.Add("File_Id",entity.Id);
			}

			return sql.ToString();
		}
		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Insert(CloudPublish.Model.TaskFile model)
		{
			// The boolean from Execute is passed straight back, with no validation here;
			// TaskFileManager runs CheckData before calling Insert or Update.
			string sql = GetInsertSql(model);
			return Execute(sql);
		}
		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(CloudPublish.Model.TaskFile model)
		{
			string sql = GetUpdateSql(model);
			return Execute(sql);
		}
		
		/// <summary>
		/// 获得记录数
		/// </summary>
		public int Count(string where)
		{
			return base.Count(TableName, where);
		}
		
		/// <summary>
		/// 获得记录数
		/// </summary>
		public int Count(QueryBuilder where)
		{
			// Uses where.ToString() for the count, whereas the JSON PageGet pages with
			// where.ToString(false).
			return base.Count(TableName, where.ToString());
		}

		/// <summary>
		/// get value from database
		/// </summary>
		/// <param name="fieldName">field to query</param>
		/// <param name="value">result value</param>
		/// <returns>Entity</returns>
		public CloudPublish.Model.TaskFile Load(string fieldName, string value)
		{
			// Returns the first row where fieldName equals value, mapped to a model, or null if
			// there is none.
			QueryBuilder thisWhere = new QueryBuilder();
			thisWhere.AddQuery(fieldName,value);
			
			return QueryLoad(thisWhere);
		}

		#region page get ...
		public DataSet PageGet(int start,int limit)
		{
			return PageGet("*", "", start, limit);
		}

		public DataSet PageGet(string strWhere,int start,int limit)
		{
			return PageGet("*", strWhere, start, limit);
		}

		public DataSet PageGet(string fields, string strWhere, int start, int limit)
		{
			// Forwards the table, column list, filter and File_Id to SqlPage.simplePager, which
			// produces the paged select.
			string sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
			return Query(sql);
		}
		#endregion
		
		/// <summary>
		/// 按条件删除数据
		/// </summary>
		public bool Delete(QueryBuilder Where)
		{		
			// Removes all rows matching the builder's conditions in one statement.
			DeleteBuilder delete = new DeleteBuilder();
			delete.from(TableName);
			delete.where(Where);
			return Execute(delete.ToString());
		}
		
		/// <summary>
		/// 按条件删除数据
		/// </summary>
		public bool Delete(string fieldName, string value)
		{		
			DeleteBuilder delete = new DeleteBuilder();
			delete.from(TableName);
			delete.where(fieldName, value);
			return Execute(delete.ToString());
		}
		
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string keyValue)
		{
			DeleteBuilder delete = new DeleteBuilder();
			delete.from(TableName);
			delete.where(KeyField, keyValue);
			// Deletes by File_Id; TaskFileManager.DeleteEntity calls this once per id.
			return Execute(delete.ToString());
		}
		
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IdList )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ");
			strSql.Append( TableName );
			strSql.Append(" where ");
			strSql.Append( KeyField );
			// All listed ids go into a single delete ... in (...) statement after QuoteIdList has
			// normalised them.
			strSql.Append(" in ("+QuoteIdList(IdList) + ")  ");
			return Execute(strSql.ToString());
		}

		private static string QuoteIdList(string idList)
		{
			// Each comma-separated item loses surrounding whitespace and then surrounding single
			// quotes before QueryBuilder.Value formats it. For example, " 'a1' " becomes the
			// formatted value of a1. A null list becomes one empty item.
			string[] ids = (idList ?? "").Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				ids[i] = QueryBuilder.Value(ids[i].Trim().Trim('\''));
			}
			return string.Join(",", ids);
		}

		/// <summary>
		/// 	根据数据行获得一个实体
		/// </summary>
		public CloudPublish.Model.TaskFile Load(DataRow row)
		{
			CloudPublish.Model.TaskFile model=new CloudPublish.Model.TaskFile();
			// Only columns accepted by FieldExists are copied, so partial field lists leave the
			// other properties unset. Every copied column is cast to string, so each must hold a
			// string value.
			if(FieldExists(row,"File_Id")){ model.Id=(string)row["File_Id"];}
						if(FieldExists(row,"File_CreateTime")){ model.CreateTime=(string)row["File_CreateTime"];}
						if(FieldExists(row,"File_FileType")){ model.FileType=(string)row["File_FileType"];}
						if(FieldExists(row,"File_TaskId")){ model.TaskId=(string)row["File_TaskId"];}
						if(FieldExists(row,"File_WakerId")){ model.WakerId=(string)row["File_WakerId"];}

			return model;
		}
		
		/// <summary>
		/// 获得数据实体
		/// </summary>
		public CloudPublish.Model.TaskFile Load(string keyValue)
		{
			QueryBuilder where=new QueryBuilder();
			where.AddQuery(KeyField,keyValue);
			
			return QueryLoad(where);
		}

		/// <summary>
		/// 获得数据实体
		/// </summary>
		public CloudPublish.Model.TaskFile QueryLoad(QueryBuilder where)
		{
			SqlBuilder sql = new SqlBuilder();
			sql.AddTables(TableName);
			sql.fields.Add("*");
			sql.where = where;

			DataSet ds = Query(sql.ToString());				
			// A lookup matching several rows returns just the first; no match returns null.
			if(ds.Tables[0].Rows.Count > 0) // 记录数大于0
			{
				return Load(ds.Tables[0].Rows[0]); // 转换为Model、
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(string strFields,string strWhere)
		{
			SqlBuilder sql = new SqlBuilder();
			sql.fieldList = strFields;
			sql.tables = TableName;
			// The filter is trimmed only to test for blank text, and the untrimmed string is what
			// gets added. A blank filter returns the whole table.
			if(strWhere.Trim()!="")
			{
				sql.where.Add(strWhere);
			}			
			return Query(sql.ToString());
		}

		public DataSet GetDataSet(string strWhere)
		{
			return GetDataSet("*", strWhere);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public CloudPublish.Model.TaskFileList GetList(QueryBuilder where)
		{
			return GetList("*", where.ToString());
		}
		
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public CloudPublish.Model.TaskFileList GetList(Fields fields , QueryBuilder where)
		{
			return GetList(fields.ToString(), where.ToString());
		}
		
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public CloudPublish.Model.TaskFileList GetList(string where)
		{
			return GetList("*", where);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public CloudPublish.Model.TaskFileList GetList(SqlBuilder sql)
		{
			DataSet ds = Query(sql.ToString());
			return LoadTable(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public CloudPublish.Model.TaskFileList QueryList(string sql)
		{
			DataSet ds = Query(sql);
			return LoadTable(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public CloudPublish.Model.TaskFileList GetList(string fields ,string where)
		{
			CloudPublish.Model.TaskFileList list = new CloudPublish.Model.TaskFileList();			
			DataSet ds = GetDataSet(fields,where);				
			// Returns an empty TaskFileList, not null, when the query finds nothing.
			if(ds.Tables[0].Rows.Count > 0) // 记录数大于0
			{
				for(int i = 0 ; i < ds.Tables[0].Rows.Count ; i++)
				{			
				    CloudPublish.Model.TaskFile model = Load(ds.Tables[0].Rows[i]);
					list.Add(model);
				}
			}
			return list;			
		}
		
		public CloudPublish.Model.TaskFileList LoadTable(DataTable dt)
		{
	        CloudPublish.Model.TaskFileList list = new CloudPublish.Model.TaskFileList();
			for (int n = 0; n < dt.Rows.Count; n++)
			{
				CloudPublish.Model.TaskFile model = Load(dt.Rows[n]);
				list.Add(model);
			}
			
			return list;
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public string PageGet(QueryBuilder where, int start, int limit)
		{
			// The count spans all matching rows, while the DataSet holds only the requested page.
			// Both go into one JSON string, and a null DataSet gives "".
			int count = Count(where);
			DataSet ds = PageGet(where.ToString(false), start, limit);
		    if (ds == null)
		        return "";

		    string jsonString = dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);
		    return jsonString;
		}
		
		/// <summary>
		/// 分页获得数据列表
		/// </summary>
		public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
		{
			string sql = "";
			// An empty orderby selects the pager call without an order argument, so File_Id is the
			// only ordering input. A null orderby throws.
			if(orderby.Equals(""))
			{
				sql= SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
			}
			else
			{
				sql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);  
			}
			return Query(sql);
		}
		
        /// <summary>
		/// 分页获得数据列表
		/// </summary>
		public DataSet PageGet(  int start, int limit, string strWhere,string orderby)
		{
			string sql = "";
			// Same logic as the previous overload, with all columns selected and the paging
			// arguments first.
			if(orderby.Equals(""))
			{
				sql= SqlPage.simplePager(TableName, "*", strWhere,KeyField,start,limit);
			}
			else
			{
				sql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);  
			}
			return Query(sql);
		}

		/// <summary>
		/// 分页获得数据列表
		/// </summary>
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
		{
            // The base GetPage receives this table and all columns and sets recordCount to the
            // total matches.
            return GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
		}

		#endregion  BasicMethod
	}
}
