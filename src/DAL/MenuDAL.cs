/*
 * Data access for the sys_menu table: each method builds an SQL string with the builder classes
 * and runs it through the base class Query, Execute, Count, Exists or GetPage, and reads map rows
 * to Menu objects. Writes go from GetInsertSql or GetUpdateSql to Insert or Update. Single-row
 * reads go from Load(key) or Load(field, value) to QueryLoad and then Load(DataRow); list reads go
 * from GetList to GetEntityList. Every statement targets TableName and keys on KeyField, and the
 * paging overloads end in SqlPage.simplePager or the base GetPage.
 */
using System;
using System.Data;
using dorvara.data.sql;
using CloudPublish.Model;
using CloudPublish.List;
using Framework.Base;
namespace CloudPublish.DAL
{
	/// <summary>
	/// 数据访问类:Menu
	/// </summary>
	public class MenuDAL: DALBase
	{
		/// <summary>
		/// Table and primary-key column shared by every statement here; they are readonly instance
		/// fields, so they are fixed for each object.
		/// </summary>
		public readonly string TableName="sys_menu";
		public readonly string KeyField="Mn_id";
        
        public MenuDAL()
        {}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string keyValue)
		{
			// Builds a count(1) query filtered on the key column and leaves the yes/no decision to
			// the base Exists.
			SqlBuilder s = new SqlBuilder();
			s.fields.Add("count(1)");
            s.AddTables(TableName);
            s.where.AddQuery(KeyField, keyValue);
            return base.Exists(s.ToString());
		}

