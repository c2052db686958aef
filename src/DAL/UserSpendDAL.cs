/*
 * Data access for the cpp_UserSpend table, keyed on Spend_Id. Each operation builds SQL text with
 * the SqlBuilder, InsertBuilder, UpdateBuilder and DeleteBuilder helpers and runs it through the
 * inherited Exists, Execute and Query methods. Results come back as DataSets or are turned into
 * UserSpend models by Load(DataRow). The single-record, list and paging methods all funnel through
 * that one mapper.
 */
namespace CloudPublish.DAL {

	using System;
	using System.Data;
	using Framework.Base;
	using dorvara.data.sql;

	public  class UserSpendDAL : DALBase {

		/// <summary>
		/// These two names are used by every statement built in this class. The SQL column names in
		/// GetUpdateSql, GetInsertSql and Load(DataRow) must match this table.
		/// </summary>
		public  readonly String TableName = "cpp_UserSpend";
			public  readonly String KeyField = "Spend_Id";
			public UserSpendDAL() {
			}
			
			
		public Boolean Exists(String keyValue) {
			return Exists (KeyField, keyValue);
		}
		/// <summary>
		/// Builds a "select count(1)" query filtered on one column and leaves the base Exists to
		/// interpret the count.
		/// </summary>
		public Boolean Exists(String keyField, String keyValue) {
						var sql = new SqlBuilder();
			sql.fields.Add ("count(1)");
			sql.AddTables (TableName);
			sql.where.AddQuery (keyField, keyValue);
				return base.Exists(sql.ToString());
		}
		
		
		/// <summary>
		/// Writes the four data columns and matches the row on Spend_Id using entity.Id. The key
		/// itself is never changed by an update.
		/// </summary>
		public String GetUpdateSql(CloudPublish.Model.UserSpend entity) {
			UpdateBuilder update = new UpdateBuilder ();
			update.addTable (TableName);
						update.Add("Spend_CreateTime",entity.CreateTime);
			update.Add ("Spend_UserId", entity.UserId);
			update.Add ("Spend_Name", entity.Name);
			update.Add ("Spend_Money", entity.Money);

			update.query.AddQuery (KeyField, entity.Id.ToString ());
			return update.ToString();
		}
		
		public String GetInsertSql(CloudPublish.Model.UserSpend entity) {
			InsertBuilder insert=new InsertBuilder ();
			insert.tableName=TableName;
						insert.Add("Spend_CreateTime",entity.CreateTime);
			insert.Add ("Spend_UserId", entity.UserId);
			insert.Add ("Spend_Name", entity.Name);
			insert.Add ("Spend_Money", entity.Money);
						// IsAutoKey is inherited. When it is false the caller must supply
						// Spend_Id. Otherwise the column is left out so the database can assign
						// it.
						if(!this.IsAutoKey) {
				insert.Add ("Spend_Id", entity.Id);
			}
			
			return insert.ToString();
		}
		
		public Boolean Insert(CloudPublish.Model.UserSpend model) {
			String sql=GetInsertSql(model);
			return Execute(sql);
		}
		
		public Boolean Update(CloudPublish.Model.UserSpend model) {
			String sql=GetUpdateSql(model);
			return Execute(sql);
		}
		
		public int Count(String where) {
			return Count(TableName, where);
		}
		
		public int Count(QueryBuilder where) {
			return Count(TableName, where.ToString());
		}
		
		public CloudPublish.Model.UserSpend Load(String fieldName, String value) {
       	    QueryBuilder sqlWhere=new QueryBuilder ();
       	    sqlWhere.AddQuery(fieldName,value);
       	    return QueryLoad(sqlWhere);
		}
		
		public DataSet PageGet(int start, int limit) {
			return PageGet("*","", start, limit);;
		}
		public DataSet PageGet(String strWhere, int start, int limit) {
			return PageGet("*",strWhere, start, limit);;
		}
		/// <summary>
		/// Passes KeyField to SqlPage.simplePager along with the table, fields and filter for the
		/// page.
		/// </summary>
		public DataSet PageGet(String fields, String strWhere, int start, int limit) {
			String sql= SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);
			
			return Query(sql);
		}
		
		public Boolean Delete(QueryBuilder Where) {
			DeleteBuilder delete = new DeleteBuilder ();
			delete.from (TableName);
			delete.where (Where);
			
			return Execute(delete.ToString());
		}
		
		public Boolean Delete(String fieldName, String value) {
			DeleteBuilder delete = new DeleteBuilder ();
			delete.from (TableName);
			delete.where (fieldName, value);
			
			return Execute(delete.ToString());
		}
		
		public Boolean Delete(String keyValue) {
		DeleteBuilder delete = new DeleteBuilder ();
			delete.from (TableName);
			delete.where (KeyField, keyValue);
			return Execute(delete.ToString());
		}
		
		/// <summary>
		/// The raw IdList goes through QueryBuilder.IdList and is placed inside "delete from
		/// cpp_UserSpend where Spend_Id in (...)". All matching rows go in one statement.
		/// </summary>
		public Boolean DeleteList(String IdList) {
       	    System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("delete from ");
			strSql.Append(TableName);
			strSql.Append(" where " + KeyField );
			strSql.Append(" in (" + QueryBuilder.IdList(IdList) + ")  ");
       	    return Execute(strSql.ToString());
		}
		
