/*
 * Extends FamiliarDAL with request handlers for jQuery grid and tree views, validation hooks, and
 * add, update and delete wrappers that return dorvara Result objects. Handlers read paging,
 * sorting and filter values from the request, build a QueryBuilder by reflecting against
 * FamiliarDict, run the inherited paging or query methods and convert the first table with
 * JsonBuilder.ConvertJQuery. AddEntity and UpdateEntity run CheckData before writing. One shared
 * instance is reached through Instance or getInstance.
 */
using System;
using System.Data;
using System.Web;
using dorvara.http;
using dorvara.data.sql;
using dorvara.Json;
using dorvara.jquery;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Base;

namespace CloudPublish.Manager
{
    /// <summary>
    /// Param:
    /// ID:            
    /// Label：标签          
    /// LabelCode：标签代码          
    /// IdCode：识别号          
    /// CreateTime：录入时间          
    /// IsValid：记录是否有效          
    /// </summary>
    public class FamiliarManager:FamiliarDAL
    {

        #region jQuery
        public string Query(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(FamiliarDict));
            // The request's page is reduced by one before use; page=2 with rows=10 passes start 1
            // and limit 10 to PageGet.
            int page = PageHelper.getIntParameter(request, "page")-1;
            int limit = PageHelper.getIntParameter(request, "rows");
            // Paging runs only with a positive row count and a page of 1 or more; otherwise all
            // matching rows are returned without a total.
            if ((limit > 0) && (page >= 0))
            {
                // The total uses the full filter text while the page query uses
                // where.ToString(false).
                int allCount = this.Count(where);
                DataSet ds = this.PageGet(page,limit, where.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds.Tables[0], allCount);
            }
            else
            {
                DataSet ds = this.GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }        

        public string SortQuery(HttpRequest request)
        {
            string tableName = TableName;
            // Default order used when the request gives no acceptable sort.
            string sort = "Familiar_CreateTime";
            int page = PageHelper.getIntParameter(request, "page");
            int limit = PageHelper.getIntParameter(request, "rows");
            string sortName = PageHelper.GetParameter(request, "sort");
            string order = PageHelper.GetParameter(request, "order");
            // The requested sort replaces the default only when sort names one of SortFields in
            // any letter case and order is asc or desc; sort=familiar_label with order=DESC gives
            // "familiar_label DESC", while an unknown column or other order text keeps
            // Familiar_CreateTime.
            if (sortName != string.Empty && order != string.Empty
                && IsSortField(sortName)
                && (string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase)))
            {
                sort = sortName + " " + order;
            }
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(FamiliarDict));
            DataSet ds = null;
            int allCount = 0;
            if (limit > 0)
            {
                // Here page is passed as received, not reduced by one as in Query; allCount
                // receives the total from GetPage.
                ds = this.GetPage(tableName, " * ", query.ToString(false), sort, limit, page, out allCount);
                return JsonBuilder.ConvertJQuery(ds.Tables[0], allCount);
            }
            else
            {
                // Without paging the sort is set on the filter itself and all matching rows are
                // returned.
                query.setOrderBy(sort);
                ds = this.GetDataSet(query.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }

        }
                                         

        /// <summary>
        /// Columns allowed in SortQuery's order clause; they are the same columns Load(DataRow)
        /// reads.
        /// </summary>
        private static readonly string[] SortFields = new string[] {
            "Familiar_Id", "Familiar_BindField", "Familiar_Label", "Familiar_LabelCode",
            "Familiar_IdCode", "Familiar_GroupId", "Familiar_CreateTime", "Familiar_IsValid" };

