/*
 * Builds and runs the SQL for the Sys_ExtensionField table on top of DALBase, which executes
 * statements and returns DataSets. Writes go through GetInsertSql or GetUpdateSql and then
 * base.Execute. Reads run a SqlBuilder or QueryBuilder through base.Query and map rows to
 * ExtensionField objects with Load(DataRow), either the first row via QueryLoad or every row via
 * GetList and LoadTable. Most paging overloads end in SqlPage.simplePager with the key column;
 * GetPage delegates to base.GetPage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using dorvara.data;
using dorvara.data.sql;
using Framework.Base;
using CloudPublish.Model;
namespace CloudPublish.DAL {
	/// <summary>
	/// 字段扩展表(ExtensionFieldDAL)。<br/>
	/// 全局共享的数据库访问类。
	/// </summary>
	public class ExtensionFieldDAL : DALBase {
	
		/// <summary>
		/// 数据库中的表名
		/// </summary>
		public readonly string TableName = "Sys_ExtensionField";
		/// <summary>
		/// 主键的字段名
		/// </summary>
		public readonly string KeyField = "ef_Id";

		public ExtensionFieldDAL() {
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public Boolean Exists(string keyValue) {
			return Exists(this.KeyField,keyValue);
		}
		
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public Boolean Exists(string keyField,string keyValue) {
			// Builds select count(1) from the table with one equality condition on keyField and
			// hands the text to base.Exists; Exists(keyValue) reaches here with KeyField.
			SqlBuilder sql=new SqlBuilder();
			sql.fields.Add("count(1)");
			sql.AddTables(this.TableName);
			sql.where.AddQuery(keyField,keyValue);
			return base.Exists(sql.ToString());
		}
		/// <summary>
		/// 生成Model的Update语句并返回String
		/// </summary>
		public string GetUpdateSql(ExtensionField entity) {
			// All five data columns are overwritten from the entity and the row is chosen by
			// ef_Id, so an update never changes the key itself.
			UpdateBuilder sql=new UpdateBuilder();
			sql.addTable(this.TableName);
			sql.Add("ef_FieldName",entity.FieldName);
			sql.Add("ef_FieldType",entity.FieldType);
			sql.Add("ef_Length",entity.Length);
			sql.Add("ef_Default",entity.Default);
			sql.Add("ef_RelationId",entity.RelationId);
			sql.query.AddQuery("ef_Id",entity.Id.ToString());
			return sql.ToString();
		}

		/// <summary>
		/// 生成Model的Insert语句并返回String
		/// </summary>
		public string GetInsertSql(ExtensionField entity) {
			InsertBuilder sql=new InsertBuilder();
			sql.tableName=this.TableName;
			sql.Add("ef_FieldName",entity.FieldName);
			sql.Add("ef_FieldType",entity.FieldType);
			sql.Add("ef_Length",entity.Length);
			sql.Add("ef_Default",entity.Default);
			sql.Add("ef_RelationId",entity.RelationId);
			// ef_Id is written only when IsAutoKey is false; otherwise the statement carries just
			// the five data columns.
			if (!this.IsAutoKey) {
				sql.Add("ef_Id",entity.Id); 

			}
			return sql.ToString();
		}

		/// <summary>
		/// Insert语句，插入Model保存到数据库。
		/// </summary>
		public bool Insert(ExtensionField model)
		{
			// Returns base.Execute's result for the generated statement;
			// ExtensionFieldManager.AddEntity turns that bool into its success or failure message.
			string sql = GetInsertSql(model);
			return base.Execute(sql);
		}

		/// <summary>
		/// Update语句，更新Model到数据库。
		/// </summary>
		public bool Update(ExtensionField model)
		{
			string sql = GetUpdateSql(model);
			return base.Execute(sql);
		}

		/// <summary>
		/// 返回指定条件的数量
		/// </summary>
		public int Count(string where) {
			return base.Count(this.TableName,where);
		}
		/// <summary>
		/// 返回指定条件的数量
		/// </summary>
		public int Count(QueryBuilder where) {
			// The condition is rendered with its default ToString here, while
			// PageGet(QueryBuilder) fetches rows with ToString(false), so the total and the page
			// come from two renderings of the same QueryBuilder.
			return base.Count(this.TableName,where.ToString());
		}

		/// <summary>
		/// 根据字段值读取model
		/// </summary>
		public ExtensionField Load(string fieldName, String value)
		{
			QueryBuilder query=new QueryBuilder();
			query.AddQuery(fieldName,value);
			return QueryLoad(query);
		}
		/// <summary>
		/// 分页取数据
		/// </summary>
		public DataSet PageGet(int start,int limit){
			return this.PageGet("*","",start,limit);
		}

		/// <summary>
		/// 分页取数据
		/// </summary>
		public DataSet PageGet(string strWhere,int start,int limit){
			return this.PageGet("*",strWhere,start,limit);
		}

		/// <summary>
		/// 分页取数据
		/// </summary>
		public DataSet PageGet(string fields,string strWhere,int start,int limit){
			// The shorter overloads end here, with "*" as fields and "" as filter when not given;
			// the key column goes to simplePager along with the filter, start and limit.
			string sql=SqlPage.simplePager(this.TableName,fields,strWhere,this.KeyField,start,limit);
			return base.Query(sql);
		}

		/// <summary>
		/// 条件删除数据
		/// </summary>
		public bool Delete(QueryBuilder Where)
		{
			DeleteBuilder sql=new DeleteBuilder();
			sql.from(this.TableName);
			sql.where(Where);
			return base.Execute(sql.ToString());
		}

		/// <summary>
		/// 条件删除数据
		/// </summary>
		public bool Delete(string fieldName, String value)
		{
			DeleteBuilder sql=new DeleteBuilder();
			sql.from(this.TableName);
			sql.where(fieldName,value);
			return base.Execute(sql.ToString());
		}

		/// <summary>
		/// 按照主键删除
		/// </summary>
		/// <param name="keyValue">主键</param>
		/// <returns>bool类型</returns>
		public bool Delete(string keyValue) {
			DeleteBuilder sql=new DeleteBuilder();
			sql.from(this.TableName);
			sql.where(this.KeyField,keyValue);
			return base.Execute(sql.ToString());
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList( string IdList)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("delete from ");
			sql.Append(this.TableName);
			sql.Append(" where ");
			sql.Append( this.KeyField);
			// For an input of "a, 'b'" the in list holds two items, built from a and b by
			// QuoteIdList.
			sql.Append( " in (" + QuoteIdList(IdList) + ")  ");
			return base.Execute(sql.ToString());
		}

		/// <summary>
		/// 将逗号分隔的主键转换为参数列表
		/// </summary>
		private static string QuoteIdList(string idList) {
			// Splits on commas, trims spaces and then single quotes from each piece, and passes
			// each piece through QueryBuilder.Value before joining with commas. A null list is
			// treated as an empty string and yields one empty piece.
			List<string> ids = new List<string>();
			foreach (string id in (idList ?? "").Split(',')) {
				string value = id.Trim().Trim('\'');
				ids.Add(QueryBuilder.Value(value));
			}
			return string.Join(",", ids.ToArray());
		}

		/// <summary>
		/// 将数据行读取到model
		/// </summary>
		public ExtensionField Load(DataRow row)
		{
			// Each column is copied only when present in the row, so rows selected with a partial
			// field list still load, leaving the other properties unset. Values are cast directly,
			// so a DBNull in a present column throws InvalidCastException.
			ExtensionField m = new ExtensionField();
			if(FieldExists(row,"ef_Id")) m.Id = (string)row["ef_Id"];
			if(FieldExists(row,"ef_FieldName")) m.FieldName = (string)row["ef_FieldName"];
			if(FieldExists(row,"ef_FieldType")) m.FieldType = (string)row["ef_FieldType"];
			if(FieldExists(row,"ef_Length")) m.Length = (int)row["ef_Length"];
			if(FieldExists(row,"ef_Default")) m.Default = (string)row["ef_Default"];
			if(FieldExists(row,"ef_RelationId")) m.RelationId = (string)row["ef_RelationId"];
			return m;
		}

		/// <summary>
		/// 按照主键读取model
		/// </summary>
		public ExtensionField Load(String keyValue) {
			QueryBuilder query=new QueryBuilder();
			query.AddQuery(this.KeyField,keyValue);
			return QueryLoad(query);
		}
		/// <summary>
		/// Selects all columns under the given condition and maps only the first row; no match
		/// gives null, so both Load overloads can return null.
		/// </summary>
		public ExtensionField QueryLoad(QueryBuilder where){
			SqlBuilder sql=new SqlBuilder();
			sql.AddTables(this.TableName);
			sql.fields.Add("*");
			sql.where=where;
			DataSet ds=base.Query(sql.ToString());
			if (ds.Tables[0].Rows.Count > 0){
				return Load(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}
		/// <summary>
		/// 返回条件下的所有数据
		/// </summary>
		public DataSet GetDataSet(String strFields,string strWhere){
			SqlBuilder sql=new SqlBuilder();
			sql.fieldList=strFields;
			sql.tables=this.TableName;
			// A blank or whitespace-only filter adds no condition and every row comes back;
			// strWhere must not be null because Trim is called on it, and other text goes to the
			// where clause as given.
			if(strWhere.Trim()!=""){
				sql.where.Add(strWhere);
			}
			return base.Query(sql.ToString());
		}
		/// <summary>
		/// 返回条件下的所有数据
		/// </summary>
		public DataSet GetDataSet(String strWhere){
			return GetDataSet("*",strWhere);
		}

		/// <summary>
		/// 使用list存储数据集
		/// </summary>
		public ExtensionFieldList GetList(QueryBuilder where) {
			return this.GetList("*",where.ToString());
		}
		/// <summary>
		/// 使用list存储数据集
		/// </summary>
		public ExtensionFieldList GetList(Fields fields,QueryBuilder where) {
			return this.GetList(fields.ToString(),where.ToString());
		}

		/// <summary>
		/// 返回条件下的所有数据
		/// </summary>
		public ExtensionFieldList GetList(string where) {
			return this.GetList("*",where);
		}
		public ExtensionFieldList GetList(SqlBuilder sql) {
			DataSet ds=base.Query(sql.ToString());
			return LoadTable(ds.Tables[0]);
		}

		/// <summary>
		/// 根据sql查询统计
		/// </summary>
		public ExtensionFieldList QueryList(String sql){
			DataSet ds=base.Query(sql);
			return LoadTable(ds.Tables[0]);
		}

		/// <summary>
		/// 使用list存储数据集,如果查询参数等于""是返回所有数据，因此返回指定数据要使用GetList(string where) 函数
		/// </summary>
		public ExtensionFieldList GetList(String fields,String where) {
			// With where "" no filter is added and every row of the table is loaded.
			ExtensionFieldList list = new ExtensionFieldList();
			DataSet ds = GetDataSet(fields,where);
			if (ds.Tables[0].Rows.Count > 0) {
				for(int i=0;i<ds.Tables[0].Rows.Count;i++) {
					ExtensionField m = Load(ds.Tables[0].Rows[i]);
					list.Add(m);
				}
			}
			return list;
		}

		/// <summary>
		/// 使用list存储数据集
		/// </summary>
		public ExtensionFieldList LoadTable(DataTable dt) {
			ExtensionFieldList list = new ExtensionFieldList();
			for(int i=0;i<dt.Rows.Count;i++) {
				ExtensionField m = Load(dt.Rows[i]);
				list.Add(m);
			}
			return list;
		}

		public String PageGet(QueryBuilder where,int start,int limit){
			// Counts under the full condition, then fetches the page with where.ToString(false);
			// JsonBuilder packs that page and the total into one string, and a null DataSet gives
			// "" instead.
			int total=this.Count(where);
			DataSet ds=this.PageGet(where.ToString(false),start,limit);
			if (ds == null)return "";
			String retVal=dorvara.Json.JsonBuilder.Convert(ds.Tables[0],total);
			return retVal;
		}

		/// <summary>
		/// 分页取数据
		/// </summary>
		public DataSet PageGet(String fields, string strWhere, int start, int limit, string orderby){
			string sql=""; 
			// An empty orderby picks the simplePager overload without an order argument; a null
			// orderby throws on Equals.
			if (orderby.Equals("")) {
				sql=SqlPage.simplePager(this.TableName,fields,strWhere,this.KeyField,start,limit);
			} else {
				sql=SqlPage.simplePager(this.TableName,fields,strWhere,orderby,this.KeyField,start,limit);
			}
			return base.Query(sql);
		}

		/// <summary>
		/// 分页取数据
		/// </summary>
		public DataSet PageGet(int start, int limit, string strWhere, string orderby){
			String sql=""; 
			if (orderby.Equals("")) {
				sql=SqlPage.simplePager(this.TableName,"*",strWhere,this.KeyField,start,limit);
			} else {
				sql=SqlPage.simplePager(this.TableName,"*",strWhere,orderby,this.KeyField,start,limit);
			}
			return base.Query(sql);
		}

		/// <summary>
		/// 使用基类实现数据库中数据分页---方法1
		/// </summary>
		public DataSet GetPage(string whereStr,string orderStr,int pageSize,int pageIndex,out int recordCount) {
			return base.GetPage(TableName,"*",whereStr,orderStr,pageSize,pageIndex,out recordCount);
		}
	}
}
