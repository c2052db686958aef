/*
 * Turns HTTP requests into TaskFile operations on top of TaskFileDAL. ReflectionObject maps
 * request parameters through TaskFileDict into a QueryBuilder or a model, the inherited data
 * methods run them, and the result comes back as jQuery-style JSON or a Result message. AddEntity
 * and UpdateEntity run CheckData before writing, while DeleteEntity removes ids one at a time. One
 * lazily created instance is reachable through Instance or getInstance.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using CloudPublish.Dict;
using dorvara.Common;
using dorvara.data.sql;
using dorvara.http;
using dorvara.jquery;
using dorvara.Json;

namespace CloudPublish.Manager
{
	/// <summary>
	/// TaskFile manager
	/// </summary>

	public class TaskFileManager:CloudPublish.DAL.TaskFileDAL
	{
		#region http处理 ...
        public string Query(HttpRequest request)
        {
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(TaskFileDict));
            
			// The page parameter is 1-based and is shifted to 0-based here; page=1 with rows=20
			// gives curpage 0 and pagesize 20.
			int curpage = PageHelper.getIntParameter(request, "page")-1;
			int pagesize = PageHelper.getIntParameter(request, "rows");

			// A missing or non-positive rows value, or a page below 1, returns every matching row
			// unpaged.
			if(pagesize <= 0 || curpage < 0)
			{
				DataSet ds = GetDataSet(query.ToString());
				return JsonBuilder.ConvertJQuery(ds.Tables[0]);				
			}
			else
			{
				int count = Count(query);
				// An empty orderby makes PageGet use the pager without an order argument.
				DataSet ds = PageGet(curpage, pagesize, query.ToString(false), "");
				return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
			}
        }

		public string SortQuery(HttpRequest request)
		{
			string tableName = this.TableName;
			// File_CreateTime is the default order. It is replaced only when both sort and order
			// are non-empty and pass IsSafeOrder, so sort=File_TaskId with order=DESC gives
			// "File_TaskId DESC". Here the page number is passed to GetPage without the minus-one
			// shift used in Query.
			string orderBy = "File_CreateTime";
			int curpage = PageHelper.getIntParameter(request, "page");
			int pagesize = PageHelper.getIntParameter(request, "rows");
			string sort = PageHelper.GetParameter(request,"sort");
			string order = PageHelper.GetParameter(request,"order");
			if(sort != string.Empty && order != string.Empty && IsSafeOrder(sort, order))
			{
				orderBy = sort + " " + order;
			}
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(TaskFileDict));

			DataSet ds = null;
			int count = 0;
			if(pagesize > 0)
			{
				ds = GetPage(tableName," * ",query.ToString(false),orderBy,pagesize,curpage,out count);
				return JsonBuilder.ConvertJQuery(ds.Tables[0], count);					
			}
			else
			{
				// Without paging, the order is attached to the query itself and all matching rows
				// are returned.
				query.setOrderBy(orderBy);
				ds = GetDataSet(query.ToString());					
				return JsonBuilder.ConvertJQuery(ds.Tables[0]);
			}						
		}

		private static bool IsSafeOrder(string sort, string order)
		{
			// Accepts a sort name made only of ASCII letters, digits and underscores, and an order
			// of asc or desc in any letter case. Anything else keeps the default order.
			return sort != null
				&& Regex.IsMatch(sort, "^[A-Za-z0-9_]+$")
				&& (string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase)
					|| string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase));
		}

		public string Delete(HttpRequest request)
		{
			// The id parameter may hold several comma-separated ids, which DeleteEntity handles.
			string id = PageHelper.GetParameter(request,"id");
			return this.DeleteEntity(id).getJQueryMessage();
		}

		public string Edit(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request,"id");
			// The id must match an existing row: Load returns null otherwise, and model.GetType()
			// would then throw. Request values are then laid over the loaded model before saving.
			CloudPublish.Model.TaskFile model = this.Load(id);
			model = (CloudPublish.Model.TaskFile)ReflectionObject.GetModel(model,model.GetType(),request);
			return this.UpdateEntity(model).getJQueryMessage();
		}

		public string Add(HttpRequest request)
		{
			CloudPublish.Model.TaskFile model = new CloudPublish.Model.TaskFile();
			model = (CloudPublish.Model.TaskFile)ReflectionObject.GetModel(model, model.GetType(),request);
			return this.AddEntity(model).getJQueryMessage();
		}
		public string getjQueryTree(string id, string rootName)
		{
			DataSet ds = this.LoadTree(id);
			JQueryTreeBuilder builder = new JQueryTreeBuilder();
			builder.isPutoutItem = false ;
			builder.IdField = "File_Id";
			builder.NameFiled = "";
			builder.rootId = id;
			return builder.ToString(ds, rootName);			
		}

        public string getTreeQuery(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(TaskFileDict));

            string parentId = PageHelper.GetParameter(request, "parentId");            
 			int curpage = PageHelper.getIntParameter(request, "page") - 1;
			int pagesize = PageHelper.getIntParameter(request, "rows");
            // Always pages, with no unpaged fallback; the 1-based page is shifted as in Query.
            int count = Count(where);

		    DataSet ds = PageGet( curpage,pagesize,where.ToString(false),"") ;
		    return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
        }
		#endregion
		#region instance
		public static TaskFileManager Instance
		{
			get
			{
				return getInstance();
			}
		} 
		public static TaskFileManager getInstance()
		{
			// The instance is created on first access and reused afterwards.
			if (instance == null)
			{
				instance = new TaskFileManager();
			}
			return instance;
		}
		#endregion
    	
		#region aciton ...
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetDataSet()
		{
			return GetDataSet("");
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public CloudPublish.Model.TaskFileList GetList()
		{
			return GetList("");
		}
		#endregion
		
		#region 验证检查
		public Result AddCheck(CloudPublish.Model.TaskFile model)
        {
			// AddCheck and CheckData both accept every model, so AddEntity and UpdateEntity fail
			// only when the database write fails.
			Result ret = new Result();
			ret.returnResult = true;
			return ret;
        }
		public Result CheckData(CloudPublish.Model.TaskFile model)
        {			
			Result ret = new Result();
			ret.returnResult = true;
			return ret;
        }
		#endregion

		#region 操作接口 ...
		public Result AddEntity(CloudPublish.Model.TaskFile model)
		{
			Result ret = CheckData(model);
			if(!ret.returnResult)
			{
				return ret;
			}
			if(this.Insert(model))
			{
			    ret.returnResult = true;
			    ret.returnMessage = "添加成功";
			}
			else
			{
			    ret.returnResult = false;
			    ret.returnMessage = "添加失败";
			}			
			return ret;
		}

		public Result UpdateEntity(CloudPublish.Model.TaskFile model)
		{
			Result ret = CheckData(model);
			if(!ret.returnResult)
			{
				return ret;
			}

			 if(this.Update(model))
			 {
				ret.returnResult = true;
			    ret.returnMessage = "保存成功";
			 }
			 else
			 {
				ret.returnResult = false;
			    ret.returnMessage = "保存失败";
			 }
			return ret;
		}

		public Result DeleteEntity(string keyIds)
		{
			Result ret = new Result();
			// Each id is deleted by its own statement. The loop stops at the first failure, and
			// rows deleted before it stay deleted.
			string[] keys = keyIds.Split(',');
			for(int i = 0; i < keys.Length; ++ i)
			{
				if(!this.Delete(keys[i]))
				{
					ret.returnMessage = "删除失败";
					ret.returnResult = false;
					return ret;
				}
			}
			ret.returnResult = true;
			ret.returnMessage = "删除成功";
			return ret;

		}
		#endregion
		
		#region 树形结构
		/// <summary>
		/// 树形结构查询
		/// </summary>
		/// <param name="parentId">父结点</param>
		/// <returns>树形</returns>
		
		public DataSet LoadTree(string parentId)
		{
			return null;
		}
		
		#endregion 树形结构
		#region
		private static TaskFileManager instance = null;
		#endregion instance
	}
}
