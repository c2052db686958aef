/*
 * Business layer for language values on top of LanguageValusDAL. It validates entries, wraps
 * inserts, updates and deletes in Result objects, serves HTTP requests as jQuery-style JSON, and
 * exports or imports per-type key/value tables. Entries are grouped by a type Guid in Lan_type,
 * with Guid.Empty (DEFAULT) marking the default language. Add and Edit fill a model from request
 * fields through ReflectionObject, then go through AddEntity or SaveEntity, both of which run
 * CheckData first. InputData replaces a type's rows and restores the earlier snapshot if an insert
 * fails.
 */
namespace CloudPublish.Manager 
{
	using System;
	using System.Data;
    using CloudPublish.DAL;
    using CloudPublish.Dict;
    using CloudPublish.List;
    using CloudPublish.Model;
	using dorvara.Json;
	using dorvara.jquery;
	using dorvara.data;
	using dorvara.data.sql;
	using dorvara.http;
	using dorvara.Common;
	using System.Runtime.CompilerServices;
	using System.Web;
	

    /// <summary>
    /// 业务逻辑类
    /// </summary>
    public  class LanguageValusManager : LanguageValusDAL
    {
        /// <summary>
        /// Guid.Empty marks the default-language type. GetDefaultList reads it, and
        /// AddLanguageValue copies non-default entries into it.
        /// </summary>
        public static readonly Guid DEFAULT = Guid.Empty;
		private static LanguageValusManager instance = null;
		
		/// <summary>
		/// 获得单例对象
		/// </summary>
		/// <returns></returns>
		public static LanguageValusManager getInstance() 
		{
			// Created on first call and reused afterwards; TreeQuery uses this shared instance
			// rather than the object it is called on.
			if (LanguageValusManager.instance == null) 
			{
				LanguageValusManager.instance = new LanguageValusManager();
			}
			return LanguageValusManager.instance;
		}
		
        public LanguageValusManager() 
        {
        }

		#region 名字空间实现
		
		/// <summary>
		/// 得到数据集
		/// </summary>
		/// <returns></returns>
		public DataSet GetList() 
		{
			return GetList("");
		}
		
		/// <summary>
		///  得到实体列表
		/// </summary>
		/// <returns></returns>
		public LanguageValusList GetEntityList() 
		{
			return GetEntityList("");
		}

