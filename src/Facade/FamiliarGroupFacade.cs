/*
 * Handles HTTP requests for FamiliarGroup records by reading parameters from the HttpRequest,
 * calling the shared FamiliarGroupManager and returning JSON strings. Listing turns request fields
 * described by FamiliarGroupDict into a QueryBuilder, while edit and add copy request values onto
 * a model through ReflectionObject.GetModel before the manager writes it. The facade and its
 * manager are each held in a lazily created static instance.
 */
using System;
using System.Web;
using CloudPublish.Model;
using CloudPublish.Manager;
using System.Data;
using Newtonsoft.Json;
using dorvara.Common;
using dorvara.data.sql;
using dorvara.data;
using dorvara.ext;
using dorvara.http;
using dorvara.Json;



namespace CloudPublish.Facade
{
	public class FamiliarGroupFacade
	{
		#region
		private static FamiliarGroupFacade instance = null;

		/// <summary>
		/// The instance is created on the first call and the same object is returned on every later
		/// call.
		/// </summary>
		public static FamiliarGroupFacade getInstance()
		{
			if (instance == null)
			{
				instance = new FamiliarGroupFacade();
			}
			return instance;
		}
		#endregion

		FamiliarGroupManager manager=FamiliarGroupManager.getInstance();


		public String getFieldList() {
			Fields fields=new Fields();
			fields.Add("Group_Id");
			fields.Add("Group_Name");
			fields.Add("Group_Language");
			return fields.ToString();
		}


		/// <summary>
		/// 拼接出ExtGridPanel的Grid对象数据
		/// 配合前台Grid基类进行显示，创建其在表单html中的js代码
		/// </summary>
		public ExtGridPanel Grid(String divId){
			// The three bound columns are the same three fields that getFieldList returns.
			ExtGridPanel grid=new ExtGridPanel("gridcpp_Site",divId,divId,"");
			ExtGridColumns columns=grid.columnSet;
			columns.AddColumn("","Group_Id",100,true,true); 
			columns.AddColumn("","Group_Name",100,true); 
			columns.AddColumn("","Group_Language",100,true); 
			return grid;
		}

		/// <summary>
		/// 用于显示列表页各种Grid的构造语句,是json串,不过在末尾加上?抓取方法后可以是一个实际的url请求
		/// </summary>
		public String Query(HttpRequest request)
		{
			QueryBuilder sql=ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.FamiliarGroupDict));
			DataSet ds = manager.GetDataSet(sql.ToString());
			return JsonBuilder.Convert(ds.Tables[0]);
		}

		/// <summary>
		/// 用于显示列表页各种Grid的构造语句,是json串,不过在末尾加上?抓取方法后可以是一个实际的url请求
		/// </summary>
		public String QueryJson(HttpRequest request)
		{
			// The request is not read: an empty filter goes to the manager, unlike Query, which
			// filters by request fields.
			DataSet ds = manager.GetDataSet("");
			return JsonBuilder.Convert(ds.Tables[0]);
		}

		/// <summary>
		/// 从request获得id的字符串值
		/// 调用关联对象进行删除操作，返回删除操作的结果信息
		/// </summary>
		public String Delete(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			// The id string goes to the manager unchanged, and the Result of DeleteEntity comes
			// back as its JSON message.
			return manager.DeleteEntity(id).getJsonMessage();
		}


		/// <summary>
		/// 从request获得id的字符串值
		/// 调用FamiliarGroup关联对象根据id进行读取，得到基本model对象
		/// 调用关联对象进行request对象属性的映射，取得entity对象
		/// 调用关联对象进行更新操作，返回更新操作的结果信息
		/// </summary>
		public String Edit(HttpRequest request)
		{
			//先找出被编辑的对象
			String id = PageHelper.GetParameter(request, "id");
			FamiliarGroup entity = FamiliarGroupManager.getInstance().Load(id);
			// A missing record stops here with a failure message instead of mapping request data
			// onto null.
			if (entity == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			//映射提交的数据到对象
			entity = (FamiliarGroup)ReflectionObject.GetModel(entity, entity.GetType(), request);
			//调用关联对象更新entity
			return manager.UpdateEntity(entity).getJsonMessage();
		}

		/// <summary>
		/// 调用关联对象新建FamiliarGroup
		/// 调用关联对象进行request到对象属性的映射，取得entity对象
		/// 调用关联对象进行添加操作，返回添加操作的结果信息
		/// </summary>
		public String Add(HttpRequest request)
		{
			FamiliarGroup entity = new FamiliarGroup();
			//映射提交的数据到对象
			entity = (FamiliarGroup)ReflectionObject.GetModel(entity, entity.GetType(), request);
			// The Id is set after mapping, so any id sent in the request is replaced by a new
			// GUID.
			entity.Id=System.Guid.NewGuid().ToString();
			//调用关联对象添加entity
			return manager.AddEntity(entity).getJsonMessage();
		}

		public CloudPublish.Model.FamiliarGroupList GetList(QueryBuilder where) {
			return manager.GetList(where);
		}

		public CloudPublish.Model.FamiliarGroupList GetList(String where) {
			return manager.GetList(where);
		}

		/// <summary>
		/// 根据id去的model，输出的时候是json格式
		/// </summary>
		public String Load(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			//调用FamiliarGroup关联对象根据id进行读取，得到基本model对象
			FamiliarGroup model = manager.Load(id);
			// An unknown id returns null rather than a JSON message.
			if (model != null)
			{
				return model.toJSON();
			}
			return null;
			
		}

		public FamiliarGroup Load(String id)
		{
			return manager.Load(id);
		}
	}
}
