/*
 * Reads and writes cpp_SiteFolder rows, keyed by siteFolder_Id, and maps them to SiteFolder
 * models. Lookups, lists and pages build SQL with the dorvara builders or SqlPage and run it
 * through the inherited Query, Count and Exists helpers. Inserts, updates and deletes hand a built
 * statement to Execute. Every mapping from a row goes through Load(DataRow), which reads all four
 * columns by name, so callers who choose their own field list must still include them. TableName
 * and KeyField are fixed in the constructor.
 */
using System;
using System.Data;
using dorvara.data.sql;
using Framework.Base;

namespace CloudPublish.DAL
{
	/// <summary>
	/// 组件代码
	/// </summary>
	public class SiteFolderDAL:DALBase
	{
		public readonly string TableName="";
		
		public readonly string KeyField="";
		
		/// <summary>
		/// Assigns the readonly table and key names, overriding their empty initializers before any
		/// query is built.
		/// </summary>
		public SiteFolderDAL()
		{
			//设置表
			TableName="cpp_SiteFolder";
			//设置键值对
			KeyField="siteFolder_Id";
		}
		/// <summary>
		/// 是否存在 
		/// </summary>
		public bool Exists(string keyValue)
		{
			
			// Checks existence by the key column, siteFolder_Id.
			return Exists(KeyField,keyValue);
		}
		/// <summary>
		/// 是否存在 
		/// </summary>
		public bool Exists(string keyField,string keyValue)
		{       
			SqlBuilder sql = new SqlBuilder();
			// Selects count(1) where the given column equals the value, and leaves the decision to
			// base.Exists.
			sql.fields.Add("count(1)");
			sql.AddTables(TableName);
			sql.where.AddQuery(keyField,keyValue);
			return base.Exists(sql.ToString());
		}
		/// <summary>
		/// 得到修改数据语句
		/// </summary>
		public string GetUpdateSql(CloudPublish.Model.SiteFolder entity)
		 {
			// Writes name, user id and create time. The key appears only in the filter, so Update
			// never changes it.
			UpdateBuilder sql = new UpdateBuilder();
			sql.addTable(TableName);
			sql.Add("siteFolder_Name",entity.Name);
			sql.Add("siteFolder_UserId",entity.UserId);
			sql.Add("siteFolder_CreateTime",entity.CreateTime);
			sql.query.AddQuery("siteFolder_Id", entity.Id.ToString());
			return sql.ToString();
		}
		/// <summary>
		/// 得到插入记录语句
		/// </summary>
		public string GetInsertSql(CloudPublish.Model.SiteFolder entity)
		{                                                
			InsertBuilder sql=new InsertBuilder();
			sql.tableName=TableName;
			sql.Add("siteFolder_Name",entity.Name);
			sql.Add("siteFolder_UserId",entity.UserId);
			sql.Add("siteFolder_CreateTime",entity.CreateTime);
			if(!this.IsAutoKey){
				//主键不是自增长，需要手动赋值
				sql.Add("siteFolder_Id",entity.Id);
				
			}
			return sql.ToString();
		}
		/// <summary>
		/// 插入记录
		/// </summary>
		/// <param name="model"></param>
		public bool Insert(CloudPublish.Model.SiteFolder model)
		{	
			string query=GetInsertSql(model);
			// Returns Execute's outcome and reads nothing back into the model, so a generated key
			// is not copied into it.
			return Execute(query);
		}
		/// <summary>
		/// 修改记录
		/// </summary>
		/// <param name="model"></param>
		public bool Update(CloudPublish.Model.SiteFolder model)
		{             
			string query=GetUpdateSql(model);
			return Execute(query);
		}
		/// <summary>
		/// 记录条数
		/// </summary>
		/// <param name="where"></param>
		public int Count(string where)
		{
			return Count(TableName,where);
		}
		/// <summary>
		/// 记录条数
		/// </summary>
		/// <param name="where"></param>
		public int Count(QueryBuilder where)
		{
			// Counts with the builder's text, the same filter PageGet(QueryBuilder, ...) then uses
			// for its page.
			return Count(TableName,where.ToString());
		}
		/// <summary>
		/// Load CloudPublish.Model.SiteFolder
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public CloudPublish.Model.SiteFolder Load(string fieldName,string value){
			QueryBuilder query=new QueryBuilder();
			query.AddQuery(fieldName,value);
			return QueryLoad(query);
		}
		/// <summary>
		/// 查询记录
		/// </summary>
		/// <returns></returns>
		public DataSet PageGet(int start, int limit)
		{
			// Uses all columns and no filter.
			return PageGet("*","", start, limit);
		}
		
