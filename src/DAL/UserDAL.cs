/*
 * Reads and writes rows of the cpp_User table for the User model on top of DALBase. Write paths
 * build SQL text with UpdateBuilder, InsertBuilder or DeleteBuilder and hand it to Execute. Read
 * paths build a SqlBuilder or a SqlPage query, run it through Query and turn each DataRow into a
 * User with Load(DataRow). The column names appear in the same order in GetUpdateSql, GetInsertSql
 * and Load(DataRow), so a new column must be added in all three. Most overloads only fill in
 * TableName, KeyField, "*" or an empty filter and delegate.
 */
using System;
using System.Data;
using System.Text;
using Framework.Base;
using dorvara.data.sql;
using CloudPublish;
using Framework;


namespace CloudPublish.DAL {
	public class UserDAL  : DALBase  {        
#region Construator
		public UserDAL():base() {
		}
		/// <summary>
		/// Table and key column used by every query in this class; as readonly fields they cannot
		/// be reassigned outside this class's constructor.
		/// </summary>
		public readonly string TableName = "cpp_User";
		public readonly string KeyField = "User_Id";
		
#endregion //Construator
#region ExistRow
/// <summary>
/// 是否存在该记录
/// </summary>
		public bool Exists(string keyValue) {
			// Checks by the primary key column User_Id.
			return Exists(KeyField, keyValue);
		}

		public bool Exists(string keyField,string keyValue) { 
			// Builds "select count(1) from cpp_User" filtered on keyField equal to keyValue and
			// leaves reading the count to DALBase.Exists.
			SqlBuilder sql=new SqlBuilder();
			sql.fields.Add("count(1)");
			sql.AddTables(TableName);
			sql.where.AddQuery(keyField,keyValue);
			return base.Exists(sql.ToString());		
		}
		

#endregion //ExistRow

#region GetUpdateSql
		//更新表所有字段
		public string GetUpdateSql(CloudPublish.Model.User entity) {
			// Every non-key column goes into the set list; the key is used only in the filter at
			// the end, so this method can never change a user's User_Id.
			UpdateBuilder sql = new UpdateBuilder();
			sql.addTable(TableName);
			sql.Add("User_LoginName",entity.LoginName);
			sql.Add("User_Password",entity.Password);
			sql.Add("User_Status",entity.Status);
			sql.Add("User_Mobile",entity.Mobile);
			sql.Add("User_Email",entity.Email);
			// Money is passed as a decimal, unlike the string columns; Load(DataRow) casts it back
			// to decimal.
			sql.Add("User_Money",entity.Money);
			sql.Add("User_Type",entity.Type);
			sql.Add("User_CreateTime",entity.CreateTime);
			sql.Add("User_Source",entity.Source);
			sql.Add("User_CompanyName",entity.CompanyName);
			sql.Add("User_CompanyUrl",entity.CompanyUrl);
			sql.Add("User_CompanyTel",entity.CompanyTel);
			sql.Add("User_CompanyAddress",entity.CompanyAddress);
			sql.Add("User_CompanyZip",entity.CompanyZip);
			sql.Add("User_ValidDate",entity.ValidDate);
			sql.Add("User_ReferId",entity.ReferId);
			// These two column names start with a lowercase "user_"; GetInsertSql and
			// Load(DataRow) use the same spelling, and all three must stay in step.
			sql.Add("user_RealName",entity.RealName);
			sql.Add("user_Remark",entity.Remark);
			sql.Add("User_OnlineTime",entity.OnlineTime);
			sql.Add("User_OffenName",entity.OffenName);
			sql.Add("User_OffenPassword",entity.OffenPassword);
			sql.Add("User_CompanyProvince",entity.CompanyProvince);
			sql.Add("User_CompanyCity",entity.CompanyCity);
			sql.Add("User_CompanyBussiness",entity.CompanyBussiness);
			sql.Add("User_CompanyEnglishName",entity.CompanyEnglishName);
			sql.Add("User_Country",entity.Country);

			// The filter matches User_Id against entity.Id, so the entity must carry the key of an
			// existing row to update it.
			sql.query.AddQuery("User_Id",entity.Id.ToString());
			return sql.ToString();
		} // func end
#endregion //GetUpdateSql


#region GetInsertSql
		//提取数值生成insert Sql
		public string GetInsertSql(CloudPublish.Model.User entity) {
			// Same columns in the same order as GetUpdateSql.
			InsertBuilder sql = new InsertBuilder();
			sql.tableName = TableName;
			sql.Add("User_LoginName",entity.LoginName);
			sql.Add("User_Password",entity.Password);
			sql.Add("User_Status",entity.Status);
			sql.Add("User_Mobile",entity.Mobile);
			sql.Add("User_Email",entity.Email);
			sql.Add("User_Money",entity.Money);
			sql.Add("User_Type",entity.Type);
			sql.Add("User_CreateTime",entity.CreateTime);
			sql.Add("User_Source",entity.Source);
			sql.Add("User_CompanyName",entity.CompanyName);
			sql.Add("User_CompanyUrl",entity.CompanyUrl);
			sql.Add("User_CompanyTel",entity.CompanyTel);
			sql.Add("User_CompanyAddress",entity.CompanyAddress);
			sql.Add("User_CompanyZip",entity.CompanyZip);
			sql.Add("User_ValidDate",entity.ValidDate);
			sql.Add("User_ReferId",entity.ReferId);
			sql.Add("user_RealName",entity.RealName);
			sql.Add("user_Remark",entity.Remark);
			sql.Add("User_OnlineTime",entity.OnlineTime);
			sql.Add("User_OffenName",entity.OffenName);
			sql.Add("User_OffenPassword",entity.OffenPassword);
			sql.Add("User_CompanyProvince",entity.CompanyProvince);
			sql.Add("User_CompanyCity",entity.CompanyCity);
			sql.Add("User_CompanyBussiness",entity.CompanyBussiness);
			sql.Add("User_CompanyEnglishName",entity.CompanyEnglishName);
			sql.Add("User_Country",entity.Country);


			// When IsAutoKey is set, User_Id is left out of the insert; otherwise entity.Id is
			// written as the key, so the caller must fill it in first.
			if (!IsAutoKey)  {				
				sql.Add("User_Id",entity.Id);
			}			
			
			return sql.ToString();				

		} // func end
#endregion //GetInsertSql

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model">CloudPublish.Model.User</param>
		public bool Insert(CloudPublish.Model.User model) {
			// Returns whatever Execute reports for the generated statement; the model is not
			// checked here.
			string sql = GetInsertSql(model);			

			return Execute(sql);

		} // func end

