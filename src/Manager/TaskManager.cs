/*
 * Business layer and HTTP endpoints for tasks on top of TaskDAL. Request parameters become
 * QueryBuilder conditions through ReflectionObject and TaskDict, and results become jQuery-style
 * JSON, while edits return getJQueryMessage strings. Add and Edit fill a Task from request fields,
 * then run AddEntity or UpdateEntity, which call CheckData before Insert or Update. A lazily
 * created shared instance is reachable through Instance or getInstance.
 */
namespace CloudPublish.Manager 
{
	using System;
	using System.Data;
	
	using CloudPublish.DAL;
	using CloudPublish.Model;
	using CloudPublish.Dict;
	
	using dorvara.Json;
	using dorvara.data;
	using dorvara.data.sql;
	using dorvara.jquery;
	using dorvara.http;
	
	using dorvara.Common;
	using System.Runtime.CompilerServices;
	using System.Web;

    /// <summary>
    /// 业务逻辑类
    /// </summary>
    public class TaskManager : TaskDAL
    {
		#region 前端接口
		
		/// <summary>
		/// 得到Json格式的列表
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Query(System.Web.HttpRequest request) 
		{
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(TaskDict));

			// 分页处理
			int page = PageHelper.getIntParameter(request, "page")-1;
			int rows = PageHelper.getIntParameter(request,"rows");
			
			if (rows > 0 && page >= 0) 
			{
				int count = Count(query);
				DataSet ds = PageGet(page, rows, query.ToString(false), "");
				return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
			}
			
			DataSet dataSet = this.GetDataSet(query.ToString());
			return JsonBuilder.ConvertJQuery(dataSet.Tables[0]);
		}
		
