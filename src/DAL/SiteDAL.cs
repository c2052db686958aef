/*
 * Data access for the cpp_Site table: each method builds a SQL string with the builder types, runs
 * it through the inherited Execute, Query, Count, Exists or GetPage, and for reads turns rows into
 * Site entities. Load(DataRow) is the one place a row becomes an entity, and QueryLoad, LoadTable,
 * GetList and the Load overloads all route through it. Writes go through GetInsertSql and
 * GetUpdateSql, which list the same nine non-key columns. TableName and KeyField are shared by
 * every query, so paging, key lookups and deletes all work on site_Id.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient; 
using dorvara.data.sql;
using CloudPublish.Model;  
using Framework.Base;
 
namespace CloudPublish.DAL
{
    /// <summary>
    /// 数据访问类:SiteDAL
    /// </summary>
    public class SiteDAL: DALBase
    { 
        #region 初始化


        /// <summary>
        /// Every statement built in this class targets this table, and SiteManager inherits it.
        /// </summary>
        public readonly string TableName = "cpp_Site";
        /// <summary>
        /// Primary key column used by Exists(keyValue), Delete(keyValue), Load(keyValue) and
        /// DeleteList, and passed to SqlPage as the paging key.
        /// </summary>
        public readonly string KeyField = "site_Id";

        public SiteDAL()
        { 
        }        
        #endregion  BasicMethod
        
        #region 基本sql
      
     
  
        public  bool Exists(String keyValue)
        {
            return this.Exists(KeyField, keyValue);
        }

        /// <summary>
        /// Builds a count(1) query filtered on keyField equal to keyValue and leaves the true or
        /// false decision to the base Exists; the one-argument overload calls this with site_Id.
        /// </summary>
        public  bool Exists(string keyField, string keyValue)
        {
            SqlBuilder builder = new SqlBuilder();
            builder.fields.Add("count(1)");
            builder.AddTables(TableName);
            builder.where.AddQuery(keyField, keyValue);
            return base.Exists(builder.ToString());
        }

        /// <summary>
        /// 根据主键删除
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public bool Delete(string keyValue)
        {
            // Deletes the rows whose site_Id equals keyValue; the result is whatever Execute
            // reports.
            DeleteBuilder builder = new DeleteBuilder();
            builder.from(TableName);
            builder.where(KeyField, keyValue);
            return this.Execute(builder.ToString());
        }

        
        #endregion 
        #region sql
   public string GetUpdateSql(Site entity)
        {
              // Each of the nine non-key columns is set from the entity's current value, so a
              // partly filled entity replaces all nine columns, not just the ones that changed.
              UpdateBuilder builder=new UpdateBuilder();

                  builder.addTable(TableName) ;


    builder.Add("site_Name",entity.Name);
    builder.Add("site_Url",entity.Url);
    builder.Add("site_Info",entity.Info);
    builder.Add("site_UserId",entity.UserId);
    builder.Add("site_CreateTime",entity.CreateTime);
    builder.Add("site_FolderId",entity.FolderId);
    builder.Add("site_RegisterUrl",entity.RegisterUrl);
    builder.Add("site_LoginUrl",entity.LoginUrl);
    builder.Add("site_PublishUrl",entity.PublishUrl);
     
              // The key only picks the row and is not among the set columns, so an update never
              // changes a site's id.
              builder.query.AddQuery("site_Id", entity.Id.ToString());
              return builder.ToString(); 
        }
        public string GetInsertSql(CloudPublish.Model.Site entity)
        {
                   // Lists the same nine columns as GetUpdateSql; the two lists must be kept in
                   // step when a column is added.
                   InsertBuilder builder=new InsertBuilder();

        builder.tableName = TableName;
        

     
    builder.Add("site_Name",entity.Name);
    builder.Add("site_Url",entity.Url);
    builder.Add("site_Info",entity.Info);
    builder.Add("site_UserId",entity.UserId);
    builder.Add("site_CreateTime",entity.CreateTime);
    builder.Add("site_FolderId",entity.FolderId);
    builder.Add("site_RegisterUrl",entity.RegisterUrl);
    builder.Add("site_LoginUrl",entity.LoginUrl);
    builder.Add("site_PublishUrl",entity.PublishUrl);


            // site_Id is written only when the base reports that keys are not generated by the
            // database; with IsAutoKey true the entity's Id is left out.
            if (!this.IsAutoKey)
            {

            builder.Add("site_Id",entity.Id );


            }             
                  
             
                        
      return builder.ToString(); 
        }


        /// <summary>
        /// 增加一条数据
        /// param name="model">实体/param>
        ///  returns>是否成功/returns>
        /// </summary>
        public bool Insert(CloudPublish.Model.Site model)
        {
            string strSql = this.GetInsertSql(model);
            // Any exception from Execute is caught and reported as false, unlike Update below,
            // where exceptions reach the caller.
            try
            {
                return this.Execute(strSql);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 修改一条数据
        /// param name="model">实体/param>
        ///  returns>是否成功/returns>
        /// </summary>
        public  bool Update(CloudPublish.Model.Site model)
        {
            string strSql = this.GetUpdateSql(model);
            return this.Execute(strSql);
        }

    

   
    
      

        /// <summary>
        /// 查询总记录数,无参数方式
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int Count(string @where) {
            // Counts matching rows from a raw where clause; the QueryBuilder overload renders its
            // builder with ToString() and then does the same.
            return this.Count(TableName,@where);
        }

        /// <summary>
        /// 查询总记录数,QueryBuilder参数方式
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int Count(dorvara.data.sql.QueryBuilder @where) {
            return this.Count(TableName,@where.ToString());
        }

        /// <summary>
        /// 按字段获取一条数据
        /// </summary>
        public CloudPublish.Model.Site Load(string fieldName, string value)
        {       
            // Filters on one column equal to value and returns the first matching Site, or null,
            // through QueryLoad.
            dorvara.data.sql.QueryBuilder builder=new dorvara.data.sql.QueryBuilder();
            builder.AddQuery(fieldName,value);
            return this.QueryLoad(builder);
        } 



        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(int start,int limit)
        {
           return PageGet("*","",start,limit) ;
        }

        public DataSet PageGet(string strWhere,int start,int limit)
        {
           return PageGet("*",strWhere,start,limit) ;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(string fields,string strWhere,int start,int limit)
        {
           // Pages with site_Id as the key column; the shorter overloads call this with "*" as the
           // field list and an empty filter where none is given.
           string strSql  = SqlPage.simplePager( TableName, fields, strWhere,KeyField, start,limit);
           return this.Query( strSql);
        }

        /// <summary>
        /// 删除，QueryBuilder参数方式
        /// </summary>
        /// <param name="Where"></param>
        /// <returns></returns>
        public bool Delete(dorvara.data.sql.QueryBuilder Where)
        {
            dorvara.data.sql.DeleteBuilder builder=new dorvara.data.sql.DeleteBuilder();
            builder.from(TableName);
            builder.where(Where);
            return this.Execute(builder.ToString());
        }

        /// <summary>
        /// 删除，单字段
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Delete(string fieldName,string value)
        {
            // Same delete as Delete(keyValue), except that the caller chooses the column.
            dorvara.data.sql.DeleteBuilder builder=new dorvara.data.sql.DeleteBuilder();
            builder.from(TableName);
            builder.where(fieldName,value);
            return this.Execute(builder.ToString());
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IdList )
        {  
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from ");
            strSql.Append(TableName);
            // The comma-separated ids are rebuilt by ToInList before going into the IN list, so
            // callers may pass plain or single-quoted ids, for example "a,'b'".
            strSql.Append(" where "+KeyField+" in ("+ToInList(IdList) + ")  ");
            return this.Execute(strSql.ToString());
        }

        /// <summary>
        /// 将逗号分隔的主键列表转换为参数列表
        /// </summary>
        private static string ToInList(string idList)
        {
            // string.Split keeps empty entries, so an empty idList gives one empty id and a
            // trailing comma gives an empty last id; each entry still goes through the same steps.
            string[] ids = idList.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                string id = ids[i].Trim();
                // Strips one pair of surrounding single quotes so a pre-quoted id is not quoted
                // twice; the length check keeps a lone "'" from reaching Substring(1, -1), which
                // would throw. Example: " 'x' " trims to "'x'" and becomes "x".
                if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
                {
                    id = id.Substring(1, id.Length - 2);
                }
                // Each id is rendered by QueryBuilder.Value, and the rendered values are joined
                // with commas for the IN clause.
                ids[i] = QueryBuilder.Value(id);
            }
            return string.Join(",", ids);
        }
        #endregion

        #region  数据转换

/// <summary>
/// Columns holding DBNull leave the property at its default. All ten site_ columns are read by
/// name, so a row from a field list that omits one of them makes the DataRow indexer throw. Each
/// value is cast to string, site_CreateTime included, so the casts expect string columns.
/// </summary>
public CloudPublish.Model.Site Load( DataRow row)
        {
            CloudPublish.Model.Site entity = new CloudPublish.Model.Site(); 
    
     if(row["site_Id"]  !=  System.DBNull.Value)
    { 
        entity. Id= (System.String )row["site_Id"];
    }

      
     if(row["site_Name"]  !=  System.DBNull.Value)
    { 
        entity. Name= (System.String )row["site_Name"];
    }

      
     if(row["site_Url"]  !=  System.DBNull.Value)
    { 
        entity. Url= (System.String )row["site_Url"];
    }

      
     if(row["site_Info"]  !=  System.DBNull.Value)
    { 
        entity. Info= (System.String )row["site_Info"];
    }

      
     if(row["site_UserId"]  !=  System.DBNull.Value)
    { 
        entity. UserId= (System.String )row["site_UserId"];
    }

      
     if(row["site_CreateTime"]  !=  System.DBNull.Value)
    { 
        entity. CreateTime= (System.String )row["site_CreateTime"];
    }

      
     if(row["site_FolderId"]  !=  System.DBNull.Value)
    { 
        entity. FolderId= (System.String )row["site_FolderId"];
    }

      
     if(row["site_RegisterUrl"]  !=  System.DBNull.Value)
    { 
        entity. RegisterUrl= (System.String )row["site_RegisterUrl"];
    }

      
     if(row["site_LoginUrl"]  !=  System.DBNull.Value)
    { 
        entity. LoginUrl= (System.String )row["site_LoginUrl"];
    }

      
     if(row["site_PublishUrl"]  !=  System.DBNull.Value)
    { 
        entity. PublishUrl= (System.String )row["site_PublishUrl"];
    }

       
      
            return entity;
        }



 public CloudPublish.Model.Site Load(string keyValue)
        {       
            dorvara.data.sql.QueryBuilder builder=new dorvara.data.sql.QueryBuilder();
            builder.AddQuery(KeyField,keyValue);
            return this.QueryLoad(builder);
        }

///<summary>
/// 查询函数
///</summary>
///<param name="where"></param>
///<returns></returns>
 public CloudPublish.Model.Site QueryLoad(dorvara.data.sql.QueryBuilder where)
        {
           // Selects every column of cpp_Site, with the caller's builder swapped in as the filter.
           dorvara.data.sql.SqlBuilder builder=new dorvara.data.sql.SqlBuilder();
           builder.AddTables(TableName);
           builder.fields.Add("*");
           builder.where=where;
             
           DataSet ds = this.Query(builder.ToString());
           // Only the first row is mapped even when several match; no rows gives null, which the
           // Load overloads pass straight back.
           if(ds.Tables[0].Rows.Count>0)
           {
               return this.Load(ds.Tables[0].Rows[0]);
           }
           else
           {
               return null;
           }
        }


        #endregion 基本sql
        #region 列表


        public DataSet GetDataSet(string strFields, string strWhere)
        {     
            dorvara.data.sql.SqlBuilder builder=new dorvara.data.sql.SqlBuilder();
            // strFields is used unchanged as the select list.
            builder.fieldList = strFields;
            builder.tables = TableName;
             
            // strWhere must not be null because Trim is called on it; an empty or blank filter
            // adds no condition, so the whole table is returned.
            if (strWhere.Trim()!="")
            {
                builder.where.Add(strWhere);    
            }
             
            
            return this.Query(builder.ToString()); 
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetDataSet(string strWhere) {
            return GetDataSet("*",strWhere);
        }







        public CloudPublish.Model.SiteList GetList(dorvara.data.sql.QueryBuilder where)
        {
            // Renders the builder with ToString() and selects all columns.
            return GetList("*",where.ToString());
        }

        public CloudPublish.Model.SiteList GetList(  dorvara.data.sql.Fields fields, dorvara.data.sql.QueryBuilder where)
        {
            return GetList(fields.ToString(), where.ToString()); 
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public CloudPublish.Model.SiteList GetList(string where)
        {
            return GetList("*",where);
        }

        ///<summary>
        /// 通用查询
        ///</summary>
        ///<param name="sql"></param>
        ///<returns></returns> 
        public CloudPublish.Model.SiteList GetList(dorvara.data.sql.SqlBuilder sql)
        {
            // Runs the caller's SqlBuilder as given and maps its first table; QueryList does the
            // same for raw SQL text.
            DataSet ds = this.Query(sql.ToString());
            return this.LoadTable(ds.Tables[0]);
        }

        public CloudPublish.Model.SiteList QueryList(string sql)
        {
             DataSet ds = this.Query(sql);
            return this.LoadTable(ds.Tables[0]);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
       public CloudPublish.Model.SiteList GetList(string fields, string  @where)
        {
            // Unlike LoadTable, this runs its own query through GetDataSet; an empty result gives
            // an empty list, not null.
            CloudPublish.Model.SiteList ret = new CloudPublish.Model.SiteList();
           DataSet ds = this.GetDataSet(fields,@where); 
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i=0;i<ds.Tables[0].Rows.Count;i++)
                {
                    CloudPublish.Model.Site entity= this.Load(ds.Tables[0].Rows[i]);
                    ret.Add(entity);
                }
            }
            return ret;
        }

        /// <summary>
        /// 数据表转换成实体类
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public CloudPublish.Model.SiteList LoadTable(DataTable dt)
        {
            // Rows are mapped in table order, and an empty table yields an empty list.
            CloudPublish.Model.SiteList list = new CloudPublish.Model.SiteList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
               Site item = this.Load(dt.Rows[i]);
               list.Add(item);
            }
            return list;

        }

    
        /// <summary>
        /// 前台分页
        /// </summary> 
        public string PageGet(dorvara.data.sql.QueryBuilder  where,  int start, int limit)
        {             
            // The total comes from Count(where) while the page uses where.ToString(false), so the
            // JSON carries both the page rows and the total match count.
            int totalCount=Count(where);
            DataSet ds = this.PageGet(where.ToString(false), start, limit);
            // A null DataSet from paging becomes an empty string instead of JSON.
            if (ds == null )
                return "";
             string retValue=dorvara.Json.JsonBuilder.Convert(ds.Tables[0],totalCount);
             return retValue;
        }

       

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(string fields, string strWhere, int start, int limit, string orderby)
        {
            string strSql = "";
            // orderby must not be null because Equals is called on it; an empty string picks the
            // SqlPage overload without an order, and any other value is passed as the order
            // clause, with site_Id still given as the key.
            if (orderby.Equals(""))
            {
                strSql = SqlPage.simplePager(TableName, fields, strWhere, KeyField, start, limit);
            }
            else
            {
                strSql = SqlPage.simplePager(TableName, fields, strWhere, orderby, KeyField, start, limit);
            }

            return this.Query(strSql);
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet PageGet(int start, int limit, string strWhere,string orderby)
        {
            string strSql = "";
            // Same choice as the overload above but with all columns; SiteManager's Query and
            // TreeQuery call this with an empty orderby.
            if (orderby.Equals(""))
            {
                strSql = SqlPage.simplePager(TableName, "*", strWhere, KeyField, start, limit);
            }
            else
            {
                strSql = SqlPage.simplePager(TableName, "*", strWhere,orderby, KeyField, start, limit);
            }

            return this.Query(strSql);
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetPage(string whereStr,string orderStr,int pageSize,int pageIndex,out int recordCount)
        {
            
            // Hands off to the base GetPage with all columns; recordCount is filled by that call.
            return base.GetPage(TableName,"*",whereStr,orderStr,pageSize,pageIndex,out recordCount);
        }

        #endregion
    }
}