		public bool Update(CloudPublish.Model.User model) {
			string sql = GetUpdateSql(model);			

			return Execute(sql);

		} // func end

		/// <summary>
		/// Both overloads count rows of cpp_User; the QueryBuilder form first turns the builder
		/// into its filter text.
		/// </summary>
		public int Count(string where) {
			return Count(TableName,where);
		}
		public int Count(QueryBuilder where) {			
			return Count(TableName,where.ToString());
		}

		/// <summary>
		/// Filters on any column and returns the first matching row as a User, or null when nothing
		/// matches (see QueryLoad).
		/// </summary>
		public CloudPublish.Model.User Load(string fieldName,string value) {
			QueryBuilder query = new QueryBuilder();
			query.AddQuery(fieldName,value);
			return QueryLoad(query);
		}

		// 物理分页
		public DataSet PageGet(int start,int limit) {
			// All columns, no filter; the page is keyed on User_Id through SqlPage.simplePager.
			return PageGet("*","", start,limit);
		}

		// 物理分页
		public DataSet PageGet(string strWhere,int start,int limit) {
			return PageGet("*",strWhere, start,limit);
		}

		// 物理分页
		public DataSet PageGet(string fields,string strWhere,int start,int limit) {
			string sql =  SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);			
			return Query(sql);
		}

		/// <summary>
		/// The three Delete forms differ only in how the filter is given: a ready QueryBuilder, a
		/// column/value pair, or a key value matched against User_Id.
		/// </summary>
		public bool Delete(QueryBuilder Where) {
			DeleteBuilder sql=new DeleteBuilder();
			sql.from(TableName);
			sql.where(Where);
			return Execute(sql.ToString());
		}
		
		public bool Delete(string fieldName,string value) {
			DeleteBuilder sql=new DeleteBuilder();
			sql.from(TableName);			
			sql.where(fieldName,value);
			return Execute(sql.ToString());
		}

		public bool Delete(string keyValue) {
			DeleteBuilder sql=new DeleteBuilder();
			sql.from(TableName);			
			sql.where(KeyField,keyValue);
			return Execute(sql.ToString());
		}
	
		/// <summary>
		/// 批量删除数据
		/// </summary>
		/// <returns></returns>
		public bool DeleteList(string IdList) {
			// Builds one "delete from cpp_User where User_Id in (...)" statement from a
			// comma-separated id list. Each id has spaces and then single quotes trimmed before
			// QueryBuilder.Value is applied. Example: "'a', b" splits to "'a'" and " b", trims to
			// a and b, and gives in (Value(a),Value(b)). A null list becomes an empty string,
			// which splits into one empty id.
			StringBuilder sql = new StringBuilder();
			sql.Append("delete from ");
			sql.Append(TableName);
			sql.Append(" where "+KeyField);
			string[] ids = (IdList ?? "").Split(',');
			for (int i = 0; i < ids.Length; i++) {
				ids[i] = QueryBuilder.Value(ids[i].Trim().Trim('\''));
			}
			sql.Append(" in (" + string.Join(",", ids) + ")  ");
			return Execute(sql.ToString());
		}

#region Load