		/// <summary>
		///  添加前检查
		/// </summary>
		/// <returns></returns>
		public Result AddCheck(LanguageValus model) 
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
		public Result CheckData(LanguageValus model) 
		{
			Result result = new Result();
			result.returnResult = true;
			
			// An empty Key fails at once and skips the duplicate lookup below.
			if(model.Key==string.Empty) 
			{
				result.returnMessage = "Key不能为空";
				result.returnResult = false;
			}
			
			if (result.returnResult) 
			{
				QueryBuilder query = new QueryBuilder();
				query.AddQuery("Lan_Key", model.Key);
				query.AddQuery("Lan_type", model.Type.ToString());
				// Excludes the model's own ID, so saving an existing row does not count itself.
				// Any other row with the same Key and type makes the count 1 or more, and the
				// check fails with the duplicate message.
				query.AddQuery("Lan_ID", " <> " , model.ID.ToString());
				
				result.returnResult = true;
				int count = this.Count(query);
				if (count > 0) 
				{
					result.returnResult = false;
					result.returnMessage = "Key已经存在";
				}
			}
			return result;
		}

		
		/// <summary>
		/// 添加实体
		/// </summary>
		/// <returns></returns>
		public Result AddEntity(LanguageValus model) 
		{
			// Validation comes first, so no row is inserted when Key is empty or already used
			// within the same type.
			Result result = this.CheckData(model);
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
        public Result SaveEntity(LanguageValus model) 
		{
			// Same validation as AddEntity, followed by an update keyed on the model.
			Result result = this.CheckData(model);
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
			String[] ids;
			Result result = new Result();
			
			// 可能会多个一起删除
			ids = keyIds.Split(',');
		    // Ids are deleted one at a time in order. The first failure stops the loop and
		    // returns, and earlier deletions stay in place. Pieces are not trimmed, so "a, b"
		    // passes " b" with its leading space.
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
		
		public DataSet ToExcel(string typeID) 
		{
			// Exports exactly Lan_Key, Lan_Value and Lan_Remark for one type, which are the same
			// columns InputData reads back.
			SqlBuilder sql = new SqlBuilder();
		sql.From(TableName);
			sql.fields.Add("Lan_Key");
			sql.fields.Add("Lan_Value");
			sql.fields.Add("Lan_Remark");
			
			sql.where.AddQuery("Lan_type", typeID);
			return this.Query(sql.ToString());
		}

		#endregion
		
		#region 前端接口
		
		/// <summary>
		/// 得到Json格式的列表
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string Query(System.Web.HttpRequest request) 
		{
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(LanguageValusDict));

			// 分页处理
			int page = PageHelper.getIntParameter(request, "page")-1;
			int rows = PageHelper.getIntParameter(request, "rows");
			
			if (rows > 0 && page >= 0) 
			{
				int count = this.Count(query);
				DataSet ds = this.PageGet(page, rows, query.ToString(false), "");
				return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
			}
			
			DataSet dataSet = this.GetList(query.ToString());
			return JsonBuilder.ConvertJQuery(dataSet.Tables[0]);
		}
		public string Query2(System.Web.HttpRequest request) 
		{
			// Unlike Query, the page number goes to GetPage without shifting and results are
			// ordered by Lan_Key; a rows value of 0 or less returns all matches.
			int page = PageHelper.getIntParameter(request, "page");
			int rows = PageHelper.getIntParameter(request, "rows");
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(LanguageValusDict));
			
			DataSet dataSet = null;
			int total = 0;
			if (rows > 0) 
			{
				dataSet= GetPage(query.ToString(false), "Lan_Key", rows, page, out total);
				return JsonBuilder.ConvertJQuery(dataSet.Tables[0], total);
			}
			else 
			{
				dataSet= GetList(query.ToString());
				return JsonBuilder.ConvertJQuery(dataSet.Tables[0]);
			}
		}

		/// <summary>
		///  删除记录
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public Result Delete(System.Web.HttpRequest request) 
		{
			string id = PageHelper.GetParameter(request, "id");
			return DeleteEntity(id);
		}
		
		/// <summary>
		///  编辑记录
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public Result Edit(System.Web.HttpRequest request) 
		{
			string keyValue = PageHelper.GetParameter(request, "id");
			// The stored row is loaded first so request fields overlay it; an unknown id returns a
			// Result carrying only the save-failed message.
			LanguageValus model = Load(keyValue);
			if (model == null) return new Result { returnMessage = "保存失败" };
			model = (LanguageValus)ReflectionObject.GetModel(model, model.GetType(), request);
			return this.SaveEntity(model);
		}
        
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Result Add(System.Web.HttpRequest request) 
        {
            LanguageValus model = new LanguageValus();
            model = (LanguageValus)ReflectionObject.GetModel(model, model.GetType(), request);
			// A fresh ID is set after the request is applied, so any ID sent by the client is
			// replaced.
			model.ID = System.Guid.NewGuid();
            return this.AddEntity(model);
        }

		/// <summary>
		///  得到jQueryTree 结构字符串
		/// </summary>
		/// <param name="id"></param>
		/// <param name="rootName"></param>
		/// <returns></returns>
		public string LoadJqueryTree(string id, string rootName) 
		{
			DataSet ds = this.LoadTree(id);
			JQueryTreeBuilder builder = new JQueryTreeBuilder();

			// 根据需要设置
			builder.isPutoutItem = false;
			builder.IdField = "Lan_ID";
			builder.NameFiled = "";
			builder.rootId = id;
			return builder.ToString(ds, rootName);
		}

		/// <summary>
		///  得到指定父节点下的数据列表
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public string TreeQuery(System.Web.HttpRequest request) 
		{
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(LanguageValusDict));

			string parentId = PageHelper.GetParameter(request, "parentId");

			// 分页处理
			int page = PageHelper.getIntParameter(request, "page")-1;
			int rows = PageHelper.getIntParameter(request, "rows");
			int count = LanguageValusManager.getInstance().Count(query);
			DataSet ds = LanguageValusManager.getInstance().PageGet(page, rows, query.ToString(false), "");
			return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
		}
		#endregion

