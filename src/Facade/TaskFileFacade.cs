/*
 * Handles task-file HTTP requests. Each method reads parameters from the HttpRequest, delegates
 * storage to a TaskFileManager, and returns JSON text or entity lists. getInstance lazily creates
 * one shared facade, and every later call returns that instance. Listing fields and grid columns
 * use the File_ prefix. Edit loads the stored record before applying request values, and Add
 * stamps CreateTime itself after applying them.
 */
using System;
using System.Data;
using System.Web;
using dorvara.data.sql;
using dorvara.Json;
using dorvara.ext;
using dorvara.http;
using dorvara;
using dorvara.Common;
using CloudPublish.Model;
using CloudPublish.Facade;
using CloudPublish.Manager;
using CloudPublish.Dict;
using System.Web.UI;
using System.Web.SessionState;


namespace CloudPublish.Facade
{
	/// <summary>
    /// 用户文件 业务类服务中心
	/// </summary>
	public class TaskFileFacade
	{
		#region 单例模式

		private static TaskFileFacade instance = null;
		/// <summary>
		/// Taken from TaskFileManager.getInstance() when the facade is constructed, and used by
		/// every method except Edit's initial load.
		/// </summary>
		private TaskFileManager manager = TaskFileManager.getInstance();
                
		public static TaskFileFacade getInstance()
		{
			if (instance == null) instance = new TaskFileFacade();

			return instance;
		}
        #endregion
		
		/// <summary>
		/// 数据表对象字段串
		/// 返回字段组合的字符串
		/// </summary>
		public string getFieldList()
		{
			Fields fields = new Fields();
			fields.Add("File_Id");
			fields.Add("File_CreateTime");
			fields.Add("File_FileType");
			fields.Add("File_TaskId");
			fields.Add("File_WakerId");
			return fields.ToString();
		}
		
		/// <summary>
		/// 数据表对象字段串
        /// 返回Grid展现时指定表述和宽度
        /// </summary>
		public ExtGridPanel Grid(string divId)
		{
			ExtGridPanel gridBuilder=new ExtGridPanel("gridcpp_Site", divId, divId, "");
			ExtGridColumns columns = gridBuilder.columnSet;
			
			columns.AddColumn("","File_Id",100,true,true);
			columns.AddColumn("","File_CreateTime",100,true);
			columns.AddColumn("","File_FileType",100,true);
			columns.AddColumn("","File_TaskId",100,true);
			columns.AddColumn("","File_WakerId",100,true);
			
			return gridBuilder;
		}
		
		/// <summary>
		/// 加载jquery grid json
		/// </summary>
		public string Query(HttpRequest request)
        {
			// Builds a filter from request values matched against TaskFileDict names and returns
			// every matching row as JSON, with no paging.
			QueryBuilder where = ReflectionObject.GetQuery(request, typeof(TaskFileDict));
			
			DataSet ds =  manager.GetDataSet(where.ToString());			
			return JsonBuilder.Convert(ds.Tables[0]);			 
        }
		
		/// <summary>
		/// 加载jquery grid json
		/// </summary>
		public string QueryJson(HttpRequest request)
        {
			// Ignores the request and returns all rows.
			DataSet ds =  manager.GetDataSet("");			
			return JsonBuilder.Convert(ds.Tables[0]);			 
        }
		
		/// <summary>
		/// 删除
		/// </summary>
		public string Delete(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            // The raw id parameter goes straight to DeleteEntity, and its Result is serialised
            // with getJsonMessage.
            return manager.DeleteEntity(id).getJsonMessage();
        }
		
		/// <summary>
		/// 修改
		/// </summary>
		public string Edit(HttpRequest request)
        {		
			string id = PageHelper.GetParameter(request, "id");				
			TaskFile model = TaskFileManager.getInstance().Load(id);
			// When no record has this id, a failure message is returned and nothing is updated.
			if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			// GetModel receives the loaded record, its type and the request, and its return value
			// is what gets saved.
			model = (TaskFile)ReflectionObject.GetModel(model, model.GetType() , request);
            return manager.UpdateEntity(model).getJsonMessage();
        }
		
		/// <summary>
		/// 添加
		/// </summary>
        public string Add(HttpRequest request)
        {
            TaskFile model = new TaskFile();
            model=(TaskFile)ReflectionObject.GetModel(model, model.GetType() , request);
			// Set after the request values are applied, so any CreateTime sent by the client is
			// replaced. ToString() uses the current culture's date format.
			model.CreateTime = DateTime.Now.ToString();
			return manager.AddEntity(model).getJsonMessage();
        }
		
		/// <summary>
		/// 取得列表
		/// </summary>
		public TaskFileList GetList(QueryBuilder where)
		{
	        return manager.GetList(where);
		}
		
		/// <summary>
		/// 取得所有列表
		/// </summary>
		public TaskFileList GetList(string where)
		{
	        return manager.GetList(where); 
		}
		
		/// <summary>
		/// 串行化结果
		/// </summary>
		public string Load(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			TaskFile entity = manager.Load(id);
			if(entity != null)
			{
				return entity.toJSON();
			}
			// Returns null, not an empty string, when no record has that id.
			return null;
		}
		
		/// <summary>
		/// 串行化结果
		/// </summary>
		public TaskFile Load(string id)
		{
	        return manager.Load(id);
		}
	}
}
