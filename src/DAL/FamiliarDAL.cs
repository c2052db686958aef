 /*
  * Data access for the ff_Familiar table: builds SELECT, INSERT, UPDATE and DELETE statements with
  * the dorvara SQL builders and runs them through the inherited DALBase methods. Rows become
  * Familiar models through Load(DataRow), which every list and single-record reader funnels
  * through. Paging goes through SqlPage.simplePager with Familiar_Id as the key column, and one
  * PageGet overload wraps a page and its total count as JSON. The table and key names are fixed
  * fields that every method uses.
  */
 using System; 
 using System.Data.OleDb; 
 using System.Data;
 using System.Text;
 using dorvara.data.sql;
 using Framework.Base;

namespace CloudPublish.DAL
{
    public class FamiliarDAL : DALBase 
    {
        
        /// <summary>
        /// Every statement here targets this table; KeyField is the default filter for Exists,
        /// Load, Delete and paging.
        /// </summary>
        public readonly string TableName="ff_Familiar";
        public readonly string  KeyField="Familiar_Id";

        public FamiliarDAL()
        {
        }


        #region 基本函数

        /// <summary> 
        /// 是否存在该记录 
        /// </summary> 
        public bool Exists(string keyValue)
        {
            return this.Exists(this.KeyField, keyValue);
        }


        /// <summary> 
        /// 是否存在该记录 
        /// </summary> 
        public bool Exists(string keyField,string keyValue)
        {
            // Builds a count(1) query filtered on keyField equal to keyValue and passes it to the
            // inherited Exists check.
            SqlBuilder s = new SqlBuilder();
            s.fields.Add("count(1)");
            s.AddTables(TableName);
            s.where.AddQuery(keyField, keyValue);
            return base.Exists(s.ToString());
        }

        /// <summary>
        /// Writes every non-key column from entity and targets the single row whose Familiar_Id
        /// matches entity.Id; the key itself is not changed.
        /// </summary>
        public string GetUpdateSql(CloudPublish.Model.Familiar entity)
        {
            UpdateBuilder s = new UpdateBuilder();
            s.addTable(TableName);			
			
            s.Add("Familiar_BindField", entity.BindField);
            s.Add("Familiar_Label", entity.Label);
            s.Add("Familiar_LabelCode", entity.LabelCode);
            s.Add("Familiar_IdCode", entity.IdCode);
            s.Add("Familiar_GroupId", entity.GroupId);
            s.Add("Familiar_CreateTime", entity.CreateTime);
            s.Add("Familiar_IsValid", entity.IsValid);
			s.query.AddQuery("Familiar_Id", entity.Id.ToString());
		    return s.ToString();
        }

        
        
	
		/// <summary>
		/// Writes the same columns as the update; the key column is added only when the inherited
		/// IsAutoKey is false, otherwise the statement carries no Familiar_Id value.
		/// </summary>
		public string GetInsertSql(CloudPublish.Model.Familiar entity)
        {
			InsertBuilder s = new InsertBuilder();

			s.tableName = TableName;
			
            s.Add("Familiar_BindField", entity.BindField);
            s.Add("Familiar_Label", entity.Label);
            s.Add("Familiar_LabelCode", entity.LabelCode);
            s.Add("Familiar_IdCode", entity.IdCode);
            s.Add("Familiar_GroupId", entity.GroupId);
            s.Add("Familiar_CreateTime", entity.CreateTime);
            s.Add("Familiar_IsValid", entity.IsValid);
            if (!IsAutoKey)
            {
                s.Add("Familiar_Id", entity.Id);
            }
			return s.ToString();				
		}

        /// <summary> 
        /// 增加一条数据
        /// </summary> 
        public bool Insert(CloudPublish.Model.Familiar model)
        {
			
            // No validation happens at this layer; FamiliarManager.AddEntity runs its CheckData
            // before calling this.
            string Sql = GetInsertSql(model);
            return Execute(Sql);
        }


        /// <summary> 
        /// 更新一条数据
        /// </summary> 
        public bool Update(CloudPublish.Model.Familiar model)
        {
            string Sql = GetUpdateSql(model);
            return this.Execute(Sql);
        }

        /// <summary> 
        /// 得到数据条数
        /// </summary> 
        public int Count(string where)
        {				
            // Counts rows of this table under the given raw where text.
            return this.Count(TableName, where);			
        }

