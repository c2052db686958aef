/*
 * Serves familiar-group records to the web layer on top of FamiliarGroupDAL. It turns request
 * parameters into queries and returns jQuery-style JSON or Result messages. Listing comes in two
 * forms: Query pages with PageGet using a zero-based page, while SortQuery pages with GetPage and
 * allows sorting only by a known column. Adds, edits and deletes go through AddEntity,
 * UpdateEntity and DeleteEntity, which wrap the DAL calls in a Result with a message. One shared
 * instance is reached through getInstance or Instance.
 */
using System;
using System.Linq;
using System.Reflection;
using CloudPublish.Dict;
using CloudPublish.Model;
using dorvara.data.sql;
using dorvara.http;
using dorvara.Common;
using dorvara.jquery;
using System.Data;
using dorvara.Json;
using System.Web;
using CloudPublish.DAL;

namespace CloudPublish.Manager {
    public class FamiliarGroupManager : FamiliarGroupDAL {

        public string Query(HttpRequest request) {
            QueryBuilder qb = ReflectionObject.GetQuery(request, typeof(FamiliarGroupDict));
            // The client's page number is one-based; subtracting one gives the index that PageGet
            // expects. For example, page=3 becomes 2.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            // Paging applies only with a positive row count and a client page of at least one;
            // otherwise every matching row is returned without a total.
            if (rows > 0 && page >= 0) {
                // The total is counted with the same conditions as the page, so the client can
                // work out the number of pages.
                int total = this.Count(qb);
                DataSet ds = this.PageGet(page, rows, qb.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds.Tables[0], total);
            }
            DataSet data = this.GetDataSet(qb.ToString());

            return JsonBuilder.ConvertJQuery(data.Tables[0]);
        }

        public string SortQuery(HttpRequest request) {
            string tableName = TableName;
            string sortStr = "Group_Name";
            // Passed to GetPage unchanged, unlike Query, which subtracts one before calling
            // PageGet.
            int currentPage = PageHelper.getIntParameter(request, "page");
            int pageSize = PageHelper.getIntParameter(request, "rows");
            string sort = PageHelper.GetParameter(request, "sort");
            string order = PageHelper.GetParameter(request, "order");
            // A client sort is used only when the column equals a FamiliarGroupDict constant and
            // the order is asc or desc, because the text is joined directly into the sort string
            // of the query. Anything else, including a missing parameter, keeps the Group_Name
            // default. For example, order=DESC is accepted, but order=down falls back to the
            // default.
            if (sort != String.Empty && order != String.Empty && IsSortColumn(sort) && IsSortOrder(order)) {
                sortStr = sort + " " + order;
            }
            QueryBuilder qb = ReflectionObject.GetQuery(request, typeof(FamiliarGroupDict));
            DataSet ds = null;
            int totalRecords = 0;
            if (pageSize > 0) {
                ds = this.GetPage(tableName, " * ", qb.ToString(false), sortStr, pageSize, currentPage, out totalRecords);
                return JsonBuilder.ConvertJQuery(ds.Tables[0], totalRecords);
            }
            // Without paging, the sort is attached to the query builder instead and all rows are
            // returned.
            qb.setOrderBy(sortStr);
            ds = this.GetDataSet(qb.ToString());
            return JsonBuilder.ConvertJQuery(ds.Tables[0]);
        }

