/*
 * Business layer for site folders, subclassing SiteFolderDAL and shared through a lazily created
 * singleton. The request-facing methods build a QueryBuilder or a model from HttpRequest fields by
 * reflection against SiteFolderDict and call the inherited data methods. They return JSON from
 * JsonBuilder.ConvertJQuery or the jQuery message of a Result. SortQuery takes ordering from the
 * request only when the column is one of SiteFolderDict's string values and the direction is asc
 * or desc. AddEntity and UpdateEntity run CheckData, which in this class always passes, before
 * Insert or Update.
 */
using System;
using System.Data;
using System.Reflection;
using CloudPublish.Dict;
using CloudPublish.Model;
using System.Web;
using dorvara.http;
using dorvara.data.sql;
using CloudPublish.DAL;
using dorvara.jquery;
using dorvara.Common;

namespace CloudPublish.Manager
{
    /// <summary>
    /// 站点文件夹管理器
    /// </summary>
    public class SiteFolderManager:SiteFolderDAL
    {
        #region 静态方法
        /// <summary>
        /// 单件实例
        /// </summary>
        private static SiteFolderManager instance = null;

        /// <summary>
        /// 取得单例实例
        /// </summary>
        public static SiteFolderManager getInstance()
        {
            // Created on the first call and reused afterwards, so every caller of getInstance
            // shares one manager.
            if (instance == null)
            {
                instance = new SiteFolderManager();
            }

            return instance;
        }

        #endregion

        #region 初始化方法

        public SiteFolderManager()
        {

        }

        #endregion

        #region 计算

        /// <summary>
        /// Both no-argument forms pass an empty where to the inherited overloads, one returning a
        /// DataSet and the other a SiteFolderList.
        /// </summary>
        public DataSet GetDataSet()
        {
            return GetDataSet("");
        }
        public SiteFolderList GetList()
        {
            return GetList("");
        }
        #endregion

        #region 检查

