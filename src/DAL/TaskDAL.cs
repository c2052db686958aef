/*
 * Data access for the cpp_Task table, built on DALBase. It turns Task entities into insert and
 * update SQL through the dorvara builders, and turns result rows back into Task objects. Reads go
 * through Query or GetDataSet, then Load(DataRow) for each row, with LoadTable and GetList
 * collecting the results into a TaskList. Every statement targets TableName, and key lookups,
 * deletes and the pagers' key column all use KeyField. Paging hands TableName, KeyField and the
 * caller's where text to SqlPage.simplePager or DALBase.GetPage.
 */
namespace CloudPublish.DAL 
{
	using System;
	using System.Text;
	using System.Data;
	
	using Framework.Base;

    using CloudPublish.Model;

	using dorvara.Json;
	using dorvara.data;
	using dorvara.data.sql;

	/// <summary>
	/// 数据访问类
	/// </summary>
	public class TaskDAL : DALBase
	{
		public readonly string TableName = "cpp_Task";
		/// <summary>
		/// Primary key column used by Exists(keyValue), Load(keyValue), Delete(keyValue),
		/// DeleteList and the update's where clause, and passed as the key column to every
		/// simplePager call.
		/// </summary>
		public readonly string KeyField = "task_Id";

		public TaskDAL()
		{
		}
		
		public bool Exists(string keyValue)
		{
			return Exists(KeyField, keyValue);
		}
		
		/// <summary>
		/// 是否已经存在该记录
		/// </summary>
		/// <returns></returns>
		public bool Exists(string keyField, string keyValue)
		{
			// Builds a count(1) query filtered on one field equal to the value, and DALBase.Exists
			// turns that query into the boolean.
			SqlBuilder s = new SqlBuilder();
			s.fields.Add("count(1)");
			s.AddTables(new string[] {TableName});
			s.where.AddQuery(keyField, keyValue);
			
			return base.Exists(s.ToString());
		}


		public  string GetUpdateSql(Task entity)
		{
			// Writes all seventeen non-key columns from the entity and limits the update to the
			// row whose task_Id equals entity.Id, so the key column itself is not part of the SET
			// list.
			UpdateBuilder update = new UpdateBuilder();
			update.addTable(this.TableName);

			// 无参数版本
			update.Add("task_GroupId",entity.GroupId);
			update.Add("task_SiteId",entity.SiteId);
			update.Add("task_SiteName",entity.SiteName);
			update.Add("task_UserId",entity.UserId);
			update.Add("task_WakerId",entity.WakerId);
			update.Add("task_CreateTime",entity.CreateTime);
			update.Add("task_WakerTime",entity.WakerTime);
			update.Add("task_Status",entity.Status);
			update.Add("task_Remark",entity.Remark);
			update.Add("task_WakerRemark",entity.WakerRemark);
			update.Add("task_ResultUrl",entity.ResultUrl);
			update.Add("task_SummaryStatus",entity.SummaryStatus);
			update.Add("task_FinishTime",entity.FinishTime);
			update.Add("task_IsDelete",entity.IsDelete);
			update.Add("task_Type",entity.Type);
			update.Add("task_FigureStatus",entity.FigureStatus);
			update.Add("task_FigureId",entity.FigureId);
	
			update.query.AddQuery(this.KeyField, entity.Id.ToString());
			
			return update.ToString();
		}