		/// <summary>
		/// Maps one row to a User. A column absent from the row (for example when GetList selected
		/// only some fields) leaves that property at the User's default. Each present value is cast
		/// directly, so a DBNull in a present column throws InvalidCastException.
		/// </summary>
		public CloudPublish.Model.User Load(DataRow row) {
			
			 CloudPublish.Model.User entity = new CloudPublish.Model.User();

			if (FieldExists(row,"User_Id"))
				entity.Id = (string)row["User_Id"];
			if (FieldExists(row,"User_LoginName"))
				entity.LoginName = (string)row["User_LoginName"];
			if (FieldExists(row,"User_Password"))
				entity.Password = (string)row["User_Password"];
			if (FieldExists(row,"User_Status"))
				entity.Status = (string)row["User_Status"];
			if (FieldExists(row,"User_Mobile"))
				entity.Mobile = (string)row["User_Mobile"];
			if (FieldExists(row,"User_Email"))
				entity.Email = (string)row["User_Email"];
			// The cast needs the column to come back as a decimal; any other type makes it throw.
			if (FieldExists(row,"User_Money"))
				entity.Money = (decimal)row["User_Money"];
			if (FieldExists(row,"User_Type"))
				entity.Type = (string)row["User_Type"];
			if (FieldExists(row,"User_CreateTime"))
				entity.CreateTime = (string)row["User_CreateTime"];
			if (FieldExists(row,"User_Source"))
				entity.Source = (string)row["User_Source"];
			if (FieldExists(row,"User_CompanyName"))
				entity.CompanyName = (string)row["User_CompanyName"];
			if (FieldExists(row,"User_CompanyUrl"))
				entity.CompanyUrl = (string)row["User_CompanyUrl"];
			if (FieldExists(row,"User_CompanyTel"))
				entity.CompanyTel = (string)row["User_CompanyTel"];
			if (FieldExists(row,"User_CompanyAddress"))
				entity.CompanyAddress = (string)row["User_CompanyAddress"];
			if (FieldExists(row,"User_CompanyZip"))
				entity.CompanyZip = (string)row["User_CompanyZip"];
			if (FieldExists(row,"User_ValidDate"))
				entity.ValidDate = (string)row["User_ValidDate"];
			if (FieldExists(row,"User_ReferId"))
				entity.ReferId = (string)row["User_ReferId"];
			if (FieldExists(row,"user_RealName"))
				entity.RealName = (string)row["user_RealName"];
			if (FieldExists(row,"user_Remark"))
				entity.Remark = (string)row["user_Remark"];
			if (FieldExists(row,"User_OnlineTime"))
				entity.OnlineTime = (string)row["User_OnlineTime"];
			if (FieldExists(row,"User_OffenName"))
				entity.OffenName = (string)row["User_OffenName"];
			if (FieldExists(row,"User_OffenPassword"))
				entity.OffenPassword = (string)row["User_OffenPassword"];
			if (FieldExists(row,"User_CompanyProvince"))
				entity.CompanyProvince = (string)row["User_CompanyProvince"];
			if (FieldExists(row,"User_CompanyCity"))
				entity.CompanyCity = (string)row["User_CompanyCity"];
			if (FieldExists(row,"User_CompanyBussiness"))
				entity.CompanyBussiness = (string)row["User_CompanyBussiness"];
			if (FieldExists(row,"User_CompanyEnglishName"))
				entity.CompanyEnglishName = (string)row["User_CompanyEnglishName"];
			if (FieldExists(row,"User_Country"))
				entity.Country = (string)row["User_Country"];
			
			return entity;
		}
#endregion
		/// <summary>
		/// Filters on User_Id and returns the matching user, or null when none exists.
		/// </summary>
		public CloudPublish.Model.User Load(string keyValue) {
			QueryBuilder query = new QueryBuilder();

			query.AddQuery(KeyField,keyValue);
			return QueryLoad(query);
		}

		public CloudPublish.Model.User QueryLoad(QueryBuilder where) {
			// Selects all columns with the given filter and maps only the first row. Further
			// matches are ignored, and an empty result gives null rather than an empty User.
			SqlBuilder sql = new SqlBuilder();
			sql.AddTables(TableName);			
			sql.fields.Add("*");
			sql.where=where;
			DataSet ds = Query(sql.ToString());
			if (ds.Tables[0].Rows.Count>0) {
				return Load(ds.Tables[0].Rows[0]);
			}
			else {
				return null;
			}
		} // func end

