/*
 * Adds checks, result messages and HTTP request handlers on top of ExtensionFieldDAL, shared
 * through one lazily created static instance. Handlers read parameters with PageHelper, turn
 * request fields described by ExtensionFieldDict into a QueryBuilder, and answer with jQuery-style
 * JSON. Writes go from AddEntity or UpdateEntity through CheckData, which returns a passing
 * Result, to the DAL Insert or Update. DeleteEntity splits a comma list and deletes key by key.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using CloudPublish.Model;
using CloudPublish.DAL;
using System.Data;
using dorvara;
using dorvara.data.sql;
using dorvara.data;
using dorvara.ext;
using dorvara.http;
using dorvara.jquery;
using dorvara.Common;
using dorvara.Json;
namespace CloudPublish.Manager
{
	/// <summary>
	/// 字段扩展表(ExtensionFieldManager)。<br/>
	/// </summary>
	public class ExtensionFieldManager:ExtensionFieldDAL
	{
		/// <summary>
		/// Returns the same object as getInstance.
		/// </summary>
		public static ExtensionFieldManager Instance {
			get {
				return getInstance();
			}
		}
		#region
		private static ExtensionFieldManager instance = null;

		public static ExtensionFieldManager getInstance()
		{
			if (instance == null)
			{
			  instance = new ExtensionFieldManager();
			}
			return instance;
		}
		#endregion

		public ExtensionFieldManager(){}
		/// <summary>
		/// 返回所有数据
		/// </summary>
		public DataSet GetDataSet() {
			return GetDataSet("");
		}

		/// <summary>
		/// 返回所有数据
		/// </summary>
		public ExtensionFieldList GetList() { 
			return GetList("");	  
		}

		/// <summary>
		/// 添加前验证
		/// </summary>
		/// <param name="model">实体</param>
		/// <returns>returnresult=true,添加可以进行</returns>
		public Result AddCheck(ExtensionField model){ 
			Result result=new Result();
			result.returnResult=true;
			return result;
		}
		
		/// <summary>
		/// 编辑或者添加前验证数据
		/// </summary>
		/// <param name="model">实体</param>
		/// <returns>returnresult=true,编辑或者添加可以进行</returns>
		public Result CheckData(ExtensionField model){ 
			Result result=new Result();
			result.returnResult=true;
			return result;
		}
		/// <summary>
		/// 添加实体
		/// </summary>
		/// <param name="model">实体</param>
		/// <returns>添加结果</returns>
		public Result AddEntity(ExtensionField model) {
			// CheckData returns a passing Result, so this path always reaches Insert; AddCheck is
			// not called here.
			Result result=CheckData(model);
			if (!result.returnResult) {
				return result;

			}
			//执行sql命令，进行添加实体
			if (Insert(model)) {
				result.returnResult=true;
				result.returnMessage="添加成功";
			}else {
				result.returnResult=false;
				result.returnMessage="添加失败";
			}			
			return result;
		}
		/// <summary>
		/// 编辑
		/// </summary>
		public Result UpdateEntity(ExtensionField model){
			Result result=CheckData(model);
			if (!result.returnResult) {
				return result;
			}
			if (Update(model)) {
				result.returnResult=true;
				result.returnMessage="保存成功";
			}else {
				result.returnResult=false;
				result.returnMessage="保存失败";
			}			
			return result;
		}
		/// <summary>
		/// 删除实体
		/// </summary>
		public Result DeleteEntity(String keyIds)
		{
			// Each comma-separated key is deleted with its own statement in order, and the first
			// failure returns at once, leaving keys deleted before it deleted. Keys are not
			// trimmed, so "a, b" passes " b" to Delete. keyIds must not be null.
			Result result=new Result();
			//批量删除，根据“，”来分割id，然后调用dal层的删除
			foreach (string key in keyIds.Split(','))
			{
				if (!Delete(key)) {
					result.returnMessage="删除失败";
					result.returnResult=false;
					return result;
				}
			}
			result.returnResult=true;
			result.returnMessage="删除成功";
			return result;
		}

		public DataSet LoadTree(string parentId) { 
			return null;
		}

		public String Query(HttpRequest request){
			QueryBuilder query=ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.ExtensionFieldDict));
			// The request's page is one-based and shifted to zero-based. For page=2 and rows=20
			// the count and a page call with start 1 and limit 20 are returned; when rows is 0 or
			// less or page is 0 or less, the whole filtered result is returned without a total.
			int page=PageHelper.getIntParameter(request,"page")-1;
			int rows=PageHelper.getIntParameter(request,"rows");
			if (! (rows<=0 || page<0)){
			int total=this.Count(query);
			DataSet ds=this.PageGet(page,rows,query.ToString(false),"");
			return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0],total);
			}else {
				DataSet ds=this.GetDataSet(query.ToString());
				return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0]);
			}
		}
		public String SortQuery(HttpRequest request){
			string tableName=this.TableName;
			// Rows are ordered by ef_FieldName unless sort and order are both non-empty and pass
			// IsSafeSort; sort=ef_Length and order=desc give "ef_Length desc". Page is passed to
			// GetPage as received, without the shift used in Query.
			string orderBy = "ef_FieldName";
			int page=PageHelper.getIntParameter(request,"page");
			int rows=PageHelper.getIntParameter(request,"rows");
			string sort=PageHelper.GetParameter(request,"sort");
			string order=PageHelper.GetParameter(request,"order");
			if (sort!="" && order!="" && IsSafeSort(sort,order)){	
				orderBy=sort+" " +order;
			}	
			QueryBuilder query=ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.ExtensionFieldDict));
			DataSet ds=null;
			int total=0;
			// With rows 0 or less the ordering is set on the query itself and every matching row
			// is returned.
			if (rows>0){
				ds=this.GetPage(tableName," * ",query.ToString(false),orderBy,rows,page,out total);
				return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0],total);
			} else {
				query.setOrderBy(orderBy);
				ds=this.GetDataSet(query.ToString());
				return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0]);
			}

		}

		/// <summary>
		/// 排序字段只允许标识符，排序方向只允许asc或desc
		/// </summary>
		private static bool IsSafeSort(string sort, string order) {
			// The column must match the identifier pattern: a letter or underscore, then letters,
			// digits or underscores, so "ef_Length" passes while "ef_Length desc" and "a.b" fail.
			// The direction is compared after trimming and lowercasing, so " DESC " passes.
			if (sort == null || order == null) return false;
			string direction = order.Trim().ToLowerInvariant();
			return Regex.IsMatch(sort.Trim(), "^[A-Za-z_][A-Za-z0-9_]*$") && (direction == "asc" || direction == "desc");
		}

		public String Delete(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			return this.DeleteEntity(id).getJQueryMessage();
		}


		public String Edit(HttpRequest request)
		{
			String id = PageHelper.GetParameter(request, "id");
			// The id must match an existing row, since Load otherwise returns null and
			// entity.GetType() throws before any update.
			ExtensionField entity = this.Load(id);
			entity = (ExtensionField)ReflectionObject.GetModel(entity, entity.GetType(), request);
			return this.UpdateEntity(entity).getJQueryMessage();
		}

		public String Add(HttpRequest request)
		{
			ExtensionField entity = new ExtensionField();
			entity = (ExtensionField)ReflectionObject.GetModel(entity, entity.GetType(), request);
			return this.AddEntity(entity).getJQueryMessage();
		}

		public String getjQueryTree(string id,string rootName){
			DataSet ds=this.LoadTree(id);
			JQueryTreeBuilder builder=new JQueryTreeBuilder();
			builder.isPutoutItem=false;
			builder.IdField="ef_Id";
			builder.NameFiled="";
			builder.rootId=id;
			return builder.ToString(ds,rootName);	
		}
		public String getTreeQuery (HttpRequest request){
			QueryBuilder query=ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.ExtensionFieldDict));
            String parentId = PageHelper.GetParameter(request, "parentId");
            // Uses the same zero-based shift as Query but has no rows or page guard, so it always
            // takes the paged path.
            Int32 page = PageHelper.getIntParameter(request, "page") - 1;
            Int32 rows = PageHelper.getIntParameter(request, "rows");
			int total=this.Count(query);
			DataSet ds=this.PageGet(page,rows,query.ToString(false),"");
			return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0],total);
		}
	}
}
