/*
 * Extends the dictionary data layer with request handlers and with add, save and delete operations
 * that return a Result. Handlers read parameters through PageHelper and ReflectionObject, call the
 * inherited SQL methods and answer in the jQuery JSON form built by JsonBuilder or Result.
 * AddEntity and SaveEntity run CheckData before writing and turn the Insert or Update outcome into
 * a message. getInstance creates one shared instance lazily, and the public constructor also
 * allows separate ones.
 */
using System;
using CloudPublish.Dict;
using System.Data;
using dorvara.http;
using CloudPublish.Manager;
using dorvara.ext;
using dorvara.jquery;
using dorvara.data.sql;
using dorvara.Common;
using dorvara.Json;
using CloudPublish.Model;


namespace CloudPublish.Manager 
{
    public class DictionaryManager:CloudPublish.DAL.DictionaryDAL
    {
		#region 控制器方法
		/// <summary>
		///  查询
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Query(System.Web.HttpRequest request)
		{
			//获取请求参数
			QueryBuilder where = ReflectionObject.GetQuery(request, typeof(DictionaryDict));
			
			// The page parameter counts from one, so subtracting one gives a zero-based start:
			// page=1 and rows=20 give start 0 and limit 20.
			int start = PageHelper.getIntParameter(request, "page") - 1;
			int limit = PageHelper.getIntParameter(request, "rows");

			// Paging applies only when rows is positive and page is at least 1; otherwise every
			// matching row comes back without a total.
			if (limit>0 && start>=0)
			{
				//总记录数
				int pageCount = Count(where);

				// The total uses the full condition, the page uses the ToString(false) form, and
				// the empty orderby selects no explicit order.
				DataSet dataSet = PageGet(start, limit, where.ToString(false), "");
				return JsonBuilder.ConvertJQuery(dataSet.Tables[0], pageCount);

			}
			else
			{
				DataSet dataSet = GetList(where.ToString());
				return JsonBuilder.ConvertJQuery(dataSet.Tables[0]);
			}
		}


		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Delete(System.Web.HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			return DeleteEntity(id).getJQueryMessage();
		}




		/// <summary>
		///  编辑
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Edit(System.Web.HttpRequest request)
		{
			// 考虑从把读和更新放在一起的情况。
			string keyValue = PageHelper.GetParameter(request, "id");
			// Loads the stored row first so fields not in the request keep their values; a missing
			// id stops here with a failure message.
			Dictionary item = Load(keyValue);
			if (item == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			item = (Dictionary)ReflectionObject.GetModel(item, item.GetType(), request);
            return SaveEntity(item).getJQueryMessage();

		}

		/// <summary>
		///  编辑
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Add(System.Web.HttpRequest request)
		{
			// 考虑从把读和更新放在一起的情况。
			Dictionary item = new Dictionary();
			// No ID is assigned here, so the key comes from the request or, when IsAutoKey is
			// true, from the database.
			item = (Dictionary)ReflectionObject.GetModel(item, item.GetType(), request);
			return AddEntity(item).getJQueryMessage();
		}




		/**
         * 加载菜单树(for jquery tree)
         */
		public string LoadJqueryTree(string id, string rootName)
		{
			// The tree data comes from LoadTree below; the builder uses Dic_ID as the node id and
			// the given id as the root.
			DataSet data = LoadTree(id);

			JQueryTreeBuilder builder = new JQueryTreeBuilder();
			builder.isPutoutItem = false;
			builder.IdField = KeyField;
			builder.NameFiled = "";
			builder.rootId = id;
			return builder.ToString(data, rootName);
		}


		/// <summary>
		///  查询
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string TreeQuery(System.Web.HttpRequest request)
		{
			//获取请求参数
			QueryBuilder where = ReflectionObject.GetQuery(request, typeof(DictionaryDict));
			string parentId = PageHelper.GetParameter(request, "parentId");

			int start = PageHelper.getIntParameter(request, "page") - 1;
			int limit = PageHelper.getIntParameter(request, "rows");

			//总记录数
			int pageCount = getInstance().Count(where);

			DataSet dataSet = getInstance().PageGet(start, limit, where.ToString(false), "");
			return JsonBuilder.ConvertJQuery(dataSet.Tables[0],pageCount);
		}



		#endregion

		/**
		 * 静态实例
		 */
		private static DictionaryManager instance = null;

		public static DictionaryManager getInstance()
		{
			// Created on the first call; later calls return the same instance.
			if (instance == null)
			{
				instance = new DictionaryManager();
			}
			return instance;
		}



        public DictionaryManager() {
			
		}


		/// <summary>
		/// 获得查询列表
		/// </summary>
		public DataSet GetList()
		{
			// An empty condition returns every row.
			return this.GetList("");
		}


		/// <summary>
		/// 获得查询列表
		/// </summary>
		public CloudPublish.List.DictionaryList GetEntityList()
		{
			return this.GetEntityList("");
		}






		/// <summary>
		/// 增加前的检测
		/// </summary>
		/// <param name="Model"></param>
		/// <returns></returns>
		public Result AddCheck(Dictionary model)
		{
			Result rst = new Result();
			// Starts as success and adds no checks, so callers receive returnResult true.
			rst.returnResult = true;

			return rst;
		}


		/// <summary>
		/// 检测数据
		/// </summary>
		/// <param name="Model"></param>
		/// <returns></returns>
		public Result CheckData(Dictionary model)
		{
			Result rst = new Result();
			rst.returnResult = true;
			return rst;
		}

		#region 保存

		public Result AddEntity(Dictionary model)
		{
		
			// CheckData as written reports success, so the outcome of Insert decides the flag and
			// the message.
			Result rst = CheckData(model);
			if (!rst.returnResult)
			{
				return rst;
			}

			

				if (Insert(model))
				{
					rst.returnResult = true;
					rst.returnMessage = "添加成功";
				}
				else
				{
					rst.returnResult = false;
					rst.returnMessage = "添加失败";
				}


                
            

			return rst;


		}


		/// <summary>
		/// 保存数据
		/// </summary>
		/// <param name="Model"></param>
		/// <returns></returns>
		public Result SaveEntity(Dictionary model)
		{

			Result rst = CheckData(model);
			if (!rst.returnResult)
			{
				return rst;
			}


            // Update targets the row by the model's ID; a false result from Execute becomes
            // returnResult false with the failure message.
            if (Update(model))
            {
                rst.returnResult = true;
                rst.returnMessage = "保存成功";
            }
            else
            {
                rst.returnResult = false;
                rst.returnMessage = "保存失败";
            }
           

			


			return rst;
		}

		#endregion

		#region 删除接口

		/// <summary>
		/// 删除一组数据
		/// </summary>
		/// <param name="keyIds">采用逗号分隔的键</param>
		/// <returns></returns>
		public Result DeleteEntity(string keyIds)
		{
			Result rst = new Result();
			// Ids are deleted one at a time: for "a,b,c" with b failing, a stays deleted, c is not
			// attempted and the failure Result is returned.
			string[] ids = keyIds.Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				if (!Delete(ids[i]))
				{
					rst.returnMessage = "删除失败";
					rst.returnResult = false;
					return rst;
				}
			}
			rst.returnResult = true;
			rst.returnMessage = "删除成功";
			return rst;
		}

		#endregion

        #region 树
        /**
         * 加载菜单树
         */
        public DataSet LoadTree(string parentId) {
            return null;
        }
        #endregion
    }



}