        /// <summary>
        /// Case-insensitive ordinal match against each entry of SortFields.
        /// </summary>
        private static bool IsSortField(string name)
        {
            foreach (string field in SortFields)
            {
                if (string.Equals(field, name, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        public string Delete(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            // id may hold several comma-separated keys, which DeleteEntity handles one by one.
            return DeleteEntity(id).getJQueryMessage();
        }
        
        
        public string Edit(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            CloudPublish.Model.Familiar model = Load(id);
            // Request values are applied to the record loaded by id before UpdateEntity saves it.
            model = (CloudPublish.Model.Familiar)ReflectionObject.GetModel(model, model.GetType(), request);
            return (this.UpdateEntity(model)).getJQueryMessage();
        }

        public string Add(HttpRequest request)
        {
            CloudPublish.Model.Familiar model = new CloudPublish.Model.Familiar();
            // No key is set here, so Familiar_Id comes from the request unless IsAutoKey keeps it
            // out of the insert.
            model = (CloudPublish.Model.Familiar)ReflectionObject.GetModel(model, model.GetType(), request);            
            return this.AddEntity(model).getJQueryMessage();
        }

        public string getjQueryTree(string id, string rootName)
        {
            // Builds tree JSON from LoadTree's result, using Familiar_Id as the node id and id as
            // the root.
            DataSet ds = LoadTree(id);
            JQueryTreeBuilder builder = new JQueryTreeBuilder();
            builder.isPutoutItem = false;
            builder.IdField = "Familiar_Id";
            builder.NameFiled = "";
            builder.rootId = id;
            return builder.ToString(ds, rootName);
        }


        /// <summary>
        /// 通过JQUERY-EASYUI 的VIEW接收参数树形查询SQL语句
        /// </summary>
        public string getTreeQuery(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(FamiliarDict));
            string parentId = PageHelper.GetParameter(request, "parentId");
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int limit = PageHelper.getIntParameter(request, "rows");
            // Same paging path as Query but without its range check, so page and rows reach
            // PageGet as computed.
            int allCount = this.Count(where);
            DataSet ds = this.PageGet(page, limit, where.ToString(false), "");
            return JsonBuilder.ConvertJQuery(ds.Tables[0], allCount);            
        }

        #endregion
        
        //单例设计模式
        private static FamiliarManager instance = null;
        public static FamiliarManager Instance
        {
            get { return FamiliarManager.getInstance(); }
        }
        /// <summary>
        /// Creates one FamiliarManager on first use; Instance returns that same object.
        /// </summary>
        public static FamiliarManager getInstance()
        {
            if (instance == null)
            {
                instance = new FamiliarManager();
            }
            return instance;
        }
        public FamiliarManager()
		{

		}
		//构造函数结束


        #region 读取数据
        public DataSet GetDataSet()
        {
            // An empty filter returns every row.
            return GetDataSet("");
        }

        public CloudPublish.Model.FamiliarList GetList()
        {
            return GetList("");
        }




        #endregion


        #region 检测是否满足添加删除修改的条件
        /// <summary>
        /// 在添加数据之前调用的函数，如果该函回返错误，则添加数据将失败
        /// </summary>
        public dorvara.Common.Result AddCheck(CloudPublish.Model.Familiar model)
        {
            // Returns success for any model; AddEntity runs CheckData rather than this method.
            dorvara.Common.Result result = new dorvara.Common.Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 在保存数据之前调用的函数，如果该函回返错误，则保存数据将失败
        /// </summary>
        public dorvara.Common.Result CheckData(CloudPublish.Model.Familiar model)
        {
            // Returns success for any model; a failing Result here would stop AddEntity and
            // UpdateEntity before any SQL runs.
            dorvara.Common.Result result = new dorvara.Common.Result();
            result.returnResult = true;
            return result;
        }

        #endregion


        #region 添加删除修改数据

        /// <summary>
        /// 添加一条记录
        /// </summary>
        public dorvara.Common.Result AddEntity(CloudPublish.Model.Familiar model)
        {
            // Validation comes first; a failing check is returned unchanged and no insert is
            // attempted.
            dorvara.Common.Result result = this.CheckData(model);
            if (result.returnResult == false)
            {
                return result;
            }
            // Insert's boolean becomes the Result with a fixed success or failure message.
            if (this.Insert(model))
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
        /// 更新一条记录
        /// </summary>
        public dorvara.Common.Result UpdateEntity(CloudPublish.Model.Familiar model)
        {
            dorvara.Common.Result result = this.CheckData(model);
            if (result.returnResult == false)
            {
                return result;
            }
            if (this.Update(model))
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
        /// 从数据库中删除一个或多个子
        /// </summary>
        /// <param name="keyIds">多个ID用逗号分开</param>
        public dorvara.Common.Result DeleteEntity(string keyIds)
        {
            dorvara.Common.Result result = new dorvara.Common.Result();
            // keyIds is split on commas and each key is deleted by its own statement; the first
            // failure stops the loop and returns 删除失败, and keys deleted before it stay deleted, so
            // "a,b,c" with b failing removes only a.
            string[] ids = keyIds.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                if (this.Delete(ids[i]) == false)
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


        #region 载入树

        /// <summary>
        /// 根据父节点，加载树
        /// </summary>
        /// <param name="parentId"></param>
        public DataSet LoadTree(string parentId)
        {
            return null;
        }
        #endregion
    }
}
