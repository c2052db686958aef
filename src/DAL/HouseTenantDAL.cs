/*
 * Maps cpp_HouseTenant rows to HouseTenant objects, using House_Id as the key column, with the
 * same read, write, count, delete and paging members as CityDAL. Statements are assembled with
 * SqlBuilder, InsertBuilder, UpdateBuilder, DeleteBuilder or SqlPage and passed to the inherited
 * Query, Execute, Count and Exists methods. Reads end in Load(DataRow), either for one row through
 * QueryLoad or for many through GetList and LoadTable. The key here is read as a string, so
 * DeleteList passes its ids through QueryBuilder.Value rather than parsing them as numbers.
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
	public class HouseTenantDAL : DALBase
	{
		/// <summary>
		/// Names used by every statement; House_Id is a string key, read with a string cast in
		/// Load.
		/// </summary>
		public readonly string TableName = "cpp_HouseTenant";
		public readonly string KeyField = "House_Id";

		public HouseTenantDAL()
		{
		}

        public bool Exists(string keyValue)
        {
            return Exists(KeyField, keyValue);
        }

        /// <summary>
        /// Counts rows matching a single condition on the given column; Exists(keyValue) fixes the
        /// column to House_Id.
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
		/// Writes the thirteen data columns and uses House_Id only as the where condition, so an
		/// update never changes the key; the same column list appears in GetInsertSql and Load.
		/// </summary>
		public string GetUpdateSql(HouseTenant entity)
        {
            UpdateBuilder ub = new UpdateBuilder();
            ub.addTable(TableName);
			ub.Add("House_TenantType", entity.TenantType);
			ub.Add("House_AreaName", entity.AreaName);
			ub.Add("House_Address", entity.Address);
			ub.Add("House_Floor", entity.Floor);
			ub.Add("House_RoomCount", entity.RoomCount);
			ub.Add("House_LivingRoom", entity.LivingRoom);
			ub.Add("House_BathRoom", entity.BathRoom);
			ub.Add("House_Area", entity.Area);
			ub.Add("House_Decoration", entity.Decoration);
			ub.Add("House_Type", entity.Type);
			ub.Add("House_Direction", entity.Direction);
			ub.Add("House_DepositType", entity.DepositType);
			ub.Add("House_Series", entity.Series);

            ub.query.AddQuery("House_Id", entity.Id.ToString());
            return ub.ToString();
        }

   		public string GetInsertSql(HouseTenant entity)
		{
            InsertBuilder ib = new InsertBuilder();
            ib.tableName = TableName;
			ib.Add("House_TenantType", entity.TenantType);
			ib.Add("House_AreaName", entity.AreaName);
			ib.Add("House_Address", entity.Address);
			ib.Add("House_Floor", entity.Floor);
			ib.Add("House_RoomCount", entity.RoomCount);
			ib.Add("House_LivingRoom", entity.LivingRoom);
			ib.Add("House_BathRoom", entity.BathRoom);
			ib.Add("House_Area", entity.Area);
			ib.Add("House_Decoration", entity.Decoration);
			ib.Add("House_Type", entity.Type);
			ib.Add("House_Direction", entity.Direction);
			ib.Add("House_DepositType", entity.DepositType);
			ib.Add("House_Series", entity.Series);

			// House_Id is written only when the inherited IsAutoKey is false; when it is true the
			// insert leaves the key column out, so an Id set on the entity is not used.
			if( !IsAutoKey )
			{
				ib.Add("House_Id", entity.Id);
			}
            
            return ib.ToString();
		}

		public bool Insert( HouseTenant model)
		{
			string sql = GetInsertSql(model);
			return Execute(sql);
		}

		public bool Update( HouseTenant model)
		{
			string sql = GetUpdateSql(model);
			return Execute(sql);
		}

		/// <summary>
		/// Counts rows in this table for raw where text; the QueryBuilder overload renders its
		/// builder to text and reaches the same base call.
		/// </summary>
		public int Count( string where )
		{
			return Count(TableName,where);
		}

        public int Count(QueryBuilder where)
        {
            return Count(TableName, where.ToString());
        }

        public HouseTenant Load(string fieldName, string value)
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
			// An empty or all-blank list leaves ids empty, and the method returns false before any
			// statement is built.
			string ids = QuoteIdList(IdList);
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
		/// Splits on commas, trims each part, strips one enclosing pair of single quotes and drops
		/// empty parts. It joins what is left with commas after passing each part through
		/// QueryBuilder.Value. For " 'a1' , b2,, ''" the kept parts are a1 and b2. A lone quote is
		/// shorter than two characters, so it is kept as it is, and a null list behaves as empty.
		/// </summary>
		private static string QuoteIdList(string idList)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string part in (idList ?? "").Split(','))
			{
				string id = part.Trim();
				if (id.Length >= 2 && id[0] == '\'' && id[id.Length - 1] == '\'')
				{
					id = id.Substring(1, id.Length - 2);
				}
				if (id.Length == 0) continue;
				if (sb.Length > 0) sb.Append(",");
				sb.Append(QueryBuilder.Value(id));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Copies only columns FieldExists accepts. The casts expect House_Id and the text columns
		/// to hold strings, the three room counts ints, and House_Area a decimal; a DBNull or other
		/// type in an accepted column throws InvalidCastException.
		/// </summary>
		public HouseTenant Load(DataRow row)
		{
            HouseTenant model = new HouseTenant();
			
			if( FieldExists(row,"House_Id") )
			{
				model.Id = (string)row["House_Id"];
			}
			if( FieldExists(row,"House_TenantType") )
			{
				model.TenantType = (string)row["House_TenantType"];
			}
			if( FieldExists(row,"House_AreaName") )
			{
				model.AreaName = (string)row["House_AreaName"];
			}
			if( FieldExists(row,"House_Address") )
			{
				model.Address = (string)row["House_Address"];
			}
			if( FieldExists(row,"House_Floor") )
			{
				model.Floor = (string)row["House_Floor"];
			}
			if( FieldExists(row,"House_RoomCount") )
			{
				model.RoomCount = (int)row["House_RoomCount"];
			}
			if( FieldExists(row,"House_LivingRoom") )
			{
				model.LivingRoom = (int)row["House_LivingRoom"];
			}
			if( FieldExists(row,"House_BathRoom") )
			{
				model.BathRoom = (int)row["House_BathRoom"];
			}
			if( FieldExists(row,"House_Area") )
			{
				model.Area = (decimal)row["House_Area"];
			}
			if( FieldExists(row,"House_Decoration") )
			{
				model.Decoration = (string)row["House_Decoration"];
			}
			if( FieldExists(row,"House_Type") )
			{
				model.Type = (string)row["House_Type"];
			}
			if( FieldExists(row,"House_Direction") )
			{
				model.Direction = (string)row["House_Direction"];
			}
			if( FieldExists(row,"House_DepositType") )
			{
				model.DepositType = (string)row["House_DepositType"];
			}
			if( FieldExists(row,"House_Series") )
			{
				model.Series = (string)row["House_Series"];
			}
			
			return model;
		}

        public HouseTenant Load(string keyValue)
        {
            QueryBuilder cb = new QueryBuilder();
            cb.AddQuery(KeyField, keyValue);
            return QueryLoad(cb);
        }

        /// <summary>
        /// Returns the first matching row as a HouseTenant, or null when the result is empty; the
        /// caller's QueryBuilder becomes the select's where object.
        /// </summary>
        public HouseTenant QueryLoad( QueryBuilder where )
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
    

		/// <summary>
		/// A whitespace-only strWhere selects the whole table, while null throws on Trim; strFields
		/// is used as the raw field list.
		/// </summary>
		public DataSet GetDataSet(string strFields, string strWhere)
		{
            SqlBuilder sb = new SqlBuilder();
            sb.fieldList = strFields;
            sb.tables = TableName;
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

        public HouseTenantList GetList(QueryBuilder where)
        {
            return GetList("*" , where.ToString() );
		}

		public HouseTenantList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
		}

        public HouseTenantList GetList(string where)
        {
            return GetList("*", where);
        }

		public HouseTenantList GetList(SqlBuilder sql)
		{
			DataSet ds = Query(sql.ToString());
        	return LoadTable(ds.Tables[0]);
		}

        public HouseTenantList QueryList(string sql)
        {
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }
    

		/// <summary>
		/// Builds one HouseTenant per row of GetDataSet(fields, where); with a narrower field list
		/// the missing properties keep their defaults, and no rows gives an empty list rather than
		/// null.
		/// </summary>
		public HouseTenantList GetList(string fields, string where)
		{
            HouseTenantList list = new HouseTenantList();
            DataSet ds = GetDataSet(fields, where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    HouseTenant model = Load(ds.Tables[0].Rows[n]);
                    list.Add(model);
                }
            }
            return list;
		}

        public HouseTenantList LoadTable(DataTable dt)
        {
            HouseTenantList list = new HouseTenantList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                HouseTenant item = Load(dt.Rows[i]);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Issues the count and the page query separately with the same condition and returns JSON
        /// carrying both; a null DataSet gives an empty string.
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
       /// An empty orderby falls back to the pager form without ordering; any other value is passed
       /// to simplePager together with House_Id. A null orderby throws on Equals.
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

        /// <summary>
        /// Makes the same choice as the previous overload with the field list fixed to all columns;
        /// start and limit come first in this signature.
        /// </summary>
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
        /// Delegates to the inherited GetPage for this table and all columns; recordCount comes
        /// back from that call.
        /// </summary>
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            return GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }

	}
}