        /// <summary>
        /// 新增前，检测
        /// </summary>
        /// <returns></returns>
        public Result AddCheck(Model.SiteFolder model)
        {
            // Always returns a passing Result; no condition is checked for a new folder.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }
        /// <summary>
        /// 保存前，检测
        /// </summary>
        /// <returns></returns>
        public Result CheckData(Model.SiteFolder model)
        {
            // Always passes, so AddEntity and UpdateEntity go straight to Insert or Update.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        #endregion

        #region 业务方法

        /// <summary>
        /// 插入实体
        /// </summary>
        public Result AddEntity(Model.SiteFolder model)
        {
            Result result = CheckData(model);
            if (result.returnResult == false)
            {
                return result;
            }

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
        /// 更新实体
        /// </summary>
        public Result UpdateEntity(Model.SiteFolder model)
        {
            Result result = CheckData(model);
            if (result.returnResult == false)
            {
                return result;
            }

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
        /// 删除实体
        /// </summary>
        public Result DeleteEntity(string keyIds)
        {
            Result result = new Result();
            // Deletes each comma-separated id in turn and stops at the first whose Delete returns
            // false; later ids are not attempted.
            string[] ids = keyIds.Split(',');

            for (int i = 0; i < ids.Length; i++)
            {
                bool exeResult = Delete(ids[i]);

                if (exeResult == false)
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

        /// <summary>
        /// 加载树
        /// </summary>
        public DataSet LoadTree(string parentId)
        {
            return null;
        }

        #endregion

        public string Query(HttpRequest request)
        {
            QueryBuilder w = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.SiteFolderDict));

            // page is 1-based in the request and is shifted down. A page below 1, or rows of 0 or
            // less, returns the full filtered list from GetDataSet; otherwise a counted page is
            // returned. Example: page=1, rows=10 passes 0 and 10 to PageGet.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            if (page < 0 || rows <= 0)
            {
                DataSet da = GetDataSet(w.ToString());
 
               return dorvara.Json.JsonBuilder.ConvertJQuery(da.Tables[0]);//json
            }
             int count = Count(w);


            DataSet ds = PageGet(page, rows, w.ToString(false), "");

 
            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0],count);//json
        }
        public string SortQuery(HttpRequest request)
        {

            string tableName = this.TableName;


            // Default order, used when the request's sort or order is missing or rejected.
            string sort = "siteFolder_CreateTime";

            // page goes to GetPage without the shift that Query applies.
            int page = PageHelper.getIntParameter(request,"page");
            int rows = PageHelper.getIntParameter(request,"rows");



              string fr_sort=PageHelper.GetParameter(request,"sort");
              string fr_order = PageHelper.GetParameter(request,"order");

                // The requested order is used only if sort and order are both non-empty, sort
                // matches a SiteFolderDict value, and order is asc or desc in any letter case. The
                // accepted text is the trimmed sort, a space and the trimmed order. Example:
                // order=up keeps the default whatever the sort.
                if (!(fr_sort == string.Empty || fr_order == string.Empty)
                    && IsSortField(fr_sort.Trim())
                    && (string.Equals(fr_order.Trim(), "asc", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(fr_order.Trim(), "desc", StringComparison.OrdinalIgnoreCase)))
                {
                    sort = fr_sort.Trim() +" "+ fr_order.Trim();
                }

            QueryBuilder w = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.SiteFolderDict));

            DataSet ds = null;
                int count = 0;
            // A positive rows pages with GetPage and returns the count. Otherwise the order is set
            // on the where builder and every matching row is returned.
            if (rows > 0)
            {

                ds = GetPage(tableName, " * ", w.ToString(false), sort, rows, page,out count);

 
                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0],count);//json
            }
            else
            {
                w.setOrderBy(sort);
                ds = GetDataSet(w.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0]);//json
            }
        }

        private static bool IsSortField(string name)
        {
            // Reflects over SiteFolderDict's public static fields, which include its constants.
            // name is accepted only if it equals one of their string values, ignoring case, so the
            // sort column is always one of those values.
            foreach (FieldInfo f in typeof(CloudPublish.Dict.SiteFolderDict).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (f.FieldType == typeof(string)
                    && string.Equals(f.GetValue(null) as string, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public string Delete(HttpRequest request)
        {
            string id = dorvara.http.PageHelper.GetParameter(request, "id");
            // Returns the Result rendered by getJQueryMessage rather than the Result itself.
            return DeleteEntity(id).getJQueryMessage();
        }

        public string Edit(HttpRequest request)
        {
            string id = dorvara.http.PageHelper.GetParameter(request, "id");
            // The stored row is loaded first and then overwritten from the request, so fields the
            // request omits keep their stored values.
            Model.SiteFolder model = this.Load(id);
            model = (SiteFolder)ReflectionObject.GetModel(model, model.GetType(), request);
            return UpdateEntity(model).getJQueryMessage();
        }
        public string Add(HttpRequest request)
        {
            Model.SiteFolder model = new Model.SiteFolder();
            model = (SiteFolder)ReflectionObject.GetModel(model, model.GetType(), request);
            return AddEntity(model).getJQueryMessage();
        }

        public string getjQueryTree(string id, string rootName)
        {
            DataSet ds = LoadTree(id);
            JQueryTreeBuilder tree = new JQueryTreeBuilder();
            tree.isPutoutItem = false;
            // Tree is keyed on siteFolder_Id with an empty name field and the given id as root.
            tree.IdField = "siteFolder_Id";
            tree.NameFiled = "";

            tree.rootId = id;

            return tree.ToString(ds, rootName);
        }

        public string getTreeQuery(HttpRequest request)
        {
 
           QueryBuilder w = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.SiteFolderDict));

           
 
           string parentId=dorvara.http.PageHelper.GetParameter(request,"parentId");
            // Always pages: page is shifted to 0-based and passed on with no check on page or
            // rows, unlike Query.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            int count = Count(w);


            DataSet ds = PageGet(page, rows, w.ToString(false), "");
           return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0],count);//json




        }


    }
}
