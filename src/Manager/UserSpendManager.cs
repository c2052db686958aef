/*
 * Exposes UserSpendDAL operations to HTTP requests. Filters are built from request parameters by
 * ReflectionObject.GetQuery using UserSpendDict. Paging and sorting values are read with
 * PageHelper, and results are returned as jQuery-style JSON from JsonBuilder. Add and Edit fill a
 * UserSpend from the request and pass it through AddEntity or UpdateEntity, which call CheckData
 * before writing. Delete returns the message from DeleteEntity. One shared instance is created on
 * first use through getInstance or Instance.
 */
using System;
using System.Data;
using System.Web;
using dorvara.jquery;
using dorvara.data.sql;
using dorvara.http;
using dorvara.data;
using dorvara.Json;

using Framework.Base;
using dorvara.Common;


using CloudPublish.Model;
using CloudPublish.DAL;
using CloudPublish.Dict;
namespace CloudPublish.Manager {
	public  class UserSpendManager :UserSpendDAL {


		/// <summary>
		/// The request's page is 1-based and is shifted to 0-based. Paging is used only when rows
		/// &gt; 0 and the shifted page is &gt;= 0; otherwise every matching row is returned without
		/// a total. Example: page=1, rows=20 becomes start 0 and limit 20, together with a separate
		/// total count.
		/// </summary>
		public string Query(HttpRequest request) {

			QueryBuilder where = ReflectionObject.GetQuery(request,typeof(UserSpendDict));

			int page=PageHelper.getIntParameter(request,"page")-1;
			int rows=PageHelper.getIntParameter(request,"rows");

			
			if(rows>0 && page>=0) {
				int count=this.Count(where);
				DataSet ds = this.PageGet(page,rows,where.ToString(false),"");	
				return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
			}else {
				DataSet ds = this.GetDataSet(where.ToString());	
				return JsonBuilder.ConvertJQuery(ds.Tables[0]);
			}
		}
		/// <summary>
		/// Sorts by Spend_CreateTime unless the request names a valid column and direction. Unlike
		/// Query, the page number is passed on unchanged as the pageIndex for GetPage.
		/// </summary>
		public String SortQuery(HttpRequest request) {
			String tableName=this.TableName;
			String sortName = "Spend_CreateTime";
		
			int page=PageHelper.getIntParameter(request,"page");
			int rows=PageHelper.getIntParameter(request,"rows");

			String sort=PageHelper.GetParameter(request,"sort");
			String order=PageHelper.GetParameter(request,"order");

			// Both tests must pass before any request text reaches the ORDER BY clause. Example:
			// sort=spend_money and order=DESC gives "spend_money DESC". sort=Other or order=up
			// keeps the default.
			if(sort!=string.Empty && order!=string.Empty && IsSortField(sort)
				&& (order.Equals("asc", StringComparison.OrdinalIgnoreCase) || order.Equals("desc", StringComparison.OrdinalIgnoreCase))) {
				sortName = sort + " " + order;
			}
			QueryBuilder where = ReflectionObject.GetQuery(request,typeof(UserSpendDict));
			DataSet ds=null;

			int counts=0;
		
			// With rows > 0, GetPage returns one page and fills counts with the total. Otherwise
			// the sort is attached to the filter and all rows are returned.
			if(rows>0) {
				ds = base.GetPage(tableName, " * ", where.ToString(false), sortName, rows,page, out counts);
				return JsonBuilder.ConvertJQuery(ds.Tables[0], counts);
			}else {
				where.setOrderBy(sortName);
				ds = this.GetDataSet(where.ToString());	
				return JsonBuilder.ConvertJQuery(ds.Tables[0]);
			}
		}
		
		/// <summary>
		/// The id parameter may hold several keys separated by commas. DeleteEntity removes them
		/// one at a time.
		/// </summary>
		public String Delete(HttpRequest request) {
			String id=PageHelper.GetParameter(request, "id");
			return DeleteEntity(id).getJQueryMessage();
		}
		
		/// <summary>
		/// Loads the stored row and then overlays request values on it, so fields absent from the
		/// request keep their stored values. The id must exist: Load returns null otherwise, and
		/// model.GetType() then throws.
		/// </summary>
		public String Edit(HttpRequest request) {
			String id=PageHelper.GetParameter(request, "id");
			UserSpend model= Load(id);
				model = (UserSpend) ReflectionObject.GetModel(model, model.GetType(), request);	
				return UpdateEntity(model).getJQueryMessage();
		}
		
