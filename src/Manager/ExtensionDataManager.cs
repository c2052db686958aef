/*
 * Extends ExtensionDataDAL with a shared instance, Result-returning add, update and delete
 * wrappers, and handlers that turn HttpRequest parameters into queries and jQuery-style JSON.
 * AddEntity and UpdateEntity run CheckData before writing and turn the DAL's boolean into a Result
 * with a message. The request handlers build filters through ReflectionObject.GetQuery with
 * ExtensionDataDict, and the page and rows parameters decide between paged and unpaged results.
 */
using System;
using System.Text.RegularExpressions;
using CloudPublish.Dict;
using Newtonsoft.Json;
using dorvara.http;
using dorvara.Common;
using dorvara.Json;
using dorvara.jquery;
using dorvara.data.sql;
using System.Data;
using System.Web;
using CloudPublish.Model;
using CloudPublish.DAL;

namespace CloudPublish.Manager
{
    public class ExtensionDataManager : CloudPublish.DAL.ExtensionDataDAL
    {
        /// <summary>
        /// Same object as getInstance returns.
        /// </summary>
        public static ExtensionDataManager Instance
        {
            get
            {
                return getInstance();
            }
        }

        public ExtensionDataManager() : base()
        { }
        public DataSet GetDataSet()
        {
            return GetDataSet("");
        }
        public CloudPublish.Model.ExtensionDataList GetList()
        {
            return GetList("");
        }


        
        /// <summary>
        /// Lazily creates the shared instance on first call.
        /// </summary>
        public static ExtensionDataManager getInstance()
        {
            if (instance == null)
            {
                instance = new ExtensionDataManager();
            }
            return instance;
        }

        /// <summary>
        /// 增加前各种校验，是否可以增加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddCheck(CloudPublish.Model.ExtensionData model)
        {
            // AddCheck is not called by AddEntity, which runs CheckData instead.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 校验数据，在更新，添加前
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result CheckData(CloudPublish.Model.ExtensionData model)
        {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        public Result AddEntity(CloudPublish.Model.ExtensionData model)
        {
            // A failed check is returned as is, and nothing is written.
            Result result = CheckData(model);
            if (!result.returnResult)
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

        public Result UpdateEntity(CloudPublish.Model.ExtensionData model)
        {

            Result result = CheckData(model);
            if (!result.returnResult)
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
        public Result DeleteEntity(String keyIds)
        {
            Result result = new Result();
            // Ids are split on commas with empty entries kept. Deleting stops at the first failure
            // and earlier deletes stay; e.g. for "a,b,c" with b failing, a is deleted and c is
            // never tried.
            String[] datas = keyIds.Split(',');
            for (int i = 0; i < datas.Length; i++)
            {
                if (!Delete(datas[i]))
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
        #region Request相关Begin

        public String Query(HttpRequest request)
        {
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.ExtensionDataDict));
            // The page parameter is 1-based and is turned into 0-based here; when rows is 0 or
            // less, or page is below 0, the whole filtered result is returned unpaged.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            if (rows <= 0 || page < 0)
            {
                DataSet ds = GetDataSet(query.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
            else
            {
                // The count covers the whole filter, and the page is fetched with no explicit
                // order.
                int count = Count(query);
                DataSet ds = PageGet(page, rows, query.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            }
        }

        public String SortQuery(HttpRequest request)
        {
            String tableName = this.TableName;
            // Default order is the key. sort and order are used only when sort holds just letters,
            // digits and underscores and order is asc or desc in any case; e.g. sort=ed_Value,
            // order=DESC gives "ed_Value DESC".
            String orderBy = "ed_Id";

            // Unlike Query, page is not decremented before it reaches GetPage.
            int page = PageHelper.getIntParameter(request, "page");
            int rows = PageHelper.getIntParameter(request, "rows");
            String sortField = PageHelper.GetParameter(request, "sort");
            String order = PageHelper.GetParameter(request, "order");
            if (sortField != string.Empty && order != string.Empty
                && Regex.IsMatch(sortField ?? string.Empty, "^[A-Za-z0-9_]+$")
                && Regex.IsMatch(order ?? string.Empty, "^(?i:asc|desc)$"))
            {
                orderBy = sortField + " " + order;
            }
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.ExtensionDataDict));
            DataSet ds = null;
            int recordCount = 0;
            // With rows above 0 the base GetPage returns one page and the total; otherwise the
            // order is attached to the filter and everything is returned.
            if (rows > 0)
            {
                ds = base.GetPage(tableName, " * ", where.ToString(false), orderBy, rows, page, out recordCount);
                return JsonBuilder.ConvertJQuery(ds.Tables[0], recordCount);
            }
            else
            {
                where.setOrderBy(orderBy);
                ds = base.GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }

        }

        public String Delete(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            return DeleteEntity(id).getJQueryMessage();
        }

        public String Edit(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            // Request values are copied onto the loaded entity before saving.
            CloudPublish.Model.ExtensionData entity = this.Load(id);
            entity = (CloudPublish.Model.ExtensionData)ReflectionObject.GetModel(entity, entity.GetType(), request);
            return UpdateEntity(entity).getJQueryMessage();
            
        }

        public String Add(HttpRequest request)
        {
            CloudPublish.Model.ExtensionData entity=new CloudPublish.Model.ExtensionData();
            entity = (CloudPublish.Model.ExtensionData)ReflectionObject.GetModel(entity, entity.GetType(), request);
            return AddEntity(entity).getJQueryMessage();
        }

        public String getjQueryTree(string id, string rootName)
        {
            DataSet dataSet = LoadTree(id);
            // Configures a tree builder keyed on ed_Id and rooted at id over the LoadTree result.
            JQueryTreeBuilder TreeJson = new JQueryTreeBuilder();
            TreeJson.isPutoutItem = false;
            TreeJson.IdField = "ed_Id";
            TreeJson.NameFiled = "";
            TreeJson.rootId =id;
            return TreeJson.ToString(dataSet, rootName);
        }

        public String getTreeQuery(HttpRequest request)
        {
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.ExtensionDataDict));
            String parentId= PageHelper.GetParameter(request, "parentId");
            // Same as the paged branch of Query, but there is no unpaged fallback for missing page
            // or rows values.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            int count = Count(query);
            DataSet ds = PageGet(page, rows, query.ToString(false), "");
            return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            
        }
        #endregion Request相关end
        /// <summary>
        /// Backing field for the shared instance.
        /// </summary>
        private static CloudPublish.Manager.ExtensionDataManager instance = null;
    }
}
