/*
 * Data access for charge records. Most methods build SQL text with SqlBuilder, InsertBuilder,
 * UpdateBuilder, DeleteBuilder or SqlPage and hand it to the inherited Query, Execute, Exists,
 * Count or GetPage helpers. Writes go from a ChargeRecord through GetInsertSql or GetUpdateSql
 * into Execute. Reads go from a SELECT into a DataSet, whose rows Load(DataRow) turns into
 * ChargeRecord objects, collected by GetList or LoadTable. The readonly TableName and KeyField
 * fields name the table and its key column for every statement built here. No other state is kept
 * between calls.
 */
using System;
using System.Data;
using System.Text;
using Framework.Base;
using dorvara.data.sql;
using CloudPublish.Model;


namespace CloudPublish.DAL
{
    /// <summary>
    /// 数据访问类:充值记录
    /// </summary>
    public class ChargeRecordDAL : DALBase
    {
        #region 定义数据表名及数据表主键
        /// <summary>
        /// 数据表名
        /// </summary> 
        public readonly string TableName = "cpp_ChargeRecord";
        /// <summary>
        /// 数据表主键
        /// </summary> 
        public readonly string KeyField = "ChargeRecord_Id";
        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public ChargeRecordDAL() { }
        #endregion

        #region 基础方法
        #region 检查信息是否存在
        /// <summary>
        /// 检查信息是否存在
        /// </summary>
        public bool Exists(string keyValue)
        {
            // Delegates with KeyField, so this checks for a primary key value.
            return Exists(KeyField, keyValue);
        }
        /// <summary>
        /// 检查信息是否存在
        /// </summary>
        public bool Exists(string keyField, string keyValue)
        {
            SqlBuilder sql = new SqlBuilder();
            // The statement is a SELECT count(1) over rows where keyField equals keyValue. Turning
            // that count into a boolean is left to base.Exists.
            sql.fields.Add("count(1)");
            sql.AddTables(TableName);
            sql.where.AddQuery(keyField, keyValue);
            return base.Exists(sql.ToString());
        }
        #endregion

        #region 取修改sql
        /// <summary>
        /// 根据数据模型 取修改sql
        /// </summary>
        /// <param name="entity">充值记录</param>
        /// <returns>修改语句</returns>
        public string GetUpdateSql(ChargeRecord entity)
        {
            UpdateBuilder update = new UpdateBuilder();
            update.addTable(TableName);
            // Seven data columns go into the SET list. ChargeRecord_Id is not among them, so this
            // update never rewrites the key.
            update.Add("ChargeRecord_UserId", entity.UserId);
            update.Add("ChargeRecord_CreateTime", entity.CreateTime);
            update.Add("ChargeRecord_PayMoney", entity.PayMoney);
            update.Add("ChargeRecord_Source", entity.Source);
            update.Add("ChargeRecord_AdminId", entity.AdminId);
            update.Add("ChargeRecord_UserName", entity.UserName);
            update.Add("ChargeRecord_Status", entity.Status);
            // The row is chosen by entity.Id. If no row has that key, the UPDATE matches nothing.
            update.query.AddQuery("ChargeRecord_Id", entity.Id.ToString());
            return update.ToString();
        }
        /// <summary>
        /// 根据数据模型 取添加sql
        /// </summary>
        /// <param name="entity">充值记录</param>
        public string GetInsertSql(ChargeRecord entity)
        {
            InsertBuilder insert = new InsertBuilder();
            insert.tableName = TableName;
            // These are the same seven columns, in the same order, as in GetUpdateSql.
            insert.Add("ChargeRecord_UserId", entity.UserId);
            insert.Add("ChargeRecord_CreateTime", entity.CreateTime);
            insert.Add("ChargeRecord_PayMoney", entity.PayMoney);
            insert.Add("ChargeRecord_Source", entity.Source);
            insert.Add("ChargeRecord_AdminId", entity.AdminId);
            insert.Add("ChargeRecord_UserName", entity.UserName);
            insert.Add("ChargeRecord_Status", entity.Status);
            // IsAutoKey comes from DALBase. When it is false the key is written from entity.Id;
            // when it is true the key column is left out of the INSERT entirely.
            if (!this.IsAutoKey)
            {
                insert.Add("ChargeRecord_Id", entity.Id);
            }
            return insert.ToString();
        }
        #endregion
        #region 直接添加对象
        /// <summary>
        /// 直接添加对象
        /// </summary>
        /// <returns></returns>
        public bool Insert(ChargeRecord model)
        {
            // Execute's boolean is returned as is. No generated key is read back into the model
            // here.
            string strSql = GetInsertSql(model);
            return Execute(strSql);

        }
        #endregion