		public String Add(HttpRequest request) {
			UserSpend model= new UserSpend();

				model = (UserSpend) ReflectionObject.GetModel(model, model.GetType(), request);	
				return AddEntity(model).getJQueryMessage();
		}
		
		public String getjQueryTree(String id, String rootName) {
			DataSet ds = this.LoadTree(id);

			JQueryTreeBuilder builder=new JQueryTreeBuilder();
			builder.isPutoutItem = false;
			builder.IdField="Spend_Id";
			builder.NameFiled="";
			builder.rootId=id;

			return builder.ToString(ds, rootName);
		}
		
		/// <summary>
		/// Unlike Query, this always pages, even when rows or page is zero or negative.
		/// </summary>
		public String getTreeQuery(HttpRequest request) {
			QueryBuilder where = ReflectionObject.GetQuery(request,typeof(UserSpendDict));
			
			String parentId=PageHelper.GetParameter(request, "parentId");

			int page=PageHelper.getIntParameter(request,"page")-1;
			int rows=PageHelper.getIntParameter(request,"rows");


			int count=this.Count(where);

			DataSet ds = this.PageGet(page,rows,where.ToString(false),"");	
			return JsonBuilder.ConvertJQuery(ds.Tables[0], count);
		}
		
		
		public static UserSpendManager Instance { get { return getInstance(); } }
		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards.
		/// </summary>
		public static UserSpendManager getInstance() {
			if (instance == null) { instance = new UserSpendManager();	}
			return instance;
		}
		
		public UserSpendManager() {
		}
		
		public DataSet GetDataSet() {
			return GetDataSet("");
		}
		
		public CloudPublish.Model.UserSpendList GetList() {
			return GetList("");	
		}
		
		public Result AddCheck(UserSpend model) {
			Result result = new Result();

			result.returnResult = true;

			return result;
		}
		
		/// <summary>
		/// Always reports success, so AddEntity and UpdateEntity reach the database for every
		/// model.
		/// </summary>
		public Result CheckData(UserSpend model) {
			Result result = new Result ();
			result.returnResult = true;
			return result;
		}
		
		public Result AddEntity(UserSpend model) {
			Result result = CheckData (model);
			if (!result.returnResult) {
				return result;
			}

			if (Insert(model)) {
				result.returnResult = true;
				result.returnMessage = "添加成功";
			} else {
				result.returnResult = false;
				result.returnMessage =  "添加失败";
			}
			return result;
		}
		
		public Result UpdateEntity(UserSpend model) {
			Result result = CheckData (model);
			if (!result.returnResult) {
				return result;
			}

			if (this.Update (model)) {
				result.returnResult = true;
				result.returnMessage =  "保存成功";
			} else {
				result.returnResult = false;
				result.returnMessage =  "保存失败";
			}
			return result;
		}
		
		/// <summary>
		/// Deletes the keys in order and stops at the first failure. Rows already deleted stay
		/// deleted. Example: for "a,b,c" where b fails, a is removed and c is never tried. An empty
		/// string still makes one Delete("") call.
		/// </summary>
		public Result DeleteEntity(String keyIds) {
			Result result = new Result ();
			String[] ids = keyIds.Split(',');
			for (int i = 0; i < ids.Length; i++) {
				if(!this.Delete(ids[i])) {
					result.returnMessage =  "删除失败";
					result.returnResult = false;
					return result;
				}
			}

			result.returnResult = true;
			result.returnMessage =  "删除成功";
			return result;
		}
		
		public DataSet LoadTree(String parentId) {
			return null;
		}

		/// <summary>
		/// An allowlist of the five table columns, matched without regard to case. The name is
		/// echoed into the sort string exactly as the client sent it.
		/// </summary>
		private static bool IsSortField(String name) {
			String[] fields = { "Spend_Id", "Spend_CreateTime", "Spend_UserId", "Spend_Name", "Spend_Money" };
			return Array.Exists(fields, f => f.Equals(name, StringComparison.OrdinalIgnoreCase));
		}

		private static UserSpendManager instance = null;
	}
}
