/*
 * Serves HTTP requests for system settings on top of SysSettingDAL, turning request parameters
 * into queries or models and returning JSON strings. The request handlers read parameters through
 * PageHelper and ReflectionObject, then call AddEntity, UpdateEntity or DeleteEntity, which wrap
 * the DAL's boolean results in a Result carrying a message. Paged listings pair one page of rows
 * with a total from Count or GetPage for the jQuery grid JSON. One shared instance is created
 * lazily by getInstance.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using dorvara;
using dorvara.http;
using dorvara.Common;
using dorvara.data;
using dorvara.data.sql;
using dorvara.jquery;
using dorvara.Json;
using CloudPublish.Model;
using CloudPublish.DAL;
using CloudPublish.Dict;

namespace CloudPublish.Manager
{
    public class SysSettingManager : CloudPublish.DAL.SysSettingDAL
    {
        /// <summary>
        /// Stays null until the first getInstance call, which then creates it once and reuses it.
        /// </summary>
        private static SysSettingManager instance = null;
        public static SysSettingManager Instance
        {
            get
            {
                return SysSettingManager.getInstance();
            }
        }
        public static SysSettingManager getInstance()
        {
            if (instance == null)
            {
                instance = new SysSettingManager();
            }
            return instance;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SysSettingManager()
        {
        }
        public DataSet GetDataSet()
        {
            return GetDataSet("");
        }
        public SysSettingList GetList()
        {
            return GetList("");
        }

        /// <summary>
        /// 添加验证
        /// </summary>
        /// <param name="model"></param>
        /// <returns>是否通过</returns>
        public Result AddCheck(SysSetting model)
        {
            // Always passes, since no rule is checked yet.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }
        /// <summary>
        /// 修改验证
        /// </summary>
        /// <param name="model"></param>
        /// <returns>是否通过</returns>
        public Result CheckData(SysSetting model)
        {
            // Always passes as well, so AddEntity and UpdateEntity fail only when the database
            // call fails.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddEntity(SysSetting model)
        {
            // A failing check returns its Result unchanged without touching the database.
            Result result = CheckData(model);
            if (!result.returnResult) return result;
            // The returned message reports the outcome of Insert only.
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
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result UpdateEntity(SysSetting model)
        {
            // A failing check returns its Result unchanged before any update runs.
            Result result = CheckData(model);
            if (!result.returnResult) return result;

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
        /// 删除
        /// </summary>
        /// <param name="keyIds"></param>
        /// <returns></returns>
        public Result DeleteEntity(string keyIds)
        {
            // Ids are deleted one at a time, and a null keyIds throws at Split.
            Result result = new Result();
            //批量删除
            string[] ids = keyIds.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                // Stops at the first failure, and ids before it have already been deleted. For
                // "1,2,3" with 2 failing, row 1 is gone, 3 is never tried, and the result carries
                // 删除失败.
                if (!Delete(ids[i]))
                {
                    result.returnMessage = "删除失败";
                    result.returnResult = false;
                    return result;
                }
            }
            // Reached only when every id deleted successfully.
            result.returnResult = true;
            result.returnMessage = "删除成功";
            return result;
        }
        /// <summary>
        /// 加载树
        /// </summary>
        /// <returns></returns>
        public DataSet LoadTree(string parentId)
        {
            return null;
        }
        public string Query(HttpRequest request)
        {
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(SysSettingDict));
            // The request's page number starts at one and is made zero-based here: page=2 gives 1.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            // When rows is zero or less, or page is below zero, the full unpaged list is returned
            // instead.
            if (!(rows <= 0 || page < 0))
            {
                int total = Count(query);
                // The empty orderby selects the key-only pager.
                DataSet ds = PageGet(page, rows, query.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds.Tables[0], total);
            }
            else
            {
                DataSet ds = GetDataSet(query.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }
        public string SortQuery(HttpRequest request)
        {
            string tableName = TableName;
            // Setting_Id is the order used unless the request supplies a valid sort and order
            // pair.
            string orderBy = "Setting_Id";
            // Unlike Query, page is passed to GetPage as received, without subtracting one.
            int page = PageHelper.getIntParameter(request, "page");
            int rows = PageHelper.getIntParameter(request, "rows");
            string sort = PageHelper.GetParameter(request, "sort");
            string order = PageHelper.GetParameter(request, "order");

            // sort must be letters, digits or underscores and order must be asc or desc in any
            // case, before either is joined into SQL text. sort=Setting_InfoPrice with order=DESC
            // gives "Setting_InfoPrice DESC", while sort="a b" keeps the default.
            if (sort != string.Empty && order != string.Empty
                && sort != null && order != null
                && Regex.IsMatch(sort, "^[A-Za-z0-9_]+$")
                && Regex.IsMatch(order, "^(?i:asc|desc)$"))
            {
                orderBy = sort + " " + order;
            }
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(SysSettingDict));
            DataSet ds = null;
            int total = 0;
            if (rows > 0)
            {
                // Paging reports the total through the out parameter, so no separate Count call is
                // made.
                ds = GetPage(tableName, " * ", query.ToString(false), orderBy, rows, page, out total);
                return JsonBuilder.ConvertJQuery(ds.Tables[0], total);
            }
            else
            {
                // Without paging, the chosen order is attached to the query before the full list
                // is loaded.
                query.setOrderBy(orderBy);
                ds = GetDataSet(query.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }
        public string Delete(HttpRequest request)
        {
            // id may hold a comma-separated list, which DeleteEntity deletes one id at a time.
            string keyId = PageHelper.GetParameter(request, "id");
            return DeleteEntity(keyId).getJQueryMessage();
        }
        public string Edit(HttpRequest request)
        {
            // The stored record is loaded first so that fields missing from the request keep their
            // current values.
            string keyId = PageHelper.GetParameter(request, "id");
            SysSetting  model = Load(keyId);
            // A missing record returns a failure Result without reading request values.
            if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            // Request values are laid over the loaded model, and UpdateEntity then writes both
            // price columns.
            model = (SysSetting)ReflectionObject.GetModel(model, model.GetType(), request);
            return UpdateEntity(model).getJQueryMessage();
        }
        public string Add(HttpRequest request)
        {
            SysSetting  model = new SysSetting();
            // Only the fields the request supplies are set on the new model before AddEntity
            // inserts it.
            model = (SysSetting)ReflectionObject.GetModel(model, model.GetType(), request);
            return AddEntity(model).getJQueryMessage();
        }
        public string getjQueryTree(string id, string rootName)
        {
            DataSet ds = LoadTree(id);
            // Tree nodes use Setting_Id as their id, and the given id becomes the root.
            JQueryTreeBuilder t = new JQueryTreeBuilder();
            t.isPutoutItem = false;
            t.IdField = "Setting_Id";
            t.NameFiled = "";
            t.rootId = id;
            return t.ToString(ds, rootName);
        }
        public string getTreeQuery(HttpRequest request)
        {
            QueryBuilder q = ReflectionObject.GetQuery(request, typeof(SysSettingDict));
            string parentId = PageHelper.GetParameter(request, "parentId");
            // Turns the page number into a zero-based index as Query does, but pages without
            // checking page or rows first.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            int total = Count(q);
            // The total from Count goes into the JSON next to the page rows.
            DataSet ds = PageGet(page, rows, q.ToString(false), "");
            return JsonBuilder.ConvertJQuery(ds.Tables[0], total);
        }
    }
}