        private static bool IsSortColumn(string name) {
            // Only const fields whose string value matches count, and the match ignores case.
            foreach (FieldInfo field in typeof(FamiliarGroupDict).GetFields(BindingFlags.Public | BindingFlags.Static)) {
                if (field.IsLiteral && String.Equals(field.GetValue(null) as string, name, StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }
            return false;
        }

        private static bool IsSortOrder(string order) {
            return String.Equals(order, "asc", StringComparison.OrdinalIgnoreCase)
                || String.Equals(order, "desc", StringComparison.OrdinalIgnoreCase);
        }

        public string Delete(HttpRequest request) {
            // The id parameter may list several keys separated by commas; see DeleteEntity.
            string id = PageHelper.GetParameter(request, "id");
            return this.DeleteEntity(id).getJQueryMessage();
        }

        public string Edit(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            FamiliarGroup model = this.Load(id);
            model = (FamiliarGroup) (ReflectionObject.GetModel(model, model.GetType(), request));
            return this.UpdateEntity(model).getJQueryMessage();
        }

        public string Add(HttpRequest request) {
            FamiliarGroup model = new FamiliarGroup();
            model = (FamiliarGroup) (ReflectionObject.GetModel(model, model.GetType(), request));
            return this.AddEntity(model).getJQueryMessage();
        }

        /// <summary>
        /// 获得一棵JQueryTree树
        /// </summary>
        public string getjQueryTree(string id, string rootName) {
            DataSet ds = this.LoadTree(id);
            JQueryTreeBuilder builder = new JQueryTreeBuilder();
            builder.isPutoutItem = false;
            builder.IdField = "Group_Id";
            builder.NameFiled = "";
            builder.rootId = id;
            return builder.ToString(ds, rootName);
        }

        /// <summary>
        /// 获得一棵EasyUI Tree
        /// </summary>
        public string getTreeQuery(HttpRequest request) {
            QueryBuilder qb = ReflectionObject.GetQuery(request, typeof(FamiliarGroupDict));
            string parentId = PageHelper.GetParameter(request, "parentId");
            // Unlike Query, paging is always applied here, with no check on rows or page.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");

            int total = this.Count(qb);
            DataSet ds = this.PageGet(page, rows, qb.ToString(false), "");
            return JsonBuilder.ConvertJQuery(ds.Tables[0], total);
        }

        public static FamiliarGroupManager Instance {
            get {
                return getInstance();
            }
        }

        /// <summary>
        /// Lazily creates the shared manager on the first call; Instance returns the same object.
        /// </summary>
        public static FamiliarGroupManager getInstance() {
            if (instance == null) {
                instance = new FamiliarGroupManager();
            }
            return instance;
        }

        public FamiliarGroupManager() {
        }

        public DataSet GetDataSet() {
            return this.GetDataSet("");
        }

        public FamiliarGroupList GetList() {
            return this.GetList("");
        }

        public Result AddCheck(FamiliarGroup model) {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// Accepts every model, so AddEntity and UpdateEntity fail only when the DAL's Insert or
        /// Update returns false.
        /// </summary>
        public Result CheckData(FamiliarGroup model) {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        public Result AddEntity(FamiliarGroup model) {
            Result result = this.CheckData(model);
            if (!result.returnResult) {
                return result;
            }
            if (this.Insert(model)) {
                result.returnResult = true;
                result.returnMessage = "添加成功";
            }
            else {
                result.returnResult = false;
                result.returnMessage = "添加失败";
            }
            return result;
        }

        public Result UpdateEntity(FamiliarGroup model) {
            Result result = this.CheckData(model);
            if (!result.returnResult) {
                return result;
            }
            if (this.Update(model)) {
                result.returnResult = true;
                result.returnMessage = "保存成功";
            }
            else {
                result.returnResult = false;
                result.returnMessage = "保存失败";
            }
            return result;
        }

        /// <summary>
        /// Deletes each comma-separated key in turn and stops at the first failure; keys deleted
        /// before it stay deleted. For example, 'a,b,c' with b failing removes a, leaves c in place
        /// and reports failure.
        /// </summary>
        public Result DeleteEntity(string keyIds) {
            Result result = new Result();
            string[] ids = keyIds.Split(',');
            for (int i = 0; i < ids.Length; i++) {
                if (!this.Delete(ids[i])) {
                    result.returnMessage = "删除失败";
                    result.returnResult = false;
                    return result;
                }
            }
            result.returnResult = true;
            result.returnMessage = "删除成功";
            return result;
        }

        public DataSet LoadTree(string parentId) {
            return null;
        }

        private static FamiliarGroupManager instance = null;
    }
}
