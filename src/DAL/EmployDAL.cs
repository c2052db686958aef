/*
 * Builds SQL for table cpp_Employ keyed by Employ_Id with the dorvara builders and runs it through
 * DALBase's Query, Execute, Count, Exists and GetPage. Single-record reads go Load(key) or
 * Load(field, value) to QueryLoad to Load(DataRow); list reads go GetDataSet, then each row
 * through Load(DataRow) into an EmployList. Paged reads hand TableName, KeyField, start and limit
 * to SqlPage.simplePager, and one PageGet overload also counts the total and returns JSON.
 * TableName and KeyField are the only table and key names, and every statement here is built from
 * them.
 */
using System;
using System.Data;
using System.Text;
using dorvara.data.sql;
using dorvara.Common;
using dorvara.http;
using dorvara.Json;
using dorvara.jquery;
using Newtonsoft.Json;
using Framework.Base;
using CloudPublish.Model;
using CloudPublish.Dict;

namespace CloudPublish.DAL
{
	public class EmployDAL : DALBase
    {    
        public EmployDAL()
		{}

		#region 基本操作
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string keyValue)
		{
			// Delegates with KeyField, so this asks whether a row with Employ_Id equal to keyValue
			// exists.
			return Exists(KeyField, keyValue);
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string keyField, string keyValue)
		{
			// Builds a count(1) select with one equality condition on keyField and leaves the
			// true/false decision to DALBase.Exists.
			SqlBuilder sqlBuilder = new SqlBuilder();
			sqlBuilder.fields.Add("count(1)");
			sqlBuilder.AddTables(this.TableName);
			sqlBuilder.where.AddQuery(keyField, keyValue);
			return base.Exists(sqlBuilder.ToString());
		}

		#endregion
		/// <summary>
		/// Field initializers run before any constructor body, so these are set before any method
		/// can use them, even though they are declared after the first methods.
		/// </summary>
		public readonly string TableName="cpp_Employ";
		public readonly string KeyField="Employ_Id";
		#region	 产生Sql语句

		public string GetUpdateSql(Employ entity)
		{
			// Sets the six non-key columns from the entity, so an Update always overwrites every
			// one of them, including with empty strings or a null Area.
			UpdateBuilder updateBuilder = new UpdateBuilder();
			updateBuilder.addTable(this.TableName);
			updateBuilder.Add("Employ_Person", entity.Person);
			updateBuilder.Add("Employ_Salary", entity.Salary);
			updateBuilder.Add("Employ_Province", entity.Province);
			updateBuilder.Add("Employ_City", entity.City);
			updateBuilder.Add("Employ_Area", entity.Area);
			updateBuilder.Add("Employ_College", entity.College);
			// Employ_Id only selects the row and is never in the SET list, so the key cannot
			// change through Update; a null Id throws NullReferenceException at ToString().
			updateBuilder.query.AddQuery("Employ_Id", entity.Id.ToString());
			return updateBuilder.ToString();
		}

		public string GetInsertSql(Employ entity)
		{
			InsertBuilder insertBuilder = new InsertBuilder();
			insertBuilder.tableName = this.TableName;
			insertBuilder.Add("Employ_Person", entity.Person);
			insertBuilder.Add("Employ_Salary", entity.Salary);
			insertBuilder.Add("Employ_Province", entity.Province);
			insertBuilder.Add("Employ_City", entity.City);
			insertBuilder.Add("Employ_Area", entity.Area);
			insertBuilder.Add("Employ_College", entity.College);
			// When IsAutoKey is true the key column is left out and entity.Id is not sent;
			// otherwise the caller's Id is inserted as given.
			if (!this.IsAutoKey)
				insertBuilder.Add("Employ_Id", entity.Id);
			return insertBuilder.ToString();
		}
		#endregion

		#region 事务简单操作
		/// <summary>
		/// Insert and Update return Execute's bool directly; the Manager's AddEntity and
		/// UpdateEntity turn that bool into a Result message.
		/// </summary>
		public bool Insert(Employ model)
		{
			String sql = GetInsertSql(model);
			return Execute(sql);
		}

		public bool Update(Employ model)
		{
			String sql = GetUpdateSql(model);
			return Execute(sql);
		}

		public int Count(string where)
		{
			// Both Count overloads are scoped to TableName, and the QueryBuilder form counts with
			// the builder's default ToString() text.
			return Count(TableName, where);
		}

		public int Count(QueryBuilder where)
		{
			return Count(TableName, where.ToString());
		}

		public Employ Load(string fieldName, string value)
		{
			// One equality condition on any column, passed to QueryLoad, so the result is the
			// first matching row or null.
			QueryBuilder where = new QueryBuilder();
			where.AddQuery(fieldName, value);
			return QueryLoad(where);
		}

		public DataSet PageGet(int start, int limit)
		{
			// Selects all columns with an empty condition, so the page is taken from the whole
			// table.
			return PageGet("*", "", start, limit);
		}

