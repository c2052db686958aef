/*
 * Request handlers and list helpers for published info items, each going through InfoManager.
 * Besides query, add, edit, delete and load, it builds folder and user filters on a fresh
 * QueryBuilder. Cut moves a comma-separated batch of items into another folder, one update per
 * item. Edit and Load look up the stored item first, so an unknown id gives a failure Result or an
 * empty string.
 */
namespace CloudPublish.Facade
{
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
	public class InfoFacade {
        private InfoManager manager = InfoManager.getInstance();
		private static InfoFacade instance = null;
		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards.
		/// </summary>
		public static InfoFacade getInstance() {
			if (instance == null) {
				instance = new InfoFacade();
			}

			return instance;
		}
		/// <summary>
		/// PublishTime appears in this field list but has no column in Grid.
		/// </summary>
		public string getFieldList(){
			Fields fields = new Fields();
			fields.Add("Info_Id");
			fields.Add("Info_Title");
			fields.Add("Info_Content");
			fields.Add("Info_CreateTime");
			fields.Add("Info_UserId");
			fields.Add("Info_FolderId");
			fields.Add("Info_PublishTime");
			return fields.ToString();
		}


		/// <summary>
		/// Header texts are empty; only Info_Id passes the fifth flag.
		/// </summary>
		public ExtGridPanel Grid(string divId){
			ExtGridPanel ext = new ExtGridPanel("gridcpp_Info",divId,divId,"");
			ExtGridColumns columnSet = ext.columnSet;
			columnSet.AddColumn("","Info_Id", 100,true,true);
			columnSet.AddColumn("","Info_Title", 100,true);
			columnSet.AddColumn("","Info_Content", 100,true);
			columnSet.AddColumn("","Info_CreateTime", 100,true);
			columnSet.AddColumn("","Info_UserId", 100,true);
			columnSet.AddColumn("","Info_FolderId", 100,true);
			return ext;
		}

		/// <summary>
		/// Filters by request parameters against InfoDict and returns Tables[0] as JSON.
		/// </summary>
		public string Query(HttpRequest request){
			QueryBuilder query = ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.InfoDict));
			DataSet set = InfoManager.getInstance().GetDataSet(query.ToString());
			return JsonBuilder.Convert(set.Tables[0]);
		}

		public string Delete(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			return InfoManager.getInstance().DeleteEntity(id).getJsonMessage();
		}
		public string Edit(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			Info model = InfoManager.getInstance().Load(id);
			// An unknown id gives a failure Result instead of an update.
			if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			model = (Info)ReflectionObject.GetModel(model,model.GetType(), request);
			return InfoManager.getInstance().UpdateEntity(model).getJsonMessage();
		}
		public string Add(HttpRequest request){
			Info model = new CloudPublish.Model.Info();
			model = (Info)ReflectionObject.GetModel(model,model.GetType(),request);
			// Id and CreateTime are set after reflection so they override request values;
			// PublishTime is not set here.
			model.Id = System.Guid.NewGuid().ToString();
			model.CreateTime = System.DateTime.Now.ToString();
			return InfoManager.getInstance().AddEntity(model).getJsonMessage();
		}
		public InfoList GetList(QueryBuilder where){
			return manager.GetList(where);
		}
		public InfoList GetList( string where){
			return manager.GetList(where);
		}
        /// <summary>
        /// 根据文件夹获取列表
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
		public InfoList GetListByFolderId( string folderId)
	    {
            // Each call builds its own QueryBuilder, so filters from one call never reach another.
            QueryBuilder where = new QueryBuilder();
	        where.AddQuery("Info_FolderId", folderId);
	        return GetList(where);
	    }

        /// <summary>
        /// 获取用户的发布列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public InfoList GetUserList(string userId)
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Info_UserId", userId);
            return GetList(where);
        }
        /// <summary>
        /// 获取某个文件夹中用户发布的信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public InfoList GetUserListByFolderId(string userId, string folderId)
        {
            // Both the folder condition and the user condition go on the same builder.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Info_FolderId", folderId);
            where.AddQuery("Info_UserId", userId);
            return GetList(where);
        }
        /// <summary>
        /// 根据id获取对象
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Load(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			Info model = InfoManager.getInstance().Load(id);
            if (model == null)
            {
                return "";
            }
            return model.toJSON();
		}

	    public Info Load(string id)
	    {
            return InfoManager.getInstance().Load(id);
	    }

	    /// <summary>
	    /// 批量移动
	    /// </summary>
	    /// <param name="ids"></param>
	    /// <param name="folderId"></param>
	    /// <returns></returns>
	    public Result Cut(string ids, string folderId)
	    {
	        Result result = new Result();
            // Splits on commas without trimming, so "a, b" yields "a" and " b", and the space
            // stays part of the second id.
            string[] idsArr = ids.Split(',');
            for (int i = 0; i < idsArr.Length; i++)
            {
                 Info model = manager.Load(idsArr[i]);
                 // 已删除的信息或末尾逗号留下的空编号不移动
                 if (model == null)
                 {
                     continue;
                 }
                 model.FolderId = folderId;
                 // result holds the outcome of the last update; if every item is skipped, it stays
                 // the freshly constructed Result.
                 result =   manager.UpdateEntity(model);
                 if (!result.returnResult)
                 {
                     // Stops at the first failed update; items updated before it keep the new
                     // folder.
                     return result;
                 }
            }
	        return result;
	    }

        public Result Cut(HttpRequest request)
        {
            // Reads the "ids" and "folderId" parameters and hands them to the string overload.
            string ids = PageHelper.GetParameter(request, "ids");
            string folderId = PageHelper.GetParameter(request, "folderId");
            return Cut(ids, folderId);
        }
	}
}
