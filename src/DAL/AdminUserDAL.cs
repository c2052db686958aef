/*
 * Data access for the cpp_AdminUser table, built on DALBase. SQL text is assembled with the
 * dorvara builders (SqlBuilder, InsertBuilder, UpdateBuilder, DeleteBuilder, SqlPage) and passed
 * to the inherited Exists, Execute, Query, Count and GetPage. Reads return a DataSet, and
 * Load(DataRow) turns each row into an AdminUser; QueryLoad, GetList and LoadTable all go through
 * that mapper. Writes go from an entity through GetInsertSql or GetUpdateSql to Execute, which
 * reports success as a bool. TableName and KeyField name the table and the key column for most
 * methods here.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using dorvara.data;
using dorvara.data.sql;
using Framework.Base;


using CloudPublish.Model;

namespace CloudPublish.DAL
{
	///<summary>
	///数据库操作
	///</summary>
    public class AdminUserDAL : DALBase
    {
        //构造方法
        public AdminUserDAL() {
        }

        //表名
        public readonly string TableName = "cpp_AdminUser";
		
        //字段
        public readonly string KeyField = "admin_Id";

        /// <param name="keyValue">Id</param>
        /// <returns>是否存在</returns>
        public bool Exists(string keyValue) {
            // Checks by the primary key column admin_Id through the two-argument overload.
            return Exists(KeyField, keyValue);
        }
        /// <param name="keyField">键字段名</param>
        /// <param name="keyValue">键值</param>
        /// <returns>是否存在</returns>
        public bool Exists(string keyField, string keyValue) {
            // Builds a count(1) query over the table with a single keyField = keyValue condition;
            // base.Exists decides the result from that SQL.
            dorvara.data.sql.SqlBuilder s = new dorvara.data.sql.SqlBuilder();
            s.fields.Add("count(1)");
            s.AddTables(TableName);
            s.where.AddQuery(keyField, keyValue);
            return base.Exists(s.ToString());
        }

        /// <summary>
        /// 取得更新资料的Sql
        /// </summary>
        /// <param name="entity">AdminUser业务对象</param>
        /// <returns>sql</returns>
        public string GetUpdateSql(AdminUser entity) {
            // The column list matches GetInsertSql except admin_Id, which appears here only as the
            // row selector, so a new AdminUser property has to be added to both lists.
            dorvara.data.sql.UpdateBuilder s = new dorvara.data.sql.UpdateBuilder();
            s.addTable(TableName);
            s.Add("admin_LoginName", entity.LoginName);
            s.Add("admin_Password", entity.Password);
            s.Add("admin_Type", entity.Type);
            s.Add("admin_money", entity.Money);
            s.Add("admin_CreateTime", entity.CreateTime);
            s.Add("admin_Mobile", entity.Mobile);
            s.Add("admin_RealName", entity.RealName);
            s.Add("admin_Email", entity.Email);
            s.Add("admin_OnlineTime", entity.OnlineTime);
            s.Add("admin_ReferId", entity.ReferId);
            // The update targets the row whose admin_Id equals entity.Id; a null Id throws
            // NullReferenceException here, before any SQL is built.
            s.query.AddQuery("admin_Id", entity.Id.ToString());
            return s.ToString();
		}
        #region 添加数据
        /// <summary>
        /// 取得新增数据的Sql
        /// </summary>
        /// <param name="entity">AdminUser对象</param>
        /// <returns>新增数据的Sql</returns>
		public string GetInsertSql(AdminUser entity) {
            // Every mapped column is written from the entity, whatever its value.
            InsertBuilder s = new InsertBuilder();
			s.tableName = TableName;
						
			s.Add("admin_LoginName", entity.LoginName);
			s.Add("admin_Password", entity.Password);
			s.Add("admin_Type", entity.Type);
			s.Add("admin_money", entity.Money);
			s.Add("admin_CreateTime", entity.CreateTime);
			s.Add("admin_Mobile", entity.Mobile);
			s.Add("admin_RealName", entity.RealName);
			s.Add("admin_Email", entity.Email);
			s.Add("admin_OnlineTime", entity.OnlineTime);
			s.Add("admin_ReferId", entity.ReferId);
			// IsAutoKey comes from DALBase; when it is false the key is written explicitly from
			// entity.Id, otherwise the admin_Id column is left out of the insert.
			if (!IsAutoKey) {
			    s.Add("admin_Id", entity.Id);
			}
			return s.ToString();
		}
        /// <summary>
        /// Returns Execute's boolean directly, so false is the only sign of a failed insert.
        /// </summary>
        public bool Insert(AdminUser model) {
            string sql = GetInsertSql(model);
            return Execute(sql);
        }
        #endregion

        #region 更新数据
        public bool Update(AdminUser model) {
            string sql = GetUpdateSql(model);
            return Execute(sql);
        }
        #endregion

        #region 获取记录总数
        /// <summary>
        /// The where text is passed through unchanged to the base Count for this table.
        /// </summary>
        public int Count(string where) {
            return Count(TableName, where);
        }
        public int Count(dorvara.data.sql.QueryBuilder where) {
            // The QueryBuilder is rendered with its default ToString before counting.
            return Count(TableName, where.ToString());
        }
        #endregion

        #region 加载对象
        /// <summary>
        /// Returns the first row whose column fieldName equals value, or null when no row matches.
        /// </summary>
        public AdminUser Load(string fieldName, string value) {
            QueryBuilder q = new QueryBuilder();
            q.AddQuery(fieldName, value);
            return QueryLoad(q);
        }
        #endregion

        #region 分页获取数据列表
        public DataSet PageGet(int start, int limit) {
            // The shorter overloads fill in "*" for the field list and an empty where.
            return PageGet("*", "", start, limit);
        }
        public DataSet PageGet(string strWhere, int start, int limit) {
            return PageGet("*", strWhere, start, limit);
        }
        public DataSet PageGet(string fields, string strWhere, int start, int limit) {
            // SqlPage.simplePager receives KeyField as the key column along with start and limit.
            string sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            return Query(sql);
        }
        #endregion

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Where">条件</param>
        /// <returns>true成功</returns>
        public bool Delete(QueryBuilder Where) {
            // Deletes every row matching the given QueryBuilder condition.
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(Where);
            return Execute(s.ToString());
        }
        public bool Delete(string fieldName, string value) {
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            // Deletes every row where fieldName equals value, which can be more than one row for a
            // non-key column.
            s.where(fieldName, value);
            return Execute(s.ToString());
        }
        public bool Delete(string keyValue) {
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            // Deletes by primary key; DeleteEntity calls this once per id.
            s.where(KeyField, keyValue);
            return Execute(s.ToString());
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <param name="IdList">Id列表</param>
        public bool DeleteList(string IdList) {
            // Builds "delete from cpp_AdminUser where admin_Id in (...)" from a comma-separated id
            // list, one statement for all ids.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            strSql.Append(KeyField + " in (" + QuoteIdList(IdList) + ")  ");
            return Execute(strSql.ToString());
        }
        private static string QuoteIdList(string idList) {
            List<string> ids = new List<string>();
            // Each piece is trimmed of spaces and single quotes and then passed through
            // QueryBuilder.Value; for example "a, 'b'" becomes the two pieces a and b. A null list
            // becomes "", which still splits into one empty item.
            foreach (string id in (idList ?? "").Split(',')) {
                ids.Add(QueryBuilder.Value(id.Trim().Trim('\'')));
            }
            return string.Join(",", ids);
        }
        #region 加载对象
        public AdminUser Load(DataRow row) {
            // Each property is copied only if FieldExists finds its column, so a query with a
            // partial field list leaves the other properties at their defaults. The casts are
            // direct: admin_money must hold a decimal and the other columns strings, including
            // CreateTime and OnlineTime, and a DBNull value raises InvalidCastException.
            AdminUser m = new AdminUser();
            if (FieldExists(row,"admin_Id")) 
			{
				m.Id = (string)row["admin_Id"];
			}
            if (FieldExists(row,"admin_LoginName")) 
			{
				m.LoginName = (string)row["admin_LoginName"];
			}
            if (FieldExists(row,"admin_Password")) 
			{
				m.Password = (string)row["admin_Password"];
			}
            if (FieldExists(row,"admin_Type")) 
			{
				m.Type = (string)row["admin_Type"];
			}
            if (FieldExists(row,"admin_money")) 
			{
				m.Money = (decimal)row["admin_money"];
			}
            if (FieldExists(row,"admin_CreateTime")) 
			{
				m.CreateTime = (string)row["admin_CreateTime"];
			}
            if (FieldExists(row,"admin_Mobile")) 
			{
				m.Mobile = (string)row["admin_Mobile"];
			}
            if (FieldExists(row,"admin_RealName")) 
			{
				m.RealName = (string)row["admin_RealName"];
			}
            if (FieldExists(row,"admin_Email")) 
			{
				m.Email = (string)row["admin_Email"];
			}
            if (FieldExists(row,"admin_OnlineTime")) 
			{
				m.OnlineTime = (string)row["admin_OnlineTime"];
			}
            if (FieldExists(row,"admin_ReferId")) 
			{
				m.ReferId = (string)row["admin_ReferId"];
			}
            return m;
        }
        public AdminUser Load(string keyValue) {
            QueryBuilder q = new QueryBuilder();
            q.AddQuery(KeyField, keyValue);
            // Looks up by primary key; null when no row matches.
            return QueryLoad(q);
        }
        public AdminUser QueryLoad(QueryBuilder where) {
            SqlBuilder s = new SqlBuilder();
            s.AddTables(TableName);
            s.fields.Add("*");
            // The given condition replaces the builder's own where outright.
            s.where = where;

            DataSet ds = Query(s.ToString());
            // Only the first row of the first table is mapped; any further matches are ignored.
            if (ds.Tables[0].Rows.Count > 0) {
                return Load(ds.Tables[0].Rows[0]);
            } else {
                return null;
            }
        }
        #endregion
        /// <summary>
        /// 获取数据
        /// </summary>
        public DataSet GetDataSet(string strFields, string strWhere) {
            SqlBuilder s = new SqlBuilder();
            s.fieldList = strFields;
            s.tables = TableName;
            // A blank where adds no condition and the whole table is read; a null strWhere throws
            // on Trim.
            if (strWhere.Trim() != "") {
                s.where.Add(strWhere);
            }
            return Query(s.ToString());
        }
        /// <summary>
        /// 简单数据查询
        /// </summary>
        public DataSet GetDataSet(string strWhere) {
            return GetDataSet("*", strWhere);
        }

        /// <summary>
		/// 获得数据列表
		/// </summary>
        public AdminUserList GetList(QueryBuilder where) {
            // These overloads render their arguments to text and end in GetList(string, string).
            return GetList("*", where.ToString());
        }
        public AdminUserList GetList(Fields fields, QueryBuilder where) {
            return GetList(fields.ToString(), where.ToString());
        }
        public AdminUserList GetList(string where) {
            return GetList("*", where);
        }
        public AdminUserList GetList(SqlBuilder sql) {
            // The SQL is run as given and is not limited to this table; each row still goes
            // through Load(DataRow), so only recognised columns are filled.
            DataSet ds = Query(sql.ToString());
            return LoadTable(ds.Tables[0]);
        }
        public AdminUserList QueryList(string sql) {
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
		public AdminUserList GetList(string fields, string where) {
            // Returns an empty list, never null, when nothing matches.
            AdminUserList modelList = new AdminUserList();
            DataSet ds = GetDataSet(fields, where);
            if ( ds.Tables[0].Rows.Count > 0 ) {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++) {
                    AdminUser model = Load(ds.Tables[0].Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
		}
        
        /// <summary>
        /// Maps every row of the given table, in table order.
        /// </summary>
        public AdminUserList LoadTable(DataTable dt) {
            AdminUserList modelList = new AdminUserList();
            for (int n = 0; n < dt.Rows.Count; n++ ) {
                AdminUser model = Load(dt.Rows[n]);
                modelList.Add(model);
            }
            return modelList;
		}
        /// <summary>
        /// 查询列表分页Json
        /// </summary>
        public string PageGet(QueryBuilder where, int start, int limit) {
            // The total comes from a separate Count query, so it reflects the whole filter while
            // the page holds at most limit rows.
            int count = Count(where);
            DataSet ds = PageGet(where.ToString(false), start, limit);
            // An empty string is returned when Query yields no DataSet.
            if (ds == null) return "";
            string json = dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);
            return json;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby) {
            string sql = "";
            // An empty orderby selects the simplePager overload without ordering; any other value
            // is passed through as the ORDER BY text. A null orderby throws on Equals.
            if (orderby.Equals("")) {
                sql = dorvara.data.sql.SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            } else {
                sql = dorvara.data.sql.SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }
            return Query(sql);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(int start, int limit, string strWhere, string orderby) {
            string sql = "";
            // Same choice as the overload above, with the field list fixed to "*".
            if (orderby.Equals("")) {
                sql = dorvara.data.sql.SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
            } else {
                sql = dorvara.data.sql.SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
            }
            return Query(sql);
        }

        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount) {
            // Delegates to DALBase.GetPage for this table with all columns; recordCount is filled
            // by the base method.
            return GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }
    }
}