		public string GetInsertSql(Task entity)
		{
			// Columns mirror GetUpdateSql in the same order, so a column added to Task must be
			// added to both builders and to Load(DataRow).
			InsertBuilder builder = new InsertBuilder();
			builder.tableName = TableName;

			// 无参数版本
			builder.Add("task_GroupId",entity.GroupId);
			builder.Add("task_SiteId",entity.SiteId);
			builder.Add("task_SiteName",entity.SiteName);
			builder.Add("task_UserId",entity.UserId);
			builder.Add("task_WakerId",entity.WakerId);
			builder.Add("task_CreateTime",entity.CreateTime);
			builder.Add("task_WakerTime",entity.WakerTime);
			builder.Add("task_Status",entity.Status);
			builder.Add("task_Remark",entity.Remark);
			builder.Add("task_WakerRemark",entity.WakerRemark);
			builder.Add("task_ResultUrl",entity.ResultUrl);
			builder.Add("task_SummaryStatus",entity.SummaryStatus);
			builder.Add("task_FinishTime",entity.FinishTime);
			builder.Add("task_IsDelete",entity.IsDelete);
			builder.Add("task_Type",entity.Type);
			builder.Add("task_FigureStatus",entity.FigureStatus);
			builder.Add("task_FigureId",entity.FigureId);
	
			// 添加主键字段
			if (!IsAutoKey)
			{	
				// When IsAutoKey is true the key column is left out and the database supplies it;
				// otherwise entity.Id is written and must already be set by the caller.
				builder.Add("task_Id", entity.Id);
			}
			
			return builder.ToString();
		}