		public DataSet PageGet(string strWhere, int start, int limit)
		{
			return PageGet("*", strWhere, start, limit);
		}

		public DataSet PageGet(string fields, string strWhere, int start, int limit)
		{
			// KeyField goes to the pager together with start and limit; no order-by is passed in
			// this overload.
			string sql = SqlPage.simplePager(TableName,fields, strWhere, KeyField, start, limit);
			return Query(sql);
		}

		#endregion
        #region 业务相关
        /// <summary>
        /// 条件删除
        /// </summary>
        /// <param name="Where"></param>
        /// <returns></returns>
        public bool Delete(QueryBuilder Where)
        {
            // Deletes every row that matches the condition, so a broad QueryBuilder can remove
            // many rows in one statement.
            DeleteBuilder builder = new DeleteBuilder();
            builder.from(TableName);
            builder.where(Where);
            return Execute(builder.ToString());
        }

        /// <summary>
		///  删除记录
		/// </summary>
        /// <param name="fieldName">查询字段名</param>
		/// <param name="value">查询字段值</param>
		/// <returns></returns>
		public bool Delete(string fieldName, string value)
		{
            DeleteBuilder builder = new DeleteBuilder();
            builder.from(TableName);
            // Matches on any column, so a non-unique field deletes every row holding the value,
            // not just one.
            builder.where(fieldName, value);

            return Execute(builder.ToString());
        }

        /// <summary>
        ///  删除记录
        /// </summary>
        /// <param name="keyValue">主键值</param>
        /// <returns></returns>
        public bool Delete(string keyValue)
        {
            DeleteBuilder builder = new DeleteBuilder();
            builder.from(TableName);
            // Restricts the delete to Employ_Id equal to keyValue.
            builder.where(KeyField, keyValue);
            return Execute(builder.ToString());
        }
       
        public bool DeleteList(string IdList)
        {
            // A null IdList becomes a single empty id. Each piece is trimmed of whitespace, then
            // of single quotes, then formatted by QueryBuilder.Value. For example "'a', 'b'"
            // splits into "'a'" and " 'b'", and both end as a and b before formatting.
            string[] ids = (IdList ?? "").Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = QueryBuilder.Value(ids[i].Trim().Trim('\''));
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            // All ids go into one IN list, so the whole set is removed by a single statement, not
            // one per id.
            strSql.Append(" where "+KeyField+" in (" + string.Join(",", ids) + ")  ");
            return Execute(strSql.ToString());
        }
        #endregion
        #region 业务相关
        public Employ Load(DataRow row)
        {
            Employ model = new Employ();
            // Each column is copied only if the row contains it, so a narrowed field list leaves
            // the remaining properties at their constructor defaults. The casts are direct: a
            // DBNull value throws InvalidCastException, and Person and Salary must be stored as
            // Int32 to unbox.
            if (FieldExists(row,"Employ_Id"))
                model.Id = (string)row["Employ_Id"];
						if (FieldExists(row,"Employ_Person"))
                model.Person = (int)row["Employ_Person"];
						if (FieldExists(row,"Employ_Salary"))
                model.Salary = (int)row["Employ_Salary"];
						if (FieldExists(row,"Employ_Province"))
                model.Province = (string)row["Employ_Province"];
						if (FieldExists(row,"Employ_City"))
                model.City = (string)row["Employ_City"];
						if (FieldExists(row,"Employ_Area"))
                model.Area = (byte[])row["Employ_Area"];
						if (FieldExists(row,"Employ_College"))
                model.College = (string)row["Employ_College"];
						return model;
        }
			/// <summary>
        /// 得到一个对象实体-key
        /// </summary>
		public Employ Load(string keyValue)
		{
            QueryBuilder query = new QueryBuilder();
            // One equality condition on Employ_Id; QueryLoad supplies the first matching row or
            // null.
            query.AddQuery(KeyField, keyValue);
			return QueryLoad(query);           
 		}

