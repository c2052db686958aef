/*
 * Builds SQL text for the Sys_ExtensionData table with the SqlBuilder, InsertBuilder,
 * UpdateBuilder and DeleteBuilder helpers and runs it through the DALBase methods Exists, Execute,
 * Query, Count and GetPage. Load(DataRow) maps the ed_ columns of a result row onto an
 * ExtensionData entity. QueryLoad, GetList and LoadTable reuse it to return one entity or an
 * ExtensionDataList. Most overloads only fill in defaults ("*" for fields, the key field, an empty
 * filter) and forward to a fuller overload, so a change to the fuller overload reaches all of its
 * callers.
 */
using System;
using System.Data;
using System.Text;
using dorvara.data.sql;
using dorvara.Json;
using CloudPublish.Model;
using Framework.Base;

namespace CloudPublish.DAL
{
	/// <summary>
	/// 数据访问类:ExtensionData
	/// </summary>
	public class ExtensionDataDAL:DALBase
	{
		/// <summary>
		/// Table name used by every statement built here; the manager subclass also passes it
		/// straight to the base paging call.
		/// </summary>
		public readonly string TableName = "Sys_ExtensionData";
		/// <summary>
		/// Primary key column: the default match for Exists, Load, Delete and DeleteList, and the
		/// key column handed to the pager.
		/// </summary>
		public readonly string KeyField = "ed_Id";

		public ExtensionDataDAL()
		{}
		#region  BasicMethod

		public bool Exists(string keyValue)
		{
            return Exists(KeyField,keyValue);
		}
        /// <summary>
        /// Builds a "count(1)" select on the table filtered by keyField = keyValue and leaves the
        /// true/false decision to DALBase.Exists.
        /// </summary>
        public bool Exists(string keyField, string keyValue)
        {
            SqlBuilder sql = new SqlBuilder();
            sql.fields.Add("count(1)");
            sql.AddTables(new string[] { TableName });
            sql.where.AddQuery(keyField, keyValue);
            return base.Exists(sql.ToString());
        }

        /// <summary>
        /// The UPDATE writes FieldId, ObjectId and Value and matches the row by ed_Id, so the key
        /// itself is never changed; a null Id throws on ToString.
        /// </summary>
        public string GetUpdateSql(ExtensionData entity)
        {
            UpdateBuilder ub = new UpdateBuilder();
            ub.addTable(TableName);
            ub.Add("ed_FieldId",entity.FieldId);
            ub.Add("ed_ObjectId",entity.ObjectId);
            ub.Add("ed_Value",entity.Value);
            ub.query.AddQuery("ed_Id", entity.Id.ToString());
            return ub.ToString();
        }

        /// <summary>
        /// Unlike the update, the insert can also write the key column.
        /// </summary>
        public string GetInsertSql(ExtensionData entity)
        {
            InsertBuilder isb = new InsertBuilder();
            isb.tableName = TableName;
            isb.Add("ed_FieldId", entity.FieldId);
            isb.Add("ed_ObjectId", entity.ObjectId);
            isb.Add("ed_Value", entity.Value);
            // ed_Id is added only when DALBase.IsAutoKey is false; otherwise the column is left
            // out of the INSERT.
            if (!IsAutoKey)
            {
                isb.Add("ed_Id", entity.Id);
            }
            return isb.ToString();
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Insert(ExtensionData model)
		{
            // Insert and Update return whatever DALBase.Execute reports for the generated
            // statement.
            string sql=GetInsertSql(model);
			return base.Execute(sql);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(ExtensionData model)
		{
            string sql = GetUpdateSql(model);
			return base.Execute(sql);
		}
        public int Count(string where)
        {
            return base.Count(TableName,where);
        }
        public int Count(QueryBuilder where)
        {
            // The QueryBuilder is turned into text with its default ToString before counting.
            return base.Count(TableName, where.ToString());
        }
        /// <summary>
        /// Returns the first row where fieldName equals value, or null when nothing matches.
        /// </summary>
        public ExtensionData Load(string fieldName,string value)
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(fieldName, value);
            return QueryLoad(where);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(int start, int limit)
        {
            return PageGet("*","",start,limit);
        }

        /// <summary>
        /// 根据条件分页获取数据列表
        /// </summary>
        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }

        /// <summary>
        /// 根据条件分页获取数据列表
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {
            // Every PageGet overload without an order ends here or in the five-argument form;
            // start and limit go to the pager unchanged and the key field is passed in as its key
            // column.
            string strSql = SqlPage.simplePager(TableName, fields, strWhere,KeyField, start, limit);
            return base.Query(strSql);
        }
        /// <summary>
        /// Deletes every row the QueryBuilder matches, so an empty builder is not limited to one
        /// row.
        /// </summary>
        public bool Delete(QueryBuilder Where)
        {
            DeleteBuilder db = new DeleteBuilder();
            db.from(TableName);
            db.where(Where);
            return base.Execute(db.ToString());
        }
        public bool Delete(string fieldName,string value)
        {
            DeleteBuilder db = new DeleteBuilder();
            db.from(TableName);
            db.where(fieldName, value);
            return base.Execute(db.ToString());
        }
        
        /// <summary>
        /// Deletes by primary key; the other Delete overloads differ only in how the condition is
        /// supplied.
        /// </summary>
        public bool Delete(string keyValue)
        {
            DeleteBuilder db = new DeleteBuilder();
            db.from(TableName);
            db.where(KeyField, keyValue);
            return base.Execute(db.ToString());
        }

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public  bool DeleteList(string IdList )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ");
            strSql.Append(TableName);
			// The id string is passed through QueryBuilder.IdList and placed inside "in (...)" on
			// the key column, so one statement removes all listed rows.
			strSql.Append(" where " + KeyField + " in (" + QueryBuilder.IdList(IdList) + ")  ");
            return base.Execute(strSql.ToString());
		}
        /// <summary>
        /// Each property is set only when its column is present in the row, so a narrower field
        /// list leaves the rest at their defaults; the direct (string) cast throws for DBNull or
        /// non-string column values.
        /// </summary>
        public ExtensionData Load(DataRow row)
		{
			ExtensionData entity=new ExtensionData();
			if (FieldExists(row,"ed_Id")) 
				entity.Id= (string)row["ed_Id"];
			if (FieldExists(row,"ed_FieldId")) 
				entity.FieldId= (string)row["ed_FieldId"];
			if (FieldExists(row,"ed_ObjectId")) 
				entity.ObjectId= (string)row["ed_ObjectId"];
			if (FieldExists(row,"ed_Value")) 
				entity.Value= (string)row["ed_Value"];
			return entity;
		}