		public bool Exists(string keyField,string keyValue)
		{
			SqlBuilder s = new SqlBuilder();
			s.fields.Add("count(1)");
            s.AddTables(TableName);
            s.where.AddQuery(keyField, keyValue);
            return base.Exists(s.ToString());
        
		}
        /// <summary>
        /// Writes all twelve data columns; Mn_id appears only in the filter, so an update never
        /// changes the key itself.
        /// </summary>
        public string GetUpdateSql(Menu entity)
        {
            UpdateBuilder s = new UpdateBuilder();
            s.addTable(TableName);
            s.Add("Mn_name", entity.Name);
			s.Add("Mn_icon", entity.Icon);
			s.Add("Mn_pageUrl", entity.PageUrl);
			s.Add("Mn_parentMenu", entity.ParentMenu);
			s.Add("Mn_title", entity.Title);
			s.Add("Mn_type", entity.Type);
			s.Add("Mn_order", entity.Order);
			s.Add("Mn_Status", entity.Status);
			s.Add("Mn_right", entity.Right);
			s.Add("Mn_css", entity.Css);
			s.Add("mn_productLine", entity.ProductLine);
			s.Add("mn_shopMenu", entity.ShopMenu);
			s.query.AddQuery("Mn_id", entity.Id.ToString());
            return s.ToString();
        }
        /// <summary>
        /// Uses the same twelve columns as GetUpdateSql; Mn_id is added only when IsAutoKey is
        /// false, and in that case entity.Id must already be set.
        /// </summary>
        public string GetInsertSql(Menu entity)
        {
            InsertBuilder s = new InsertBuilder();
            s.tableName = TableName;
			s.Add("Mn_name",entity.Name);
			s.Add("Mn_icon",entity.Icon);
			s.Add("Mn_pageUrl",entity.PageUrl);
			s.Add("Mn_parentMenu",entity.ParentMenu);
			s.Add("Mn_title",entity.Title);
			s.Add("Mn_type",entity.Type);
			s.Add("Mn_order",entity.Order);
			s.Add("Mn_Status",entity.Status);
			s.Add("Mn_right",entity.Right);
			s.Add("Mn_css",entity.Css);
			s.Add("mn_productLine",entity.ProductLine);
			s.Add("mn_shopMenu",entity.ShopMenu);
			if (!IsAutoKey)
			{
				s.Add("Mn_id", entity.Id);
			}
            return s.ToString();
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Insert(Menu model)
		{
            String Sql = GetInsertSql(model);
            return Execute(Sql);  			
		}
        public bool Update(Menu model)
        {
            String Sql = GetUpdateSql(model);
            return Execute(Sql);     		
		}

        /// <summary>
        /// Both Count overloads end in the base Count for this table; the QueryBuilder form passes
        /// its full ToString() text.
        /// </summary>
        public int Count(string where)
        {
            return Count(TableName, where);
        }
        public int Count(QueryBuilder where)
        {
            return Count(TableName,where.ToString());
        }
        public Menu Load(String fieldName,String value)
        {
            QueryBuilder s = new QueryBuilder();
            s.AddQuery(fieldName, value);
            return QueryLoad(s);
        }
        public DataSet PageGet(int start, int limit)
        {
            return PageGet("*", "", start, limit);
        }
        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }
        /// <summary>
        /// All the simple PageGet overloads end here; KeyField goes to the pager together with
        /// start and limit, and the resulting SQL is run through Query.
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {
            string ssql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            return Query(ssql);
        }
        /// <summary>
        /// 条件删除
        /// </summary>
        /// <param name="Where"></param>
        /// <returns></returns>
        public bool Delete(QueryBuilder Where)
        {
            DeleteBuilder del = new DeleteBuilder();
            del.from(this.TableName);
            del.where(Where);
            return Execute(del.ToString());
        }
        /// <summary>
        /// 条件删除
        /// </summary>
        /// <param name="Where"></param>
        /// <returns></returns>
        public bool Delete(String fieldName,String value)
        {
            DeleteBuilder del = new DeleteBuilder();
            del.from(this.TableName);
            del.where(fieldName,value);
            return Execute(del.ToString());
        }
        /// <summary>
        /// 根据主键删除
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public bool Delete(string keyValue)
        {
            DeleteBuilder del = new DeleteBuilder();
            del.from(this.TableName);
            del.where(this.KeyField, keyValue);
            return Execute(del.ToString());
        }

 		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IdList )
		{
			// Builds "delete from sys_menu where Mn_id in (...)" from a comma-separated id list,
			// so that "'a', b" and "a,b" produce the same statement.
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("delete from ");
            strSql.Append(TableName);
			strSql.Append(" where ");
			// A null list becomes "", which splits into one empty string, so the IN list always
			// gets at least one element.
			string[] ids = (IdList ?? "").Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				// Trim() removes the spaces first and Trim('\'') then removes quotes only at the
				// ends, so " 'a1'" becomes a1 before QueryBuilder.Value formats it.
				ids[i] = QueryBuilder.Value(ids[i].Trim().Trim('\''));
			}
			strSql.Append(KeyField+" in ("+string.Join(",", ids) + ")  ");
            return Execute(strSql.ToString());

        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Menu Load(DataRow row)
		{
			// Each column is copied only when it is not DBNull, so null columns keep the Menu
			// defaults. The row must contain all thirteen columns or the DataRow indexer throws.
			// The unboxing casts need exact types: type, order, status and shop menu must arrive
			// as Int32 and the rest as string, or an InvalidCastException is raised.
			Menu entity=new Menu();
			if(row["Mn_id"] is DBNull==false)
				entity.Id=(string)row["Mn_id"];
			if(row["Mn_name"] is DBNull==false)
				entity.Name=(string)row["Mn_name"];
			if(row["Mn_icon"] is DBNull==false)
				entity.Icon=(string)row["Mn_icon"];
			if(row["Mn_pageUrl"] is DBNull==false)
				entity.PageUrl=(string)row["Mn_pageUrl"];
			if(row["Mn_parentMenu"] is DBNull==false)
				entity.ParentMenu=(string)row["Mn_parentMenu"];
			if(row["Mn_title"] is DBNull==false)
				entity.Title=(string)row["Mn_title"];
			if(row["Mn_type"] is DBNull==false)
				entity.Type=(int)row["Mn_type"];
			if(row["Mn_order"] is DBNull==false)
				entity.Order=(int)row["Mn_order"];
			if(row["Mn_Status"] is DBNull==false)
				entity.Status=(int)row["Mn_Status"];
			if(row["Mn_right"] is DBNull==false)
				entity.Right=(string)row["Mn_right"];
			if(row["Mn_css"] is DBNull==false)
				entity.Css=(string)row["Mn_css"];
			if(row["mn_productLine"] is DBNull==false)
				entity.ProductLine=(string)row["mn_productLine"];
			if(row["mn_shopMenu"] is DBNull==false)
				entity.ShopMenu=(int)row["mn_shopMenu"];
			return entity;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public Menu Load(string keyValue)
		{
            QueryBuilder s = new QueryBuilder();
            s.AddQuery(KeyField, keyValue);
            return QueryLoad(s);
		}

        public Menu QueryLoad(QueryBuilder where)
        {
            SqlBuilder s = new SqlBuilder();
            s.AddTables(TableName);
            s.fields.Add("*");
            // The caller's builder replaces the SqlBuilder's own filter, so its conditions apply
            // unchanged.
            s.where = where;
            DataSet ds = Query(s.ToString());
            // Only the first row is mapped; when several rows match, the rest are ignored, and no
            // rows yields null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Load(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strFields,string strWhere)
		{
            SqlBuilder s = new SqlBuilder();
            s.fieldList = strFields;
            s.tables = TableName;
            // strWhere must not be null because Trim is called on it; an empty or whitespace value
            // leaves the query without a filter.
            if (strWhere.Trim() != "")
            {
                s.where.Add(strWhere);
            }
			return Query(s.ToString());
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
		    return GetList("*",strWhere);
		}

        /// <summary>
        /// Runs GetList(where) and maps each row with Load(DataRow) in result order; no rows yields
        /// an empty MenuList, not null.
        /// </summary>
        public MenuList GetEntityList(string where)
        {
            MenuList result = new MenuList();
            DataSet ds = GetList(where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Menu model = Load(ds.Tables[0].Rows[i]);
                    result.Add(model);
                }
            }
            return result;
        }
        /// <summary>
        /// Applies the same row mapping to a table the caller already holds; an empty table gives
        /// an empty list.
        /// </summary>
        public MenuList LoadTable(System.Data.DataTable dt)
        {
            MenuList list = new MenuList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Menu model = Load(dt.Rows[i]);
                list.Add(model);
            }
            return list;
        }
        #region 方法扩展
        /// <summary>
        /// Returns JSON for one page plus the total. Count gets the whole builder, while the pager
        /// receives where.ToString(false). A null DataSet gives an empty string instead of JSON.
        /// </summary>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            int count = Count(where);
            DataSet ds = PageGet(where.ToString(false), start, limit);
            if (ds == null)
                return "";
            String result = dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);
            return result;
        }

        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string ssql; 
            // orderby must not be null. An empty value selects the pager overload without an
            // ordering, and any other value goes to the overload that takes it.
            if (orderby.Equals(""))
            {
                ssql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            }
            else
            {
                ssql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }
            return base.Query(ssql);
        }

        /// <summary>
        /// Works like the five-argument form with all columns; the page handlers in MenuManager
        /// call this one with an empty orderby.
        /// </summary>
        public DataSet PageGet(int start, int limit, string strWhere, string orderby)
        {
            string ssql;
            if (orderby.Equals(""))
            {
                ssql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
            }
            else
            {
                ssql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
            }
            return base.Query(ssql);
        }
        ///
        /// 获取指定页的数据
        ///        
        /// 排序字段名(多个排序字段用“,”隔开)
        /// 每页的数量
        /// 指定当前为第几页
        /// 返回记录总数， -1：表示参数有错误
        /// 分页后的DataSet对象
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            // Delegates to the base GetPage for this table with all columns, and the base method
            // fills recordCount.
            return GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }



        #endregion
		#endregion  ExtensionMethod
    }
}
