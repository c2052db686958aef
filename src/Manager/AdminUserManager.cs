/*
 * Request-level logic for admin users, layered directly on AdminUserDAL. Handlers read filter
 * conditions with ReflectionObject.GetQuery against AdminUserDict and paging or sort values
 * through PageHelper, call the inherited query and paging methods, and return jQuery-style JSON or
 * a Result message. Adds and edits pass through CheckData before Insert or Update, and deletes go
 * through DeleteEntity one key at a time. A static instance is created on first use of Instance or
 * getInstance and reused after that.
 */
using System;
using System.Data;
using dorvara.Common;
using dorvara.http;
using dorvara.Json;
using dorvara.data;
using dorvara.data.sql;
using dorvara.jquery;
using Framework.Base;
using CloudPublish.Model;
using CloudPublish.DAL;
using CloudPublish.Dict;
using System.Web;

namespace CloudPublish.Manager
{
    /// <summary>
    /// 处理业务逻辑
    /// </summary>
	public class AdminUserManager : AdminUserDAL
	{
        #region
        public string Query(HttpRequest request) {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(AdminUserDict));
            // The client page number is 1-based and is shifted to 0-based for PageGet; for example
            // page=3 becomes 2.
            int page = PageHelper.getIntParameter(request,"page") - 1;
            int rows = PageHelper.getIntParameter(request,"rows");
            // A page is returned with its total count only when rows is positive and the shifted
            // page is not negative; otherwise the whole filtered table is returned without a
            // count.
            if ( rows > 0 && page >= 0 ) {
                int count = Count(where);
                // The empty orderby makes PageGet use simplePager without an ORDER BY.
                DataSet ds = PageGet(page, rows, where.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            } else {
                DataSet ds = GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }
        public string SortQuery(HttpRequest request) {
            string table = TableName;
            string orderby = "admin_CreateTime";
            // Unlike Query, page is passed to GetPage without being shifted.
            int page = PageHelper.getIntParameter(request, "page");
            int rows = PageHelper.getIntParameter(request, "rows");
            string sort = PageHelper.GetParameter(request, "sort");
            string order = PageHelper.GetParameter(request, "order");                  
            // The client sort is used only when both values are non-empty and pass IsSafeOrder;
            // for example sort=admin_LoginName and order=DESC give "admin_LoginName DESC", and
            // anything else keeps admin_CreateTime.
            if(sort != string.Empty && order != string.Empty && IsSafeOrder(sort, order)) {
                orderby = sort+" "+order;
            }

            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(AdminUserDict));            
            DataSet ds = null;
            int count = 0;
            // With rows > 0 GetPage also fills count; otherwise the order is set on the where
            // builder and the full filtered set is returned.
            if(rows > 0) {
                ds = GetPage(table, " * ", where.ToString(false), orderby, rows, page, out count);
                return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            } else {
                where.setOrderBy(orderby);
                ds = GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }
        private static bool IsSafeOrder(string sort, string order) {
            // sort must start with a letter or underscore and continue with letters, digits,
            // underscores or dots, so "a.b" passes while "1a" or "x desc" do not; order must be
            // asc or desc in any letter case.
            return sort != null && order != null
                && System.Text.RegularExpressions.Regex.IsMatch(sort, @"^[A-Za-z_][A-Za-z0-9_\.]*$")
                && (order.Equals("asc", StringComparison.OrdinalIgnoreCase) || order.Equals("desc", StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public string Delete(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            // The id parameter may hold several comma-separated keys; DeleteEntity deletes them
            // one by one.
            return DeleteEntity(id).getJQueryMessage();
        }
        /// <summary>
        /// 修改AdminUser
        /// </summary>
        public string Edit(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            // Load returns null when no row has this id, and model.GetType() on the next line then
            // throws NullReferenceException.
            AdminUser model = Load(id);
            // Request values are written over the loaded entity, so fields absent from the request
            // keep their stored values.
            model = (AdminUser)ReflectionObject.GetModel(model, model.GetType(), request);
            return UpdateEntity(model).getJQueryMessage();
        }
        /// <summary>
        /// 添加AdminUser
        /// </summary>
        public string Add(HttpRequest request) {
            AdminUser model = new AdminUser();
            model = (AdminUser)ReflectionObject.GetModel(model, model.GetType(), request);
            return AddEntity(model).getJQueryMessage();
        }
        #endregion

        #region 获取树状数据
        public string getjQueryTree(string id, string rootName) {
            DataSet ds = LoadTree(id);
            JQueryTreeBuilder tree = new JQueryTreeBuilder();
            tree.isPutoutItem = false;
            // Tree nodes are keyed by admin_Id, and the given id is used as the root.
            tree.IdField = "admin_Id";
            tree.NameFiled = "";
            tree.rootId = id;
            return tree.ToString(ds, rootName);
        }
        public string getTreeQuery(HttpRequest request) {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(AdminUserDict));
            string parentId = PageHelper.GetParameter(request, "parentId");
            // Page is shifted to 0-based as in Query, but rows is not checked here.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            int count = Count(where);
            DataSet ds = PageGet(page, rows, where.ToString(false), "");
            return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
        }
		#endregion

        #region 单例模式
        //自实例化变量，静态读写
        static AdminUserManager instance=null;
        //静态工厂方法，静态只读
        public static AdminUserManager Instance
        {
            get { return getInstance(); }
        }
        public static AdminUserManager getInstance()
        {
            // The instance is created on the first call and the same object is returned
            // afterwards.
            if(instance==null){
                instance=new AdminUserManager();
            }
            return instance;
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        public AdminUserManager()
        {
        }
        #endregion
        /// <summary>
        /// 获取记录
        /// </summary>
        public DataSet GetDataSet() {
            // An empty where means GetDataSet adds no condition and returns the whole table.
            return GetDataSet("");
        }
        /// <summary>
        /// 获取列表数据
        /// </summary>
        public AdminUserList GetList() {
            return GetList("");
        }
        /// <summary>
		/// 添加时检测方法
		/// </summary>
		public Result AddCheck(AdminUser model) {
			Result result = new Result();
			// AddCheck sets returnResult to true for any model.
			result.returnResult = true;
			return result;
		}
        public Result CheckData(AdminUser model) {
			Result result = new Result();
			result.returnResult = true;
			return result;
		}

        /// <summary>
		/// 添加时
		///  <param name=model>添加值</param>
		/// </summary>
		public Result AddEntity(AdminUser model) {
			// CheckData currently reports success for any model, so Insert is always attempted; a
			// false return from it would stop the insert and be returned as is.
			Result result = CheckData(model);
			if ( !result.returnResult ) return result;
			if ( Insert(model)) {
				result.returnResult = true;
				result.returnMessage = "添加成功";
            } else {
                result.returnResult = false;
                result.returnMessage = "添加失败";
            }
			return result;
		}
		/// <summary>
		/// 修改时
		///  <param name=model>修改值</param>
		/// </summary>
		public Result UpdateEntity(AdminUser model) {
			// Same flow as AddEntity, with Update and save messages.
			Result result = CheckData(model);
			if ( !result.returnResult ) return result;
			if ( Update(model) ) {
				result.returnResult = true;
				result.returnMessage = "保存成功";
            } else {
                result.returnResult = false;
                result.returnMessage = "保存失败";
            }
			return result;
		}
		/// <summary>
		///  <param name=keyIds>多个以,隔开的主键值</param>
		/// </summary>
        public Result DeleteEntity(String keyIds) {
            Result result = new Result();
            // Keys are deleted one at a time in list order and the loop stops at the first
            // failure; rows deleted before it stay deleted. For example, with "a,b,c" failing at
            // b, a is removed and c is never tried. A null keyIds throws on Split.
            string[] delKeys = keyIds.Split(',');
            for ( int n = 0; n < delKeys.Length; n++ ) {
                if ( !Delete(delKeys[n]) ) {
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
		/// 获取树型数据
		/// </summary>
        public DataSet LoadTree(string parentId) {
            return null;
        }
	}
}
