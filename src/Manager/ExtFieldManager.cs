/*
 * Serves the ExtField table to web requests. Each HTTP-facing method reads parameters from an
 * HttpRequest, builds a QueryBuilder filter from the request through the ExtFieldDict type, and
 * calls the inherited data-access methods. It returns a jQuery-style JSON string or message. Add
 * and Edit fill a model from the request and pass it to AddEntity or UpdateEntity, which run
 * CheckData before Insert or Update and wrap the outcome in a Result. One shared instance is kept
 * in a static field and created on the first call to Instance or getInstance.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

using dorvara.data.sql;
using dorvara.http;
using dorvara.Json;
using dorvara.Common;
using dorvara.jquery;
using CloudPublish.DAL;
using CloudPublish.Model;
using System.Web;
using CloudPublish.Dict;
using Framework.Base;
namespace CloudPublish.Manager
{
    public class ExtFieldManager : ExtFieldDAL
    {
        /// <summary>
        /// Null until the first getInstance call; the public constructor still lets callers make
        /// separate instances.
        /// </summary>
        private static ExtFieldManager instance = null;

        public static ExtFieldManager Instance
        {
            get { return getInstance(); }
        }

        public static ExtFieldManager getInstance()
        {
            if (instance == null)
            {
                instance = new ExtFieldManager();
            }
            return instance;
        }
        public ExtFieldManager()
        {
        }



        /// <summary>
        /// 字典数据
        /// </summary>
        public DataSet GetDataSet()
        {
            return  GetDataSet("");
        }

        /// <summary>
        /// 字典数据
        /// </summary>
        public ExtFieldList GetList()
        {
            return GetList("");
        }
        /// <summary>
        /// Accepts every model: returnResult is set true and nothing in the model is inspected.
        /// </summary>
        public Result AddCheck(CloudPublish.Model.ExtField model)
        {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// Acts as the validation gate for AddEntity and UpdateEntity; as written it passes every
        /// model, so both always go on to Insert or Update.
        /// </summary>
        public Result CheckData(CloudPublish.Model.ExtField model)
        {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        public Result AddEntity(CloudPublish.Model.ExtField model)
        {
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

        public Result UpdateEntity(CloudPublish.Model.ExtField model)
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


        /// <summary>
        /// Deletes each comma-separated id in order and stops at the first failure. For "a,b,c"
        /// with b failing, a has already been passed to Delete and c is never tried. An empty
        /// string yields one empty id, and a null keyIds throws on Split.
        /// </summary>
        public Result DeleteEntity(string keyIds)
        {
            Result result = new Result();
            foreach (string id in keyIds.Split(','))
            {
                if (!Delete(id))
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

        // 加载树
        public DataSet LoadTree(string parentId)
        {
            return null;
        }


        /// <summary>
        /// 查询字典
        /// </summary>
        public string Query(HttpRequest request)
        {
           
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.ExtFieldDict));

            //分页函数
            int currentPage = PageHelper.getIntParameter(request, "page") - 1;
            int pageSize = PageHelper.getIntParameter(request, "rows");

            //当pagesize等于或小于0以，表示查询全部的数据集
            if (pageSize > 0 && currentPage >= 0)
            {
                // Counts the total rows under the same filter, so the JSON carries the full count
                // alongside one page of rows.
                int count = Count(where);
                DataSet ds = PageGet(currentPage, pageSize,where.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            }
            else
            {
                DataSet ds = GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }

        // 排序查询
        public string SortQuery(HttpRequest request)
        {
            string tableName = TableName;
            // This order is used when the request gives no sort or order, or when they fail
            // IsSafeSort.
            string orderBy = "ExtField_Name"; 
            //分页参数
            int currentPage = PageHelper.getIntParameter(request, "page");
            int rows = PageHelper.getIntParameter(request, "rows");

            // 排序方式
            string sortName = PageHelper.GetParameter(request, "sort");
            string sortType = PageHelper.GetParameter(request, "order");
            if (sortName != string.Empty && sortType != string.Empty && IsSafeSort(sortName, sortType))
            {
                // For sort=Name and order=desc this yields "Name desc".
                orderBy = sortName + " " + sortType;
            }

            // 查询条件
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.ExtFieldDict));

            DataSet ds = null;
            int rowCount = 0;
            // 是否分页
            if (rows > 0)
            {
                // GetPage returns the total row count through rowCount for the grid's pager.
                ds = GetPage(tableName, " * ", where.ToString(false), orderBy, rows, currentPage, out rowCount);
                return JsonBuilder.ConvertJQuery(ds.Tables[0], rowCount);
            }
            else
            {
                where.setOrderBy(orderBy);
                ds = GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }

        // 排序字段与方向只允许列名和 asc/desc
        private static bool IsSafeSort(string sortName, string sortType)
        {
            if (sortName == null || sortType == null) return false;
            // Accepts a column name that starts with a letter or underscore followed by letters,
            // digits or underscores, and an order that is asc or desc after trimming, in any case.
            // For example, "Name" with " DESC " passes, while "Name;x" with "asc" fails.
            string order = sortType.Trim().ToLower();
            return Regex.IsMatch(sortName, @"^[A-Za-z_][A-Za-z0-9_]*$") && (order == "asc" || order == "desc");
        }

        // 删除
        public string Delete(HttpRequest request)
        {
            // The id parameter may hold several comma-separated ids, since DeleteEntity splits it.
            string id = PageHelper.GetParameter(request, "id");
            return DeleteEntity(id).getJQueryMessage();
        }

        // 编辑
        public string Edit(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            // Starts from the stored record, then applies request values to it with GetModel
            // before the update.
            CloudPublish.Model.ExtField model = Load(id);
            model = (CloudPublish.Model.ExtField)ReflectionObject.GetModel(model, model.GetType(), request);
            return UpdateEntity(model).getJQueryMessage();
        }

        // 添加
        public string Add(HttpRequest request)
        {
            CloudPublish.Model.ExtField model = new CloudPublish.Model.ExtField();
            model = (CloudPublish.Model.ExtField)ReflectionObject.GetModel(model, model.GetType(), request);
            return AddEntity(model).getJQueryMessage();
        }

        #region EasyUI

        public string getjQueryTree(string id, string rootName)
        {
            DataSet ds = LoadTree(id);
            JQueryTreeBuilder tb = new JQueryTreeBuilder();
            tb.isPutoutItem = false;
            // Tree nodes are keyed by the inherited KeyField, and the name field is left empty.
            tb.IdField = KeyField;
            tb.NameFiled = "";
            tb.rootId = id;
            return tb.ToString(ds, rootName);
        }

        public string getTreeQuery(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.ExtFieldDict));
           
            string parentId = PageHelper.GetParameter(request, "parentId");
            //分页函数
            int currentPage = PageHelper.getIntParameter(request, "page") - 1;
            int pageSize = PageHelper.getIntParameter(request, "rows");
            int count = Count(where);
            DataSet ds = PageGet(currentPage, pageSize, where.ToString(false),"");
            return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            
        }

        #endregion
    }
}