		/// <summary>
		/// 根据查询条件，得到一个对象实体
		/// </summary>
		public Employ QueryLoad(QueryBuilder where)
		{
			//创建查询Sql语句
			SqlBuilder builder = new SqlBuilder();
			builder.AddTables(TableName);
			builder.fields.Add("*");
			// The caller's QueryBuilder becomes the statement's condition whole, replacing the
			// builder's own.
			builder.where = where;

			DataSet dataset = Query(builder.ToString());
			// Only the first row is mapped when several match; an empty result gives null rather
			// than an empty Employ.
			if (dataset.Tables[0].Rows.Count > 0) //存在一个用户
			{
				return Load(dataset.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
        /// <summary>
        /// 查询满足条件数据集
        /// </summary>
        public DataSet GetDataSet(string strFields, string strWhere)
        {
            SqlBuilder sql = new SqlBuilder();
            sql.fieldList = strFields;
            sql.tables = this.TableName;
            // strWhere must not be null because Trim() is called on it; an empty or
            // whitespace-only condition adds no where clause, so the whole table is returned.
            if (strWhere.Trim() != "")
            {
                sql.where.Add(strWhere);
            }

            return Query(sql.ToString());
        }
        /// <summary>
        /// 获得数据列表(查询所有字段)
        /// </summary>
        public DataSet GetDataSet(string strWhere)
        {
            return GetDataSet("*", strWhere);
        }
        #endregion
        #region 列表		
        
		/// <summary>
		/// 得到对象实体-条件查询
		/// </summary>
		/// <returns></returns>
        public EmployList GetList(QueryBuilder where)
		{
			// All the string and QueryBuilder GetList overloads end in GetList(fields, where),
			// which goes through GetDataSet.
			return GetList("*", where.ToString());
		}
		/// <summary>
		/// 得到对象实体-条件查询
		/// </summary>
		/// <returns></returns>
        public EmployList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
        }

		/// <summary>
		/// 得到对象实体-条件查询
		/// </summary>
		/// <returns></returns>
        public EmployList GetList(string where)
		{
			return GetList("*", where);
		}
		/// <summary>
		/// 得到对象实体
		/// </summary>
		/// <returns></returns>
        public EmployList GetList(SqlBuilder sql)
		{

            // Runs the caller's complete SQL unchanged, so TableName is not applied here; the rows
            // still need Employ_ column names for Load to fill anything.
            DataSet dataset = Query(sql.ToString());
            return LoadTable(dataset.Tables[0]);
		}

        /// <summary>
        /// 按照sql查询 返回实体集合
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public EmployList QueryList(string sql)
        {
            // Same path as GetList(SqlBuilder), but from a raw SQL string.
            DataSet dataset = Query(sql);
            return LoadTable(dataset.Tables[0]);
        }


        /// <summary>
		/// 得到对象实体
		/// </summary>
		/// <returns></returns>
        public EmployList GetList(string fields, string where)
		{
            // Always returns a list, which is empty when no rows match, never null.
            EmployList pageList = new EmployList();
			DataSet dataset = GetDataSet(fields, where);
			if (dataset.Tables[0].Rows.Count > 0)	//建立列表
			{
				for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
				{
                    Employ model = Load(dataset.Tables[0].Rows[i]);
					pageList.Add(model);
				}
			}
			return pageList;
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        public EmployList LoadTable(DataTable dt)
        {
            // Maps every row of the table in order, one Employ per row.
            EmployList pageList = new EmployList();
            for (int i = 0; i < dt.Rows.Count; i++)	//建立列表
            {
                Employ model = Load(dt.Rows[i]);
                pageList.Add(model);
            }
            return pageList;
        }
        #endregion
        #region 分页操作
        /// <summary>
        /// 查询满足条件的数据总数
        /// </summary>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            // The total is counted with the full condition before the page is fetched, so the JSON
            // carries the overall match count, not the size of the page.
            int total = Count(where);
            DataSet dataset = this.PageGet(where.ToString(false), start, limit);
            // A null DataSet gives an empty string, not JSON.
            if (dataset == null) return "";
            string json = dorvara.Json.JsonBuilder.Convert(dataset.Tables[0], total);
            //返回带总数的数据字串
            return json;
        }

        #region 拓展分页
        /// <summary>
        /// 分页查询带字段和orderby
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string sql = "";
            // An empty orderby chooses the pager call without ordering; orderby must not be null,
            // because Equals is called on it.
            if (orderby.Equals(""))
                sql = SqlPage.simplePager(this.TableName, fields, strWhere, this.KeyField, start, limit);
            else
                sql = SqlPage.simplePager(this.TableName, fields, strWhere, orderby, this.KeyField, start, limit);

            return Query(sql);
        }
        /// <summary>
        /// 分页查询带字段和orderby 所有字段
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public DataSet PageGet(int start, int limit, string strWhere, string orderby)
        {
            // Same choice as the overload above, but over all columns with start and limit first.
            // EmployManager's Query and getTreeQuery call this with an empty orderby.
            string sql = "";
            if (orderby.Equals(""))
                sql = SqlPage.simplePager(this.TableName, "*", strWhere, this.KeyField, start, limit);
            else
                sql = SqlPage.simplePager(this.TableName, "*", strWhere, orderby, this.KeyField, start, limit);

            return Query(sql);
        }
        #endregion


        #region 事务级操作
        /// <summary>
        /// 根据条件查找记录数
        /// </summary>
        /// <param name="whereStr"></param>
        /// <param name="orderStr"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public DataSet GetPage(string whereStr,string orderStr, int pageSize, 
            int pageIndex, out int recordCount){
            // Fixes the table and all columns, and passes the caller's where, order, page size and
            // index to DALBase.GetPage, which reports the match count through recordCount.
            return this.GetPage(this.TableName,"*", whereStr,orderStr, pageSize, pageIndex, out recordCount);
        }
        #endregion
        #endregion
        
    }
}
