/*
 * Reads and writes withdrawal rows in cpp_Withdraw, building SQL text with the dorvara.data.sql
 * builders or SqlPage and handing it to the inherited DALBase helpers Execute, Query, Count,
 * Exists and GetPage. GetInsertSql and GetUpdateSql produce the write statements. Reads that
 * return models all pass through Load(DataRow), one row via QueryLoad or many via GetList and
 * LoadTable. Paging yields DataSets, or JSON with a total for the QueryBuilder overload. TableName
 * and KeyField are the only state.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using CloudPublish.Model;
using CloudPublish.Dict;
using dorvara.data.sql;
using dorvara.Json;
namespace CloudPublish.DAL
{
	/// <summary>
	/// 数据访问类:Withdraw
	/// </summary>
	public class WithdrawDAL:Framework.Base.DALBase
	{
		/// <summary>
		/// The table name is written here as a literal. KeyField names the primary key column used
		/// by the key-based Exists, Load, Delete and DeleteList and by the pagers.
		/// </summary>
		public readonly string TableName = "cpp_Withdraw";
		public readonly string KeyField = "Withdraw_Id";
		public WithdrawDAL()
		{}

		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录,使用主键
		/// </summary>
		public bool  Exists(string keyValue)
		{
			return Exists(KeyField,keyValue);
		}


        /// <summary>
        /// Counts rows where keyField equals keyValue with a count(1) query and returns the verdict
        /// of DALBase.Exists; keyField need not be the key.
        /// </summary>
        public bool Exists(string keyField, string keyValue)
        {
            SqlBuilder builder = new SqlBuilder();
            builder.fields.Add("count(1)");
            builder.AddTables(TableName);
            builder.where.AddQuery(keyField, keyValue);
            return base.Exists(builder.ToString());
        }


        /// <summary>
        /// All seven non-key columns, Money, Status and FinishTime among them, are written from the
        /// model, and the row is matched only by model.Id. To keep the other columns intact, update
        /// a model loaded from the table rather than a fresh one.
        /// </summary>
        public string GetUpdateSql(CloudPublish.Model.Withdraw model)
        {
            UpdateBuilder builder = new UpdateBuilder();
            builder.addTable(this.TableName);
            builder.Add("Withdraw_UserId", model.UserId);
            builder.Add("Withdraw_CreateTime", model.CreateTime);
            builder.Add("Withdraw_Money", model.Money);
            builder.Add("Withdraw_Status", model.Status);
            builder.Add("Withdraw_Operator", model.Operator);
            builder.Add("Withdraw_Remark", model.Remark);
            builder.Add("Withdraw_FinishTime", model.FinishTime);
            builder.query.AddQuery("Withdraw_Id", model.Id.ToString());
            return builder.ToString();
        }

        /// <summary>
        /// Withdraw_Id is included only when IsAutoKey is false; with an auto key the statement
        /// omits it.
        /// </summary>
        public string GetInsertSql(CloudPublish.Model.Withdraw model)
        {
            InsertBuilder builder = new InsertBuilder();
            builder.tableName = this.TableName;
            builder.Add("Withdraw_UserId", model.UserId);
            builder.Add("Withdraw_CreateTime", model.CreateTime);
            builder.Add("Withdraw_Money", model.Money);
            builder.Add("Withdraw_Status", model.Status);
            builder.Add("Withdraw_Operator", model.Operator);
            builder.Add("Withdraw_Remark", model.Remark);
            builder.Add("Withdraw_FinishTime", model.FinishTime);
            if (!this.IsAutoKey)
                builder.Add("Withdraw_Id", model.Id);
            return builder.ToString();
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Insert(CloudPublish.Model.Withdraw model)
        {
            // Insert and Update both return Execute's result for the generated statement.
            string strSql = this.GetInsertSql(model);
            return this.Execute(strSql);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(CloudPublish.Model.Withdraw model)
        {
            string strSql = this.GetUpdateSql(model);
            return this.Execute(strSql);
        }

        public int Count(string where)
        {
            return base.Count(TableName, where);
        }

        public int Count(QueryBuilder where)
        {
            return base.Count(TableName, where.ToString());
        }

        /// <summary>
        /// Loads the first row where fieldName equals value through QueryLoad; null means there was
        /// no match.
        /// </summary>
        public CloudPublish.Model.Withdraw Load(string fieldName, string value)
        {
            QueryBuilder builder = new QueryBuilder();
            builder.AddQuery(fieldName, value);
            return this.QueryLoad(builder);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public DataSet PageGet(int start, int limit)
        {
            // The shorter pagers default fields to "*" and the filter to "". For example,
            // PageGet(40, 20) passes start 40 and limit 20, together with KeyField, to
            // SqlPage.simplePager.
            return PageGet("*", "", start, limit);
        }


        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }

        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {
            string sql = SqlPage.simplePager(this.TableName, fields, strWhere, this.KeyField, start, limit);
            return Query(sql);
        }


        /// <summary>
        /// Each Delete overload sends one delete statement through Execute. They differ only in
        /// whether the condition comes from a QueryBuilder, from a column and value pair, or from
        /// KeyField.
        /// </summary>
        public bool Delete(QueryBuilder Where)
        {
            DeleteBuilder builder = new DeleteBuilder();
            builder.from(TableName);
            builder.where(Where);
            return base.Execute(builder.ToString());
        }

        public bool Delete(string fieldName, string value)
        {
            DeleteBuilder builder = new DeleteBuilder();
            builder.from(TableName);
            builder.where(fieldName, value);
            return base.Execute(builder.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string keyValue)
        {
            DeleteBuilder builder = new DeleteBuilder();
            builder.from(TableName);
            builder.where(this.KeyField, keyValue);
            return base.Execute(builder.ToString());
        }

        /// <summary>
        /// Turns "7, '8'" into an in list of QueryBuilder.Value("7") and QueryBuilder.Value("8")
        /// against Withdraw_Id.
        /// </summary>
        public bool DeleteList(string IdList)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            strSql.Append(" where ");
            strSql.Append(KeyField);
            strSql.Append(" in (" + QuoteIdList(IdList) + ")  ");
            return Execute(strSql.ToString());
        }

        /// <summary>
        /// Splits on commas, trims, and removes one surrounding pair of single quotes only when the
        /// entry is at least two characters long, so every id reaches QueryBuilder.Value without
        /// its own quotes. A null list counts as "" and produces one empty entry.
        /// </summary>
        private static string QuoteIdList(string idList)
        {
            string[] ids = (idList ?? "").Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i].Trim();
                if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
                    id = id.Substring(1, id.Length - 2);
                ids[i] = QueryBuilder.Value(id);
            }
            return string.Join(",", ids);
        }

        /// <summary>
        /// Fills only the properties whose columns exist in the row and leaves the rest at the
        /// model's defaults. Money is cast to decimal and the other columns to string, so a column
        /// holding DBNull or another type throws InvalidCastException.
        /// </summary>
        public CloudPublish.Model.Withdraw Load(DataRow row)
        {
            CloudPublish.Model.Withdraw model = new CloudPublish.Model.Withdraw();

            if (FieldExists(row, "Withdraw_Id")) model.Id = (string)row["Withdraw_Id"];
            if (FieldExists(row, "Withdraw_UserId")) model.UserId = (string)row["Withdraw_UserId"];
            if (FieldExists(row, "Withdraw_CreateTime")) model.CreateTime = (string)row["Withdraw_CreateTime"];
            if (FieldExists(row, "Withdraw_Money")) model.Money = (decimal)row["Withdraw_Money"];
            if (FieldExists(row, "Withdraw_Status")) model.Status = (string)row["Withdraw_Status"];
            if (FieldExists(row, "Withdraw_Operator")) model.Operator = (string)row["Withdraw_Operator"];
            if (FieldExists(row, "Withdraw_Remark")) model.Remark = (string)row["Withdraw_Remark"];
            if (FieldExists(row, "Withdraw_FinishTime")) model.FinishTime = (string)row["Withdraw_FinishTime"];

            return model;
        }

        public CloudPublish.Model.Withdraw Load(string keyValue)
        {
            QueryBuilder builder = new QueryBuilder();
            builder.AddQuery(this.KeyField, keyValue);
            return QueryLoad(builder);
        }

        /// <summary>
        /// Reads Tables[0] of the result and maps its first row. An empty result gives null, and
        /// any additional rows are ignored.
        /// </summary>
        public CloudPublish.Model.Withdraw QueryLoad(QueryBuilder where)
        {
            SqlBuilder sql = new SqlBuilder();
            sql.AddTables(TableName);
            sql.fields.Add("*");
            sql.where = where;
            DataSet ds = base.Query(sql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return this.Load(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string strFields, string strWhere)
        {
            // fieldList takes the column text verbatim. Only a non-blank strWhere is added as a
            // condition, so "" or spaces select every row; null fails at Trim.
            SqlBuilder builder = new SqlBuilder();
            builder.fieldList = strFields;
            builder.tables = this.TableName;
            if (strWhere.Trim() != "")
                builder.where.Add(strWhere);
            return this.Query(builder.ToString());
        }

        public DataSet GetDataSet(string strWhere)
        {
            return GetDataSet("*", strWhere);
        }
        public CloudPublish.Model.WithdrawList GetList(QueryBuilder where)
        {
            return GetList("*", where.ToString());
        }

        public CloudPublish.Model.WithdrawList GetList(dorvara.data.sql.Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
        }

        public CloudPublish.Model.WithdrawList GetList(string where)
        {
            return GetList("*", where);
        }

        /// <summary>
        /// Executes a statement built by the caller and maps the result with LoadTable. TableName
        /// is not added, so the statement chooses its own source.
        /// </summary>
        public CloudPublish.Model.WithdrawList GetList(SqlBuilder sql)
        {
            DataSet ds = Query(sql.ToString());
            return LoadTable(ds.Tables[0]);
        }
        public CloudPublish.Model.WithdrawList QueryList(string sql)
        {
            DataSet ds = Query(sql);
            return LoadTable(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public CloudPublish.Model.WithdrawList GetList(string fields, string where)
        {
            // An empty result gives an empty list, not null.
            CloudPublish.Model.WithdrawList models = new CloudPublish.Model.WithdrawList();
            DataSet ds = GetDataSet(fields, where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    CloudPublish.Model.Withdraw model = this.Load(ds.Tables[0].Rows[n]);
                    models.Add(model);
                }
            }
            return models;
        }

        public CloudPublish.Model.WithdrawList LoadTable(DataTable dt)
        {
            CloudPublish.Model.WithdrawList models = new CloudPublish.Model.WithdrawList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CloudPublish.Model.Withdraw model = this.Load(dt.Rows[i]);
                models.Add(model);
            }
            return models;
        }


        /// <summary>
        /// Issues Count and the page query separately with the same conditions and merges them with
        /// JsonBuilder.Convert. The JSON total covers all matches, while the rows are only this
        /// page. A null DataSet returns "".
        /// </summary>
        public string PageGet(QueryBuilder where, int start, int limit)
        {
            int total = this.Count(where);
            DataSet ds = PageGet(where.ToString(), start, limit);
            if (ds == null) return "";
            string json = JsonBuilder.Convert(ds.Tables[0], total);
            return json;
        }

      

        /// <summary>
        /// An orderby equal to "" picks the pager overload that takes no ordering, and any other
        /// text is handed through as the order clause. A null orderby fails at Equals.
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string sql = "";
            if (orderby.Equals(""))
            {
                sql = SqlPage.simplePager(this.TableName, fields, strWhere, this.KeyField, start, limit);
            }
            else
            {
                sql = SqlPage.simplePager(this.TableName, fields, strWhere, orderby, this.KeyField, start, limit);
            }
            return Query(sql);
        }


        /// <summary>
        /// Same as the overload above over all columns, but here start and limit are the first two
        /// parameters.
        /// </summary>
        public DataSet PageGet(int start, int limit, string strWhere, string orderby)
        {
            string sql = "";
            if (orderby.Equals(""))
            {
                sql = SqlPage.simplePager(this.TableName, "*", strWhere, this.KeyField, start, limit);
            }
            else
            {
                sql = SqlPage.simplePager(this.TableName, "*", strWhere, orderby, this.KeyField, start, limit);
            }
            return Query(sql);
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            // Delegates to the inherited GetPage with TableName and all columns; recordCount comes
            // back through the out parameter.
            return GetPage(this.TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }

        #endregion  BasicMethod




    }
}
