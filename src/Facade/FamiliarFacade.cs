/*
 * Turns HTTP requests about Familiar records into calls on the shared FamiliarManager and returns
 * JSON strings, plus a field list and Ext grid columns for the Familiar_ columns. Queries build
 * their condition from request values matched against FamiliarDict. Add and Edit bind request
 * values onto a model with ReflectionObject.GetModel before saving. Edit loads the stored record
 * before binding, while Add starts from a new model and sets its own Id and CreateTime.
 */
using System;
using System.Text;
using System.Web;
using System.Data;

using dorvara.http;
using dorvara.jquery;
using CloudPublish.Dict;
using CloudPublish.Model;
using CloudPublish.Manager;
using dorvara.data.sql;
using dorvara.ext;

namespace CloudPublish.Facade
{
    /// <summary>
    /// FamiliarFacade 外观模式
    /// 用来构件Ajax
    /// 与源代码接近的一级 构件请求和响应操作 规定服务器上下文以及HttpRequest的保存格式等
    /// </summary>
    public class FamiliarFacade
    {
        /// <summary>
        /// Each facade instance takes the manager from FamiliarManager.getInstance() when it is
        /// constructed.
        /// </summary>
        private FamiliarManager manager = FamiliarManager.getInstance();
        private static FamiliarFacade instance = null;
        /// <summary>
        /// 静态实例化方式
        /// </summary>
        /// <returns></returns>
        public static FamiliarFacade getInstance()
        {
            // Created on the first call and reused by every later call.
            if (instance == null)
            {
                instance = new FamiliarFacade();
            }
            return instance;
        }

        #region handle ext

        public string getFieldList()
        {

            // Lists the same seven columns the grid shows, in the same order.
            dorvara.data.sql.Fields fields = new global::dorvara.data.sql.Fields();
            fields.Add("Familiar_Id");
            fields.Add("Familiar_BindField");
            fields.Add("Familiar_Label");
            fields.Add("Familiar_LabelCode");
            fields.Add("Familiar_IdCode");
            fields.Add("Familiar_GroupId");
            fields.Add("Familiar_CreateTime");
            return fields.ToString();
        }

        public ExtGridPanel Grid(string divId)
        {
            // divId is passed both as the second and the third constructor argument.
            ExtGridPanel grid = new ExtGridPanel("gridcpp_Site",divId,divId,"");
            ExtGridColumns gridcolumn = grid.columnSet;
            //添加列
            gridcolumn.AddColumn("编号", "Familiar_Id", 100, true, true);
            gridcolumn.AddColumn("绑定值", "Familiar_BindField", 100, true);
            gridcolumn.AddColumn("标签名", "Familiar_Label", 100, true);
            gridcolumn.AddColumn("标签样式", "Familiar_LabelCode", 100, true);
            gridcolumn.AddColumn("标签唯一Id", "Familiar_IdCode", 100, true);
            gridcolumn.AddColumn("所属页面", "Familiar_GroupId", 100, true);
            gridcolumn.AddColumn("创建时间", "Familiar_CreateTime", 100, true);

            return grid;
        }
        /// <summary>
        /// 执行查询
        /// </summary>
        public string Query(HttpRequest request)
        {
            // Request values are turned into a condition only for names known to FamiliarDict, and
            // the full result is converted without paging or a total.
            QueryBuilder querybuilder = ReflectionObject.GetQuery(request, typeof(FamiliarDict));
            DataSet dataset = manager.GetDataSet(querybuilder.ToString());
            return dorvara.Json.JsonBuilder.Convert(dataset.Tables[0]);
        }

        /// <summary>
        /// 返回json
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string QueryJson(HttpRequest request)
        {
            // Passes an empty condition to the manager; nothing from the request is read.
            DataSet dataset = manager.GetDataSet("");
            return dorvara.Json.JsonBuilder.Convert(dataset.Tables[0]);
        }

        public string Delete(HttpRequest request)
        {
            // The raw id parameter goes to the manager unchanged, and its Result becomes the JSON
            // reply.
            string keyIds = PageHelper.GetParameter(request, "id");
            return manager.DeleteEntity(keyIds).getJsonMessage();
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Edit(HttpRequest request)
        {
            string keyId = PageHelper.GetParameter(request, "id");

            // Loads the stored record first, so fields absent from the request keep their saved
            // values after binding; an unknown id returns a failure message without updating.
            CloudPublish.Model.Familiar model = FamiliarManager.getInstance().Load(keyId);
            if (model == null) return new dorvara.Common.Result { returnMessage = "保存失败" }.getJsonMessage();
            model = (Familiar)ReflectionObject.GetModel(model, model.GetType(), request);
            return manager.UpdateEntity(model).getJsonMessage();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(HttpRequest request)
        {
            CloudPublish.Model.Familiar model = new CloudPublish.Model.Familiar();
            // Request values are bound first; Id and CreateTime are set afterwards, so whatever
            // the request held for them is overwritten by a new Guid and the server's local time.
            model = (Familiar)ReflectionObject.GetModel(model, model.GetType(), request);
            model.Id = System.Guid.NewGuid().ToString();
            model.CreateTime = System.DateTime.Now.ToString();
            return manager.AddEntity(model).getJsonMessage();
        }
        #endregion

        #region handle entity

        public FamiliarList GetListByGroupId(HttpRequest request)
        {
            // The groupid request parameter becomes a Familiar_GroupId equality condition in the
            // string overload.
            string groupId = PageHelper.GetParameter(request, "groupid");

            return GetListByGroupId(groupId);
        }

        public FamiliarList GetListByGroupId(string groupId)
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Familiar_GroupId", groupId);

            return manager.GetList(where);
        }

        public FamiliarList GetList(QueryBuilder where)
        {
            return manager.GetList(where);
        }

        public FamiliarList GetList()
        {
            // Restricts the list to rows with Familiar_IsValid equal to 1.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Familiar_IsValid", 1);
            return manager.GetList(where);
        }

        public string Load(HttpRequest request)
        {
            string keyId = PageHelper.GetParameter(request,"id");
            Familiar model = manager.Load(keyId);

            // Returns null rather than an empty JSON string when no record has the id.
            if (null != model)
            {
                return model.toJSON();
            }
            else
            {
                return null;
            }
        }

        public CloudPublish.Model.Familiar Load(string id)
        {
            return manager.Load(id);
        }

        #endregion
    }
}
