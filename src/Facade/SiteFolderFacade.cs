/*
 * Handles site folder requests by delegating to the shared SiteFolderManager: grid setup,
 * querying, adding, editing, deleting, loading and a JSON tree. Folders with an empty or null
 * siteFolder_UserId form the management set, and folders with a user id belong to that user;
 * GetList(HttpRequest) chooses between the two. Edits load the stored folder, overlay request
 * values and update it, while adds assign a new Guid after binding. One instance is created lazily
 * and returned by getInstance.
 */
using System;
using System.Text;
using System.Web;
using System.Data;
using CloudPublish.Manager;
using dorvara.http;
using dorvara.ext;
using dorvara.data.sql;
using CloudPublish.Model;
using CloudPublish.Dict;
using Dorvara.Facade;
using dorvara.Common;
using dorvara.Json;

namespace CloudPublish.Facade {
    public class SiteFolderFacade {

        /**
         * 静态实例
         */
        private static SiteFolderFacade instance = null;
        /// <summary>
        /// Obtained when the single instance is built and reused for every call.
        /// </summary>
        private SiteFolderManager manager = SiteFolderManager.getInstance();


        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards.
        /// </summary>
        public static SiteFolderFacade getInstance() {
            if (instance == null) {
                instance = new SiteFolderFacade();
            }
            return instance;
        }

        public string getFieldList() {
            Fields fields = new Fields();
            fields.Add("siteFolder_Id");
            fields.Add("siteFolder_Name");
            fields.Add("siteFolder_UserId");
            fields.Add("siteFolder_CreateTime");
            return fields.ToString();
        }

        /**
         * 产生表格控件
         */
        public ExtGridPanel Grid(string divId) {
            ExtGridPanel grid = new ExtGridPanel("gridcpp_SiteFolder", divId, divId, "");
            ExtGridColumns columns = grid.columnSet;
            columns.AddColumn("", "siteFolder_Id", 100, true, true);
            columns.AddColumn("分类名称", "siteFolder_Name", 100, true);
            columns.AddColumn("用户", "siteFolder_UserId", 100, true);
            columns.AddColumn("创建时间", "siteFolder_CreateTime", 100, true);




            return grid;
        }

        public string Query(HttpRequest request) {
            //获取请求参数
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(SiteFolderDict));

            // The condition comes from request parameters that match SiteFolderDict columns, and
            // the first table is returned as JSON.
            DataSet dataSet = manager.GetDataSet(where.ToString());

            return JsonBuilder.Convert(dataSet.Tables[0]);
        }



        public string Delete(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            return manager.DeleteEntity(id).getJsonMessage();
        }



        public string Edit(HttpRequest request) {
            // 考虑从把读和更新放在一起的情况。
            String keyValue = PageHelper.GetParameter(request, "id");
            // Loading first keeps stored values for fields the request omits; an unknown id
            // returns a failure message and nothing is written.
            SiteFolder folder = manager.Load(keyValue);
            if (folder == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            folder = (SiteFolder)ReflectionObject.GetModel(folder, folder.GetType(), request);
            return manager.UpdateEntity(folder).getJsonMessage();
        }

        public string Add(HttpRequest request) {
            // 考虑从把读和更新放在一起的情况。
            SiteFolder folder = new SiteFolder();
            folder = (SiteFolder)ReflectionObject.GetModel(folder, folder.GetType(), request);
            // Assigned after binding, so an id sent in the request cannot replace the generated
            // one.
            folder.Id = Guid.NewGuid().ToString();
            return manager.AddEntity(folder).getJsonMessage();
        }


        #region 树
        /**
         * 加载菜单树
         */
        public string LoadTree(string parentId) {
            DataSet data = null;
            // "root" stands for the top level and is turned into an empty parent id; both branches
            // build tree JSON with siteFolder_Name as the text, siteFolder_Id as the id and
            // clientIcon as the icon field.
            if (parentId.Equals("root")) {
                parentId = "";
                data = manager.LoadTree("");
                return JSONTreeBuilder.convert(data, "siteFolder_Name", "siteFolder_Id", "clientIcon");
            }
            else {
                data = manager.LoadTree(parentId);
                return JSONTreeBuilder.convert(data, "siteFolder_Name", "siteFolder_Id", "clientIcon");
            }
        }
        #endregion



        #region 基础接口
        /*
         * 查询列表
         */
        public SiteFolderList GetList(QueryBuilder where) {
            return manager.GetList(where);
        }
        public SiteFolderList GetList(String where) {
            return manager.GetList(where);
        }

        /// <summary>
        /// 获取所有不属于客户端的分类
        /// 该分类拥有权限编辑里面的网站，和使用权限
        /// 
        /// 附加原因：
        /// 发布页面和账号管理是两种不同的分类。
        /// 为网站设定与配置的分类是同一种。
        /// 可通过字段进行获取。
        /// </summary>
        /// <returns></returns>
        public SiteFolderList GetManageList() {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("siteFolder_UserId", "");
            where.OrIsNull("siteFolder_UserId");

            // The condition matches folders whose siteFolder_UserId is an empty string or null,
            // since both mean no owning user.
            return manager.GetList(where);
        }

        /// <summary>
        /// 获取对应用户的分类
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SiteFolderList GetList(HttpRequest request) {
            string userId = PageHelper.GetParameter(request, "UserId");
            QueryBuilder where = new QueryBuilder();

            // An empty UserId parameter returns the management folders instead of filtering by
            // user.
            if (userId == "") {
                return GetManageList();
            }

            where.AddQuery("siteFolder_UserId", userId);

            return manager.GetList(where);
        }


        public String Load(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");

            SiteFolder folder = SiteFolderManager.getInstance().Load(id);

            // Empty string when no folder has that id.
            return folder == null ? "" : folder.toJSON();
        }

        public SiteFolder Load(String id) {
            return manager.Load(id);
        }
        #endregion

    }
}