        #region 直接更新对象
        /// <summary>
        /// 直接更新对象
        /// </summary>
        /// <returns></returns>
        public bool Update(ChargeRecord model)
        {
            // The model's Id selects the row to overwrite, so it must already be set.
            string strSql = GetUpdateSql(model);
            return Execute(strSql);

        }
        #endregion
        #region 记录数
        /// <summary>
        /// 信息记录数
        /// </summary>
        public int Count(string where)
        {
            // The where text is passed unchanged to DALBase.Count together with this table.
            return Count(TableName, where);
        }
        /// <summary>
        /// 信息记录数
        /// </summary>
        public int Count(QueryBuilder where)
        {
            // The builder is rendered with its parameterless ToString(). PageGet(QueryBuilder,
            // ...) uses this form for its total.
            return Count(TableName, where.ToString());
        }
        #endregion

        #region  加载单条信息数据通过keyValue主键查询
        /// <summary>
        /// 加载单条信息数据通过keyValue主键查询
        /// </summary>
        /// <param name="fieldName">属性名</param>
        /// <param name="value">值</param>
        /// <returns>信息entity</returns>
        public ChargeRecord Load(string fieldName, string value)
        {
            //构造参数
            QueryBuilder query = new QueryBuilder();
            // This filters on any column, not only the key. If several rows match, QueryLoad keeps
            // only the first one returned.
            query.AddQuery(fieldName, value);
            return QueryLoad(query);
        }
        #endregion
        #region 分页查询

        /// <summary>
        /// 分页查询
        /// </summary>
        public DataSet PageGet(int start, int limit)
        {
            
            // With an empty filter and all columns, this pages over the whole table.
            return PageGet("*", "", start, limit);
        }


        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="start">开始记录</param>
        /// <param name="limit">记录个数</param>
        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="fields">查询列</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="start">开始记录</param>
        /// <param name="limit">记录个数</param>
        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {

            // SqlPage.simplePager builds the paged SELECT with KeyField as its key argument. start
            // and limit are forwarded unchanged.
            string strSqlWhere = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);

            return Query(strSqlWhere);
        }
        #endregion

        #region 删除信息
        #region 删除信息
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="Where">查询语句</param>
        /// <returns></returns>
        public bool Delete(QueryBuilder Where)
        {
            // Every row matching the builder's conditions is deleted, so the builder alone decides
            // how many rows go.
            DeleteBuilder del = new DeleteBuilder();
            del.from(TableName);
            del.where(Where);
            return Execute(del.ToString());

        }
        #endregion
        #region 删除信息
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="fieldName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public bool Delete(string fieldName, string value)
        {
            // All rows where fieldName equals value are deleted, which can be more than one row
            // for a non-key column.
            DeleteBuilder del = new DeleteBuilder();
            del.from(TableName);
            del.where(fieldName, value);
            return Execute(del.ToString());
        }
        #endregion

        #region 删除信息
        /// <summary>
        /// 根据keyValue删除信息
        /// </summary>
        /// <param name="keyValue">主键</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool Delete(string keyValue)
        {
            // This matches Delete(KeyField, keyValue) and removes the row with this primary key.
            DeleteBuilder del = new DeleteBuilder();
            del.from(TableName);
            del.where(KeyField, keyValue);
            return Execute(del.ToString());

        }
        #endregion
        #region 批量删除 
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="IdList">ID列表</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool DeleteList(string IdList)
        {
            // The statement is built as plain text: DELETE FROM the table WHERE the key column is
            // IN a list. QueryBuilder.IdList produces the text placed between the parentheses.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            strSql.Append(KeyField);
            strSql.Append(" in (" + QueryBuilder.IdList(IdList) + ")  ");
            return Execute(strSql.ToString());
        }
        #endregion
        #endregion

