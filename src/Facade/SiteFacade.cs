/*
 * Turns site requests into calls on the shared SiteManager and mostly answers with JSON text,
 * Result objects or site lists. Edits load the stored site, overlay request values by reflection
 * and save it; adds bind a new site and then assign a fresh Guid and creation time. Folder moves
 * and folder listings filter on site_FolderId, and some list reads also fill each site's login
 * account name from SiteAccountFacade. One lazily created instance is shared through getInstance
 * and keeps the manager it obtained when built.
 */
using System;
using System.Linq;
using System.Text;
using Dorvara.Facade;
using System.Web;
using dorvara.http;
using dorvara.data.sql;
using CloudPublish.Dict;
using CloudPublish.Manager;
using System.Data;
using dorvara.ext;
using dorvara.Common;
using CloudPublish.Model;
using dorvara.Json;

namespace CloudPublish.Facade {
    public class SiteFacade : FacadeBase {

        /**
         * 静态实例
         */
        private static SiteFacade instance = null;
        /// <summary>
        /// Obtained once when the single facade instance is built, so every call goes through that
        /// same manager.
        /// </summary>
        private SiteManager manager = SiteManager.getInstance();


        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards.
        /// </summary>
        public static SiteFacade getInstance() {
            if (instance == null) {
                instance = new SiteFacade();
            }
            return instance;
        }


        /// <summary>
        /// Also names site_LoginUrl, site_PublishUrl and site_RegisterUrl, which the grid below
        /// does not show.
        /// </summary>
        public string getFieldList() {
            Fields fields = new Fields();
            fields.Add("site_Id");
            fields.Add("site_Name");
            fields.Add("site_Url");
            fields.Add("site_Info");
            fields.Add("site_UserId");
            fields.Add("site_CreateTime");
            fields.Add("site_FolderId");
            fields.Add("site_LoginUrl");

            fields.Add("site_PublishUrl");
            fields.Add("site_RegisterUrl");
            return fields.ToString();
        }

        /**
         * 产生表格控件
         */
        public ExtGridPanel Grid(string divId) {
            ExtGridPanel grid = new ExtGridPanel("gridcpp_Site", divId, divId, "");
            ExtGridColumns columns = grid.columnSet;
            columns.AddColumn("", "site_Id", 100, true, true);
            columns.AddColumn("", "site_Name", 100, true);
            columns.AddColumn("", "site_Url", 200, true);
            columns.AddColumn("", "site_Info", 100, true);
            columns.AddColumn("", "site_UserId", 100, true);
            columns.AddColumn("", "site_CreateTime", 100, true);
            columns.AddColumn("", "site_FolderId", 100, true);



            return grid;
        }

        public string Query(HttpRequest request) {
            //获取请求参数
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(SiteDict));

            // The condition is built from request parameters that match the column names in
            // SiteDict, and the first table of the result becomes JSON.
            DataSet dataSet = manager.GetDataSet(where.ToString());

            return JsonBuilder.Convert(dataSet.Tables[0]);
        }

        public string QueryJson(HttpRequest request) {
            // An empty condition reads every site.
            DataSet dataSet = manager.GetDataSet("");

            return JsonBuilder.Convert(dataSet.Tables[0]);
        }


        public string Delete(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            return manager.DeleteEntity(id).getJsonMessage();
        }



        public string Edit(HttpRequest request) {
            // 考虑从把读和更新放在一起的情况。
            String keyValue = PageHelper.GetParameter(request, "id");
            // Loading first lets fields absent from the request keep their stored values after the
            // reflection overlay; an unknown id returns a failure message and nothing is saved.
            Site site = manager.Load(keyValue);
            if (site == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            site = (Site)ReflectionObject.GetModel(site, site.GetType(), request);
            return manager.SaveEntity(site).getJsonMessage();
        }

        public string Add(HttpRequest request) {
            // 考虑从把读和更新放在一起的情况。
            Site site = new Site();
            site = (Site)ReflectionObject.GetModel(site, site.GetType(), request);
            // Id and CreateTime are set after binding, so any values the request sent for them are
            // overwritten; CreateTime is the server's local time, formatted by the current
            // culture.
            site.Id = Guid.NewGuid().ToString();
            site.CreateTime = DateTime.Now.ToString();

            return manager.AddEntity(site).getJsonMessage();
        }

        /// <summary>
        /// 获取用户分类下的站点
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public SiteList GetListByFolderId(string folderId) {
            QueryBuilder builder = new QueryBuilder();
            // Matches only sites whose site_FolderId equals folderId exactly.
            builder.AddQuery("site_FolderId", folderId);

            return GetList(builder);
        }


        /// <summary>
        /// 获取用户分类下的站点。
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public SiteList GetListByFolderId(string folderId, string field) {
            QueryBuilder builder = new QueryBuilder();
            builder.AddQuery("site_FolderId", folderId);

            // Unlike the single-argument overload, the returned sites also have SiteLoginName
            // filled in.
            return GetListIncludeExtensionField(builder, field);
        }

        /// <summary>
        /// 设置登录账号
        /// </summary>
        /// <param name="list"></param>
        public void SetSiteAccountName(SiteList list) {
            foreach (var site in list) {
                // Makes one account lookup per site, keyed by site id and user id, so the work
                // grows with the length of the list.
                site.SiteLoginName = SiteAccountFacade.getInstance().GetSiteAccountName(site.Id, site.UserId);
            }
        }



        public SiteList GetListIncludeExtensionField( string field) {
            QueryBuilder builder = new QueryBuilder();
            // An empty condition means all sites.
            return GetListIncludeExtensionField(builder,  field);
        }
        public SiteList GetListIncludeExtensionField(QueryBuilder where,string field) {
            SiteList list = manager.GetList(where);
            SetSiteAccountName(list);
            return list;
        }

        public SiteList GetList(QueryBuilder where) {
            return manager.GetList(where);
        }
        public SiteList GetList(String where) {
            return manager.GetList(where);
        }

        public String Load(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");

            Site site = SiteManager.getInstance().Load(id);

            // Returns an empty string, not JSON, when no site has that id.
            return site == null ? "" : site.toJSON();
        }

        public Site Load(String id) {
            return manager.Load(id);
        }

        public Result Cut(string ids, string folderId) {
            Result result = new Result();
            // Example: ids "a,b," splits into three entries; a and b move if they exist, and the
            // empty last entry loads no site and is skipped.
            string[] arr = ids.Split(',');
            for (int i = 0; i < arr.Length; i++) {
                Site model = manager.Load(arr[i]);
                // 已删除的网站或末尾逗号留下的空编号不移动
                if (model == null) {
                    continue;
                }
                model.FolderId = folderId;
                // Each site is saved separately; a failed save stops the loop and returns that
                // failure, while sites saved before it stay moved.
                result = manager.SaveEntity(model);
                if (!result.returnResult) {
                    return result;
                }
            }
            // If no id matched a site, this is still the default Result created at the start.
            return result;
        }

        public Result Cut(HttpRequest request) {
            string ids = PageHelper.GetParameter(request, "ids");
            string folderId = PageHelper.GetParameter(request, "folderId");
            return Cut(ids, folderId);
        }

        public Result Count() {
            QueryBuilder builder = new QueryBuilder();

            int count = manager.Count(builder);

            // An empty condition counts every site, and the count travels as text in
            // returnMessage.
            return new Result() { returnResult=true, returnMessage= count+""};
        }

    }
}
