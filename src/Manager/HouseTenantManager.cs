/*
 * Manages HouseTenant records over the HouseTenantDAL base and answers jQuery EasyUI requests.
 * AddEntity and UpdateEntity run CheckData, then the base Insert or Update, and wrap the outcome
 * in a Result with a success or failure message. The request handlers Add, Edit and Delete call
 * these and return the Result as a jQuery message. Query and SortQuery turn request parameters
 * into a QueryBuilder and return either one page plus a total count, or every matching row.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using CloudPublish.Model;
using CloudPublish.Dict;

using dorvara.data.sql;
using dorvara.http;
using System.Web;
using dorvara.Common;
using dorvara.data;
using dorvara.jquery;
using CloudPublish.DAL;
using dorvara.Json;
namespace CloudPublish.Manager 
{
	/// <summary>
	/// HouseTenant管理类
	/// </summary>
	public class HouseTenantManager : HouseTenantDAL
	{
		#region 获取单一实例
		/// <summary>
		/// 单一实例
		/// </summary>
		static HouseTenantManager instance = null;
		/// <summary>
		/// 单一实例
		/// </summary>
		public static HouseTenantManager Instance
		{
			// Property form of getInstance; both hand out the one manager that is created on first
			// use.
			get
			{ 
				return getInstance();
			}
		}
		/// <summary>
		/// 单一实例
		/// </summary>
		/// <returns></returns>
		public static HouseTenantManager getInstance()
		{
			if(instance == null)
			{
				instance = new HouseTenantManager ();
			}
			return instance;

		}
		#endregion

		#region 获取多条记录的

		/// <summary>
		/// 获取所有记录
		/// </summary>
		/// <returns></returns>
		public DataSet GetDataSet()
		{
			// Passes an empty condition to ask for all records; GetList below does the same.
			return GetDataSet("");
		}
		/// <summary>
		/// 获取所有记录
		/// </summary>
		/// <returns></returns>
		public  HouseTenantList GetList()
		{
			return GetList("");
		} 
		#endregion


		#region 增删改的一些操作

		/// <summary>
		/// 增加操作的检查规则
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
        public Result AddCheck(HouseTenant model)
        {
            // Always reports success, and AddEntity does not call it; AddEntity validates with
            // CheckData instead.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 检查实体数据的范围是否正确
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result CheckData(HouseTenant model)
        {
            // Always succeeds, so AddEntity and UpdateEntity fail only when the base Insert or
            // Update returns false.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 增加操作
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddEntity(HouseTenant model)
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
		/// 修改操作
		/// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result UpdateEntity(HouseTenant model)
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
		/// 根据ID删除指定的实体
		/// </summary>
		/// <param name="keyIds">以半角逗号分格的ID</param>
		/// <returns></returns>
		public Result DeleteEntity(string keyIds)
        {  
            Result result = new Result();
			// Split keeps empty entries, so "a,b," also calls Delete with an empty id. Deletion
			// stops at the first failure, and ids already deleted stay deleted; for example, with
			// "a,b,c" and b failing, a is gone and c is never tried.
			string[] ids = keyIds.Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
                if (!this.Delete(ids[i]))
				{ 
					result.returnMessage = "删除失败";
					result.returnResult = false;
					return result ;
				}
			}
			
			result.returnResult = true;
			result.returnMessage = "删除成功";
			return result;
        }
		#endregion

		#region 加载树
		/// <summary>
		/// 加载树
		/// </summary>
		/// <param name="parentId">父Id</param>
		/// <returns>返回集是DataSet</returns>
		public DataSet LoadTree(string parentId)
		{
			return	null;
		}
		#endregion 

		#region  自定义扩展查询功能
		/// <summary>
		/// 查询出所有的数据（对于已删除的数据不再显示）。
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Query(HttpRequest request)
		{
			//设置参数
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(HouseTenantDict));
			
            // The client's page number is 1-based while PageGet takes a 0-based index, so page=1
            // becomes 0. A page below 1 or a rows value of zero or less falls through to returning
            // every matching row.
            int pageIndex = PageHelper.getIntParameter(request, "page") - 1;
			int pageSize = PageHelper.getIntParameter(request, "rows");
			if (pageSize > 0 && pageIndex >= 0)
			{
				// The total uses the same condition, so the grid's pager counts only the filtered
				// rows.
				int recordsCount = Count(where);
				DataSet set = PageGet(pageIndex, pageSize, where.ToString(false), "");
				return JsonBuilder.ConvertJQuery(set.Tables[0], recordsCount);
			}
			else
			{
				DataSet set = GetDataSet(where.ToString());
				return JsonBuilder.ConvertJQuery(set.Tables[0]);
			}
		}


		/// <summary>
		/// 支持排序的查询方法
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string SortQuery(HttpRequest request)
		{
			// Sorting defaults to House_Address. The page number is passed to GetPage as sent,
			// without the minus one that Query applies.
			string tableName =this.TableName;

			//定义当前表的主键

			string orderBy = "House_Address";

			//设置参数
			int pageIndex = PageHelper.getIntParameter(request, "page");
			int pageSize = PageHelper.getIntParameter(request, "rows");
			string sortField = PageHelper.GetParameter(request, "sort");
			string order = PageHelper.GetParameter(request, "order");

			if (sortField != string.Empty && order != string.Empty)
			{
				// A client sort is used only when the field is all word characters and the order
				// is asc or desc in any case. For example, sort=House_Id&order=DESC gives
				// "House_Id DESC", while a field containing a space or semicolon keeps the
				// default, and a null field fails the pattern.
				if (Regex.IsMatch(sortField ?? "", @"^\w+$") && (string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase) || string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase)))
					orderBy = sortField + " " + order;
			}
			QueryBuilder where = ReflectionObject.GetQuery(request, typeof(HouseTenantDict));
			DataSet set = null;
			int recordsCount = 0;
			// With a page size, the base GetPage selects all columns in the chosen order and
			// returns the total through recordsCount. Otherwise the order is put on the builder
			// and every matching row is returned.
			if (pageSize > 0)
			{
				set = this.GetPage(tableName, " * ", where.ToString(false), orderBy, pageSize, pageIndex, out recordsCount);
				return JsonBuilder.ConvertJQuery(set.Tables[0], recordsCount);
			}
			else
			{
				where.setOrderBy(orderBy);
				set = GetDataSet(where.ToString());
				return JsonBuilder.ConvertJQuery(set.Tables[0]);
			}
		}
		#endregion

		#region 增、删、修、加载方法
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Delete(HttpRequest request)
		{
			//获得id参数
			string ids = PageHelper.GetParameter(request, "id");
			//删除相关记录

			return DeleteEntity(ids).getJQueryMessage();
		}

		/// <summary>
		/// 修改数据
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Edit(HttpRequest request)
		{
			//获得ID

			string id =  PageHelper.GetParameter(request, "id");

			// Loads the stored record, lays the request values over it by reflection, and saves
			// the merged model through UpdateEntity.
			HouseTenant model = Load(id);

			model = (HouseTenant)ReflectionObject.GetModel(model, model.GetType(), request);

			return UpdateEntity(model).getJQueryMessage();
		}


		/// <summary>
		/// 添加数据
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Add(HttpRequest request)
		{
			HouseTenant model = new HouseTenant();

			model = (HouseTenant)ReflectionObject.GetModel(model, model.GetType(), request);
			// The id is assigned after the request is applied, so a client-supplied id is replaced
			// by a new GUID string.
			model.Id = Guid.NewGuid().ToString();

			return AddEntity(model).getJQueryMessage();
		}

		#endregion

		#region jquery easy ui 列表框使用的方法。
		
		/// <summary>
		/// 获取要遍历的dataSet的结果集
		/// </summary>
		/// <param name="id"></param>
		/// <param name="rootName"></param>
		/// <returns></returns>
		public string getjQueryTree(string id, string rootName)
		{
			DataSet set = LoadTree(id);
			JQueryTreeBuilder jt = new JQueryTreeBuilder();
			jt.isPutoutItem = false;
            jt.IdField ="House_Id";
            jt.NameFiled ="";
			jt.rootId = id;
			return jt.ToString(set, rootName);
		}

		/// <summary>
		/// 支持jqeury tree
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string getTreeQuery(HttpRequest request)
		{
			//设置参数
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(HouseTenantDict));
			string parentId = PageHelper.GetParameter(request, "parentId");

			// Always pages, passing page minus one and rows to PageGet, with the total from Count
			// for the pager.
			int pageIndex = PageHelper.getIntParameter(request, "page") - 1;
			int pageSize = PageHelper.getIntParameter(request, "rows");
			int recordsCount = Count(where);

			DataSet set = PageGet(pageIndex, pageSize, where.ToString(false), "");
			return JsonBuilder.ConvertJQuery(set.Tables[0], recordsCount);
		}
		#endregion
	}
}