		/// <summary>
		/// 得到Json格式的列表
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string SortQuery(System.Web.HttpRequest request) 
		{
			// Default order used when sort or order is missing or fails the checks below.
			string orderby = "task_CreateTime";
			
			// 接收参数
			int page = PageHelper.getIntParameter(request, "page");
			int limit = PageHelper.getIntParameter(request, "rows");
			
			string sort = PageHelper.GetParameter( request, "sort");
			string order = PageHelper.GetParameter(request, "order");
			// sort must contain only letters, digits and underscores, and order must be asc or
			// desc in any case, because both are pasted into the order clause. Example: sort
			// task_Status with order DESC gives "task_Status DESC", while sort "task_Status;x"
			// falls back to task_CreateTime.
			bool validSort = sort != null && System.Text.RegularExpressions.Regex.IsMatch(sort, "^[A-Za-z0-9_]+$");
			bool validOrder = string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase) || string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase);
			if (sort!=string.Empty && order !=string.Empty && validSort && validOrder)
			{
				orderby = sort + " " + order;
			}
			
			// 取得 request 数据流
			QueryBuilder where = ReflectionObject.GetQuery(request, typeof(TaskDict));
			
			// 取页索引内
			DataSet ds = null;
			int recordCount = 0;
			// 带有分页
			if (limit > 0) 
			{
				// Calls the seven-argument DALBase.GetPage directly, with the page number as sent
				// and not shifted.
				ds = GetPage(TableName, " * ", where.ToString(false), orderby, limit, page, out recordCount); 
				return JsonBuilder.ConvertJQuery(ds.Tables[0], recordCount);
			}
			else
			{
				where.setOrderBy(orderby);
				// Without a page size the order is attached to the where builder and all matching
				// rows are returned.
				ds = GetDataSet(where.ToString());
				return JsonBuilder.ConvertJQuery(ds.Tables[0]);
			}
		}

		/// <summary>
		///  删除记录
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public String Delete(System.Web.HttpRequest request) 
		{
			string id = PageHelper.GetParameter(request, "id");
			return this.DeleteEntity(id).getJQueryMessage();
		}
		
		/// <summary>
		///  编辑记录
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public String Edit(System.Web.HttpRequest request) 
		{
			string keyValue = PageHelper.GetParameter(request, "id");
			// The stored task is loaded first and request fields are laid over it, then
			// UpdateEntity writes every non-key column.
			Task model = this.Load(keyValue);
			model = (Task)ReflectionObject.GetModel(model, model.GetType(), request);
			return this.UpdateEntity(model).getJQueryMessage();
		}
        
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public String Add(System.Web.HttpRequest request) 
        {
            Task model = new Task();
            // No Id is assigned here. It comes only from request fields, and GetInsertSql writes
            // it only when IsAutoKey is false.
            model = (Task)ReflectionObject.GetModel(model, model.GetType(), request);
            return this.AddEntity(model).getJQueryMessage();
        }

		/// <summary>
		///  得到jQueryTree 结构字符串
		/// </summary>
		/// <param name="id"></param>
		/// <param name="rootName"></param>
		/// <returns></returns>
		public String getjQueryTree(string id, string rootName) 
		{
			DataSet ds = this.LoadTree(id);
			JQueryTreeBuilder builder = new JQueryTreeBuilder();
			
			// 根据需要设置
			builder.isPutoutItem = false;
			// Tree nodes are identified by task_Id, and no name column is set.
			builder.IdField = "task_Id";
			builder.NameFiled = "";
			builder.rootId=id;
			return builder.ToString(ds, rootName);
		}

		/// <summary>
		///  得到指定父节点下的数据列表
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public String getTreeQuery(System.Web.HttpRequest request) 
		{
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(TaskDict));

			String parentId = PageHelper.GetParameter(request, "parentId");

			// 分页处理
			int page = PageHelper.getIntParameter(request, "page")-1;
			int rows = PageHelper.getIntParameter(request, "rows");
			// Always pages, passing the zero-based page and rows straight to PageGet with an empty
			// order.
			int count = Count(query);
			DataSet ds = PageGet(page, rows, query.ToString(false), "");
			return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
		}

		#endregion








		#region 名字空间实现
		public static TaskManager Instance() 
		{
			return getInstance();
		}
		
		private static TaskManager instance = null;
		
		public static TaskManager getInstance() 
		{
			// Created on first call and reused afterwards.
			if (TaskManager.instance == null) 
			{
				TaskManager.instance = new TaskManager();
			}
			return TaskManager.instance;
		}
		
        public TaskManager() 
        {
        }
		/// <summary>
		/// 得到数据集
		/// </summary>
		/// <returns></returns>
		public DataSet GetDataSet() 
		{
			return GetDataSet("");
		}
		
		/// <summary>
		///  得到实体列表
		/// </summary>
		/// <returns></returns>
		public TaskList GetList() 
		{
			return GetList("");
		}

		/// <summary>
		///  添加前检查
		/// </summary>
		/// <returns></returns>
		public Result AddCheck(Task model) 
		{
			Result result = new Result();
			result.returnResult = true;
			return result;
		}
		
		/// <summary>
		/// 数据完整性检查
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public Result CheckData(Task model) 
		{
			Result result = new Result();
			result.returnResult = true;
			// Always succeeds, so AddEntity and UpdateEntity results depend only on Insert and
			// Update.
			return result;
		}

		
		/// <summary>
		/// 添加实体
		/// </summary>
		/// <returns></returns>
		public Result AddEntity(Task model) 
		{
			Result result = CheckData(model);
			if (!result.returnResult) 
			{
				return result;
			}
			
			if (this.Insert(model)) 
			{
				result.returnResult = true;
				result.returnMessage = "添加成功";
			}
			else 
			{
				result.returnResult = false;
				result.returnMessage = "添加失败";
			}
			
			return result;
		}
		
        /// <summary>
		/// 保存实体
		/// </summary>
		/// 
		/// <returns></returns>
        public Result UpdateEntity(Task model) 
		{
			Result result = CheckData(model);
			if (!result.returnResult) 
			{
				return result;
			}
			if (this.Update(model)) 
			{
				result.returnResult = true;
				result.returnMessage = "保存成功";
			}
			else 
			{
				result.returnResult = false;
				result.returnMessage = "保存失败";
			}
			
			return result;
		}

		/// <summary>
		/// 实体删除，批量删除
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		public Result DeleteEntity(string keyIds)
		{
			string[] ids;
			Result result = new Result();
			
			// 可能会多个一起删除
			ids = keyIds.Split(',');
		    // Deletes each comma-separated id by key in turn and stops at the first failure; rows
		    // already deleted stay deleted.
		    for (int i = 0; i < ids.Length; i++) 
		    {
				if (Delete(ids[i]) == false) 
				{
					result.returnMessage = "删除失败";
		    		result.returnResult = false;
		    		return result;
		    	}
		    }
			result.returnResult = true;
			result.returnMessage = "删除成功";
			return result;
		}
		
		
		/// <summary>
		/// 加载树
		/// </summary>
		/// <param name="parentId"></param>
		/// <returns></returns>
		public DataSet LoadTree(string parentId) 
		{
			return null;
		}
	
		#endregion
    }
}
