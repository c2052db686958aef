/*
 * Serves InfoFolder records over HTTP on top of InfoFolderDAL, in the same pattern as
 * ExtensionFieldManager. Request fields described by InfoFolderDict become a QueryBuilder, results
 * go back as jQuery-style JSON, and adds and edits pass through CheckData before the DAL Insert or
 * Update. One lazily created static instance is shared through getInstance and Instance(). Deletes
 * take a comma-separated id list and stop at the first key that fails.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using dorvara;
using dorvara.data.sql;
using dorvara.data;
using dorvara.ext;
using dorvara.http;
using dorvara.jquery;
using dorvara.Common;
using dorvara.Json;
using CloudPublish.Model;
using CloudPublish.DAL;

namespace CloudPublish.Manager {
    /// <summary>
    /// 文件夹(InfoFolderManager)。<br/>
    /// </summary>
    public class InfoFolderManager : InfoFolderDAL {
        public String Query(HttpRequest request) {
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.InfoFolderDict));
            // The one-based page becomes zero-based; page=3 with rows=10 passes start 2 and limit
            // 10 with a total, while rows of 0 or less or page of 0 or less return the whole
            // filtered set without paging.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            if (!(rows <= 0 || page < 0)) {
                int total = this.Count(query);
                DataSet ds = this.PageGet(page, rows, query.ToString(false), "");
                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], total);
            } else {
                DataSet ds = this.GetDataSet(query.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }
        public String Delete(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            return this.DeleteEntity(id).getJQueryMessage();
        }

        public String Edit(HttpRequest request) {
            String id = PageHelper.GetParameter(request, "id");
            InfoFolder entity = this.Load(id);
            // Load returns null for an unknown id, and then entity.GetType() throws, so the id
            // must name an existing folder.
            entity = (InfoFolder)ReflectionObject.GetModel(entity, entity.GetType(), request);
            return this.UpdateEntity(entity).getJQueryMessage();
        }

        public String Add(HttpRequest request) {
            InfoFolder entity = new InfoFolder();
            entity = (InfoFolder)ReflectionObject.GetModel(entity, entity.GetType(), request);
            // No id is assigned here, unlike the FamiliarGroup facade, so the key is whatever the
            // request mapping sets.
            return this.AddEntity(entity).getJQueryMessage();
        }

        public String LoadJqueryTree(string id, string rootName) {
            // LoadTree returns null, so the tree builder receives a null DataSet.
            DataSet ds = this.LoadTree(id);
            JQueryTreeBuilder builder = new JQueryTreeBuilder();
            builder.isPutoutItem = false;
            builder.IdField = "infoFolder_Id";
            builder.NameFiled = "";
            builder.rootId = id;
            return builder.ToString(ds, rootName);
        }
        public String TreeQuery(HttpRequest request) {
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.InfoFolderDict));
            string parentId = PageHelper.GetParameter(request, "parentId");
            Int32 page = PageHelper.getIntParameter(request, "page") - 1;
            Int32 rows = PageHelper.getIntParameter(request, "rows");
            // Count and PageGet run on the shared instance from getInstance(), not on this object.
            // There is no rows or page guard, so page 0 passes a start of -1.
            int total = getInstance().Count(query);
            DataSet ds = getInstance().PageGet(page, rows, query.ToString(false), "");
            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], total);
        }

        #region
        private static InfoFolderManager instance = null;

        /// <summary>
        /// A method here, where ExtensionFieldManager exposes Instance as a property; both return
        /// the singleton.
        /// </summary>
        public static InfoFolderManager Instance() {
            return getInstance();
        }
        public static InfoFolderManager getInstance() {
            if (instance == null) {
                instance = new InfoFolderManager();
            }
            return instance;
        }
        #endregion

        public InfoFolderManager() { }
        /// <summary>
        /// 返回所有数据
        /// </summary>
        public DataSet GetDataSet() {
            return GetDataSet("");
        }

        /// <summary>
        /// 返回所有数据
        /// </summary>
        public InfoFolderList GetList() {
            return GetList("");
        }

        /// <summary>
        /// 添加前验证
        /// </summary>
        /// <param name="model">实体</param>
        /// <returns>returnresult=true,添加可以进行</returns>
        public Result AddCheck(InfoFolder model) {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 编辑或者添加前验证数据
        /// </summary>
        /// <param name="model">实体</param>
        /// <returns>returnresult=true,编辑或者添加可以进行</returns>
        public Result CheckData(InfoFolder model) {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }
        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="model">实体</param>
        /// <returns>添加结果</returns>
        public Result AddEntity(InfoFolder model) {
            // CheckData returns a passing Result, so the early return is not taken and Insert
            // always runs.
            Result result = CheckData(model);
            if (!result.returnResult) {
                return result;

            }
            //执行sql命令，进行添加实体
            if (Insert(model)) {
                result.returnResult = true;
                result.returnMessage = "添加成功";
            } else {
                result.returnResult = false;
                result.returnMessage = "添加失败";
            }
            return result;
        }
        /// <summary>
        /// 编辑
        /// </summary>
        public Result UpdateEntity(InfoFolder model) {
            Result result = CheckData(model);
            if (!result.returnResult) {
                return result;
            }
            if (Update(model)) {
                result.returnResult = true;
                result.returnMessage = "保存成功";
            } else {
                result.returnResult = false;
                result.returnMessage = "保存失败";
            }
            return result;
        }
        /// <summary>
        /// 删除实体
        /// </summary>
        public Result DeleteEntity(String keyIds) {
            // Keys are deleted one statement at a time in list order; the first failed Delete
            // returns a failure and earlier keys stay deleted. "x,y" with y failing removes x
            // only. Keys are not trimmed and keyIds must not be null.
            Result result = new Result();
            //批量删除，根据“，”来分割id，然后调用dal层的删除
            foreach (string key in keyIds.Split(',')) {
                if (!Delete(key)) {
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
        /// Always null, so LoadJqueryTree has no rows to build from.
        /// </summary>
        public DataSet LoadTree(string parentId) {
            return null;
        }
    }
}