		/// <summary>
		/// 添加一条数据
		/// </summary>
		/// <returns></returns>
		public bool Insert(Task model)
		{
			// Insert and Update only build SQL and hand it to Execute, so their boolean is
			// whatever DALBase.Execute returns.
			string sql = this.GetInsertSql(model);
			return Execute(sql);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <returns></returns>
		public bool Update(Task model)
		{
			string sql = this.GetUpdateSql(model);
			return Execute(sql);
		}

		/// <summary>
		/// 得到数量
		/// </summary>
		/// <returns></returns>
		public int Count(string where)
		{
			return base.Count(TableName, where);
		}
		
		public int Count(QueryBuilder where)
		{
			return base.Count(TableName, where.ToString());
		}

		public Task Load(string fieldName, string value)
		{
			// Single-field equality lookup that returns the first matching row as a Task, or null
			// when nothing matches (see QueryLoad).
			QueryBuilder builder = new QueryBuilder();
			builder.AddQuery(fieldName, value);
			return this.QueryLoad(builder);
		}

		public DataSet PageGet(int start, int limit) 
		{
			return this.PageGet("*", "", start, limit);
		}
		
		public DataSet PageGet(string strWhere, int start, int limit) 
		{
			return this.PageGet("*", strWhere, start, limit);
		}
		
		
		public DataSet PageGet(string fields, string strWhere, int start, int limit) 
		{
			// start and limit go to SqlPage.simplePager unchanged, with KeyField as its key
			// column, and this overload passes no explicit order.
			string sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
			return this.Query(sql);
		}
		
		public bool Delete(QueryBuilder Where)
		{
			// Removes every row matching the builder's conditions in a single statement.
			DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where(Where);
			return Execute(builder.ToString());
		}

		/// <summary>
		/// 根据条件删除放回删除结果 
		/// 如果要删除的记录被别的表所引用，则会删除失败
		/// </summary>
		/// <returns></returns>
		public bool Delete(string fieldName, string value)
		{
            DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where( fieldName, value);
			return Execute(builder.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		/// <returns></returns>
		public bool Delete(string keyValue)
		{
            DeleteBuilder builder = new DeleteBuilder();
			builder.from(TableName);
			builder.where(KeyField, keyValue);
			return Execute(builder.ToString());
		}
		
		/// <summary>
		/// 批量删除
		/// 
		/// </summary>
		/// <param name="IdList"></param>
		/// <returns></returns>
		public  bool DeleteList(string IdList)
		{
			// Builds one "delete ... where task_Id in (...)" statement from the comma-separated id
			// text after QuoteIdList normalizes it, so all ids are removed in a single Execute
			// call.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ");
			strSql.Append(TableName);
			strSql.Append(" where ");
			strSql.Append(KeyField);
			strSql.Append(" in (" + QuoteIdList(IdList) + ")  ");
			return Execute(strSql.ToString());
		}

		private static string QuoteIdList(string idList)
		{
			// Splits on commas, trims each piece, strips one pair of surrounding single quotes
			// while turning doubled quotes back into single ones, then formats each id with
			// QueryBuilder.Value and rejoins them with commas. Example: "'a', 'b''c' ,d" yields a,
			// b'c and d before formatting. A null input is treated as empty and gives one empty
			// id.
			StringBuilder values = new StringBuilder();
			string[] ids = (idList ?? string.Empty).Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				string id = ids[i].Trim();
				// The length test keeps a lone quote character, which both starts and ends with a
				// quote, from reaching Substring with a negative length.
				if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
				{
					id = id.Substring(1, id.Length - 2).Replace("''", "'");
				}
				if (values.Length > 0)
				{
					values.Append(",");
				}
				values.Append(QueryBuilder.Value(id));
			}
			return values.ToString();
		}
		
		/// <summary>
		/// 实体对象加载
		/// </summary>
		/// <returns></returns>
		public Task Load(DataRow row)
		{
			// Each column is copied only if the row has it, so rows from a narrowed field list
			// (GetList with fields) give a Task whose other members keep their defaults. Values
			// are cast directly: task_IsDelete and task_FigureStatus as int and all others as
			// string, so the column types must match those casts.
			Task entity = new Task();

			// 直接加载字段
			if (this.FieldExists(row, "task_Id")) entity.Id = (string)row["task_Id"];
			if (this.FieldExists(row, "task_GroupId")) entity.GroupId = (string)row["task_GroupId"];
			if (this.FieldExists(row, "task_SiteId")) entity.SiteId = (string)row["task_SiteId"];
			if (this.FieldExists(row, "task_SiteName")) entity.SiteName = (string)row["task_SiteName"];
			if (this.FieldExists(row, "task_UserId")) entity.UserId = (string)row["task_UserId"];
			if (this.FieldExists(row, "task_WakerId")) entity.WakerId = (string)row["task_WakerId"];
			if (this.FieldExists(row, "task_CreateTime")) entity.CreateTime = (string)row["task_CreateTime"];
			if (this.FieldExists(row, "task_WakerTime")) entity.WakerTime = (string)row["task_WakerTime"];
			if (this.FieldExists(row, "task_Status")) entity.Status = (string)row["task_Status"];
			if (this.FieldExists(row, "task_Remark")) entity.Remark = (string)row["task_Remark"];
			if (this.FieldExists(row, "task_WakerRemark")) entity.WakerRemark = (string)row["task_WakerRemark"];
			if (this.FieldExists(row, "task_ResultUrl")) entity.ResultUrl = (string)row["task_ResultUrl"];
			if (this.FieldExists(row, "task_SummaryStatus")) entity.SummaryStatus = (string)row["task_SummaryStatus"];
			if (this.FieldExists(row, "task_FinishTime")) entity.FinishTime = (string)row["task_FinishTime"];
			if (this.FieldExists(row, "task_IsDelete")) entity.IsDelete = (int)row["task_IsDelete"];
			if (this.FieldExists(row, "task_Type")) entity.Type = (string)row["task_Type"];
			if (this.FieldExists(row, "task_FigureStatus")) entity.FigureStatus = (int)row["task_FigureStatus"];
			if (this.FieldExists(row, "task_FigureId")) entity.FigureId = (string)row["task_FigureId"];
	
			return entity;
		}

		public Task Load(string keyValue)
		{
			QueryBuilder builder = new QueryBuilder();
			builder.AddQuery(KeyField, keyValue);
			return this.QueryLoad(builder);
		}

		/// <summary>
		/// Selects all columns under the caller's conditions, which replace the builder's own
		/// where, and loads only the first row. Further matches are ignored, and no match returns
		/// null.
		/// </summary>
		public Task QueryLoad(QueryBuilder where)
		{
			SqlBuilder s = new SqlBuilder();
			s.AddTables(new string[] {TableName});
			s.fields.Add("*");
			s.where = where;
			
			DataSet ds = this.Query(s.ToString());
			if (ds.Tables[0].Rows.Count > 0)
			{
				return this.Load(ds.Tables[0].Rows[0]);
			}
			return null;
		}

		/// <summary>
		/// 查询原始数据动作
		/// </summary>
		/// <returns></returns>
		public DataSet GetDataSet(string strFields, string strWhere)
		{
			// strWhere must be non-null because it is trimmed; a blank string adds no condition
			// and returns the whole table.
			SqlBuilder s = new SqlBuilder();
			s.fieldList = strFields;
			s.tables =  TableName;
			if(strWhere.Trim()!="")
			{
				s.where.Add(strWhere);
			}
			return this.Query(s.ToString());
		}

		public DataSet GetDataSet(string strWhere)
		{
			return this.GetDataSet("*", strWhere);
		}

		/// <summary>
		/// 得到一个列表对象
		/// </summary>
		/// <returns></returns>
		public TaskList GetList(QueryBuilder where)
		{
			return this.GetList("*", where.ToString());
		}

		/// <summary>
		/// 得到一个列表对象
		/// </summary>
		/// <returns></returns>
		public TaskList GetList(Fields fields, QueryBuilder where)
		{
			return this.GetList(fields.ToString(), where.ToString());
		}
		
		public TaskList GetList(string where)
		{
			return this.GetList("*", where);
		}

		/// <summary>
		/// 得到一个列表对象
		/// </summary>
		/// <returns></returns>
		public TaskList GetList(SqlBuilder sql)
		{
			// Runs the caller's complete SQL and maps the first result table; only task_ columns
			// present in that result are filled on each Task.
			DataSet ds = this.Query(sql.ToString());
			return this.LoadTable(ds.Tables[0]);
		}
		
		public TaskList QueryList(string sql)
		{
			DataSet ds = this.Query(sql);
			return this.LoadTable(ds.Tables[0]);
		}
		
		/// <summary>
		/// 得到一个列表对象
		/// </summary>
		/// <returns></returns>
		public TaskList GetList(string fields, string where)
		{
			// Always returns a list, which is empty when no rows match; each row goes through
			// Load(DataRow).
			TaskList list = new TaskList();

			DataSet ds = this.GetDataSet(fields, where);
			if (ds.Tables[0].Rows.Count > 0) 
			{
				// 取记录
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++) 
				{
				    Task model = this.Load(ds.Tables[0].Rows[i]);
					list.Add(model);
				}
			}
			
			return list;
		}
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		/// <returns></returns>
		public TaskList LoadTable(System.Data.DataTable dt)
		{
			TaskList list = new TaskList();
			
			// 取记录
			for (int i = 0; i < dt.Rows.Count; i++) 
			{
				Task model = this.Load(dt.Rows[i]);
				list.Add(model);
			}
			return list;
		}
		
		/// <summary>
		/// 分页获取记录，返回Json格式
		/// </summary>
		/// <returns></returns>
		public string PageGet(QueryBuilder where, int start, int limit)
		{
			// The total comes from Count(where) and the rows from the three-argument pager using
			// where.ToString(false). JsonBuilder.Convert combines the two, and a null DataSet
			// yields an empty string instead of JSON.
			int count = this.Count(where);
			DataSet ds = this.PageGet(where.ToString(false), start, limit);
			if (ds == null) return "";

			string json = JsonBuilder.Convert(ds.Tables[0], count);
			return json;
		}
		
		public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby) 
		{
			// orderby must be non-null. An empty string selects the simplePager overload without
			// ordering, and any other value is passed through as the order clause.
			string sql = "";
			if (orderby.Equals("")) 
			{
			    sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
		    }
			else 
			{
			    sql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
			}
			return this.Query(sql);
		}
		
		public DataSet PageGet(int start, int limit, string strWhere, string orderby) 
		{
			// Same rule as the overload above but always selects all columns; TaskManager.Query
			// and getTreeQuery call it with an empty orderby.
			string sql = "";
			if (orderby.Equals("")) 
			{
			    sql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
		    }
			else 
			{
			    sql = SqlPage.simplePager(TableName, "*", strWhere, orderby, KeyField, start, limit);
			}
			return this.Query(sql);
		}

		public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
		{
			// Delegates to DALBase.GetPage with all columns, and the base call fills recordCount
			// alongside the page of rows.
			return base.GetPage(TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
		}
	}
}
