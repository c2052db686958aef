/*
 * Adds validation, result messages and HTTP request handling on top of SysLogDAL by inheriting
 * from it, so every data method works on sys_SysLog directly. getInstance lazily creates one
 * shared manager, though the public constructor still allows separate instances. AddEntity and
 * SaveEntity first call CheckData, which in this code always passes, then insert or update and
 * report the outcome in a Result. The request methods read parameters and build a QueryBuilder
 * from names in SysLogDict. They answer with jQuery-style or JSON messages.
 */
using System;
using System.Data;
using dorvara.data.sql;
using dorvara.Common;
using dorvara;
using dorvara.http;
using dorvara.jquery;
using System.Web;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
using CloudPublish.List;
using dorvara.Json;
namespace CloudPublish.Manager
{
	/// <summary>
	/// 系统日志管理类
	/// </summary>
	public class SysLogManager:SysLogDAL
    {
        #region 单例模式

		private static SysLogManager instance = null;        
        
              
                
        public static SysLogManager getInstance()
        {
            if (instance == null) instance = new SysLogManager();

            return instance;
        }

        #endregion

        public SysLogManager()
		{
            
		}
	
		public DataSet GetList()
		{
		    // An empty condition, so every log row is returned.
		    return this.GetList("");
		}

		public SysLogList GetEntityList()
		{
		    return this.GetEntityList("");
		}

		/// <summary>
		/// 添加审核
		/// </summary>
        /// <param name="model">数据对象</param>
        public dorvara.Common.Result AddCheck(SysLog model)
        {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

		/// <summary>
		/// 保存审核
		/// </summary>
        /// <param name="model">数据对象</param>
        public dorvara.Common.Result CheckData(SysLog model)
        {
            Result result = new Result();

            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 添加实体数据
        /// </summary>
        /// <param name="model">数据对象</param>
        public Result AddEntity(SysLog model)
        { 
            // AddEntity validates with CheckData, not AddCheck; both currently return success.
            Result result = CheckData(model);
            if (!result.returnResult)
            {
                return result;
            }
            else
            {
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
            }
             return result;
        }

        /// <summary>
        /// 保存实体数据
        /// </summary>
        /// <param name="model">数据对象</param>
        public Result SaveEntity(SysLog model)
        {
            Result result = CheckData(model);
            if (!result.returnResult)
            {
                return result;
            }
            else
            {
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
            }
             return result;
        }

		/// <summary>
        /// 删除实体数据
        /// </summary>
        /// <param name="keyIds">主键列表</param>
		public Result DeleteEntity(string keyIds)
		{
			Result result = new Result();
	        // Each comma-separated key is deleted with its own statement, and the first failure
	        // returns immediately. Example: for "1,2,3", if deleting 2 reports false, 1 is already
	        // gone and 3 is never tried. A null keyIds throws on Split.
	        string [] ids = keyIds.Split(',');
	        for (int i = 0; i < ids.Length; i++)
	        {
	            if (!this.Delete(ids[i]))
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
		
		//------------------------------------以上为实体管理函数--------------------------------------
        
        /// <summary>
        /// 树形对象管理数据
        /// </summary>
        /// <param name="parentId">父节点</param>
		public DataSet LoadTree(string parentId)
		{
    		return null;
		}
        
		//---------------------------------jquery form操作函数-------------------------------
		
		/// <summary>
		/// 加载jquery grid json
		/// </summary>
		public string Query(HttpRequest request)
        {
			QueryBuilder where = ReflectionObject.GetQuery(request, typeof(SysLogDict));
			// The grid's page parameter is 1-based, so subtracting 1 gives the zero-based index
			// passed to PageGet. Example: page=3 and rows=20 give pageNo 2.
			int pageNo = PageHelper.getIntParameter(request, "page")-1;
            int pageSize = PageHelper.getIntParameter(request, "rows");
            // A rows value of 0 or less, or a page of 0 or less, returns every matching row
            // without paging.
            if (pageSize <= 0 || pageNo < 0)
			{
				DataSet ds = this.GetList( where.ToString() );
				return JsonBuilder.ConvertJQuery(ds.Tables[0]); 
			}
			// The count uses the full condition, so the total covers all pages, not only the one
			// returned.
			int cnt = Count( where );
			DataSet dsPage = PageGet(pageNo, pageSize, where.ToString(false), "");
			return JsonBuilder.ConvertJQuery(dsPage.Tables[0], cnt);
        }

		/// <summary>
		/// 删除
		/// </summary>
		public string Delete(HttpRequest request)
        {
			string id = PageHelper.GetParameter(request, "id");	
			return this.DeleteEntity(id).getJQueryMessage();
        }
		
		/// <summary>
		/// 修改
		/// </summary>
		public string Edit(HttpRequest request)
        {		
			string id = PageHelper.GetParameter(request, "id");				
			SysLog model = this.Load(id);
			// When no record has this id, a failure message is returned and nothing is saved.
			if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			model = (SysLog)ReflectionObject.GetModel(model, model.GetType() , request);
			// SaveEntity writes every non-key column of the resulting model back by LogId.
			return this.SaveEntity(model).getJQueryMessage();
        }
		
		/// <summary>
        /// 添加
        /// </summary>
        public string Add(HttpRequest request)
        {
			SysLog model = new SysLog();
			model = (SysLog)ReflectionObject.GetModel(model, model.GetType(), request);
			return this.AddEntity(model).getJQueryMessage();
        }
		
		/// <summary>
		/// 加载树层级
		/// </summary>
		/// <returns>树的json</returns>
		public string LoadJqueryTree(string id, string rootName)
		{
			DataSet ds = LoadTree(id);

            JQueryTreeBuilder treeBuilder = new JQueryTreeBuilder();
			treeBuilder.isPutoutItem = false;
			
			treeBuilder.IdField = "LogId";
			treeBuilder.NameFiled = "";
			
			treeBuilder.rootId=id;
			return treeBuilder.ToString(ds, rootName);
		}
		
		/// <summary>
		/// 加载树条件查询
		/// </summary>
		public string TreeQuery(HttpRequest request)
		{
			QueryBuilder where = ReflectionObject.GetQuery(request, typeof(SysLogDict));			
			string parentId = PageHelper.GetParameter(request, "parentId");
			int pageNo = PageHelper.getIntParameter(request, "page")-1;
            int pageSize = PageHelper.getIntParameter(request, "rows");
            
			// Goes through getInstance() rather than this, and uses page and rows as given, with
			// no unpaged fallback as in Query.
			int cnt = getInstance().Count( where );           
            DataSet ds = getInstance().PageGet( pageNo, pageSize, where.ToString(false),"");
			return JsonBuilder.ConvertJQuery(ds.Tables[0], cnt);
		}
	}
}
