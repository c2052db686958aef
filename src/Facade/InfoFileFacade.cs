/*
 * Request handlers for info attachments (name, size and owning info Id). They follow the pattern
 * of the other facades: the id comes from the "id" parameter, the work goes through the shared
 * InfoFileManager, and JSON text comes back.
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

	public class InfoFileFacade	{
        private InfoFileManager manager = InfoFileManager.getInstance();
		private static InfoFileFacade instance = null;
		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards.
		/// </summary>
		public static InfoFileFacade getInstance() {
			if (instance == null) {
				instance = new InfoFileFacade();
			}

			return instance;
		}
		public string getFieldList(){
			Fields fields = new Fields();
			fields.Add("File_Id");
			fields.Add("File_Name");
			fields.Add("File_Size");
			fields.Add("File_InfoId");
			return fields.ToString();
		}


		/// <summary>
		/// Labels each column; only File_Id passes the fifth flag.
		/// </summary>
		public ExtGridPanel Grid(string divId){
			ExtGridPanel ext = new ExtGridPanel("gridcpp_Site",divId,divId,"");
			ExtGridColumns columnSet = ext.columnSet;
			columnSet.AddColumn("附件Id","File_Id", 100,true,true);
			columnSet.AddColumn("名称","File_Name", 100,true);
			columnSet.AddColumn("附件大小","File_Size", 100,true);
			columnSet.AddColumn("所属对象Id","File_InfoId", 100,true);
			return ext;
		}

		/// <summary>
		/// Filters by request parameters against InfoFileDict and returns Tables[0] as JSON.
		/// </summary>
		public string Query(HttpRequest request){
			QueryBuilder query = ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.InfoFileDict));
			DataSet set = manager.GetDataSet(query.ToString());
			return JsonBuilder.Convert(set.Tables[0]);
		}

        /// <summary>
        /// Same as Query, but with an empty condition.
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
			InfoFile model = InfoFileManager.getInstance().Load(id);
			// An unknown id returns a failure Result instead of updating.
			if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			model = (InfoFile)ReflectionObject.GetModel(model,model.GetType(), request);
			return manager.UpdateEntity(model).getJsonMessage();
		}
		public string Add(HttpRequest request){
			InfoFile model = new CloudPublish.Model.InfoFile();
			model = (InfoFile)ReflectionObject.GetModel(model,model.GetType(),request);
			// Id is set after reflection, so any Id in the request is replaced.
			model.Id = System.Guid.NewGuid().ToString();
			return manager.AddEntity(model).getJsonMessage();
		}
		public InfoFileList GetList(QueryBuilder where){
			return manager.GetList(where);
		}
		public InfoFileList GetList( string where){
			return manager.GetList(where);
		}
		public string Load(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			InfoFile model = manager.Load(id);
			if(model != null){
				return model.toJSON();
			}
			// Returns null when nothing is found.
			return null;
		}
		public InfoFile Load(string id){
			return manager.Load(id);
		}
	}
}