		/// <summary>
		/// 查询记录
		/// </summary>
		/// <returns></returns>
		public DataSet PageGet(string strWhere,int start, int limit)
		{
			return PageGet("*",strWhere, start, limit);
		}
		
		/// <summary>
		/// 查询记录
		/// </summary>
		/// <returns></returns>
		public DataSet PageGet(string fields,string strWhere,int start, int limit)
		{
			// Passes start, limit and KeyField straight to SqlPage.simplePager and runs the
			// resulting SQL.
			string sql=SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);
			return Query(sql);
		}
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="Where"></param>
		public bool Delete(QueryBuilder Where)
		{
			DeleteBuilder sql = new DeleteBuilder();
			sql.from(TableName);
			sql.where(Where);
			return Execute(sql.ToString());
		}
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="value"></param>
		public bool Delete(string fieldName,string value)
		{
			DeleteBuilder sql = new DeleteBuilder();
			sql.from(TableName);
			sql.where(fieldName,value);
			return Execute(sql.ToString());
		}
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="keyValue"></param>
		public bool Delete(string keyValue)
		{
			DeleteBuilder sql = new DeleteBuilder();
			sql.from(TableName);
			// Deletes the rows whose siteFolder_Id equals keyValue.
			sql.where(KeyField,keyValue);
			return Execute(sql.ToString());
		}
		
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IdList)
		{
			/*使用普通的sql语句在这里会出现参数超过2000的错误，
			 * 若是sql2005及之后的版本，可以使用表值参数类型
			 * */
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("delete from "); 
			strSql.Append(TableName);
			strSql.Append(" where "+KeyField);
			// Each comma-separated part becomes one IN entry through QuoteIdList, empty parts
			// included.
			strSql.Append(" in ("+QuoteIdList(IdList) + ")  ");
			return Execute(strSql.ToString());
		}
		
		/// <summary>
		/// 把逗号分隔的主键列表转换成SQL参数列表
		/// </summary>
		private static string QuoteIdList(string idList)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			// A null list is handled like an empty one and yields a single empty id.
			foreach(string part in (idList ?? "").Split(','))
			{
				string id=part.Trim();
				// Removes one surrounding pair of quotes and un-doubles inner quotes before
				// QueryBuilder.Value formats the id. For example, "'x''y'" becomes x'y, while a
				// lone quote fails the length check and is kept as it is.
				if(id.Length>=2 && id.StartsWith("'") && id.EndsWith("'"))
				{
					id=id.Substring(1,id.Length-2).Replace("''","'");
				}
				if(sb.Length>0) sb.Append(",");
				sb.Append(QueryBuilder.Value(id));
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// 把DataRow转换成CloudPublish.Model.SiteFolder实体
		/// </summary>
		public CloudPublish.Model.SiteFolder Load(System.Data.DataRow row){
			CloudPublish.Model.SiteFolder model=new CloudPublish.Model.SiteFolder();
			// Reads each column by name, so the row must contain all four columns. A DBNull value
			// leaves the model's default in place, and every non-null value must be a string,
			// CreateTime included.
			if(!(row["siteFolder_Id"] is DBNull))
				{
					model.Id=(string)row["siteFolder_Id"];
					
				}
			if(!(row["siteFolder_Name"] is DBNull))
				{
					model.Name=(string)row["siteFolder_Name"];
					
				}
			if(!(row["siteFolder_UserId"] is DBNull))
				{
					model.UserId=(string)row["siteFolder_UserId"];
					
				}
			if(!(row["siteFolder_CreateTime"] is DBNull))
				{
					model.CreateTime=(string)row["siteFolder_CreateTime"];
					
				}
			return model;
		}
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public CloudPublish.Model.SiteFolder Load(string keyValue)
		{
			QueryBuilder query=new QueryBuilder();
			query.AddQuery(KeyField,keyValue);
			// Looks up by key; QueryLoad returns the first match or null.
			return QueryLoad(query);
		}
		public CloudPublish.Model.SiteFolder QueryLoad(QueryBuilder where)
		{
			SqlBuilder sql = new SqlBuilder();
			sql.AddTables(TableName);
			sql.fields.Add("*");
			// The caller's builder becomes the whole WHERE clause of this SELECT.
			sql.where=where;
			DataSet ds = Query(sql.ToString());
			// Only the first row is mapped, and with several matches the rest are dropped. No
			// ORDER BY is added to choose among them.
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
			// A null strWhere would fail on Trim. A blank one adds no filter, so every row comes
			// back.
			if (strWhere.Trim() != "")
			{
				sql.where.Add(strWhere );
			}
			return Query(sql.ToString());
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet(string strWhere)
		{
			return GetDataSet("*", strWhere);
		}
		/// <summary>
		/// 获得条件为<code>where</code>的
		/// <code>CloudPublish.Model.SiteFolder</code>列表
		///  @param where where子句
		///  @return 符合条件的CloudPublish.Model.SiteFolder列表
		/// </summary>
		public CloudPublish.Model.SiteFolderList GetList(QueryBuilder where){
			// Selects all columns, so the row mapping finds every column it reads.
			return GetList("*",where.ToString());
		}
		
		/// <summary>
		/// 获得条件为where的CloudPublish.Model.SiteFolder列表
		/// @param where where子句
		/// @return 符合条件的CloudPublish.Model.SiteFolder列表
		/// </summary>
		public CloudPublish.Model.SiteFolderList GetList(string where){
			return GetList("*",where);
		}
		/// <summary>
		/// 获得字段为<code>fields</code>、条件为<code>where</code>的
		/// <code>CloudPublish.Model.SiteFolder</code>列表
		/// @param fields 需要的各个字段
		/// @param where where子句
		/// @return 符合条件的CloudPublish.Model.SiteFolder列表
		/// </summary>
		public CloudPublish.Model.SiteFolderList GetList(string fields,string where){
			// Passing a field list that omits any of the four mapped columns breaks Load(DataRow)
			// for each row.
			CloudPublish.Model.SiteFolderList list=new CloudPublish.Model.SiteFolderList();
			
			DataSet ds=GetDataSet(fields,where);
			
			if(ds.Tables[0].Rows.Count>0){
				for(int i=0;i<ds.Tables[0].Rows.Count;i++){
					CloudPublish.Model.SiteFolder model=Load(ds.Tables[0].Rows[i]);
					list.Add(model);
				}
			}
			return list;
		}
		
		/// <summary>
		/// 从DataTable中装载列表
		/// </summary>
		/// <param name="dt">DataTable</param>
		public CloudPublish.Model.SiteFolderList LoadTable(DataTable dt){
			CloudPublish.Model.SiteFolderList list=new CloudPublish.Model.SiteFolderList();
			//循环记录
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Maps each row of the table in order into the returned list.
				CloudPublish.Model.SiteFolder model=Load(dt.Rows[i]);
				list.Add(model);
			}
			return list;
		}
		/// <summary>
		/// 查询记录
		/// </summary>
		/// <returns>json结果= count row object[]</returns>
		public string PageGet(QueryBuilder where,int start, int limit)
		{
			// The total is counted over the whole filter before the page is read, so the JSON
			// carries both the page and the full count.
			int count=Count(where);
			
			DataSet ds=PageGet(where.ToString(),start, limit);
			// A missing DataSet gives an empty string rather than JSON.
			if(ds==null) return "";
			string result=dorvara.Json.JsonBuilder.Convert(ds.Tables[0],count);
			
			return result;
		}
		/// <summary>
		/// 查询记录
		/// </summary>
		/// <returns></returns>
		public DataSet PageGet(string fields,string strWhere, int start, int limit, string orderby)
		{
			string sql="";
			
			// orderby must not be null. An empty string uses the pager overload without an
			// ordering column, and any other value is passed through with KeyField.
			if(orderby.Equals("")){
				sql=SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);
			}else{
				sql=SqlPage.simplePager(TableName,fields,strWhere,orderby,KeyField,start,limit);
			}
			
			return Query(sql);
		}
		
		/// <summary>
		/// 查询记录
		/// </summary>
		/// <returns></returns>
		public DataSet PageGet(int start, int limit, String strWhere,String orderby)
		{
			string sql="";
			
			// Makes the same overload choice as the five-argument version, with all columns.
			if(orderby.Equals("")){
				sql=SqlPage.simplePager(TableName,"*",strWhere,KeyField,start,limit);
			}else{
				sql=SqlPage.simplePager(TableName,"*",strWhere,orderby,KeyField,start,limit);
			}
			
			return Query(sql);
		}
		
		/// <param name="whereStr">查询条件，可传入null</param>
		/// <param name="orderStr">排序，可传入null</param>
		/// <param name="pageSize">每页条数</param>
		/// <param name="pageIndex">页数</param>
		/// <param name="recordCount">总记录数</param>
		/// <returns></returns>
		public DataSet GetPage(string whereStr,string orderStr,int pageSize,int pageIndex,out int recordCount)
		{	
			// Hands this table and all columns to the inherited GetPage, which sets recordCount.
			return GetPage(TableName,"*",whereStr,orderStr,pageSize,pageIndex,out recordCount);
		}
	}
}