		/// <summary>
		/// Copies only the columns present in the row, so a query with a narrow field list leaves
		/// the other properties at their defaults. The casts expect string columns and a decimal
		/// Spend_Money.
		/// </summary>
		public CloudPublish.Model.UserSpend Load(DataRow row) {
			CloudPublish.Model.UserSpend model=new CloudPublish.Model.UserSpend();
			if(FieldExists(row,"Spend_Id")) model.Id =(String) row["Spend_Id"]; 
			if(FieldExists(row,"Spend_CreateTime")) model.CreateTime =(String) row["Spend_CreateTime"]; 
			if(FieldExists(row,"Spend_UserId")) model.UserId =(String) row["Spend_UserId"]; 
			if(FieldExists(row,"Spend_Name")) model.Name =(String) row["Spend_Name"]; 
			if(FieldExists(row,"Spend_Money")) model.Money =(Decimal) row["Spend_Money"]; 
			    
			return model;
		}
			
		
		public CloudPublish.Model.UserSpend Load(String keyValue) {
       	    QueryBuilder sqlWhere=new QueryBuilder ();
       	    sqlWhere.AddQuery(KeyField,keyValue);
       	    return QueryLoad(sqlWhere);
		}
		
		/// <summary>
		/// Selects all columns with the given filter and maps only the first row, so extra matches
		/// are ignored.
		/// </summary>
		public CloudPublish.Model.UserSpend QueryLoad(QueryBuilder where) {
			SqlBuilder sql=new SqlBuilder ();
			sql.AddTables(TableName);
			sql.fields.Add("*");
			sql.where=where;
				
			DataSet ds=Query(sql.ToString());
			// An empty result returns null. Callers such as Edit in the manager must handle that.
			if(ds.Tables[0].Rows.Count>0){
				return Load(ds.Tables[0].Rows[0]);
			}else{
				return null;
			}
		}
		
		/// <summary>
		/// The filter is added only when it is non-blank after trimming, so "" or "   " returns the
		/// whole table. strWhere must not be null, because Trim is called on it.
		/// </summary>
		public DataSet GetDataSet(String strFields, String strWhere) {
			SqlBuilder sql = new SqlBuilder ();
			sql.fieldList = strFields;
			
			sql.tables = TableName;
			
			if(strWhere.Trim()!="") {
				sql.where.Add(strWhere);
			}
			
			return Query(sql.ToString());
		}
		
		public DataSet GetDataSet(String strWhere) {
			return GetDataSet("*", strWhere);
		}
		
		public CloudPublish.Model.UserSpendList GetList(QueryBuilder where) {
			return GetList("*", where.ToString());
		}
		
		public CloudPublish.Model.UserSpendList GetList(Fields fields, QueryBuilder where) {
			return GetList(fields.ToString(), where.ToString());
		}
		
		
		
		
		public CloudPublish.Model.UserSpendList GetList(String where) {
			return  GetList("*", where);
		}
		
		public CloudPublish.Model.UserSpendList GetList(SqlBuilder sql) {
			DataSet ds=Query(sql.ToString());
			return LoadTable(ds.Tables[0]);
		}
		
		public CloudPublish.Model.UserSpendList QueryList(String sql) {
			DataSet ds=Query(sql);
			return LoadTable(ds.Tables[0]);
		}
		
		/// <summary>
		/// Runs GetDataSet and maps each row through Load(DataRow). When nothing matches, it
		/// returns an empty list rather than null.
		/// </summary>
		public CloudPublish.Model.UserSpendList GetList(String fields,String where) {
			CloudPublish.Model.UserSpendList list = new CloudPublish.Model.UserSpendList();

			DataSet ds = GetDataSet (fields, where);
			if (ds.Tables [0].Rows.Count > 0) {
				for (int i = 0; i < ds.Tables [0].Rows.Count; i++) {
					var model = Load (ds.Tables [0].Rows [i]);

					list.Add (model);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Same mapping as GetList, but for a DataTable that has already been fetched. QueryList
		/// and GetList(SqlBuilder) use it.
		/// </summary>
		public CloudPublish.Model.UserSpendList LoadTable(DataTable dt) {
			CloudPublish.Model.UserSpendList list = new CloudPublish.Model.UserSpendList();
			for(int i=0;i<dt.Rows.Count;i++) {
				var model = Load(dt.Rows[i]);
				list.Add(model);
			}

			return list;
		}
		
		
		
		/// <summary>
		/// Counts all matching rows first, then fetches one page, and sends both to
		/// JsonBuilder.Convert so the JSON carries the total. A null DataSet yields "".
		/// </summary>
		public String PageGet(QueryBuilder where, int start, int limit) {
			int count = Count (where);

			DataSet ds = PageGet (where.ToString(false), start, limit);
			if (ds == null) return "";
			String json = dorvara.Json.JsonBuilder.Convert (ds.Tables [0], count);
			return json;
		}
		
		/// <summary>
		/// An empty orderby falls back to the pager overload without an ordering. orderby must not
		/// be null, because Equals is called on it.
		/// </summary>
		public DataSet PageGet(String fields, String strWhere, int start, int limit, String orderby) {
			String sql = "";
			if (orderby.Equals("")) {
				sql= SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);
			}else{
				sql= SqlPage.simplePager(TableName,fields,strWhere,orderby,KeyField,start,limit);
			}
			return Query(sql);
		}
		
		public DataSet PageGet(int start, int limit, String strWhere, String orderby) {
			String sql = "";
			if (orderby.Equals("")) {
				sql= SqlPage.simplePager(TableName,"*",strWhere,KeyField,start,limit);
			}else{
				sql= SqlPage.simplePager(TableName,"*",strWhere,orderby,KeyField,start,limit);
			}
			return Query(sql);
		}
		
		/// <summary>
		/// Delegates to the base GetPage with all columns. The total row count comes back through
		/// recordCount.
		/// </summary>
		public DataSet GetPage(String whereStr, String orderStr, int pageSize, int pageIndex, out int recordCount) {
			return base.GetPage (TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
		}
		
		
			}
		
}
