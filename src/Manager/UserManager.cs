/*
 * Adds request-level user operations on top of UserDAL. Query, add, edit and delete handlers read
 * parameters from an HttpRequest, call the DAL methods, and return JSON or a jQuery-style message
 * string. Writes pass through CheckData, which returns success for every model, then Insert or
 * Update. Outcomes travel in a Result holding returnResult and returnMessage. A shared instance
 * comes from getInstance, though the public constructor also allows separate ones.
 */
using System.Web;
using System.Data;
using dorvara.data.sql;
using dorvara.jquery;
using CloudPublish;
using Framework;
using dorvara.http;
using dorvara.Json;
using dorvara.Common;


namespace CloudPublish.Manager {
    public class UserManager : CloudPublish.DAL.UserDAL {

	    private static UserManager instance = null;
	    /// <summary>
	    /// Creates the shared instance on the first call and returns that same object afterwards.
	    /// </summary>
	    public static UserManager getInstance() {
		    if (instance == null)  {
			    instance = new UserManager();
		    }
		    return instance;    
	    }

	    public UserManager()
	    :base() {
	    }

		/// <summary>
		/// An empty filter, so every row of the table is returned.
		/// </summary>
		public DataSet GetDataSet() {
			return  base. GetDataSet("");
		} // func end

		 

		public CloudPublish.Model.UserList GetList() {
			return  base.GetList("");
		} // func end

        /// <summary>
        /// 添加验证
        /// </summary>
        /// <returns>Result</returns>
        public dorvara.Common.Result AddCheck(CloudPublish.Model.User model) {
            // Returns success without looking at the model.
            dorvara.Common.Result result = new dorvara.Common.Result();
            result.returnResult = true;

            return result;
        } // func end

		// 检查数据
		public dorvara.Common.Result CheckData(CloudPublish.Model.User model) {
			dorvara.Common.Result result = new dorvara.Common.Result();
			result.returnResult = true;

			return result;
		}

        /// <summary>
        /// 添加
        /// </summary>
        /// <returns>Result</returns>
        public dorvara.Common.Result AddEntity(CloudPublish.Model.User model) {

			// A failing CheckData result is returned as is; otherwise the outcome of Insert sets
			// the flag and a success or failure message.
			dorvara.Common.Result result = CheckData(model);
			if (!result.returnResult )
				return result;
			if (  Insert(model)) {
				result.returnResult = true;
				result.returnMessage = "添加成功";
			} else {
				result.returnResult = false;
				result.returnMessage = "添加失败";
			}
			 			
			return result;

		}

        /// <summary>
        /// 编辑
        /// </summary>
        /// <returns>Result</returns>
		public dorvara.Common.Result UpdateEntity(CloudPublish.Model.User model) {

			dorvara.Common.Result result = CheckData(model);
			if (!result.returnResult )
				return result;
			if (  Update(model)) {
				result.returnResult = true;
				result.returnMessage = "保存成功";
			} else {
				result.returnResult = false;
				result.returnMessage = "保存失败";
			}
			 			
			return result;

		} // func end

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public dorvara.Common.Result DeleteEntity(string keyIds) {
            // Deletes each comma-separated key in turn and stops at the first Delete that returns
            // false. Keys before it stay deleted, so a failure message can follow a partial
            // delete. Example: "1,2,3" with 2 failing deletes 1, stops, and reports failure. Keys
            // are not trimmed, and keyIds must not be null.
            dorvara.Common.Result result = new dorvara.Common.Result();            
            string[] idsArr = keyIds.Split(',');
            for (int i = 0; i < idsArr.Length; i++)
            {
                if (  ! Delete(idsArr[i])){
                
                    result.returnMessage = "删除失败";
                    result.returnResult = false;
                    return result;
                }
            }

            result.returnResult = true;
            result.returnMessage = "删除成功";
            return result;
        }


		//加载树形
		public System.Data.DataSet LoadTree(string parentId) {
			return null;
		}


		// 查询用
		public string  Query(HttpRequest request) {
			// Builds a filter from request fields described by UserDict. The request's page is
			// 1-based and made 0-based here. page=1&rows=20 gives page 0 with 20 rows plus the
			// total count. When rows is not positive or page is below 1, every matching row is
			// returned without a count.
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.UserDict));
			int page = PageHelper.getIntParameter(request, "page") - 1;
			int rows = PageHelper.getIntParameter(request, "rows");
			DataSet ds; 
			if (rows>0 &&page>=0) {
				int  count = Count(query);
				// The 0-based page index is passed in the start position of PageGet, with no
				// ordering text.
				ds = PageGet(page,rows,query.ToString(false),""  );				
				return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
			} else {
				ds = GetDataSet(query.ToString());
				return JsonBuilder.ConvertJQuery(ds.Tables[0]);
			}
			
			
		} // func end
	


		// 删除 从客户端得到Delete请求，转发调用Delete处理
		public string Delete(HttpRequest request) {
			
			// id may hold a comma-separated list, which DeleteEntity splits.
			string id = PageHelper.GetParameter(request,"id" );			
			return  DeleteEntity(id).getJQueryMessage( );

		}

		// 修改数据
		public string Edit(HttpRequest request) {
		
			string id = PageHelper.GetParameter(request,"id" );			
			
			// Starts from the stored row and lets ReflectionObject.GetModel apply the request onto
			// it before saving. If no row has this id, Load returns null and model.GetType()
			// throws.
			CloudPublish.Model.User model = Load(id);
			model = (CloudPublish.Model.User)(ReflectionObject.GetModel(model, model.GetType(), request)); 
					
			return  UpdateEntity(model).getJQueryMessage( );

			
		
		} // 方法结束

		// 添加数据
		public string Add(HttpRequest request) {

			// Starts from a new User, so fields the request does not set keep the model's
			// defaults.
			CloudPublish.Model.User model = new CloudPublish.Model.User();
			model  = (CloudPublish.Model.User)(ReflectionObject.GetModel(model,model.GetType(),request )) ;		
			
			return  AddEntity(model).getJQueryMessage( );
		} // func end

        /// <summary>
        /// 装载JqueryTree
        /// </summary>
        public string LoadJqueryTree(string id,string rootName) {
            DataSet ds = LoadTree(id);
            JQueryTreeBuilder builder = new JQueryTreeBuilder();
            builder.isPutoutItem = false;
            builder.IdField = "User_Id";
            builder.NameFiled = "";
            builder.rootId = id;
            
            return builder.ToString(ds,rootName);
          
        } //func end

		// 物理分页
		public string  TreeQuery(HttpRequest request) {
			// Unlike Query, it pages without checking page and rows, and it runs through the
			// shared instance from getInstance rather than this object.
			QueryBuilder query = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.UserDict));
			string parentId = PageHelper.GetParameter(request,"parentId" );
			int page = PageHelper.getIntParameter(request, "page") - 1;
			int rows = PageHelper.getIntParameter(request, "rows");
			
			int  count = getInstance().Count(query);
			DataSet ds = getInstance().PageGet(page,rows,query.ToString(false),"");				
			return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
			
			
		} // func end


	} // class end
} // namespace end