		#region 业务方法
		/// <summary>
		/// 得到所有默认赋值
		/// </summary>
		/// <returns></returns>
		public LanguageValusList GetDefaultList() 
		{
			return this.GetValueList(LanguageValusManager.DEFAULT.ToString());
		}
		
		/// <summary>
		/// 得到所有赋值
		/// </summary>
		/// <returns></returns>
		public LanguageValusList GetValueList(string type) 
		{
			QueryBuilder query = new QueryBuilder();
			query.AddQuery("Lan_type", type);
			
			return this.GetEntityList(query.ToString());
		}
		
		// 多表查询需要联合查询
		public LanguageValusList GetEntityListByTypeCode(string code) 
		{
			SqlBuilder sql = new SqlBuilder();
			
			sql.From("LanguageView");
			sql.fieldList = "*";
			sql.where.AddQuery("LanT_Code", code);

			DataSet ds = this.Query(sql.ToString());
			LanguageValusList list = new LanguageValusList();
			
			if (ds.Tables[0].Rows.Count > 0) 
			{
				// 取记录
				for (int i = 0;  i < ds.Tables[0].Rows.Count; i++) 
				{
				    LanguageValus model = this.Load(ds.Tables[0].Rows[i]);
					list.Add(model);
				}
			}
			return list;
		}
		
		public Result AddLanguageValue(LanguageValus lv) 
		{
			// A default-type entry is stored once. Otherwise the same object is inserted for its
			// own type, then given a new ID and the DEFAULT type and inserted again, so the
			// caller's object ends up as the default copy. If the default insert fails, the first
			// insert stays.
			if (lv.Type == DEFAULT) 
			{
				return this.AddEntity(lv);
			}
			
			// 添加当前的
			Result result = this.AddEntity(lv);
			if (!result.returnResult) 
			{
				return result;
			}

			// 添加默认语言
			lv.ID = Guid.NewGuid();
			lv.Type = DEFAULT;
			return this.AddEntity(lv);
		}
		
		/// <summary>
		/// 根据类型清空数据
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public bool DeleteTypeData(string type) 
		{
			// Single quotes are doubled before the type goes into a quoted SQL literal, so a'b
			// becomes 'a''b' in the where clause.
			string safeType = type == null ? null : type.Replace("'", "''");
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			sql.AppendFormat(" delete from {0} where {1} = '{2}' ",  this.TableName, "Lan_type", safeType);
			return this.Execute(sql.ToString());
		}
		#endregion
		
		/// <summary>
		/// 导入
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public Result InputData(string typeid, DataTable dt) 
		{
			Result result = new Result();

			if (dt != null && typeid != null && typeid != string.Empty) 
			{
				// typeid must parse as a Guid; the Guid constructor throws a FormatException
				// otherwise, before any data is touched.
				Guid id = new Guid(typeid);
				
				// 先清掉以前的数据, 导入失败时放回
				LanguageValusList old = this.GetValueList(typeid);
				// The snapshot is taken before the delete, so an empty table ends with the type
				// emptied and a success result.
				this.DeleteTypeData(typeid);
				
				// 插入数据
				LanguageValus entity = new LanguageValus();
				// One entity object is reused for every row, with a fresh ID each time. Each row
				// needs Lan_Key, Lan_Value and Lan_Remark columns, as produced by ToExcel.
				foreach (DataRow row in dt.Rows) 
				{
					entity.ID = Guid.NewGuid();
					entity.Type = id;
					entity.Key = row["Lan_Key"].ToString();
					entity.Value = row["Lan_Value"].ToString();
				    entity.Remark = row["Lan_Remark"].ToString();
					result = this.AddEntity(entity);
					if (!result.returnResult) 
					{
						// On the first failure the type is cleared again, which removes the rows
						// already imported, and the snapshot is reinserted with Insert, which
						// skips CheckData. The failing row's Result is returned.
						this.DeleteTypeData(typeid);
						foreach (LanguageValus value in old) 
						{
							this.Insert(value);
						}
						return result;
					}
				 }
			}
			else 
			{
				result.returnResult = false;
				result.returnMessage = "导入失败";
				return result;
			}
			result.returnResult = true;
			result.returnMessage = "导入成功";
			return result;
		}
    }
}