        public ExtensionData Load(string keyValue)
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(KeyField, keyValue);
            return QueryLoad(where);
        }

		/// <summary>
		/// The given filter replaces the builder's where clause; only the first row is mapped even
		/// if several match, and null is returned when none do.
		/// </summary>
		public ExtensionData QueryLoad(QueryBuilder where)
		{
            SqlBuilder sql=new SqlBuilder();
            sql.AddTables(new string[] { TableName });
			sql.fields.Add("*");
            sql.where = where;
			DataSet ds=base.Query(sql.ToString());
			if(ds.Tables[0].Rows.Count>0)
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
        ///获得数据列表 通过SQLString(字段名，条件，)
		public DataSet GetDataSet(string strFields, string strWhere)
		{
			// strFields is used verbatim as the column list; strWhere is trimmed only to test for
			// emptiness, so a null strWhere throws.
			SqlBuilder sql=new SqlBuilder();
			sql.fieldList=strFields;
			sql.tables=TableName;
			if(strWhere.Trim()!="")
			{
				sql.where.Add(strWhere);
			}
            return base.Query(sql.ToString());
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        //获得数据列表 通过SQLBuilder
        public DataSet GetDataSet(string strWhere)
        {
            return GetDataSet("*", strWhere);
        }

        public ExtensionDataList GetList(QueryBuilder where)
        {
            // Both QueryBuilder overloads convert the filter to text and reuse the string-based
            // GetList.
            return GetList("*", where.ToString());
        }

        public ExtensionDataList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
        }

        public ExtensionDataList GetList(string where)
        {
            return GetList("*",where);
        }
        public ExtensionDataList GetList(SqlBuilder sql)
        {
            // Runs the prepared statement as it is and maps only its first table.
            DataSet ds = base.Query(sql.ToString());
            return LoadTable(ds.Tables[0]);
        }
        public ExtensionDataList QueryList(string sql)
        {
            DataSet ds = base.Query(sql);
            return LoadTable(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列
        /// </summary>
        /// 
        public ExtensionDataList GetList(string fields, string where)
        {
            // The row-count check only skips the loop, so an empty result yields an empty list,
            // never null.
            ExtensionDataList dataList = new ExtensionDataList();
            DataSet ds = GetDataSet(fields, where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    ExtensionData ext = Load(ds.Tables[0].Rows[n]);
                    dataList.Add(ext);
                }
            }
            return dataList;
        }

        /// <summary>
        /// Same mapping as GetList(fields, where) but for a table already fetched; rows keep their
        /// table order.
        /// </summary>
        public ExtensionDataList LoadTable(DataTable dt)
        {
            ExtensionDataList dataList = new ExtensionDataList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ExtensionData ext = Load(dt.Rows[i]);
                dataList.Add(ext);
            }
            return dataList;
        }
        /// <summary>
        /// Returns JSON built from the page rows plus the total count of the full filter; the page
        /// query uses where.ToString(false) while the count uses where.ToString(), and a null
        /// DataSet yields an empty string.
        /// </summary>
        public string PageGet(QueryBuilder where,int start, int limit)
        {
            int count = this.Count(where);
            DataSet ds = this.PageGet(where.ToString(false), start, limit);
            if (ds == null) return "";
            string json = JsonBuilder.Convert(ds.Tables[0], count);
            return json;
        }
        public DataSet PageGet(string fields, string strWhere, int start, int limit,string orderby)
        {
            string strSql = "";
            // An empty orderby selects the pager overload without ordering; a null orderby throws
            // on Equals.
            if (orderby.Equals(""))
            {
                strSql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            }
            else
            {
                strSql = SqlPage.simplePager(TableName, fields, strWhere,orderby,KeyField, start, limit);
            }
            return base.Query(strSql);
        }
        /// <summary>
        /// Same as the five-argument form with "*" for the fields and the filter and paging
        /// arguments in a different order.
        /// </summary>
        public DataSet PageGet(int start, int limit, string strWhere,string orderby)
        {
            string strSql = "";
            if (orderby.Equals(""))
            {
                strSql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
            }
            else
            {
                strSql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
            }
            return base.Query(strSql);
        }

        public System.Data.DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            // Selects all columns; recordCount is filled by DALBase.GetPage.
            return base.GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }
		#endregion  BasicMethod
	}
}
