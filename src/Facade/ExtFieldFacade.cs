/*
 * Exposes extended-field records to web requests: most methods read parameters from the
 * HttpRequest, pass them to the shared ExtFieldManager and return its result as JSON text, a typed
 * list or a model. getFieldList and Grid describe the same six ExtField_ columns in the same
 * order. Edit loads the stored record and overlays request values onto it. Add binds a new record
 * from the request and then assigns its id.
 */
using System;
using System.Text;
using System.Web;
using System.Data;
using CloudPublish.Dict;
using CloudPublish.Model;
using dorvara.data.sql;
using dorvara.ext;
using dorvara.http;
using dorvara.Json;
using CloudPublish.Manager;

namespace CloudPublish.Facade
{
    public class ExtFieldFacade
    {
        /// <summary>
        /// Fetched once per facade, so it lives as long as the shared facade instance.
        /// </summary>
        private ExtFieldManager manager = ExtFieldManager.getInstance();

        private static ExtFieldFacade instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static ExtFieldFacade getInstance()
        {
            if (instance == null)
            {
                instance = new ExtFieldFacade();
            }
            return instance;
        }

        public string getFieldList()
        {
            Fields fields = new Fields();
            fields.Add("ExtField_Id");
            fields.Add("ExtField_Name");
            fields.Add("ExtField_FieldType");
            fields.Add("ExtField_Value");
            fields.Add("ExtField_UserId");
            fields.Add("ExtField_ObjectId");
            return fields.ToString();
        }

        public ExtGridPanel Grid(string divId)
        {
            ExtGridPanel epg = new ExtGridPanel("gridcpp_Site", divId, divId, "");
            ExtGridColumns columns = epg.columnSet;

            columns.AddColumn("Id", "ExtField_Id", 100, true, true);
            columns.AddColumn("字段名", "ExtField_Name", 100, true);
            columns.AddColumn("类型", "ExtField_FieldType", 100, true);
            columns.AddColumn("值", "ExtField_Value", 100, true);
            columns.AddColumn("用户Id", "ExtField_UserId", 100, true);
            columns.AddColumn("对象Id", "ExtField_ObjectId", 100, true);
            return epg;
        }

        public string Query(HttpRequest request)
        {
            // The request parameters are turned into a filter through ExtFieldDict, and only the
            // first table of the result is converted to JSON.
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(ExtFieldDict));
            DataSet ds = manager.GetDataSet(query.ToString());
            return dorvara.Json.JsonBuilder.Convert(ds.Tables[0]);
        }
        public string QueryJson(HttpRequest request)
        {
            // An empty filter string is passed, unlike Query, which builds one from the request.
            DataSet ds = manager.GetDataSet("");
            return dorvara.Json.JsonBuilder.Convert(ds.Tables[0]);
        }
        public string Delete(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");

            return manager.DeleteEntity(id).getJsonMessage();
        }

        public string Edit(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            ExtField model = CloudPublish.Manager.ExtFieldManager.getInstance().Load(id);
            // When no record matches the id, a failure result is returned and nothing is updated.
            if (model == null) return new dorvara.Common.Result { returnMessage = "保存失败" }.getJsonMessage();
            // Values from the request are bound onto the loaded record, so fields the request does
            // not mention keep their stored values.
            model = (ExtField)ReflectionObject.GetModel(model, model.GetType(), request);
            return manager.UpdateEntity(model).getJsonMessage();
        }

        public string Add(HttpRequest request)
        {
            ExtField model = new ExtField();
            model = (ExtField)ReflectionObject.GetModel(model, model.GetType(), request);
            // The id is set after binding, so any id sent in the request is replaced by a new Guid
            // string.
            model.Id = Guid.NewGuid().ToString();
            return manager.AddEntity(model).getJsonMessage();
        }
        public ExtFieldList GetFieldList(HttpRequest request)
        {
            string UserId = PageHelper.GetParameter(request, "UserId");
            string ObjectId = PageHelper.GetParameter(request, "ObjectId");
            // The overload takes objectId first, so the two values are passed in the opposite
            // order from how they were read.
            return GetFieldList(ObjectId, UserId);
        }
        public ExtFieldList GetFieldList(string objectId, string userId)
        {
            // Records are filtered on object id and user id together.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("ExtField_ObjectId", objectId);
            where.AddQuery("ExtField_UserId", userId);
            return this.GetList(where);
        }

        public ExtFieldList GetList(QueryBuilder where)
        {
            return manager.GetList(where);
        }
        public ExtFieldList GetList(string where)
        {
            return manager.GetList(where);
        }

        public string Load(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            ExtField model = manager.Load(id);
            if (model != null)
            {
                return model.toJSON();
            }
            else
            {
                // A missing record gives null rather than a JSON error message.
                return null;
            }
        }
        public ExtField Load(string id)
        {
            return manager.Load(id);
        }
    }
}