        #region 对象加载
        #region Load加载 DataRow
        /// <summary>
        /// Load加载 DataRow
        /// </summary>
        /// <param name="DataRow">对象</param>
        /// <returns></returns>
        public ChargeRecord Load(DataRow row)
        {
             // Starts from a fresh ChargeRecord. Only columns present in the row are copied onto
             // it.
             ChargeRecord objInfo = new ChargeRecord();
            
            // Each column is read only when FieldExists finds it, so rows from GetList(fields,
            // ...) with a partial column list still load. Absent columns keep whatever a new
            // ChargeRecord holds.
            if (FieldExists(row, "ChargeRecord_Id"))
                objInfo.Id = (string)row["ChargeRecord_Id"];
            if (FieldExists(row, "ChargeRecord_UserId"))
                objInfo.UserId = (string)row["ChargeRecord_UserId"];
            if (FieldExists(row, "ChargeRecord_CreateTime"))
                objInfo.CreateTime = (string)row["ChargeRecord_CreateTime"];
            // PayMoney is unboxed as decimal, so that column must come back as a decimal value.
            // The other columns are cast to string.
            if (FieldExists(row, "ChargeRecord_PayMoney"))
                objInfo.PayMoney = (decimal)row["ChargeRecord_PayMoney"];
            if (FieldExists(row, "ChargeRecord_Source"))
                objInfo.Source = (string)row["ChargeRecord_Source"];
            if (FieldExists(row, "ChargeRecord_AdminId"))
                objInfo.AdminId = (string)row["ChargeRecord_AdminId"];
            if (FieldExists(row, "ChargeRecord_UserName"))
                objInfo.UserName = (string)row["ChargeRecord_UserName"];
            if (FieldExists(row, "ChargeRecord_Status"))
                objInfo.Status = (string)row["ChargeRecord_Status"];
            return objInfo;

        }
        #endregion
        #region 单体对象加载
        /// <summary>
        /// 单体对象加载 Load
        /// </summary>
        /// <param name="keyValue">编号</param>
        /// <returns></returns>
        public ChargeRecord Load(string keyValue)
        {
            //构造参数
            QueryBuilder query = new QueryBuilder();
            // This is a key lookup through QueryLoad. It returns null when no row has this key.
            query.AddQuery(KeyField, keyValue);
            return QueryLoad(query);
        }



        #endregion
        #region 执行sql单体对象加载
        /// <summary>
        /// 执行sql单体对象加载
        /// </summary>
        /// <param name="where">查询语句</param>
        /// <returns></returns>
        public ChargeRecord QueryLoad(QueryBuilder where)
        {
            SqlBuilder sql = new SqlBuilder();
            sql.AddTables(TableName);
            sql.fields.Add("*");
            // The caller's builder replaces the SELECT's where outright, so all filtering comes
            // from it.
            sql.where = where;
            DataSet ds = this.Query(sql.ToString());
            // Only the first row of the first table is used. With no rows the result is null, not
            // an empty record.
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
        #endregion


        #region 取信息集合
        /// <summary>
        /// 取信息数据集合
        /// </summary>
        /// <param name="strFields">查询字段 * 全字段 或  FieldA,FieldB </param>
        /// <param name="strWhere">查询条件</param>
        /// <returns>数据集合</returns>
        public DataSet GetDataSet(string strFields, string strWhere)
        {
            SqlBuilder sql = new SqlBuilder();
            // strFields goes into the SELECT list as written, for example * or FieldA,FieldB.
            sql.fieldList = strFields;
            sql.tables = TableName;
            // A blank or whitespace-only strWhere adds no condition, which returns every row. A
            // null strWhere throws at Trim.
            if (strWhere.Trim() != "")
            {
                sql.where.Add(strWhere);
            }
            return Query(sql.ToString());
        }

        /// <summary>
        /// 取信息数据集合
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>数据集合</returns>
        public DataSet GetDataSet(string strWhere)
        {
            // Selects all columns.
            return GetDataSet("*", strWhere);
        }
        #endregion
        #region 查询信息集合

        #region 按条件返回所有信息集合
        /// <summary>
        /// 按条件返回所有信息集合
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns>实体集</returns>
        public ChargeRecordList GetList(QueryBuilder where)
        {
            // The builder is rendered with ToString(), and all columns are selected.
            return GetList("*", where.ToString());
        }
        #endregion

        #region 按条件返回所有信息集合

        /// <summary>
        /// 按条件返回所有信息集合
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns></returns>
        public ChargeRecordList GetList(Fields fields, QueryBuilder where)
        {
            // The Fields object supplies the SELECT list through its ToString().
            return GetList(fields.ToString(), where.ToString());
        }

        #endregion

        #region 按条件返回所有信息集合
        /// <summary>
        /// 按条件返回所有信息集合
        /// </summary>
        /// <param name="where">查询条件 format: where 1=1 and field='' </param>
        /// <returns>实体集</returns>
        public ChargeRecordList GetList(string where)
        {
            return GetList("*", where);
        }
        #endregion

        #region 按条件返回所有信息集合
        /// <summary>
        /// 按条件返回所有信息集合
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>实体集</returns>
        public ChargeRecordList GetList(SqlBuilder sql)
        {
            // The caller's complete SELECT runs as given, and its first table is read as charge
            // records. Columns it lacks are skipped by Load's FieldExists checks.
            DataSet ds = Query(sql.ToString());
            return LoadTable(ds.Tables[0]);
        }
        #endregion
        #region 按条件返回所有信息集合
        /// <summary>
        /// 按条件返回所有信息集合
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>实体集</returns>
        public ChargeRecordList QueryList(string sql)
        {
            // Raw SQL text runs unchanged. Only the first result table is converted.
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }
        #endregion 按条件返回所有信息集合
        /// <summary>
        /// 按条件返回所有信息集合
        /// </summary>
        /// <param name="fields">显示的字段</param>
        /// <param name="where">查询条件</param>
        /// <returns>实体集</returns>
        public ChargeRecordList GetList(string fields, string where)
        {
            // The result is the same as running LoadTable over GetDataSet's first table. An empty
            // result gives an empty list, never null.
            ChargeRecordList objList = new ChargeRecordList();
            DataSet ds = GetDataSet(fields, where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    ChargeRecord objInfo = Load(ds.Tables[0].Rows[n]);
                    objList.Add(objInfo);
                }
            }
            return objList;
        }