        /// <summary> 
        /// 得到数据条数
        /// </summary> 
        public int Count(QueryBuilder where)
        {
            return this.Count(TableName, where.ToString());
        }
        /// <summary> 
        /// 根据条件加载数据
        /// </summary> 
        public CloudPublish.Model.Familiar Load(string fieldName,string value)
        {
            // Builds an equality filter on fieldName and returns the first matching row as a
            // model, or null.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(fieldName, value);
            return QueryLoad(where);  
        }

        #region 通用分页方法
        /// <summary>
        /// 通用分页方法 
        /// </summary>
        public DataSet PageGet(int start, int limit)
        {
            // Pages over all columns with no filter; start and limit go unchanged to
            // SqlPage.simplePager.
            return PageGet("*","",start, limit);
        }

        public DataSet PageGet(string strWhere, int start, int limit)
        {
            return PageGet("*", strWhere, start, limit);
        }

        public DataSet PageGet(string fields, string strWhere, int start, int limit)
        {
            string sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start,limit);
            return base.Query(sql);
        }
        #endregion
        
        public bool Delete(QueryBuilder Where)
        {
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(Where);
            return this.Execute(s.ToString());
        }

        public bool Delete(string fieldName, string value)
        {
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(fieldName,value);
            return this.Execute(s.ToString());
        }
        /// <summary>
        /// Deletes by primary key; FamiliarManager.DeleteEntity calls this once for each id.
        /// </summary>
        public bool Delete(string keyValue)
        {
            DeleteBuilder s = new DeleteBuilder();
            s.from(TableName);
            s.where(KeyField,keyValue);
            return this.Execute(s.ToString());
        }

        /// <summary> 
        /// 批量删除数据 
        /// </summary> 
        public bool DeleteList(string IdList)
        {
            // Builds "delete from ff_Familiar where Familiar_Id in (...)" with the list text
            // formatted by QueryBuilder.IdList, so every listed row is removed in one statement.
            StringBuilder s = new StringBuilder();
            s.Append("delete from ");
            s.Append(TableName);
            s.Append(" where ");
            s.Append(KeyField);
            s.Append(" in (" + QueryBuilder.IdList(IdList) + ")  ");
            return this.Execute(s.ToString());
        }
        #endregion

        #region 基本用法
        /// <summary> 
        /// 加载数据
        /// </summary> 
        public CloudPublish.Model.Familiar Load(DataRow row)
        {
            // Starts from a default model and copies only the columns present in row, so a result
            // built from a partial field list leaves the other properties at their defaults. The
            // direct casts expect strings for the text columns and an int for Familiar_IsValid.
            CloudPublish.Model.Familiar model = new CloudPublish.Model.Familiar();
            if (FieldExists(row, "Familiar_Id")) model.Id=(string)row["Familiar_Id"];
            if (FieldExists(row, "Familiar_BindField")) model.BindField= (string)row["Familiar_BindField"];
            if (FieldExists(row, "Familiar_Label")) model.Label= (string)row["Familiar_Label"];
            if (FieldExists(row, "Familiar_LabelCode")) model.LabelCode= (string)row["Familiar_LabelCode"];
            if (FieldExists(row, "Familiar_IdCode")) model.IdCode= (string)row["Familiar_IdCode"];
            if (FieldExists(row, "Familiar_GroupId")) model.GroupId= (string)row["Familiar_GroupId"];
            if (FieldExists(row, "Familiar_CreateTime")) model.CreateTime= (string)row["Familiar_CreateTime"];
            if (FieldExists(row, "Familiar_IsValid")) model.IsValid= (int)row["Familiar_IsValid"];
            return model;
        }


        /// <summary> 
        /// 根据主键加载 
        /// </summary>
        public CloudPublish.Model.Familiar Load(string keyValue)
        {
            QueryBuilder builder = new QueryBuilder();            
            builder.AddQuery(KeyField, keyValue);
            return QueryLoad(builder);            
        }

