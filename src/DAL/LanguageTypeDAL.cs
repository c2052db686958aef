/*
 * Data access for the sys_LanguageType table, keyed by LanT_ID and built on DALBase. Most methods
 * build a SQL string with the dorvara builders (SqlBuilder, InsertBuilder, UpdateBuilder,
 * DeleteBuilder, SqlPage) from TableName and KeyField. They then hand that string to the inherited
 * Exists, Execute, Count, Query or GetPage. Reads return DataSets or pass through Load(DataRow),
 * which maps the four LanT_ columns onto a LanguageType; QueryLoad, GetEntityList and LoadTable
 * all end there. The only state is the two name fields, so no call order is required.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using dorvara.data;
using dorvara.data.sql;

using dorvara;
using dorvara.Json;
 

using System.Web;
using dorvara.Common;
using CloudPublish.List;
using CloudPublish.Model;
using Framework.Base;
using CloudPublish.Dict;


namespace CloudPublish.DAL
{
	/// <summary>
	/// LanguageTypeManager derives from this class and reuses its methods as its own data layer.
	/// </summary>
	public class LanguageTypeDAL : DALBase
	{
        /// <summary>
        /// Target table for every statement built in this class.
        /// </summary>
        public readonly string TableName = "sys_LanguageType";
        /// <summary>
        /// Key column used by Exists(keyValue), Delete(keyValue), DeleteList and Load(keyValue),
        /// and the key passed to SqlPage.simplePager. GetUpdateSql and Load(DataRow) write the
        /// literal LanT_ID instead.
        /// </summary>
        public readonly string KeyField ="LanT_ID";

		#region 构造方法

		public LanguageTypeDAL()		{}
		
		#endregion

		#region  成员方法

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string keyValue)
		{
            // Builds a count(1) select filtered on the key column; base.Exists decides from that
            // query whether a row matches.
            SqlBuilder sql = new SqlBuilder();
            sql.fields.Add("count(1)");
            sql.AddTables(new string[] { this.TableName});
            sql.where.AddQuery(this.KeyField, keyValue);
            return base.Exists(sql.ToString());
 
		}
        /// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string keyField,string keyValue)
		{
            // Same count query as the one-argument overload, but the column is the caller's
            // keyField, so any column can be tested.
            SqlBuilder sql = new SqlBuilder();
            sql.fields.Add("count(1)");
            sql.AddTables(new string[] { this.TableName });
            sql.where.AddQuery(keyField, keyValue);
            return base.Exists(sql.ToString());

 
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public string GetUpdateSql(CloudPublish.Model.LanguageType entity)
		{
            // Only Name, Remark and Code are set. The ID appears only in the where clause, so an
            // update never changes a key and only touches the row whose LanT_ID equals entity.ID.
            UpdateBuilder ub = new UpdateBuilder();
            ub.addTable(TableName);
            ub.Add("LanT_Name", entity.Name);
            ub.Add("LanT_Remark", entity.Remark);
            ub.Add("LanT_Code", entity.Code);
            ub.query.AddQuery("LanT_ID", entity.ID.ToString());
            return ub.ToString();
		}

        /// <summary>
        /// 得到一个插入语句对象
        /// </summary>
        public string GetInsertSql(CloudPublish.Model.LanguageType entity)
		{
			// The three data columns are always written; LanT_ID is added below only in one case.
			InsertBuilder ib =new InsertBuilder();
            ib.tableName = TableName;
            ib.Add("LanT_Name", entity.Name);
            ib.Add("LanT_Remark", entity.Remark);
            ib.Add("LanT_Code", entity.Code);
            // IsAutoKey comes from DALBase. When it is true the entity's ID is left out of the
            // insert, otherwise entity.ID is written as the key.
            if (!this.IsAutoKey)
            {
             ib.Add("LanT_ID", entity.ID);
            }
            return ib.ToString();
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Insert(CloudPublish.Model.LanguageType model)
		{
            // Insert and Update only build the statement with the Get...Sql methods and return the
            // Execute result unchanged.
            string sql = GetInsertSql(model);
		  return Execute(sql);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(CloudPublish.Model.LanguageType model)
		{
           string sql = GetUpdateSql(model);
            return Execute(sql);
		}

        /// <summary>
        /// 统计记录行数
        /// </summary>
        /// <param name="where">条件句</param>
        public int Count(string where)
        {
            // Passes the where text unchanged to the inherited Count for this table.
            return Count(TableName, where);

        }

        /// <summary>
        /// 统计记录行数
        /// </summary>
        /// <param name="where">条件句</param>
        public int Count(QueryBuilder where)
        {
            // Same count, with the condition rendered by where.ToString() with no argument.
            return Count(TableName, where.ToString());
        }

        /// <summary>
        /// 加载一项数据
        /// </summary>
        public Model.LanguageType Load(string fieldName, string value)
        {
            // Filters on any column; QueryLoad returns the first matching row as an entity, or
            // null when none match.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(fieldName, value);
            return QueryLoad(where);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(int start, int limit)
        {
            // Selects all columns with an empty where. Both short overloads funnel into the
            // four-argument PageGet.
            return PageGet("*", "", start, limit);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {
            // SqlPage.simplePager builds the paging SQL with KeyField as its key column. start and
            // limit pass through unchanged, so their meaning is the pager's.
            string sql = SqlPage.simplePager(TableName, fields,
                strWhere, KeyField, start, limit);
            return Query(sql);
             
        }

 
		
		/// <summary>
		/// 根据where条件删除数据
		/// </summary>
        /// <param name="Where">查询对象</param>
		public  bool Delete(QueryBuilder Where)
		{

            // Deletes every row matched by the builder's condition, not just one.
            DeleteBuilder sql = new DeleteBuilder();
            sql.from(TableName);
            sql.where(Where);
            return Execute(sql.ToString());
		}
		
		/// <summary>
		/// 根据where条件删除数据
		/// </summary>
		public bool Delete(string fieldName, string value)
		{
            // Deletes all rows whose fieldName column equals value.
            DeleteBuilder sql = new DeleteBuilder();
            sql.from(TableName);
            sql.where(fieldName, value);
            return Execute(sql.ToString());
 
        }

		 
        /// <summary>
		/// 根据字段删除数据
		/// </summary>
        public bool Delete(string keyValue)
		{
            // Deletes by key; LanguageTypeManager.DeleteEntity calls this once per id.
            DeleteBuilder sql = new DeleteBuilder();
            sql.from(TableName);
            sql.where(this.KeyField, keyValue);
            return Execute(sql.ToString());
         }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IdList)
        {
            // Every character must be a hex digit, '-', ',', a single quote, a space or a brace,
            // which covers Guids in quoted or braced form. Any other character makes the method
            // return false without running SQL. Example: "1a,2b" passes, "1a;2b" is rejected at
            // the ';'. A null list skips the check and goes straight to QueryBuilder.IdList.
            if (IdList != null)
            {
                foreach (char c in IdList)
                {
                    if (!(Uri.IsHexDigit(c) || c == '-' || c == ',' || c == '\'' || c == ' ' || c == '{' || c == '}'))
                    {
                        return false;
                    }
                }
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            // QueryBuilder.IdList turns the checked list into the contents of the IN clause, so
            // one statement deletes every listed key.
            strSql.Append(" where " + KeyField + " in (" + QueryBuilder.IdList(IdList) + ")  ");
            return Execute(strSql.ToString());
        }

        /// <summary>
        /// 加载一项数据
        /// </summary>
        /// <param name="row">DataRow</param>
        public  Model.LanguageType Load(DataRow row)
     {
           // Columns holding DBNull are skipped and keep the entity's defaults. The row must
           // contain all four LanT_ columns, since the DataRow indexer throws for a missing
           // column. LanT_ID must hold a Guid for the cast to succeed.
           CloudPublish.Model.LanguageType model=new CloudPublish.Model.LanguageType();
            if (!(row["LanT_ID"] is DBNull)) model.ID = (System.Guid)row["LanT_ID"];
            if (!(row["LanT_Name"] is DBNull)) model.Name = (string)row["LanT_Name"];
            if (!(row["LanT_Remark"] is DBNull)) model.Remark = (string)row["LanT_Remark"];
            if (!(row["LanT_Code"] is DBNull)) model.Code = (string)row["LanT_Code"];
            return model;
        }

        /// <summary>
        /// 加载一项数据
        /// </summary>
        public  Model.LanguageType Load(string keyValue)
        {
            // Same as Load(fieldName, value) with the column fixed to KeyField.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(KeyField, keyValue);
            return QueryLoad(where);
        }

        /// <summary>
        /// 加载一项数据
        /// </summary>
        public  CloudPublish.Model.LanguageType QueryLoad(QueryBuilder where)
        {
            // Selects * and replaces the builder's own where with the caller's, so any condition
            // can be used.
            SqlBuilder sql = new SqlBuilder();
            sql.AddTables(new string[] { TableName }); 
            sql.fields.Add("*");
            sql.where = where;
            DataSet ds =Query(sql.ToString());
            // Only the first row is mapped and later matches are ignored. An empty result gives
            // null rather than an exception.
            if (ds.Tables[0].Rows.Count > 0)
            { return Load(ds.Tables[0].Rows[0]); }
            else { return null; }
         }
		 
		/// <summary>
		/// 获得查询列表
		/// </summary>
		public DataSet GetList(string strFields, string strWhere)
        {
            SqlBuilder sql = new SqlBuilder();
            // fieldList and tables are set as raw strings, so strFields can be any column list.
            sql.fieldList = strFields;
            sql.tables = this.TableName;
			// strWhere must not be null, because Trim is called on it. Empty or blank text adds no
			// filter, so the whole table is read.
			if(strWhere.Trim()!="")
			{
                sql.where.Add(strWhere);
			}
            return Query(sql.ToString());
		}

		/// <summary>
        /// 获得查询列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{

            return GetList("*", strWhere);
		}

		/// <summary>
        /// 获得数据实体列表
		/// </summary>
		public CloudPublish.List.LanguageTypeList GetEntityList(string where)
		{
            // Always returns a list, empty when nothing matches. GetList selects *, so each row
            // has the columns Load(DataRow) needs.
            CloudPublish.List.LanguageTypeList list = new CloudPublish.List.LanguageTypeList();
            DataSet data = GetList(where);
            if (data.Tables[0].Rows.Count > 0)
			{
                for (int n = 0; n < data.Tables[0].Rows.Count; n++)
                {
                    CloudPublish.Model.LanguageType model = Load(data.Tables[0].Rows[n]);
                    list.Add(model);
				}
			}
            return list;
		}

        /// <summary>
        /// 转换成实体列表
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public CloudPublish.List.LanguageTypeList LoadTable(DataTable dt)
        {
            // Maps each row of a table the caller already holds; that table must carry all four
            // LanT_ columns for Load(DataRow).
            CloudPublish.List.LanguageTypeList modelList = new CloudPublish.List.LanguageTypeList();
            for (int n = 0; n < dt.Rows.Count; n++)
            {
                Model.LanguageType model = Load(dt.Rows[n]);


                modelList.Add(model);
            }
            return modelList;
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            // The total is counted with the same condition before the page is read.
            // JsonBuilder.Convert puts the page rows and that total into one JSON string; a null
            // DataSet gives an empty string.
            int total = Count(where);
            DataSet ds = PageGet(where.ToString(false), start, limit);
               if (ds == null) return "";
            string datajson = JsonBuilder.Convert(ds.Tables[0], total);
            return datajson;
             
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit
             , string orderby)
        {
            string sql = "";
            // orderby must not be null. An empty string selects the pager overload without an
            // order clause; any other value is passed to the pager along with KeyField.
            if (orderby.Equals(""))
            {
                sql = SqlPage.simplePager(TableName, fields,
                strWhere, KeyField, start, limit);
            }
            else
            {
                sql = SqlPage.simplePager(TableName, fields,
                strWhere, orderby, KeyField, start, limit);
            }
            return Query(sql);

        }

        /// <summary>
        /// 查询分页
        /// </summary>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        public DataSet PageGet(int start, int limit, string strWhere,
            string orderby)
        {
            string sql = "";
            // Same choice as the five-argument PageGet, with every column selected.
            if (orderby.Equals(""))
            {
                sql = SqlPage.simplePager(TableName, "*",
                strWhere, KeyField, start, limit);
            }
            else
            {
                sql = SqlPage.simplePager(TableName, "*",
                strWhere, orderby, KeyField, start, limit);
            }
            return Query(sql);

        }


        /// <summary>
        /// 查询分页
        /// </summary>
        public DataSet GetPage(string whereStr, string orderStr, 
            int pageSize, int pageIndex,out int recordCount)
        {
            // Delegates to DALBase.GetPage for this table with all columns; the total comes back
            // through recordCount.
            return GetPage(TableName, "*", whereStr, orderStr,
              pageSize, pageIndex,out recordCount);

        }


        




		#endregion  成员方法
	}
}
