/*
 * Connects HTTP requests to ElementBindManager for element-binding records. Each request method
 * reads parameters, calls the manager, and returns JSON text or models. One lazily created
 * instance holds a single manager reference. getFieldList and Grid describe the same eleven
 * ElementBindDict columns, one as a field list and one as an Ext grid. Edits load the stored
 * record and apply the request to it before updating, while adds fill a new model and give it a
 * fresh GUID.
 */
using System;
using System.Data;
using System.Web;
using CloudPublish.Dict;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.Common;
using dorvara.data.sql;
using dorvara.ext;
using dorvara.http;
using dorvara.Json;
using Newtonsoft.Json;

/// <summary>
/// ElementBindFacade 的摘要说明
/// </summary>
namespace CloudPublish.Facade
{
    public class ElementBindFacade
    {
        /// <summary>
        /// Created on the first getInstance call and reused for every later call.
        /// </summary>
        private static ElementBindFacade instance = null;
        /// <summary>
        /// Taken from the manager's own getInstance when the facade is constructed.
        /// </summary>
        private ElementBindManager manager = ElementBindManager.getInstance();

        public static ElementBindFacade getInstance()
        {
            if (instance == null)
            {
                instance = new ElementBindFacade();
            }
            return instance;
        }

        public string getFieldList()
        {
            // The order of the Add calls fixes the column order in the text that Fields produces.
            Fields fields = new Fields();
            fields.Add(ElementBindDict.Id);
            fields.Add(ElementBindDict.ElementId);
            fields.Add(ElementBindDict.Name);
            fields.Add(ElementBindDict.Value);
            fields.Add(ElementBindDict.Src);
            fields.Add(ElementBindDict.TagName);
            fields.Add(ElementBindDict.Type);
            fields.Add(ElementBindDict.BindField);
            fields.Add(ElementBindDict.PageId);
            fields.Add(ElementBindDict.IsClassify);
            fields.Add(ElementBindDict.SiteId);
            return fields.ToString();
        }
        
        public ExtGridPanel Grid(string divId)
        {
            // The grid id is fixed, and divId is passed as both the second and third arguments.
            ExtGridPanel grid = new ExtGridPanel("gridcpp_Site", divId, divId, "");
            ExtGridColumns columns = grid.columnSet;
            columns.AddColumn("Id", ElementBindDict.Id, 100, true,true);
            columns.AddColumn("网页元素Id", ElementBindDict.ElementId, 100, true);
            columns.AddColumn("元素Name", ElementBindDict.Name, 100, true);
            columns.AddColumn("", ElementBindDict.Value, 100, true);
            columns.AddColumn("", ElementBindDict.Src, 100, true);
            columns.AddColumn("", ElementBindDict.TagName, 100, true);
            columns.AddColumn("", ElementBindDict.Type, 100, true);
            columns.AddColumn("梆定字段", ElementBindDict.BindField, 100, true);
            columns.AddColumn("PageId", ElementBindDict.PageId, 100, true);
            columns.AddColumn("", ElementBindDict.IsClassify, 100, true);
            columns.AddColumn("SiteId", ElementBindDict.SiteId, 100, true);
            return grid;
        }


        public string Query(HttpRequest request)
        {
            // Builds the filter from the request using the ElementBindDict type, then converts the
            // whole first result table to JSON.
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(ElementBindDict));
            DataSet data = manager.GetDataSet(where.ToString());
            return JsonBuilder.Convert(data.Tables[0]);
        }

		public string QueryJson(HttpRequest request)
		{
			// Passes an empty filter, so unlike Query this ignores request parameters.
			DataSet data = manager.GetDataSet("");
			return JsonBuilder.Convert(data.Tables[0]);
		}

        public string Delete(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            // Deletes by the id parameter and returns the manager's Result as JSON.
            return manager.DeleteEntity(id).getJsonMessage();
        }
        public string DeleteByName(HttpRequest request)
        {
            string name = PageHelper.GetParameter(request, "name");
            string siteid = PageHelper.GetParameter(request, "siteid");
            QueryBuilder query = new QueryBuilder();
            // The name parameter is matched against the BindField column, not Name, and both
            // conditions must hold together.
            query.AddQuery(ElementBindDict.BindField, name);
            query.AddQuery(ElementBindDict.SiteId, siteid);
            Result result = new Result();
            // returnResult carries the manager's delete outcome, and no message is set here.
            result.returnResult = manager.Delete(query);
            return result.getJsonMessage();
        }

        public string Edit(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            ElementBind model = ElementBindManager.getInstance().Load(id);
            // An unknown id returns a failure Result without updating anything.
            if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            // Applies the request values to the loaded record rather than to a blank model, then
            // saves it through UpdateEntity.
            model = (ElementBind)ReflectionObject.GetModel(model, model.GetType(), request);
            return manager.UpdateEntity(model).getJsonMessage();
        }

        public string Add(HttpRequest request)
        {
            ElementBind model = new ElementBind();
            model = (ElementBind)ReflectionObject.GetModel(model, model.GetType(), request);
            // Assigned after GetModel, so any id sent in the request is replaced by a new GUID.
            model.Id = Guid.NewGuid().ToString();
            return manager.AddEntity(model).getJsonMessage();
        }



        public ElementBindList GetListBySiteId(HttpRequest request)
        {
            // Reads the parameter named SiteId with this capitalisation, while DeleteByName reads
            // siteid.
            string siteid = PageHelper.GetParameter(request, "SiteId");

            return GetListBySiteId(siteid);

        }

        public ElementBindList GetListBySiteId(string siteId)
        {
            // Builds a single equality filter on SiteId.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(ElementBindDict.SiteId, siteId);
            return manager.GetList(where);
        }


        public ElementBindList GetList(QueryBuilder where)
        {
            return manager.GetList(where);
        }

        public ElementBindList GetList(string where)
        {
            return manager.GetList(where);
        }

        
        public string Load(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            ElementBind model = manager.Load(id);
            // Returns null instead of JSON text when no record has that id.
            if (model != null)
                return model.toJSON();
            else
                return null;
        }
        public ElementBind Load(string id)
        {
            return manager.Load(id);
        }
    }
}