        /// <summary> 
        /// 根据条件加载 
        /// </summary>
        public CloudPublish.Model.Familiar QueryLoad (QueryBuilder where)
        {            
            SqlBuilder s = new SqlBuilder();
            s.AddTables(TableName);
            s.fields.Add("*");
            s.where = where;
			
            DataSet ds = base.Query(s.ToString());
            // Only the first row is used when several match; no match gives null.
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

        #region 读取数据
        	
		public DataSet GetDataSet(string strFields, string strWhere) 
		{
			SqlBuilder s=new SqlBuilder();
			s.fieldList=strFields;
            s.tables=TableName;
			// A blank or whitespace-only filter adds no where clause, so every row is returned;
			// FamiliarManager.GetDataSet() relies on this by passing "".
			if(strWhere.Trim()!="") 
            {
                s.where.Add(strWhere);
			}			
			return this.Query(s.ToString());
		}
		public DataSet GetDataSet(string strWhere) 
		{
			return GetDataSet("*",strWhere);
		}

        public CloudPublish.Model.FamiliarList GetList(QueryBuilder where)
        {
            return GetList("*", where.ToString());
        }

        public CloudPublish.Model.FamiliarList GetList(Fields fields, QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString());
        }
        
        public CloudPublish.Model.FamiliarList GetList(string where)
        {
            return GetList("*",where);
        }
        public CloudPublish.Model.FamiliarList GetList(SqlBuilder sql)
        {
            // Runs the caller's complete query and maps each row of the first table; columns other
            // than the Familiar_* ones are ignored by Load(DataRow).
            DataSet ds = this.Query(sql.ToString());
            return LoadTable(ds.Tables[0]);
        }
		
        public CloudPublish.Model.FamiliarList QueryList(string sql)
        {
            DataSet ds = this.Query(sql);
            return LoadTable(ds.Tables[0]);
        }

        /// <summary>
        /// Reads with GetDataSet and maps rows in order; an empty result gives an empty list, never
        /// null.
        /// </summary>
        public CloudPublish.Model.FamiliarList GetList(string fields, string where)
        {            
            CloudPublish.Model.FamiliarList list = new CloudPublish.Model.FamiliarList();			
			DataSet ds = GetDataSet(fields,where);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {                    
					CloudPublish.Model.Familiar model = Load(ds.Tables[0].Rows[i]);
                    list.Add(model);
                }
            }
            return list;
            
        }

        /// <summary>
        /// Same mapping as GetList, but applied to a table the caller already holds.
        /// </summary>
        public CloudPublish.Model.FamiliarList LoadTable(DataTable dt)
        {
            CloudPublish.Model.FamiliarList list = new CloudPublish.Model.FamiliarList();			
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				CloudPublish.Model.Familiar model = Load(dt.Rows[i]);
				list.Add(model);
			}
            return list;
        }
		/// <summary>
		/// 通用分页方法 返回json
		/// </summary>
        public string PageGet(QueryBuilder where,  int start, int limit)
        {
            // The total is counted with the full filter text while the page query uses
            // where.ToString(false); the JSON carries both the page rows and allCount, and an
            // empty string is returned when the page query gives null.
            int allCount = this.Count(where);
            DataSet ds =this.PageGet(where.ToString(false), start, limit);
            if (ds == null) return "";
            string json = dorvara.Json.JsonBuilder.Convert(ds.Tables[0],allCount);
            return json;
        }

        #region 通用分页方法
        /// <summary>
        /// 通用分页方法
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string sql = "";
            // An empty orderby picks the pager overload without an ordering argument; any other
            // text, such as "Familiar_CreateTime desc", is passed through as the order.
            if (orderby.Equals(""))
            {
                sql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            }
            else
            {
                sql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }    
            return base.Query(sql);
        }

        /// <summary>
        /// Same choice as above with arguments in the order start, limit, where, orderby and all
        /// columns selected; FamiliarManager.Query and getTreeQuery call it with an empty orderby.
        /// </summary>
        public DataSet PageGet(int start, int limit, string strWhere, string orderby)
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
            
            return base.Query(sql);
        }
        #endregion

        #region 获取指定页数据

        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <param name="orderStr">排序方式</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageIndex">页索引</param>
        /// <param name="recordCount">记录总数</param>
        public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
        {
            // Delegates to the inherited GetPage with this table and all columns; recordCount
            // receives the total record count.
            return this.GetPage(this.TableName, "*", whereStr, orderStr, pageSize, pageIndex, out recordCount);
        }

        #endregion
        
        #endregion
    }
}
