/*
 * Serves task groups over HTTP on top of TaskGroupDAL through one lazily created instance.
 * Handlers read request parameters, call the add, update, delete or query helpers, and reply with
 * jQuery-style JSON; saving goes through CheckData first, and deletion walks a comma-separated id
 * list. Query and SortQuery return one page plus a total when rows is positive and every match
 * otherwise, and SortQuery uses a client-chosen order only once IsSafeSort accepts it, else
 * ordering by Group_CreateTime.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using dorvara.data.sql;
using CloudPublish.Model;
using CloudPublish.Dict;
using CloudPublish.DAL;
using dorvara.jquery;
using dorvara.http;
using dorvara.Json;
using dorvara.Common;

namespace CloudPublish.Manager
{
    /// <summary>
    /// TaskGroupManager 的摘要说明。
    /// </summary>
    public class TaskGroupManager : TaskGroupDAL
    {
        #region 初始化============================
        private static TaskGroupManager instance = null;

        /// <summary>
        /// TaskGroupManager单例实例化
        /// </summary>
        public static TaskGroupManager Instance { get { return TaskGroupManager.getInstance(); } }

        /// <summary>
        /// TaskGroupManager单例实例化
        /// </summary>
        public static TaskGroupManager getInstance()
        {
            // The first call creates the instance and stores it statically; later calls return
            // that stored instance.
            if (TaskGroupManager.instance == null)
            {
                TaskGroupManager.instance = new TaskGroupManager();
            }
            return TaskGroupManager.instance;
        }

        public TaskGroupManager()
        {
        }
        #endregion==============================

        #region 查询列表
        public DataSet GetDataSet()
        {
             // Hands an empty condition string to the inherited GetDataSet.
             return GetDataSet("");
        }

        

        public TaskGroupList GetList()
        {
            return GetList("");
        }
        #endregion

        #region 增加记录检测
        /// <summary>
        /// 增加记录检测
        /// </summary>
	    public Result AddCheck(TaskGroup model) 
        {
             // Reports success without reading the model, so any TaskGroup, even null, passes.
             Result result = new Result();
            result.returnResult = true;


            return result;
        }
        #endregion

        #region 保存、修改记录检测
        /// <summary>
        /// 保存、修改记录检测
        /// </summary>
	    public Result CheckData(TaskGroup model) 
        {
            // Also always successful, which means AddEntity and UpdateEntity always go on to the
            // DAL.
            Result result = new Result();
            result.returnResult = true;


            return result;
        }
        #endregion

        #region 增加记录
        /// <summary>
        /// 增加一个记录
        /// </summary>
        public Result AddEntity(TaskGroup model) 
        {
            // Success or failure here depends only on what Insert returns.
            Result result = CheckData(model);
            if (!result.returnResult) return result;

            if (Insert(model))
            {
                result.returnResult=true;
                result.returnMessage = "添加成功";
            }
            else
            {
                result.returnResult = false;
                result.returnMessage = "添加失败";
            }
            return result;
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// 更新数据
        /// </summary>
        public Result UpdateEntity(TaskGroup model)
        {
            // Success or failure here depends only on what Update returns.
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
        #endregion

        #region 删除记录
        /// <summary>
        /// 删除多个记录
        /// </summary>
        public Result DeleteEntity(string keyIds)
        {
            Result result = new Result();
            // Deletion proceeds id by id and halts at the first id the DAL fails to delete; ids
            // removed before that stay removed. With "x,y" and y failing, x is gone and a failure
            // is reported; an empty string still yields one empty id to delete.
            string[] keyArray = keyIds.Split(',');
            for (int i = 0; i < keyArray.Length; i++)
            {
                if (!Delete(keyArray[i]))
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
        #endregion

        #region 加载树数据
        /// <summary>
        /// 加载树数据
        /// </summary>
        public DataSet LoadTree(string parentId)
        {
		    // Yields null whatever parentId is given, and getjQueryTree hands that on to the tree
		    // builder.
		    return null;
        }
        #endregion

        #region 查询列表
        public string Query(HttpRequest request)
        {
             // TaskGroupDict supplies the keys that request parameters are matched against.
             QueryBuilder sql = ReflectionObject.GetQuery(request, typeof(TaskGroupDict));

            //分页查询
            int page =PageHelper.getIntParameter(request, "page")-1;
            // page arrives 1-based and has been reduced by one: page=3 with rows=10 asks PageGet
            // for index 2 of 10 rows.
            int rows =PageHelper.getIntParameter(request, "rows");

            // The paged branch needs rows above 0 and an index of at least 0; a missing or zero
            // page gives -1 and selects the unpaged branch.
            if (!(rows <= 0 || page < 0))
            {
                // Counted separately so the reply can include the full total beside one page.
                int count = Count(sql);//计算总记录数
                DataSet ds = this.PageGet(page, rows, sql.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            }
            else
            {
                //绑定查询
                DataSet ds = this.GetDataSet(sql.ToString());
                // The unpaged reply holds every match and carries no total.
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }



        //排序分页查询
        public string SortQuery(HttpRequest request)
        {
            string table = this.TableName;
            // Fallback order is Group_CreateTime with no direction.
            string sort = "Group_CreateTime";
            //分页查询
            int page = dorvara.http.PageHelper.getIntParameter(request, "page");
            // page is used here as received, with no shift to 0-based as in Query.
            int rows = dorvara.http.PageHelper.getIntParameter(request, "rows");
            string sortField = dorvara.http.PageHelper.GetParameter(request, "sort");
            string sortOrder = dorvara.http.PageHelper.GetParameter(request, "order");

            //分页查询
            if (sortField != string.Empty && sortOrder != string.Empty && IsSafeSort(sortField, sortOrder))
            {
                // Reached only with an accepted pair, so sort=Group_Name and order=asc become
                // "Group_Name asc".
                sort = sortField + " " + sortOrder; 
            }

            QueryBuilder sql = ReflectionObject.GetQuery(request, typeof(TaskGroupDict));

            DataSet ds = null;
            int count = 0;
            // Positive rows asks GetPage for one page and the total; otherwise the sort is set on
            // the query builder and all matches are returned.
            if (rows > 0)
            {
                ds = this.GetPage(table, " * ", sql.ToString(false), sort, rows, page, out count);
                return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            }
            else
            {
                sql.setOrderBy(new string[] { sort });
                ds = this.GetDataSet(sql.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }

        /// <summary>
        /// The direction must be asc or desc, ignoring case, and the field may hold only letters,
        /// digits and underscores, since both are joined into sort text. "Group_Id" with "Desc"
        /// passes; "Group-Id" fails on the hyphen.
        /// </summary>
        private static bool IsSafeSort(string sortField, string sortOrder)
        {
            if (string.IsNullOrEmpty(sortField) || string.IsNullOrEmpty(sortOrder))
            {
                return false;
            }
            if (!string.Equals(sortOrder, "asc", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            foreach (char c in sortField)
            {
                // char.IsLetterOrDigit also counts non-ASCII letters, so such characters pass too.
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 删除记录
        public string Delete(HttpRequest request)
        {
            string keyIds = PageHelper.GetParameter(request, "id");
            return this.DeleteEntity(keyIds).getJQueryMessage();
        }
        #endregion

        #region 修改记录
        public string Edit(HttpRequest request)
        {
                string id = PageHelper.GetParameter(request, "id");
                // The stored group is loaded first, the request's values are written onto it, and
                // it is saved through UpdateEntity.
                TaskGroup model = this.Load(id);
                model = (TaskGroup)ReflectionObject.GetModel(model, model.GetType(), request);
                return this.UpdateEntity(model).getJQueryMessage();
        }
        #endregion
        #region 增加记录
        public string Add(HttpRequest request)
        {
                
                TaskGroup model = new TaskGroup();
                // Every value of the new group comes from the request; no Id or time is assigned
                // here.
                model = (TaskGroup)ReflectionObject.GetModel(model, model.GetType(), request);
                return this.AddEntity(model).getJQueryMessage();
        }
        #endregion

        #region 加载树
        /// <summary>
        /// 加载树的ToString
        /// </summary>
        /// <returns></returns>
        public string getjQueryTree(string id, string rootName)
        {
            DataSet ds = LoadTree(id);
            JQueryTreeBuilder jT = new JQueryTreeBuilder();
            jT.isPutoutItem = false;
            // Tree nodes are keyed by Group_Id, with the id argument as root.
            jT.IdField = "Group_Id";
            jT.NameFiled = "";
            jT.rootId = id;
            return jT.ToString(ds, rootName);
        }
        #endregion

        #region 树查询数据
        /// <summary>
        /// 树查询数据
        /// </summary>
        /// <returns></returns>
        public string getTreeQuery(HttpRequest request)
        {
            // This always pages: PageGet receives the 0-based page and rows whatever their values,
            // alongside a separate total count.
            QueryBuilder sql = ReflectionObject.GetQuery(request, typeof(TaskGroupDict));
            string id = PageHelper.GetParameter(request, "parentId");

            //分页查询
            int page = dorvara.http.PageHelper.getIntParameter(request, "page") - 1;
            int rows = dorvara.http.PageHelper.getIntParameter(request, "rows");

            int count = Count(sql);//计算总记录数
            DataSet ds = this.PageGet(page, rows, sql.ToString(false), "");
            return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
        }
        #endregion
    }
}
