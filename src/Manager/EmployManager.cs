/*
 * Extends EmployDAL with a shared instance, add, update and delete operations that return Result
 * objects, and handlers that read an HTTP request and return JSON for jQuery grids and trees.
 * Every write ends in EmployDAL SQL on cpp_Employ: AddEntity goes through GetInsertSql,
 * UpdateEntity through GetUpdateSql keyed on Employ_Id, and DeleteEntity through Delete(keyValue)
 * once per id. CheckData returns success for every model, so success depends only on the Execute
 * result. Conditions come from request values matched against EmployDict.
 */
using System;
using System.Data;

using CloudPublish.Dict;
using dorvara.jquery;
using dorvara.Common;

namespace CloudPublish.Manager
{ 
    public class EmployManager 
        : CloudPublish.DAL.EmployDAL
	{
        private static EmployManager instance = null;
        public static EmployManager Instance
        {
            get
            {
                return getInstance();
            }
        }

        /// <summary>
        /// EmployService 实例
        /// </summary>
        /// <returns></returns>
        public static EmployManager getInstance()
        {
            // Created on the first call and reused afterwards; the public constructor still allows
            // separate instances.
            if (instance == null)
            {
                instance = new EmployManager();
            }
            return instance;
        }
        public EmployManager() : base() { }

        //扩展 接口

        public System.Data.DataSet GetDataSet()
        {
            // An empty condition passes EmployDAL.GetDataSet's blank check, so these helpers
            // return the whole table.
            return GetDataSet("");
        }

        public CloudPublish.Model.EmployList GetList()
        {
            return GetList("");
        }
        
  
    	#region 业务逻辑
        /// <summary>
        ///  检测能否添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddCheck(CloudPublish.Model.Employ model)
        {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }
        
        /// <summary>
        /// 添加时和更改时数据检测
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result CheckData(CloudPublish.Model.Employ model)
        {
            Result result = new Result();
            result.returnResult = true;           
            return result;
        }

        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddEntity(CloudPublish.Model.Employ model)
        {
            // A failed check would be returned before anything is inserted; Insert includes
            // Employ_Id only when IsAutoKey is false.
            Result result = CheckData(model);
            if (!result.returnResult)
                return result;

            if (Insert(model))
            {
                result.returnResult = true;
                result.returnMessage = "添加成功";
            }
            else
            {
                result.returnResult = false;
                result.returnMessage = "添加失败";
            }
            return result;
        }

        /// <summary>
        /// 保存实体，必须有编号
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result UpdateEntity(CloudPublish.Model.Employ model)
        {

            Result result = CheckData(model);
            if (!result.returnResult)
                return result;

            // Update rewrites all six non-key columns of the row whose Employ_Id matches model.Id.
            if (Update(model))
            {
                result.returnResult = true;
                result.returnMessage = "保存成功";
            }
            else
            {
                result.returnResult = false;
                result.returnMessage = "保存失败";
            }
            return result;
        }

        /// <summary>
        /// 删除实体，带有逻辑判断
        /// </summary>
        /// <param name="keyIds"></param>
        /// <returns></returns>
        public Result DeleteEntity(string keyIds)
        {
            Result result = new Result();
            // keyIds must not be null. Each id issues its own delete by Employ_Id and the loop
            // stops at the first false, so with "1,2,3" where 2 fails, 1 stays deleted and 3 is
            // never tried; unlike DeleteList, no quote trimming is applied.
            String[] keyIdArray = keyIds.Split(',');
            for (int i=0;i<keyIdArray.Length;i++)
            {
                if (!Delete(keyIdArray[i]))
                {
                    result.returnMessage = "删除失败";
                    result.returnResult = false;
                    return result;
                }
            }
            result.returnResult = true;
            result.returnMessage = "删除成功";
            return result;
        }

        public DataSet LoadTree(string parentId)
        {
            return null;
        }

        #endregion

        #region 请求相关
        /// <summary>
        /// 执行查询
        /// </summary>
        public string Query(System.Web.HttpRequest request)
        {
            dorvara.data.sql.QueryBuilder querybuilder = dorvara.http.ReflectionObject.GetQuery(request, typeof(EmployDict));
            // A request page of 1 becomes 0, and paging runs only when rows is above zero and page
            // is at least 1.
            int page = dorvara.http.PageHelper.getIntParameter(request, "page") - 1;
            int rows = dorvara.http.PageHelper.getIntParameter(request, "rows");
            if (rows > 0 && page >= 0)
            {   //分页查询拥有条件以及记录数量查询
                int total = this.Count(querybuilder);
                // With an empty orderby this resolves to EmployDAL's PageGet(start, limit, where,
                // orderby), which pages all columns by Employ_Id through simplePager.
                DataSet dataset = PageGet(page, rows, querybuilder.ToString(false), "");
                return dorvara.Json.JsonBuilder.ConvertJQuery(dataset.Tables[0], total);
            }
            else //非分页查询
            {
                // Unpaged, this returns every matching row with no total.
                DataSet dataset = GetDataSet(querybuilder.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(dataset.Tables[0]);
            }    
        }

        /// <summary>
        /// 执行排序查询，
        /// </summary>
        public string SortQuery(System.Web.HttpRequest request)
        {
            string tableName = this.TableName;
            // Employ_Id is the default sort when the request's sort or order is missing or
            // rejected.
            string sort="Employ_Id";
            int page = dorvara.http.PageHelper.getIntParameter(request, "page");
            int rows = dorvara.http.PageHelper.getIntParameter(request, "rows");
            string sId = dorvara.http.PageHelper.GetParameter(request, "sort");
            string order = dorvara.http.PageHelper.GetParameter(request, "order");
            // Only a plain identifier with asc or desc in any case is accepted; for example
            // sort=Employ_Salary with order=asc becomes "Employ_Salary asc", and anything else
            // keeps the default.
            if (sId != string.Empty && order != string.Empty
                && System.Text.RegularExpressions.Regex.IsMatch(sId ?? "", "^[A-Za-z_][A-Za-z0-9_]*$")
                && (string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase) || string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase)))
            {
                sort = sId + " " + order;
            }
            dorvara.data.sql.QueryBuilder  querybuilder = dorvara.http.ReflectionObject.GetQuery(request, typeof(EmployDict));
            DataSet dataset = null;
            int totalCount = 0;
            if (rows > 0)//分页查询拥有条件以及记录数量查询 
            {
               
                // The page number goes to GetPage without the minus one used in Query.
                dataset = GetPage(tableName, " * ", querybuilder.ToString(false), sort, rows, page, out totalCount);
                return dorvara.Json.JsonBuilder.ConvertJQuery(dataset.Tables[0], totalCount);
            }
            else //非分页查询
            {
                // Without paging, the sort becomes the builder's order-by over all matching rows.
                querybuilder.setOrderBy(sort);
                dataset = GetDataSet(querybuilder.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(dataset.Tables[0]);
            }  
        }

        public string Delete(System.Web.HttpRequest request) {
            string keyIds = dorvara.http.PageHelper.GetParameter(request, "id");
            return DeleteEntity(keyIds).getJQueryMessage();
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Edit(System.Web.HttpRequest request)
        {
            string keyId = dorvara.http.PageHelper.GetParameter(request, "id");
            // Load returns null for an unknown id, and model.GetType() is then called on that
            // result, so the id must name an existing row; stored values not in the request are
            // kept.
            CloudPublish.Model.Employ model = this.Load(keyId);
            model = (CloudPublish.Model.Employ)dorvara.http.ReflectionObject.GetModel(model, model.GetType(), request);
            return UpdateEntity(model).getJQueryMessage();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(System.Web.HttpRequest request)
        {
            CloudPublish.Model.Employ model = new CloudPublish.Model.Employ();
            // Binds request values onto a new Employ whose constructor starts the strings empty,
            // Person and Salary at zero and Area null.
            model = (CloudPublish.Model.Employ)dorvara.http.ReflectionObject.GetModel(model, model.GetType(), request);
            return AddEntity(model).getJQueryMessage();         
        }
        /// <summary>
        /// 获取jquery Tree格式的字符串
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string getjQueryTree(String id, String rootName)
        {
            DataSet dataSet = LoadTree(id);
            JQueryTreeBuilder treeBuilder = new JQueryTreeBuilder();
            // Tree nodes take their id from Employ_Id, the name field is left empty, and the given
            // id is the root.
            treeBuilder.isPutoutItem = false;
            treeBuilder.IdField = "Employ_Id";
            treeBuilder.NameFiled = "";
            treeBuilder.rootId = id;
            return treeBuilder.ToString(dataSet, rootName);
        }
        /// <summary>
        /// 树形查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string getTreeQuery(System.Web.HttpRequest request)
        {
            dorvara.data.sql.QueryBuilder querybuilder = dorvara.http.ReflectionObject.GetQuery(request, typeof(EmployDict));
            string parentId = dorvara.http.PageHelper.GetParameter(request, "parentId");
            // Converts the page number like Query does, but always counts and pages, without
            // checking rows or page first.
            int page = dorvara.http.PageHelper.getIntParameter(request, "page") - 1;
            int rows = dorvara.http.PageHelper.getIntParameter(request, "rows");
            int total = Count(querybuilder);
            DataSet dataset = PageGet(page, rows, querybuilder.ToString(false), "");
            return dorvara.Json.JsonBuilder.ConvertJQuery(dataset.Tables[0], total);
        }
        #endregion
	}
}
