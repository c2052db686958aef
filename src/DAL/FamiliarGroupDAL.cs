/*
 * Data access for the ff_FamiliarGroup table, keyed by Group_Id, which maps Group_Id, Group_Name
 * and Group_Language onto FamiliarGroup's Id, Name and Language. SQL is built with the dorvara
 * builders (SqlBuilder, InsertBuilder, UpdateBuilder, DeleteBuilder, QueryBuilder) or by hand,
 * then run through DALBase's Execute, Query, Count, Exists and GetPage. All reads that produce
 * entities pass through the DataRow Load overload, either from QueryLoad or from GetList and
 * LoadTable, so the column mapping lives in one place. Paging is delegated to SqlPage.simplePager,
 * with Group_Id passed as the key field.
 */
using System;
using System.Text;
using CloudPublish.Model;
using System.Data;
using Framework.Base;
using dorvara.Common;
using CloudPublish.Base;
using dorvara.data.sql;

namespace CloudPublish.DAL
{
    public class FamiliarGroupDAL : DALBase
    {
        /// <summary>
        /// Table and key column names shared by every query in this class.
        /// </summary>
        public readonly string TableName = "ff_FamiliarGroup";
        public readonly string KeyField = "Group_Id";

        #region  构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FamiliarGroupDAL()
        {
        }

        #endregion

        #region 检查是否存在该记录

        /// <summary>
        /// 检查是否存在该记录
        /// </summary>
        public bool Exists(string keyValue)
        {
            return Exists(KeyField, keyValue);
        }

        /// <summary>
        /// 检查是否存在该记录
        /// </summary>
        public bool Exists(string keyField, string keyValue)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();
            // Builds a count(1) select filtered on the given field; base.Exists decides the answer
            // from that query.
            sqlBuilder.fields.Add("count(1)");
            sqlBuilder.AddTables(TableName);
            sqlBuilder.where.AddQuery(keyField, keyValue);
            return base.Exists(sqlBuilder.ToString());
        }
        #endregion

        #region 更新一条数据

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public string GetUpdateSql(FamiliarGroup entity)
        {
            // Only Name and Language are written; Id is used only in the WHERE clause to choose
            // the row.
            UpdateBuilder sqlBuilder = new UpdateBuilder();

            sqlBuilder.addTable(TableName);
            sqlBuilder.Add("Group_Name", entity.Name);
            sqlBuilder.Add("Group_Language", entity.Language);

            sqlBuilder.query.AddQuery("Group_Id", entity.Id.ToString());

            return sqlBuilder.ToString();
        }

        #endregion

        #region 插入一条数据

        /// <summary>
        /// 插入一条数据
        /// </summary>
        public string GetInsertSql(FamiliarGroup entity)
        {
            InsertBuilder sqlBuilder = new InsertBuilder();
            sqlBuilder.tableName = TableName;
            sqlBuilder.Add("Group_Name", entity.Name);
            sqlBuilder.Add("Group_Language", entity.Language);
            // When the base class reports IsAutoKey, Group_Id is left out so the database supplies
            // it; otherwise the entity's own Id is inserted.
            if (!this.IsAutoKey)
            {
                sqlBuilder.Add("Group_Id", entity.Id);
            }
            return sqlBuilder.ToString();
        }


        /// <summary>
        /// 插入一条数据
        /// </summary>
        public bool Insert(FamiliarGroup model)
        {
            string sql = GetInsertSql(model);
            return Execute(sql);
        }
        #endregion

        #region 更新一条数据

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(FamiliarGroup model)
        {
            string sql = GetUpdateSql(model);
            return Execute(sql);
        }

        #endregion

        #region 查询记录数

        /// <summary>
        /// 查询记录数
        /// </summary>
        public int Count(string where)
        {
            // The where text is passed through unchanged to base.Count together with the table
            // name.
            return base.Count(this.TableName, where);
        }
        /// <summary>
        /// 查询记录数
        /// </summary>
        public int Count(QueryBuilder where)
        {
            return base.Count(this.TableName, where.ToString());
        }
        #endregion

