/*
 * Request handlers for extension field definitions (field name, type, length, default and relation
 * Id), each routed through the shared ExtensionFieldManager and returned as JSON text. The id
 * comes from the "id" parameter. Edit reloads the stored row before applying request values, so an
 * unknown id returns a failure Result.
 */
namespace CloudPublish.Facade{
    using CloudPublish.Manager;
    using CloudPublish.Model;
    using dorvara.Common;
    using dorvara.data.sql;
    using dorvara.ext;
    using dorvara.http;
    using dorvara.Json;
    using System;
    using System.Data;
    using System.Web;

	public class ExtensionFieldFacade	{
        private ExtensionFieldManager manager = ExtensionFieldManager.getInstance();
		private static ExtensionFieldFacade instance = null;
		/// <summary>
		/// Creates the instance on the first call and returns the same object afterwards.
		/// </summary>
		public static ExtensionFieldFacade getInstance() {
			if (instance == null) {
				instance = new ExtensionFieldFacade();
			}

			return instance;
		}
		public string getFieldList(){
			Fields fields = new Fields();
			fields.Add("ef_Id");
			fields.Add("ef_FieldName");
			fields.Add("ef_FieldType");
			fields.Add("ef_Length");
			fields.Add("ef_Default");
			fields.Add("ef_RelationId");
			return fields.ToString();
		}


		/// <summary>
		/// Every column has a visible header; only the Id column passes the fifth flag.
		/// </summary>
		public ExtGridPanel Grid(string divId){
			ExtGridPanel ext = new ExtGridPanel("gridcpp_Site",divId,divId,"");
			ExtGridColumns columnSet = ext.columnSet;
			columnSet.AddColumn("Id","ef_Id", 100,true,true);
			columnSet.AddColumn("字段名","ef_FieldName", 100,true);
			columnSet.AddColumn("字段类型","ef_FieldType", 100,true);
			columnSet.AddColumn("字段长度","ef_Length", 100,true);
			columnSet.AddColumn("默认值","ef_Default", 100,true);
			columnSet.AddColumn("关联Id","ef_RelationId", 100,true);
			return ext;
		}

		/// <summary>
		/// Filters by request parameters against ExtensionFieldDict and returns Tables[0] as JSON.
		/// </summary>
		public string Query(HttpRequest request){
			QueryBuilder query = ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.ExtensionFieldDict));
			DataSet set = manager.GetDataSet(query.ToString());
			return JsonBuilder.Convert(set.Tables[0]);
		}

        /// <summary>
        /// Same as Query, but with an empty condition instead of one built from the request.
        /// </summary>
        public string QueryJson(HttpRequest request)
        {
            DataSet set = manager.GetDataSet("");
            return JsonBuilder.Convert(set.Tables[0]);
        }

		public string Delete(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			return manager.DeleteEntity(id).getJsonMessage();
		}
		public string Edit(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			ExtensionField model = ExtensionFieldManager.getInstance().Load(id);
			if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			model = (ExtensionField)ReflectionObject.GetModel(model,model.GetType(), request);
			return manager.UpdateEntity(model).getJsonMessage();
		}
		/// <summary>
		/// Wraps AddEntity, which returns the Result object itself for callers that need more than
		/// JSON text.
		/// </summary>
		public string Add(HttpRequest request){
			return AddEntity(request).getJsonMessage();
		}
		public Result AddEntity(HttpRequest request){
			ExtensionField model = new CloudPublish.Model.ExtensionField();
			model = (ExtensionField)ReflectionObject.GetModel(model,model.GetType(),request);
			// Id is assigned after reflection, so any Id in the request is replaced.
			model.Id = System.Guid.NewGuid().ToString();
			return manager.AddEntity(model);
		}
		public ExtensionFieldList GetList(QueryBuilder where){
			return manager.GetList(where);
		}
		public ExtensionFieldList GetList(string where){
			return manager.GetList(where);
		}
		public string Load(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			ExtensionField model = manager.Load(id);
			if(model != null){
				return model.toJSON();
			}
			// Returns null when nothing is found, unlike ChargeRecordFacade.Load, which returns an
			// empty string.
			return null;
		}
		public ExtensionField Load(string id){
			return manager.Load(id);
		}
	}
}
