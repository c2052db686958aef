/*
 * Request-level operations for info folders. Each method reads parameters from an HttpRequest,
 * calls the InfoFolderManager instance, and returns JSON text or an InfoFolderList. Query builds
 * its filter from request values matched against InfoFolderDict, while Edit and Add fill an
 * InfoFolder from the request through ReflectionObject.GetModel. It also supplies the grid column
 * layout and the field list for the infoFolder_ columns.
 */
using CloudPublish.Dict;
using CloudPublish.Manager;
using CloudPublish.Model;
using System;
using System.Web;
using dorvara.data.sql;
using dorvara.ext;
using dorvara.http;
using System.Data;
using dorvara.Json;
namespace CloudPublish.Facade
{
	public class InfoFolderFacade
	{
		
		
		/// <summary>
		/// Created on the first getInstance call and reused afterwards.
		/// </summary>
		private static InfoFolderFacade instance = null;
		public static InfoFolderFacade getInstance()
		{
			if (instance == null)
			{
				instance = new InfoFolderFacade();
			}
			return instance;
		}
		
		public string getFieldList()
		{
			Fields fields = new Fields();
			fields.Add("infoFolder_Id");
			fields.Add("infoFolder_Name");
			fields.Add("infoFolder_UserId");
			fields.Add("infoFolder_CreateTime");
			return fields.ToString();
		}
		
		public ExtGridPanel Grid(string divId)
		{
			ExtGridPanel extGridPanel = new ExtGridPanel("gridcpp_InfoFolder", divId, divId, "");
			ExtGridColumns columnSet = extGridPanel.columnSet;
			columnSet.AddColumn("", "infoFolder_Id", 100, true, true);
			columnSet.AddColumn("", "infoFolder_Name", 100, true);
			columnSet.AddColumn("", "infoFolder_UserId", 100, true);
			columnSet.AddColumn("", "infoFolder_CreateTime", 100, true);
			return extGridPanel;
		}

        public string Query(HttpRequest request)
		{
            dorvara.data.sql.QueryBuilder queryBuilder = dorvara.http.ReflectionObject.GetQuery(request, typeof(InfoFolderDict));
			// The filter comes from request parameters matched against InfoFolderDict's columns,
			// and the first result table is converted to JSON.
			DataSet dataSet = InfoFolderManager.getInstance().GetDataSet(queryBuilder.ToString());
            return dorvara.Json.JsonBuilder.Convert(dataSet.Tables[0]);
		}
		
		public string Delete(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			return InfoFolderManager.getInstance().DeleteEntity(id).getJsonMessage();
		}
		
		public string Edit(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			InfoFolder infoFolder = InfoFolderManager.getInstance().Load(id);
			// An unknown id returns a failure Result's JSON and no update is attempted.
			if (infoFolder == null) return new dorvara.Common.Result { returnMessage = "保存失败" }.getJsonMessage();
			infoFolder = (InfoFolder)ReflectionObject.GetModel(infoFolder, infoFolder.GetType(), request);
			return InfoFolderManager.getInstance().UpdateEntity(infoFolder).getJsonMessage();
		}
		
		public string Add(HttpRequest request)
		{
			InfoFolder infoFolder = new InfoFolder();
			infoFolder = (InfoFolder)ReflectionObject.GetModel(infoFolder, infoFolder.GetType(), request);
			// Id and CreateTime are assigned after the request values are applied, so any request
			// values for them are overwritten.
			infoFolder.Id = Guid.NewGuid().ToString();
			infoFolder.CreateTime = DateTime.Now.ToString();
			return InfoFolderManager.getInstance().AddEntity(infoFolder).getJsonMessage();
		}
		
		public InfoFolderList GetList()
		{
			return InfoFolderManager.getInstance().GetList();
		}
		
		public InfoFolderList GetUserList(HttpRequest request)
		{
			string userId = PageHelper.GetParameter(request, "userId");
			return this.GetUserList(userId);
		}
		
		public InfoFolderList GetUserList(string userId)
		{
			QueryBuilder queryBuilder = new QueryBuilder();
			// Returns the folders whose infoFolder_UserId equals userId.
			queryBuilder.AddQuery("infoFolder_UserId", userId);
			return InfoFolderManager.getInstance().GetList(queryBuilder);
		}
		
		public string Load(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			InfoFolder infoFolder = InfoFolderManager.getInstance().Load(id);
			// A missing folder returns an empty string instead of JSON.
			return infoFolder == null ? "" : infoFolder.toJSON();
		}
		
		public InfoFolder Load(string id)
		{
			return InfoFolderManager.getInstance().Load(id);
		}
	}
}