		//加载部分字段
		public DataSet GetDataSet(string strFields,string strWhere) {
			// strFields goes in unchanged as the select list. A blank or all-space strWhere adds
			// no filter, so GetDataSet("") returns the whole table. strWhere must not be null,
			// since Trim is called on it.
			SqlBuilder builder = new SqlBuilder();

			builder.fieldList = strFields;
			builder.tables = TableName;
			if (strWhere.Trim()!="")
				builder.where.Add(strWhere);
			
			return Query(builder.ToString());
		}

		public DataSet GetDataSet(string strWhere) {
			return GetDataSet("*",strWhere);
		}

		/// <summary>
		/// These GetList overloads turn their builders into text and end in GetList(string fields,
		/// string where).
		/// </summary>
		public CloudPublish.Model.UserList GetList(QueryBuilder where) {
			return GetList("*",where.ToString());
		}

		public CloudPublish.Model.UserList GetList(Fields fields,QueryBuilder where) {
			return GetList(fields.ToString(),where.ToString());
		}

		public CloudPublish.Model.UserList GetList(string where) {
			return GetList("*",where);		
		}

		public CloudPublish.Model.UserList GetList(SqlBuilder sql) {
			// Runs the caller's statement as given, with no restriction to cpp_User; LoadTable
			// maps whichever columns match User fields.
			DataSet ds = base.Query(sql.ToString());
			return LoadTable(ds.Tables[0]);		
		} // func end

		// 提取一个QUERY出来
		public CloudPublish.Model.UserList QueryList(string sql) {
			DataSet ds = base.Query(sql);
			return LoadTable(ds.Tables[0]);		
		} // func end

		public CloudPublish.Model.UserList GetList(string fields,string where) {

			// An empty result gives an empty list, never null.
			CloudPublish.Model.UserList list = new CloudPublish.Model.UserList();			

			DataSet dsList = GetDataSet(fields,where);
			if (dsList.Tables[0].Rows.Count>0) {
				for (int i=0;i<dsList.Tables[0].Rows.Count;i++) {
					CloudPublish.Model.User entity = Load(dsList.Tables[0].Rows[i]);					
					list.Add(entity);
				} // loop int
			}			
			return list;
		}

		/// <summary>
		/// Maps every row in order; a table with no rows yields an empty list.
		/// </summary>
		public CloudPublish.Model.UserList LoadTable(DataTable dt) {

			CloudPublish.Model.UserList list = new CloudPublish.Model.UserList();
			for (int i = 0; i < dt.Rows.Count; i++) {
				CloudPublish.Model.User entity = Load(dt.Rows[i]);
				list.Add(entity);
			} // loop int			
			return list;
		} // func LoadTable


		/// <summary>
		/// 物理分页
		/// </summary>
		/// <param name="where"></param>
		/// <param name="start"></param>
		/// <param name="limit"></param>
		/// <returns></returns>
		public string PageGet(QueryBuilder where,int start,int limit) {
			
			// Counts the whole filtered set first, then fetches one page. The count goes into the
			// JSON as the total, so a pager can show the full number of pages. Returns an empty
			// string when the page query gives null.
			int count=Count(where);
			
			DataSet dsList = PageGet(where.ToString(false),start,limit);
			if (dsList==null)
				return "";
			string jsonStr =  dorvara.Json.JsonBuilder.Convert(dsList.Tables[0],count );
			
			return  jsonStr ;
		}

		//物理分页
		public DataSet PageGet(string fields,string strWhere,int start,int limit,string orderby) {
			// An empty orderby uses the simplePager overload without ordering text. orderby must
			// not be null, since Equals is called on it.
			string sql = "";			
			if (orderby.Equals(""))
				sql =  SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);
			else
				sql = SqlPage.simplePager(TableName,fields,strWhere,orderby,KeyField,start,limit);
			return Query(sql);
		}

		/// <summary>
		/// Same as the overload above with all columns and a different argument order; orderby must
		/// likewise not be null.
		/// </summary>
		public DataSet PageGet(int start,int limit,string strWhere,string orderby) {
			string sql = "";
			if (orderby.Equals(""))
				sql =  SqlPage.simplePager(TableName,"*",strWhere,KeyField,start,limit);
			else
				sql = SqlPage.simplePager(TableName,"*",strWhere,orderby,KeyField,start,limit);
			return Query(sql);
		}

		/// <summary>
		/// Fills in cpp_User and all columns and passes the record total back through recordCount.
		/// </summary>
		public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount) {
			return GetPage(TableName,"*",whereStr,orderStr,pageSize,pageIndex,out recordCount) ;
		}
		

	} // function end
} // namespace end
