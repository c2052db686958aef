/*
 * Maps the sys_city table to City objects. It builds insert, update, delete, count, existence and
 * select statements with the SqlBuilder family and hands the text to the inherited Query, Execute,
 * Count and Exists methods of DALBase. Reads end in Load(DataRow), which copies columns onto a new
 * City, either for one row through QueryLoad or for many through GetList and LoadTable. Paging
 * overloads delegate to SqlPage.simplePager with c_id as the key column, and one overload wraps a
 * page plus a total count into JSON. The instance holds no mutable state beyond its two readonly
 * name fields.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Framework.Base;
using CloudPublish.Model;
using CloudPublish.Base;
using dorvara.data.sql;

namespace CloudPublish.DAL
{
	public class CityDAL : DALBase
	{
		/// <summary>
		/// Table and key column names used by every statement here; the key is c_id, which Load
		/// reads as an int.
		/// </summary>
		public readonly string TableName = "sys_city";
		public readonly string KeyField = "c_id";

		public CityDAL()
		{
		}

        public bool Exists(string keyValue)
        {
            return Exists(KeyField, keyValue);
        }

        /// <summary>
        /// Builds a count(1) query with a single condition on keyField and lets the base Exists
        /// interpret the result; Exists(keyValue) fixes the column to c_id.
        /// </summary>
        public bool Exists(string keyField, string keyValue)
        {
            SqlBuilder s = new SqlBuilder();
            s.fields.Add("count(1)");
            s.AddTables(new string[] { TableName });
            s.where.AddQuery(keyField, keyValue);
            return base.Exists(s.ToString());
        }

		/// <summary>
		/// Sets the seven data columns and puts c_id only in the where condition, so an update
		/// never rewrites the key; Id is turned into text with ToString for that condition.
		/// </summary>
		public string GetUpdateSql(City entity)
        {
            UpdateBuilder ub = new UpdateBuilder();
            ub.addTable(TableName);
			ub.Add("c_parent", entity.Parent);
			ub.Add("c_name", entity.Name);
			ub.Add("c_phone", entity.Phone);
			ub.Add("c_zipcode", entity.Zipcode);
			ub.Add("c_order", entity.Order);
			ub.Add("c_del", entity.Del);
			ub.Add("c_code", entity.Code);
            ub.query.AddQuery("c_id", entity.Id.ToString());
            return ub.ToString();
        }

   		public string GetInsertSql(City entity)
		{
            InsertBuilder ib = new InsertBuilder();
            ib.tableName = TableName;
			ib.Add("c_parent", entity.Parent);
			ib.Add("c_name", entity.Name);
			ib.Add("c_phone", entity.Phone);
			ib.Add("c_zipcode", entity.Zipcode);
			ib.Add("c_order", entity.Order);
			ib.Add("c_del", entity.Del);
			ib.Add("c_code", entity.Code);

			// c_id is added only when the inherited IsAutoKey is false; when it is true the insert
			// omits the key column entirely.
			if( !IsAutoKey )
			{
				ib.Add("c_id", entity.Id);
			}
            
            return ib.ToString();
		}

		public bool Insert( City model)
		{
			string sql = GetInsertSql(model);
			return Execute(sql);
		}

		public bool Update( City model)
		{
			string sql = GetUpdateSql(model);
			return Execute(sql);
		}

		public int Count( string where )
		{
			return Count(TableName,where);
		}

        public int Count(QueryBuilder where)
        {
            return Count(TableName, where.ToString());
        }

        public City Load(string fieldName, string value)
        {
            QueryBuilder qb = new QueryBuilder();
            qb.AddQuery(fieldName, value);
            return QueryLoad(qb);
        }

		public DataSet PageGet( int start,int limit )
		{
			return PageGet("*", "",start, limit);
		}

        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }

		public DataSet PageGet(string fields, string strWhere,int start, int limit)
		{
			string sql = SqlPage.simplePager(TableName,fields,strWhere,KeyField,start,limit);
			return Query(sql);
		}

		/// <summary>
		/// Deletes by an arbitrary QueryBuilder condition; the other two Delete overloads build a
		/// single field condition instead, one of them fixed to c_id.
		/// </summary>
		public bool Delete( dorvara.data.sql.QueryBuilder Where )
		{
            DeleteBuilder db = new DeleteBuilder();
            db.from(TableName);
            db.where(Where);
			return Execute(db.ToString());
		}

        public bool Delete(string fieldName, string value)
        {
            DeleteBuilder db = new DeleteBuilder();
            db.from(TableName);
            db.where(fieldName, value);
            return Execute(db.ToString());
        }

		public bool Delete(string keyValue)
		{
            DeleteBuilder db = new DeleteBuilder();
            db.from(TableName);
            db.where(KeyField, keyValue);
			return Execute(db.ToString());
		}

		public bool DeleteList( string IdList )
		{
			// Reduces the caller's list to parsed integers; if nothing remains the method returns
			// false without running any statement, so an empty or all-blank list never produces an
			// empty in clause.
			string ids = NumericIdList(IdList);
			if (ids.Length == 0) return false;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ");
			strSql.Append(TableName);
			strSql.Append(" where ");
			strSql.Append(KeyField);
			strSql.Append(" in (" + ids + ")  ");
			return Execute(strSql.ToString());
		}

		/// <summary>
		/// Splits on commas, trims spaces and single quotes from each part, skips empty parts and
		/// re-renders each through int.Parse, so " '3', 007 ,," becomes "3,7". A null list gives an
		/// empty string. A part that is not an integer throws FormatException, and one outside the
		/// int range throws OverflowException, which aborts DeleteList before any SQL runs.
		/// </summary>
		private static string NumericIdList(string idList)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string part in (idList ?? "").Split(','))
			{
				string id = part.Trim().Trim('\'').Trim();
				if (id.Length == 0) continue;
				if (sb.Length > 0) sb.Append(",");
				sb.Append(int.Parse(id).ToString());
			}
			return sb.ToString();
		}

		/// <summary>
		/// Copies only columns that FieldExists accepts, so rows fetched with a narrower field list
		/// leave the other properties at City's defaults. The casts unbox directly, so a DBNull or
		/// differently typed value in an accepted column throws InvalidCastException.
		/// </summary>
		public City Load(DataRow row)
		{
            City model = new City();
			
			if( FieldExists(row,"c_id") )
			{
				model.Id = (int)row["c_id"];
			}
			if( FieldExists(row,"c_parent") )
			{
				model.Parent = (int)row["c_parent"];
			}
			if( FieldExists(row,"c_name") )
			{
				model.Name = (string)row["c_name"];
			}
			if( FieldExists(row,"c_phone") )
			{
				model.Phone = (string)row["c_phone"];
			}
			if( FieldExists(row,"c_zipcode") )
			{
				model.Zipcode = (string)row["c_zipcode"];
			}
			if( FieldExists(row,"c_order") )
			{
				model.Order = (int)row["c_order"];
			}
			if( FieldExists(row,"c_del") )
			{
				model.Del = (string)row["c_del"];
			}
			if( FieldExists(row,"c_code") )
			{
				model.Code = (string)row["c_code"];
			}
			
			return model;
		}

        public City Load(string keyValue)
        {
            QueryBuilder cb = new QueryBuilder();
            cb.AddQuery(KeyField, keyValue);
            return QueryLoad(cb);
        }

        /// <summary>
        /// Replaces the new builder's where with the caller's object and selects every column. It
        /// returns a City for the first row only, or null when nothing matches; extra matches are
        /// ignored.
        /// </summary>
        public City QueryLoad( QueryBuilder where )
        {
            SqlBuilder sb = new SqlBuilder();
            sb.AddTables(new string[] { TableName });
            sb.fields.Add("*");
            sb.where = where;

            DataSet ds = Query(sb.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Load(ds.Tables[0].Rows[0]);
            }
            return null;
        }
    

		public DataSet GetDataSet(string strFields, string strWhere)
		{
            SqlBuilder sb = new SqlBuilder();
            sb.fieldList = strFields;
            sb.tables = TableName;
            // A whitespace-only strWhere adds no condition and selects the whole table; a null
            // strWhere throws on Trim.
            if (strWhere.Trim() != "")
            {
                sb.where.Add(strWhere);
            }
            return Query(sb.ToString());
		}

        public DataSet GetDataSet(string strWhere)
        {
            return GetDataSet("*", strWhere);
        }

        public CityList GetList(QueryBuilder where)
        {
            return GetList("*" , where.ToString() );
		}

		public CityList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
		}

        public CityList GetList(string where)
        {
            return GetList("*", where);
        }

		public CityList GetList(SqlBuilder sql)
		{
			DataSet ds = Query(sql.ToString());
        	return LoadTable(ds.Tables[0]);
		}

        public CityList QueryList(string sql)
        {
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }
    

		public CityList GetList(string fields, string where)
		{
            CityList list = new CityList();
            DataSet ds = GetDataSet(fields, where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    City model = Load(ds.Tables[0].Rows[n]);
                    list.Add(model);
                }
            }
            return list;
		}

        public CityList LoadTable(DataTable dt)
        {
            CityList list = new CityList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                City item = Load(dt.Rows[i]);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Runs two queries with the same condition, a Count and then the page, and returns JSON
        /// carrying both the rows and that total; a null DataSet yields an empty string.
        /// </summary>
        public string PageGet(QueryBuilder where,int start, int limit)
        {
            int total = Count(where);
            System.Data.DataSet ds = PageGet(where.ToString(), start, limit);
            if (ds == null) return "";
            System.Data.DataTable dt = ds.Tables[0];
            string result = dorvara.Json.JsonBuilder.Convert(dt, total);
            return result;
        }

       /// <summary>
       /// An empty orderby uses the pager overload without ordering text; otherwise orderby is
       /// passed in ahead of KeyField. A null orderby throws on Equals.
       /// </summary>
       public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string sql = "";
            if (orderby.Equals(""))
            {
                sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            }
            else
            {
                sql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }

            return Query(sql);
        }

        public DataSet PageGet( int start, int limit, string strWhere, string orderby)
        {
            string sql = "";
            if (orderby.Equals(""))
            {
                sql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
            }
            else
            {
                sql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
            }

            return Query(sql);
        }

        /// <summary>
        /// Passes through to the inherited GetPage for this table with all columns; recordCount is
        /// filled by that call.
        /// </summary>
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            return GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }

	}
}
