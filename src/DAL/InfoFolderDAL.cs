/*
 * Maps the cpp_InfoFolder table to InfoFolder entities. Each operation builds SQL text with the
 * dorvara builders or SqlPage and hands it to the inherited Exists, Count, Query or Execute of
 * DALBase. Writes go through GetInsertSql and GetUpdateSql. Reads come back as DataSets and are
 * turned into entities row by row by Load(DataRow), which the typed lookup and list methods reuse.
 * TableName and KeyField are the only state; they are set once per instance and shared by all
 * generated statements.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;

using dorvara.data.sql;
using dorvara.Json;

using CloudPublish.Model;


namespace CloudPublish.DAL
{
  public class InfoFolderDAL : Framework.Base.DALBase
  {
    /// <summary>
    /// Every statement built by this class targets this table, so changing it redirects all of the
    /// class's reads and writes.
    /// </summary>
    public readonly string TableName = "cpp_InfoFolder";
    /// <summary>
    /// Key column used by Exists(string), Load(string), Delete(string) and DeleteList, and passed
    /// as the key argument to every SqlPage.simplePager call.
    /// </summary>
    public readonly string KeyField = "infoFolder_Id";
    public InfoFolderDAL():base()
    {
    }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		/// <returns></returns>
		public bool Exists(string keyValue)
		{
		  return Exists(this.KeyField,keyValue);
		}
		
		/// <summary>
		/// Builds a count(1) select filtered on one column and lets the base decide from that
		/// statement whether a matching row exists. keyField may be any column name, not only the
		/// key.
		/// </summary>
		public bool Exists(string keyField, string keyValue)
		{
		  SqlBuilder s=new SqlBuilder();
		  s.fields.Add("count(1)");
		  s.AddTables(this.TableName);
		  s.where.AddQuery(keyField,keyValue);
		  return base.Exists(s.ToString());
		}
	
    #region 更新 删除
	
    /// <summary>
    /// Writes name, user id and create time for the row whose infoFolder_Id equals entity.Id. The
    /// Id is used only as the filter, so an update cannot change it.
    /// </summary>
    public string GetUpdateSql(InfoFolder entity)
    {
      UpdateBuilder s=new UpdateBuilder();
      s.addTable(this.TableName);
      s.Add("infoFolder_Name", entity.Name);
      s.Add("infoFolder_UserId", entity.UserId);
      s.Add("infoFolder_CreateTime", entity.CreateTime);
      s.query.AddQuery("infoFolder_Id",entity.Id.ToString());
      return s.ToString();
    }
		
    public string GetInsertSql(InfoFolder entity)
    {
      InsertBuilder s=new InsertBuilder();
      s.tableName=this.TableName;
      s.Add("infoFolder_Name", entity.Name);
      s.Add("infoFolder_UserId", entity.UserId);
      s.Add("infoFolder_CreateTime", entity.CreateTime);
      if(!this.IsAutoKey)
      {
        s.Add("infoFolder_Id", entity.Id);
      }
      return s.ToString();
    }
		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Insert(CloudPublish.Model.InfoFolder model)
		{
		  string sqlstr=this.GetInsertSql(model);
      return this.Execute(sqlstr);
		}
		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(CloudPublish.Model.InfoFolder model)
		{
		  string sqlstr=this.GetUpdateSql(model);
      return this.Execute(sqlstr);
		}
		
    /// <summary>
    /// 计算 满足条件的 记录总数
    /// </summary>
    /// <returns></returns>
    public int Count(string where)
    {
      return this.Count(TableName,where);
    }
    
    /// <summary>
    /// 计算 满足条件的 记录总数
    /// </summary>
    /// <returns></returns>
    public int Count(QueryBuilder where)
    {
      return this.Count(this.TableName,where.ToString());
    }
    
    /// <summary>
    /// 按条件查找记录
    /// </summary>
    public InfoFolder Load(string fieldName,string value)
    {
      QueryBuilder where=new QueryBuilder();
      where.AddQuery(fieldName,value);
      return this.QueryLoad(where);
    }
	
    /// <summary>
    /// 分页查询
    /// </summary>
    public DataSet PageGet(int start, int limit)
    {
      return this.PageGet("*","",start,limit);
    }
    
    public DataSet PageGet(string strWhere,int start, int limit)
    {
      return this.PageGet("*",strWhere,start,limit);
    }
		
		/// <summary>
    /// 分页查询
    /// </summary>
    public DataSet PageGet(string fields,string strWhere,int start, int limit)
    {
      // The key field is passed to the pager along with start and limit. strWhere is raw SQL text,
      // and an empty string means no filter.
      string sqlstr=SqlPage.simplePager(this.TableName,fields,strWhere,KeyField,start,limit);
      return this.Query(sqlstr);
    }
		
    /// <summary>
    /// 删除一条数据
    /// </summary>
    public bool Delete(QueryBuilder Where)
    {
      DeleteBuilder s=new DeleteBuilder();
      s.from(this.TableName);
      s.where(Where);
      return this.Execute(s.ToString());
    }

    /// <summary>
    /// 删除一条数据
    /// </summary>
    public bool Delete(string fieldName,string value)
    {
      DeleteBuilder s=new DeleteBuilder();
      s.from(this.TableName);
      s.where(fieldName,value);
      return this.Execute(s.ToString());
    }
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string keyValue)
		{
		  // Deletes by KeyField. The three Delete overloads differ only in how the where clause is
		  // supplied, and each returns the result of Execute.
		  DeleteBuilder s=new DeleteBuilder();
      s.from(this.TableName);
      s.where(this.KeyField,keyValue);
      return this.Execute(s.ToString());
		}
		
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IdList )
		{
		  // Produces "delete from cpp_InfoFolder where infoFolder_Id in (...)" with the list built
		  // by ToInList, so one statement removes all the given ids.
		  StringBuilder strSql=new StringBuilder();
		  strSql.Append("delete from ");
		  strSql.Append(this.TableName);
		  strSql.Append(" where ");
		  strSql.Append(KeyField);
		  strSql.Append(" in ("+ToInList(IdList) + ")  ");
		  return this.Execute(strSql.ToString());
		}
		
		/// <summary>
		/// Turns a comma-separated id string into the body of an IN list. Each piece is trimmed,
		/// one pair of surrounding single quotes is removed, and the bare id is passed through
		/// QueryBuilder.Value before the pieces are rejoined with commas. For "'a1', b2" the pieces
		/// become a1 and b2, each formatted by Value.
		/// </summary>
		private static string ToInList(string idList)
		{
		  string[] ids=idList.Split(',');
		  StringBuilder list=new StringBuilder();
		  for(int i=0;i<ids.Length;i++)
		  {
		    string id=ids[i].Trim();
		    // The length check stops a lone quote character from counting as both the opening and
		    // the closing quote.
		    if(id.Length>=2 && id.StartsWith("'") && id.EndsWith("'"))
		    {
		      id=id.Substring(1,id.Length-2);
		    }
		    if(list.Length>0)list.Append(",");
		    list.Append(QueryBuilder.Value(id));
		  }
		  return list.ToString();
		}

    #endregion
		
		#region 将DataRow转换实体对象

    /// <summary>
    /// Copies only non-null columns and leaves the entity defaults for the rest. All four columns
    /// must be in the row and hold strings: the indexer throws for a missing column and the String
    /// cast throws for any other type.
    /// </summary>
    public InfoFolder Load(DataRow row)
    {
      InfoFolder entity=new InfoFolder();
      if(row["infoFolder_Id"]!=DBNull.Value)entity.Id=(String)row["infoFolder_Id"];
      if(row["infoFolder_Name"]!=DBNull.Value)entity.Name=(String)row["infoFolder_Name"];
      if(row["infoFolder_UserId"]!=DBNull.Value)entity.UserId=(String)row["infoFolder_UserId"];
      if(row["infoFolder_CreateTime"]!=DBNull.Value)entity.CreateTime=(String)row["infoFolder_CreateTime"];
      return entity;
    }
		#endregion
		
		#region 查询对象列表

    /// <summary>
    /// 按条件查找记录
    /// </summary>
    public CloudPublish.Model.InfoFolder Load(string keyValue)
    {
      QueryBuilder where=new QueryBuilder();
      where.AddQuery(KeyField,keyValue);
      return this.QueryLoad(where);
    }
    
    /// <summary>
    /// 按条件查找记录
    /// </summary>
    public CloudPublish.Model.InfoFolder QueryLoad(QueryBuilder where)
    {
      // Selects every column so that Load(DataRow) finds all four fields. Only the first matching
      // row is mapped, and null is returned when nothing matches.
      SqlBuilder s=new SqlBuilder();
      s.AddTables(this.TableName);
      s.fields.Add("*");
      s.where=where;
      DataSet ds=this.Query(s.ToString());
      if(ds.Tables[0].Rows.Count>0)
      {
        return this.Load(ds.Tables[0].Rows[0]);
      }
      else
      {
        return null;
      }
    }
		
		/// <summary>
    /// 获取记录集
    /// </summary>
    /// <returns></returns>
    public DataSet GetDataSet(string strFields,string strWhere)
    {
      SqlBuilder s=new SqlBuilder();
      s.fieldList=strFields;
      s.tables=this.TableName;
      // Trim on a null strWhere throws, so callers must pass an empty string, not null, to mean no
      // filter. A blank string adds no where clause.
      if (strWhere.Trim() != "")
      {
        s.where.Add(strWhere);
      }
      return this.Query(s.ToString());
    }
    
    public DataSet GetDataSet(string strWhere)
    {
      return this.GetDataSet("*",strWhere);
    }
    
    /// <summary>
    /// 获取对象列表
    /// </summary>
    public CloudPublish.Model.InfoFolderList GetList(QueryBuilder where)
    {
      return this.GetList("*",where.ToString());
    }
    
    public CloudPublish.Model.InfoFolderList GetList(string where)
    {
      return this.GetList("*",where);
    }
    
    /// <summary>
    /// 获取对象列表
    /// </summary>
    public CloudPublish.Model.InfoFolderList GetList(string fields,string where)
    {
      // The field list goes straight to GetDataSet, so it must include all four infoFolder columns
      // or Load(DataRow) fails on the first row. An empty result gives an empty list, not null.
      CloudPublish.Model.InfoFolderList list=new CloudPublish.Model.InfoFolderList();
      DataSet dataset =this.GetDataSet(fields,where);
      if (dataset.Tables[0].Rows.Count > 0)
      {
        for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
        {
          CloudPublish.Model.InfoFolder entity=this.Load(dataset.Tables[0].Rows[i]);
          list.Add(entity);
        }
      }
      return list;
    }
    
    /// <summary>
    /// 添加 表行 到 对象列表
    /// </summary>
    public CloudPublish.Model.InfoFolderList LoadTable(DataTable dt)
    {
      // Maps a table that is already loaded, such as one page from PageGet, without running any
      // query.
      CloudPublish.Model.InfoFolderList list=new CloudPublish.Model.InfoFolderList();
      for (int i = 0; i < dt.Rows.Count; i++)
      {
        CloudPublish.Model.InfoFolder entity=this.Load(dt.Rows[i]);
        list.Add(entity);
      }
      return list;
    }
    
    /// <summary>
    /// 分页获取符合条件的记录
    /// </summary>
    public string PageGet(QueryBuilder where, int start, int limit)
    {
      // The total comes from Count with the full query, while the page uses ToString(false) as its
      // where text. Both feed JsonBuilder.Convert, so the JSON carries one page of rows plus the
      // overall count.
      int count=this.Count(where);
      DataSet ds=PageGet(where.ToString(false),start,limit);
      // A null DataSet gives an empty string instead of JSON.
      if(ds==null)return "";
      string json=JsonBuilder.Convert(ds.Tables[0],count);
      return json;
    }
    
    /// <summary>
    /// 分页查询
    /// </summary>
    public DataSet PageGet(string fields,string strWhere,int start, int limit,string orderby)
    {
      string sqlstr="";
      // An empty orderby selects the pager overload that takes no order argument. A null orderby
      // throws here, so pass "" for the default ordering.
      if(orderby.Equals(""))
      {
        sqlstr=SqlPage.simplePager(this.TableName,fields,strWhere,KeyField,start,limit);
      }
      else
      {
        sqlstr=SqlPage.simplePager(this.TableName,fields,strWhere,orderby,KeyField,start,limit);
      }
      return this.Query(sqlstr);
    }
    
    /// <summary>
    /// 分页查询
    /// </summary>
    public DataSet PageGet(int start, int limit,string strWhere,string orderby)
    {
			string sqlstr="";
			// Branches the same way as the five-argument overload, but always selects every
			// column.
			if(orderby.Equals(""))
      {
        sqlstr=SqlPage.simplePager(this.TableName,"*",strWhere,KeyField,start,limit);
      }
      else
      {
        sqlstr=SqlPage.simplePager(this.TableName,"*",strWhere,orderby,KeyField,start,limit);
      }
      return this.Query(sqlstr);
		}
	
		/// <summary>
		/// 分页获取数据
		/// pageSize:页大小
		/// PageIndex:当前页数
		///	recordCount：记录数
		/// </summary>
		public DataSet GetPage(string whereStr, string orderStr, int pageSize, int pageIndex, out int recordCount)
		{
      // Hands paging to the base GetPage with this table and all columns; the base fills
      // recordCount.
      return this.GetPage(TableName,"*",whereStr,orderStr,pageSize,pageIndex,out recordCount);
    }
		#endregion
		
  }
}