        #region 通过编号（全部满足）获取数据对象
        /// <summary>
        /// 通过编号（全部满足）获取数据对象
        /// </summary>
        public FamiliarGroup Load(string fieldName, string value)
        {
            // Filters on any single column and returns only the first matching row, or null when
            // there is none.
            QueryBuilder queryBuilder = new QueryBuilder();
            queryBuilder.AddQuery(fieldName, value);
            return this.QueryLoad(queryBuilder);
        }

        #endregion

        #region 分页取列表
        /// <summary>
        /// 带条件分页列表
        /// </summary>
        /// <param name="start">开始行</param>
        /// <param name="limit">行数</param>
        /// <returns> DataSet </returns>
        public DataSet PageGet(int start, int limit)
        {
            // Selects all columns with no filter.
            return PageGet("*", "", start, limit);
        }
        /// <summary>
        /// 带条件分页列表
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="start">开始行</param>
        /// <param name="limit">行数</param>
        /// <returns> DataSet </returns>
        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }

        /// <summary>
        /// 带条件分页列表
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="start">开始行</param>
        /// <param name="limit">行数</param>
        /// <returns> DataSet </returns>
        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {
            // KeyField goes to simplePager together with start and limit, which produces the paged
            // SQL.
            string sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            return Query(sql);
        }

        #endregion

        #region 删除一条数据

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="Where">删除条件</param>
        public bool Delete(QueryBuilder Where)
        {
            // Deletes every row matching the QueryBuilder, not just one.
            DeleteBuilder sqlBuilder = new DeleteBuilder();
            sqlBuilder.from(TableName);
            sqlBuilder.where(Where);
            return Execute(sqlBuilder.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string fieldName, string value)
        {
            DeleteBuilder sqlBuilder = new DeleteBuilder();
            sqlBuilder.from(TableName);
            sqlBuilder.where(fieldName, value);
            return Execute(sqlBuilder.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string keyValue)
        {
            DeleteBuilder sqlBuilder = new DeleteBuilder();
            sqlBuilder.from(TableName);
            sqlBuilder.where(KeyField, keyValue);
            return Execute(sqlBuilder.ToString());
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>

        public bool DeleteList(string IdList)
        {
            StringBuilder idBuilder = new StringBuilder();
            // Each comma-separated entry is trimmed of spaces and single quotes, and empty entries
            // are skipped. For example, "'a', b,,'c'" yields the ids a, b and c, each formatted by
            // QueryBuilder.Value. A null or all-empty list returns false without running any SQL.
            foreach (string rawId in (IdList ?? "").Split(','))
            {
                string id = rawId.Trim().Trim('\'');
                if (id.Length == 0) continue;
                if (idBuilder.Length > 0) idBuilder.Append(",");
                idBuilder.Append(QueryBuilder.Value(id));
            }
            if (idBuilder.Length == 0) return false;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            strSql.Append(KeyField);
            strSql.Append(" in (" + idBuilder.ToString() + ")  ");
            return Execute(strSql.ToString());
        }
        #endregion
        #region 得到当前对象实体
        /// <summary>
        /// 用编号获取用户对象
        /// </summary>
        public FamiliarGroup Load(DataRow row)
        {
            FamiliarGroup entity = new FamiliarGroup();
            // FieldExists lets rows from narrower selects, such as GetList with a Fields list,
            // load without error; absent columns leave the property at its default. Present
            // columns must hold text, because a DBNull value would make the direct cast throw.
            if (FieldExists(row, "Group_Id"))
                entity.Id = (String)row["Group_Id"];
            if (FieldExists(row, "Group_Name"))
                entity.Name = (String)row["Group_Name"];
            if (FieldExists(row, "Group_Language"))
                entity.Language = (String)row["Group_Language"];
            return entity;
        }

        /// <summary>
        /// 用编号获取用户对象
        /// </summary>
        public FamiliarGroup Load(string keyValue)
        {
            QueryBuilder queryBuilder = new QueryBuilder();

            queryBuilder.AddQuery(this.KeyField, keyValue);

            return this.QueryLoad(queryBuilder);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public FamiliarGroup QueryLoad(QueryBuilder where)
        {
            // Selects all columns and maps only the first row, or returns null when there are no
            // rows. No ordering is applied, so with several matches the database decides which row
            // comes first.
            SqlBuilder selectBuilder = new SqlBuilder();
            selectBuilder.AddTables(TableName);
            selectBuilder.fields.Add("*");
            selectBuilder.where = where;
            DataSet ds = Query(selectBuilder.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Load(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }

        }

        #endregion

        #region 得到当前对象集合
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string strFields, string strWhere)
        {
            SqlBuilder selectBuilder = new SqlBuilder();
            selectBuilder.fieldList = strFields;
            selectBuilder.tables = TableName;
            // strWhere must not be null. An empty or whitespace-only filter adds no WHERE clause,
            // so every row is returned.
            if (strWhere.Trim() != "")
            {
                selectBuilder.where.Add(strWhere);
            }
            return Query(selectBuilder.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string strWhere)
        {
            return GetDataSet("*", strWhere);
        }

        #endregion

        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <returns>The list.</returns>
        /// <param name="where">Where.</param>
        public CloudPublish.Model.FamiliarGroupList GetList(QueryBuilder where)
        {
            // Selects all columns, using the QueryBuilder's text as the filter.
            return GetList("*", where.ToString());
        }

        /// <summary>
        /// Selects only the listed columns, and the FieldExists checks in Load leave the other
        /// properties unset.
        /// </summary>
        public CloudPublish.Model.FamiliarGroupList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
        }

        public CloudPublish.Model.FamiliarGroupList GetList(string where)
        {
            return GetList("*", where);
        }
        public CloudPublish.Model.FamiliarGroupList GetList(SqlBuilder sql)
        {
            DataSet ds = Query(sql.ToString());
            // Maps every row of the first result table, in the order the database returns them.
            return LoadTable(ds.Tables[0]);
        }

        /// <summary>
        /// Runs caller-supplied SQL as it stands; the result columns should use the Group_ names
        /// that Load maps.
        /// </summary>
        public CloudPublish.Model.FamiliarGroupList QueryList(string sql)
        {
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }


        public CloudPublish.Model.FamiliarGroupList GetList(string fields, string where)
        {
            CloudPublish.Model.FamiliarGroupList entities = new CloudPublish.Model.FamiliarGroupList();
            DataSet ds = this.GetDataSet(fields, where);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    FamiliarGroup entity = this.Load(ds.Tables[0].Rows[i]);
                    entities.Add(entity);
                }
            }

            return entities;
        }


        #region 将DataTable转换成List
        /// <summary>
        /// 将DataTable转换成List
        /// </summary>
        public CloudPublish.Model.FamiliarGroupList LoadTable(DataTable dt)
        {
            CloudPublish.Model.FamiliarGroupList entities = new CloudPublish.Model.FamiliarGroupList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                FamiliarGroup model = Load(dt.Rows[i]);
                entities.Add(model);
            }
            return entities;
        }
        #endregion

        #region 分页取列表
        /// <summary>
        /// 为下拉数据分页
        /// </summary>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            // The total comes from a separate count over the same filter, so it covers every
            // matching row, not just the page. A null DataSet gives "" instead of JSON.
            int count = Count(where);
            DataSet ds = PageGet(where.ToString(), start, limit);
            if (ds == null) return "";

            string jsonString = dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);
            return jsonString;
        }
        #endregion

        /// <summary>
        /// 带条件分页列表
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="start">开始行</param>
        /// <param name="limit">行数</param>
        /// <returns> DataSet </returns>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string sql = "";
            // orderby must not be null. An empty value uses simplePager's default ordering; any
            // other value is passed in as the sort clause.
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
        /// 带条件分页列表
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="start">开始行</param>
        /// <param name="limit">行数</param>
        /// <returns> DataSet </returns>
        public DataSet PageGet(int start, int limit, string strWhere, string orderby)
        {
            // The same logic as the overload above, but always selecting all columns.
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
        /// Delegates to base.GetPage, which fills recordCount through its out parameter.
        /// </summary>
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            return base.GetPage(this.TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }
    }
}