        #region 将表转化为列表
        /// <summary>
        /// 将表转化为列表
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <returns></returns>
        public ChargeRecordList LoadTable(DataTable dt)
        {
            ChargeRecordList list = new ChargeRecordList();
            // One ChargeRecord is made per row, in table order. Zero rows give an empty list.
            for (int n = 0; n < dt.Rows.Count; n++)
            {
                ChargeRecord objInfo = Load(dt.Rows[n]);
                list.Add(objInfo);
            }
            return list;
        }
        #endregion

        #endregion
        #region 查询分页信息

        /// <summary>
        /// 查询分页信息
        /// </summary>
        /// <param name="where"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            // The total counts every row matching the builder's conditions, rendered with
            // ToString(). The page query below receives ToString(false) instead.
            int count = this.Count(where);
            DataSet ds = this.PageGet(where.ToString(false), start, limit);
            // A null DataSet gives an empty string instead of JSON.
            if (ds == null) return "";
            // JsonBuilder.Convert combines the page's rows with the overall count from above.
            string result = dorvara.Json.JsonBuilder.Convert(ds.Tables[0], count);
            return result;
        }
        #endregion
        /// <summary>
        /// 前台用分页方法 可定制查询列
        /// </summary>
        /// <param name="fields">查询字段</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="start">开始记录</param>
        /// <param name="limit">记录个数</param>
        /// <param name="orderby">排序字段</param>
        /// <returns></returns>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string strSqlWhere = "";
            // orderby must not be null, because Equals is called on it. An empty orderby picks the
            // simplePager overload without an order argument; any other text is passed through as
            // the order.
            if (orderby.Equals(""))
            {
                strSqlWhere = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);

            }
            else
            {
                strSqlWhere = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }
            return Query(strSqlWhere);
        }

        /// <summary>
        ///前台用分页方法 可定制查询列
        /// </summary>
        /// <param name="start">开始记录</param>
        /// <param name="limit">记录个数</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="orderby">排序字段</param>
        /// <returns></returns>
        public DataSet PageGet(int start, int limit, string strWhere, string orderby)
        {
            string strSqlWhere = "";
            // This is the same order handling as the overload above, but it always selects all
            // columns.
            if (orderby.Equals(""))
            {
                strSqlWhere = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);

            }
            else
            {
                strSqlWhere = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
            }
            return Query(strSqlWhere);
        }

        #region 分页

        #region 获取数据
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="whereStr"></param>
        /// <param name="orderStr"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            // Delegates to DALBase.GetPage over all columns of this table. The paging arguments
            // are forwarded unchanged, and recordCount is filled by the base method.
            return GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }
        #endregion
        #endregion        
        #endregion
    }
}
