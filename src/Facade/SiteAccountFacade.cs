/*
 * Turns HTTP requests into reads and writes of site accounts, hands storage to SiteAccountManager
 * and replies with JSON. Request parameters are mapped onto SiteAccount objects by reflection, and
 * query conditions are built from the SiteAccountDict columns. An account is identified by the
 * pair of site id and user id: LoadEntity looks it up by that pair and inserts a blank account
 * when none exists. Save and Load(HttpRequest) both build on LoadEntity.
 */
using System;
using System.Text;
using CloudPublish.Manager;
using dorvara.http;
using CloudPublish.Dict;
using dorvara.Common;
using dorvara.jquery;
using CloudPublish.Model;
using System.Web;
using dorvara.data.sql;
using dorvara.ext;
using System.Data;
using dorvara.Json;

namespace CloudPublish.Facade {
    public class SiteAccountFacade {

        /// <summary>
        /// The manager is obtained once, when the facade is created; Query, QueryJson and GetList
        /// use this field.
        /// </summary>
        SiteAccountManager manager = SiteAccountManager.getInstance();

        private static SiteAccountFacade instance = null;
        /// <summary>
        /// Lazily creates the single shared facade on first use.
        /// </summary>
        public static SiteAccountFacade getInstance() {
            if (instance == null) {
                instance = new SiteAccountFacade();
            }
            return instance;
        }

        /// <summary>
        /// Lists the six SiteAccount columns in table order and returns the Fields object's string
        /// form of them.
        /// </summary>
        public string getFieldList() {
            Fields fields = new Fields();
            fields.Add("SiteAccount_Id");
            fields.Add("SiteAccount_LoginName");
            fields.Add("SiteAccount_Password");
            fields.Add("SiteAccount_SiteId");
            fields.Add("SiteAccount_UserId");
            fields.Add("SiteAccount_Remark");
            return fields.ToString();
        }

        public ExtGridPanel Grid(string divId) {
            ExtGridPanel grid = new ExtGridPanel("gridcpp_Site", divId, divId, "");
            ExtGridColumns column = grid.columnSet;

            column.AddColumn("", "SiteAccount_Id", 100, true, true);
            column.AddColumn("", "SiteAccount_LoginName", 100, true);
            column.AddColumn("", "SiteAccount_Password", 100, true);
            column.AddColumn("", "SiteAccount_SiteId", 100, true);
            column.AddColumn("", "SiteAccount_UserId", 100, true);
            column.AddColumn("", "SiteAccount_Remark", 100, true);

            return grid;
        }

        /// <summary>
        /// Builds the conditions from request parameters that match SiteAccountDict columns and
        /// returns the first result table as JSON.
        /// </summary>
        public string Query(HttpRequest request) {
            QueryBuilder qb = ReflectionObject.GetQuery(request, typeof(SiteAccountDict));
            DataSet ds = this.manager.GetDataSet(qb.ToString());
            return JsonBuilder.Convert(ds.Tables[0]);
        }
        public string QueryJson(HttpRequest request) {
            // An empty condition string selects every row.
            DataSet ds = manager.GetDataSet("");
            return JsonBuilder.Convert(ds.Tables[0]);
        }

        public string Delete(HttpRequest request) {
            String id = PageHelper.GetParameter(request, "id");
            return SiteAccountManager.getInstance().DeleteEntity(id).getJsonMessage();
        }

        public string Edit(HttpRequest request) {
            String id = PageHelper.GetParameter(request, "id");
            SiteAccount model = SiteAccountManager.getInstance().Load(id);
            // When no account has the given id, nothing is written and a save-failed message is
            // returned.
            if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            model = (SiteAccount)ReflectionObject.GetModel(model, model.GetType(), request);
            return SiteAccountManager.getInstance().UpdateEntity(model).getJsonMessage();
        }

        public string Add(HttpRequest request) {
            SiteAccount model = new SiteAccount();
            model = (SiteAccount)ReflectionObject.GetModel(model, model.GetType(), request);
            // The Id is assigned after the mapping, so any id sent in the request is replaced by a
            // new GUID.
            model.Id = Guid.NewGuid().ToString();
            return SiteAccountManager.getInstance().AddEntity(model).getJsonMessage();
        }

        public string Save(HttpRequest request) {
            // LoadEntity inserts a blank account when none exists for the SiteId and UserId pair,
            // so the update that follows fills in that new record from the request.
            SiteAccount model = this.LoadEntity(request);
            if (model == null) {
                model = new SiteAccount();
                model.Id = Guid.NewGuid().ToString();
                return SiteAccountManager.getInstance().AddEntity(model).getJsonMessage();
            }
            model = (SiteAccount)ReflectionObject.GetModel(model, model.GetType(), request);
            return SiteAccountManager.getInstance().UpdateEntity(model).getJsonMessage();
        }

        public SiteAccountList GetList(QueryBuilder where) {
            return manager.GetList(where);
        }
        public SiteAccountList GetList(string where) {
            return manager.GetList(where);
        }

        // ****自定义代码开始*****
        public SiteAccount LoadEntity(HttpRequest request) {
            // The parameter names here are SiteId and UserId, not the column names that Query
            // uses.
            String siteId = dorvara.http.PageHelper.GetParameter(request, "SiteId");
            String userId = dorvara.http.PageHelper.GetParameter(request, "UserId");
            SiteAccount model = this.Load(siteId, userId);
            // Reading creates data: a missing pair is inserted as a new account with only Id,
            // UserId and SiteId set, and the result of the insert is not checked.
            if (model == null) {
                model = new SiteAccount();
                model.Id = Guid.NewGuid().ToString();
                model.UserId = userId;
                model.SiteId = siteId;
                SiteAccountManager.getInstance().AddEntity(model);
            }
            return model;
        }


        /// <summary>
        /// Because it goes through LoadEntity, this read also inserts a record when the pair is
        /// new.
        /// </summary>
        public string Load(HttpRequest request) {
            SiteAccount model = LoadEntity(request);
            return model == null ? "" : model.toJSON();
        }


        public SiteAccount Load(String SiteId, String UserId) {
            QueryBuilder qb = new QueryBuilder();
            qb.AddQuery("SiteAccount_SiteId", SiteId);
            qb.AddQuery("SiteAccount_UserId", UserId);
            // Both conditions must match; the entity returned is whatever the manager's QueryLoad
            // gives for that query.
            return SiteAccountManager.getInstance().QueryLoad(qb);
        }

        /// <summary>
        /// Unlike LoadEntity, this creates nothing and returns null when the pair has no account.
        /// </summary>
        public String GetSiteAccountName(String siteId, String userId) {
            SiteAccount model = this.Load(siteId, userId);
            if (model != null) {
                return model.LoginName;
            }
            return null;
        }



        // ****自定义代码结束*****

    }
}
