/*
 * Request-facing layer for site accounts. It inherits SiteAccountDAL, reads parameters through
 * PageHelper and ReflectionObject, and answers with JSON from JsonBuilder.ConvertJQuery or with a
 * Result message. Reads turn the request into a QueryBuilder via SiteAccountDict, then either
 * return one page plus a total or every match. Writes fill a SiteAccount from the request, pass it
 * through CheckData, then Insert, Update or Delete, and report via getJQueryMessage. A lazily
 * created shared instance is offered through Instance and getInstance.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using dorvara.http;
using CloudPublish.Dict;
using CloudPublish.Model;
using CloudPublish.DAL;
using dorvara.Common;

namespace CloudPublish.Manager
{
    /// <summary>
    /// 站点账号业务类
    /// </summary>
    public class SiteAccountManager : SiteAccountDAL
    {
        #region json处理
        
        #region Query查询
        /// <summary>
        /// Query查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Query(HttpRequest request)
        {
            // ReflectionObject maps request fields to query conditions using SiteAccountDict.
            dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(SiteAccountDict));
            // The client's page is shifted down by one, so page=1 with rows=10 becomes PageGet(0,
            // 10, ...).
            int page = PageHelper.getIntParameter(request, "page")-1;
            int rows = PageHelper.getIntParameter(request, "rows");
            // Paging happens only when rows is positive and the shifted page is not negative.
            // Otherwise the branch below returns every match without a total.
            if(rows > 0&&page >= 0)
            {
                // The total covers every matching row, not just this page.
                int total = this.Count(where);
                // The zero-based page and rows become PageGet's start and limit. The empty orderby
                // keeps the simplePager overload with no order clause.
                DataSet dt = this.PageGet(page, rows, where.ToString(false), "");
                 return dorvara.Json.JsonBuilder.ConvertJQuery(dt.Tables[0],total);
            }
            else{
               // Unpaged result: all matches, filtered with where.ToString(), and ConvertJQuery
               // receives no total.
               DataSet dt = this.GetDataSet(where.ToString());
               return dorvara.Json.JsonBuilder.ConvertJQuery(dt.Tables[0]);
            }
        }
        #endregion
        #region SortQuery翻页处理
        /// <summary>
        /// SortQuery翻页处理
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string SortQuery(HttpRequest request)
        {            
            string tableName = TableName;
            // Ordering falls back to the key column.
            string strOrder = KeyField;
            // Unlike Query, this page value is passed to GetPage without being decremented.
            int page = PageHelper.getIntParameter(request, "page");
            int rows = PageHelper.getIntParameter(request, "rows");
            string sort =PageHelper.GetParameter(request, "sort");
            string order = PageHelper.GetParameter(request, "order");
            // The client's sort replaces the default only when both values are present, the column
            // is a plain identifier and the direction is asc or desc. For example, sort=LoginName
            // with order=DESC gives "LoginName DESC", while sort="a b" keeps KeyField. The text is
            // concatenated into the order clause, hence these checks.
            if (sort != string.Empty && order != string.Empty && IsSortColumn(sort) && IsSortDirection(order))
            {
                strOrder = sort + " " + order;
            }
            dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(SiteAccountDict));
           
            DataSet dt =  null;
            int total = 0;
            // With rows > 0, GetPage returns one page and fills total through its out parameter.
            if (rows > 0)
            {
                 dt = this.GetPage(tableName, " * ", where.ToString(false), strOrder, rows, page, out total);
                return dorvara.Json.JsonBuilder.ConvertJQuery(dt.Tables[0], total);
            }
            else
            {
                where.setOrderBy(strOrder);
                // The order set on the builder just before this line travels into the unpaged
                // query through where.ToString().
                dt = this.GetDataSet(where.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(dt.Tables[0]);
            }
        }
        #endregion  

        /// <summary>
        /// Accepts a letter or underscore followed only by letters, digits or underscores. "Name"
        /// passes; "1Name", "Name desc" and "a.b" fail.
        /// </summary>
        private static bool IsSortColumn(string sort)
        {
            return Regex.IsMatch(sort, "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        /// <summary>
        /// Accepts only asc or desc, compared ordinally without regard to case.
        /// </summary>
        private static bool IsSortDirection(string order)
        {
            return string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase)
                || string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase);
        }
  
        #region Delete删除
        /// <summary>
        /// Delete删除
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Delete(HttpRequest request)
        {
            // The id parameter can carry several keys separated by commas, which DeleteEntity
            // splits.
            string Id = PageHelper.GetParameter(request, "id");
            return this.DeleteEntity(Id).getJQueryMessage();
        }
        #endregion

        #region Edit修改
        /// <summary>
        /// Edit
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Edit(System.Web.HttpRequest request)
        {
            string keyValue = PageHelper.GetParameter(request, "id");
            // The id must match an existing row. Otherwise Load returns null and model.GetType()
            // on the next line throws.
            SiteAccount model =Load(keyValue);
            
            // GetModel receives the loaded model and the request. UpdateEntity then saves whatever
            // it returns, located by that model's Id.
            model = (SiteAccount)ReflectionObject.GetModel(model,model.GetType(), request);
            return this.UpdateEntity(model).getJQueryMessage();
        }
        #endregion

        #region Add添加
        /// <summary>
        /// Add
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(System.Web.HttpRequest request)
        {
            // Starts from a new SiteAccount. Its Id reaches the INSERT only when IsAutoKey is
            // false.
            SiteAccount model =new SiteAccount();
           model = (SiteAccount)ReflectionObject.GetModel(model,model.GetType(), request);
           return this.AddEntity(model).getJQueryMessage();
        }
        #endregion

        #region getjQueryTree树型查询
        /// <summary>
        /// getjQueryTree树型查询
        /// </summary>
        /// <param name="id"></param>
        /// <param name="rootName"></param>
        /// <returns></returns>
         public string getjQueryTree(string id,string rootName)
        {
            DataSet ds = LoadTree(id);
            // The tree builder is given SiteAccount_Id as the id field and the requested id as
            // root, then renders the DataSet from LoadTree under rootName.
            dorvara.jquery.JQueryTreeBuilder builder=new dorvara.jquery.JQueryTreeBuilder();
            builder.isPutoutItem=false;
            builder.IdField="SiteAccount_Id";
            builder.NameFiled="";
            builder.rootId=id;
            return builder.ToString(ds, rootName);
        }
        #endregion
        #region getTreeQuery树型查询
        /// <summary>
        /// getTreeQuery树型查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
         public string getTreeQuery(HttpRequest request)
        {
            dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(SiteAccountDict));
            
            // Same page shift as Query. No rows or page check follows, so this path always pages.
            int page = PageHelper.getIntParameter(request, "page")-1;
            int rows = PageHelper.getIntParameter(request, "rows");
            int total = this.Count(where);
            DataSet dt = this.PageGet(page, rows, where.ToString(false), "");
                 return dorvara.Json.JsonBuilder.ConvertJQuery(dt.Tables[0],total);
        }
        #endregion
        #endregion

        #region 业务逻辑
        #region 单体对象

        /// <summary>
        /// Shared instance backing Instance and getInstance. It is null until first requested.
        /// </summary>
        private static SiteAccountManager instance = null;
        /// <summary>
        /// SiteAccountManager单体
        /// </summary>
        public static SiteAccountManager Instance
        {
            get
            {
                return SiteAccountManager.getInstance();
            }
        }
        /// <summary>
        /// SiteAccountManager单体
        /// </summary>
        /// <returns></returns>
        public static SiteAccountManager getInstance()
        {
            // The first call constructs the manager, and later calls return the same object. The
            // public constructor still allows separate instances.
            if (instance == null)
            {
                instance = new SiteAccountManager();
                
            }
            return instance;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SiteAccountManager()
        {
        }
        #endregion
        /// <summary>
        /// 取信息数据集合
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet()
        {
            // An empty where returns every row with all columns.
            return base.GetDataSet("");
        }
        /// <summary>
        ///  取信息实体集合 
        /// </summary>
        /// <returns></returns>
        public SiteAccountList GetList()
        {
            // An empty where loads every account.
            return base.GetList("");
        }
        /// <summary>
        /// AddCheck
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddCheck(SiteAccount model)
        {
            Result result = new Result();
                // returnResult is set to true for every model.
                result.returnResult = true;
            return result;
        }

        /// <summary>
        /// CheckData
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result CheckData(SiteAccount model)
        {
            // AddEntity and UpdateEntity both consult this before writing. Right now it accepts
            // every model; if a rule added here leaves returnResult false, the write is skipped.
            Result result = new Result();
                result.returnResult = true;
            return result;
        }

        /// <summary>
        /// AddEntity添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddEntity(SiteAccount model)
        {
             Result result = CheckData(model);
                // A failed check is returned with whatever message CheckData set, and Insert is
                // never called.
                if (!result.returnResult)
                {
                    return result;
                }
                // Insert's boolean alone decides between 添加成功 and 添加失败.
                if(Insert(model))
                {
                     result.returnResult = true;
                     result.returnMessage ="添加成功";
                }
                else
                {
                    result.returnResult = false;
                    result.returnMessage = "添加失败";
               }
               return result;
        }
        /// <summary>
        /// UpdatesEntity修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result UpdateEntity(SiteAccount model)
        {
             Result result = CheckData(model);
                // A rejected model returns CheckData's result untouched, and Update does not run.
                if (!result.returnResult)
                {
                    return result;
                }
                // Update's boolean decides between 保存成功 and 保存失败.
                if(Update(model))
                {
                     result.returnResult = true;
                     result.returnMessage ="保存成功";
                }
                else
                {
                    result.returnResult = false;
                    result.returnMessage = "保存失败";
               }
               return result;
        }
        /// <summary>
        /// Delete删除
        /// </summary>
        /// <param name="keyIds">主键列表 “,”隔开</param>
        /// <returns></returns>
        public Result DeleteEntity(string keyIds)
        {
               Result result = new Result();
           // Splits on commas without trimming, so "3, 5" deletes "3" and then " 5". An empty
           // keyIds yields one empty key.
           string[] list = keyIds.Split(',');
           for (int i = 0; i< list.Length; i++)
           {
               // Stops at the first key that Delete reports as failed and returns 删除失败. Keys
               // deleted before it are not restored by this method.
               if (!Delete(list[i]))
               {
                   result.returnMessage = "删除失败";
                   result.returnResult = false;
                   return result;
               }
           }
           
            // Reached only when Delete returned true for every key.
            result.returnResult = true;
            result.returnMessage = "删除成功";
            return result;
        }
        #region LoadTree加载树型
        public DataSet LoadTree( string parentId)
        {
            
            return null;
        }
        #endregion
        #endregion
    }
}
