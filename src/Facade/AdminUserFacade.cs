/*
 * Handles admin user requests from HttpRequest parameters: it fills AdminUser entities by
 * reflection, applies the id, password and registration rules, and passes them to the
 * AdminUserManager singleton, returning JSON text or a Result. The facade itself is a lazily
 * created singleton, and its manager field is taken from AdminUserManager.getInstance when the
 * facade is constructed. Lookups by account, e-mail, mobile or real name each build a
 * one-condition QueryBuilder and hand it to the manager's QueryLoad.
 */
using System.Data;
using CloudPublish.Dict;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.Common;
using dorvara.Common.StringUtil;
using dorvara.data.sql;
using dorvara.ext;
using dorvara.http;
using dorvara.Json;
using System.Web;



namespace  CloudPublish.Facade {
	public class AdminUserFacade {
		
		private static AdminUserFacade instance=null;
	
		/// <summary>
		/// Created on the first call and returned unchanged by every later call.
		/// </summary>
		public static AdminUserFacade getInstance(){
			if(instance==null){
				instance=new AdminUserFacade();
			}
			return instance;
		}
	
		public  string getFieldList() {
			Fields fields = new Fields();
	 
			fields.Add("admin_Id");
			fields.Add("admin_LoginName");
			fields.Add("admin_Password");
			fields.Add("admin_Type");
			fields.Add("admin_money");
			return fields.ToString();
		}
	
		public ExtGridPanel Grid(string divId)
		{
			// Column order matches getFieldList; every header is an empty string.
			ExtGridPanel grid = new ExtGridPanel("gridcpp_AdminUser", divId, divId, "");
			ExtGridColumns columns = grid.columnSet;
			columns.AddColumn("", "admin_Id", 100, true, true);
			columns.AddColumn("", "admin_LoginName", 100, true);
			columns.AddColumn("", "admin_Password", 100, true);
			columns.AddColumn("", "admin_Type", 100, true);
			columns.AddColumn("", "admin_money", 100, true);
			return grid;
		}
		/// <summary>
        /// 查询，动态反射所有的字段
		/// </summary>
        public  string Query(HttpRequest request)
        {
			// The condition is built by reflecting over AdminUserDict against the request
			// parameters, and the whole result table is returned as JSON without paging.
			QueryBuilder where=ReflectionObject.GetQuery(request,typeof(AdminUserDict));
			
			DataSet ds = manager.GetDataSet(where.ToString() );
			return JsonBuilder.Convert(ds.Tables[0]);
        }	
	
        /// <summary>
        /// 删除
        /// </summary>
        public  string Delete(HttpRequest request)
        {  
		string id=PageHelper.GetParameter( request,"id");
		return manager.DeleteEntity(id).getJsonMessage();   
        }

        /// <summary>
        /// 修改
        /// </summary>
        public  string Edit(HttpRequest request)
        {
			// 取得主键
			string id = PageHelper.GetParameter(request, "id");
			AdminUser entity=AdminUserManager.getInstance().Load( id);
			// A missing record stops here with a failure Result before any update runs.
			if (entity == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			// The stored password is kept aside before the request values are copied onto the
			// entity; if the request has no Password parameter it is restored, otherwise the
			// Password now on the entity is hashed with StringHelper.Md5, so sending "abc" stores
			// Md5("abc").
			string password = entity.Password;
			// 设置实体
			entity= (AdminUser)ReflectionObject.GetModel(entity,entity.GetType(),request);
			// 请求没有带新密码时保留原密码
			entity.Password = PageHelper.GetParameter(request, "Password") == "" ? password : StringHelper.Md5(entity.Password);
			

			return manager.UpdateEntity(entity).getJsonMessage();   
       }

        /// <summary>
        /// 新增
        /// </summary>
        public  string Add(HttpRequest request)
        {
			// 设置实体
			AdminUser entity = new AdminUser();
			entity = (AdminUser)ReflectionObject.GetModel(entity, entity.GetType(), request);
			// The Id is set after the reflection copy, so any id sent in the request is replaced
			// by a new GUID, and the password is hashed before the entity is stored.
			entity.Id = System.Guid.NewGuid().ToString();
			entity.Password = StringHelper.Md5(entity.Password);
			 
			return manager.AddEntity(entity).getJsonMessage();   
        }
	
		# region === 相同方法 ======================
		/// <summary>
		/// Field initializer: set when the facade instance is built, so every method of the
		/// instance can use it.
		/// </summary>
		private AdminUserManager manager = AdminUserManager.getInstance();

		public Result AddEntity(AdminUser entity)
		{ 
			return manager.AddEntity(entity);
		}
		
		public  AdminUserList GetList()
		{
			return manager.GetList("");
		}

		public  AdminUserList GetList(QueryBuilder where)
		{
			return manager.GetList(where);
		}
		
		public  AdminUserList GetList(string where)
		{
			return manager.GetList(where);
		}


		public  AdminUserList GetListByGroupId(string groupId)
		{
			QueryBuilder where = new QueryBuilder();
			return manager.GetList( getFieldList(), where.ToString());
		}

		public  AdminUserList GetListByUserId(string userId)
		{
			QueryBuilder where = new QueryBuilder();
			where.AddQuery("admin_Id", userId);
			return manager.GetList( getFieldList(), where.ToString());
		}
		
		/// <summary>
        /// 获得一个对象实体
		/// </summary>
        public  string Load(HttpRequest request)
        {
			
			string id = PageHelper.GetParameter(request, "id");
			AdminUser entity = manager.Load(id);
			// An unknown id yields an empty string instead of JSON.
			return entity == null ? "" : entity.toJSON();
		}

		public  Result Online(HttpRequest request)
		{
			string id = PageHelper.GetParameter(request, "id");
			AdminUser user = manager.Load( id);
			if (user == null) return new Result { returnMessage = "保存失败" };
			// OnlineTime is stored as local time in the default DateTime.ToString pattern of the
			// current culture.
			user.OnlineTime= System.DateTime.Now.ToString();
			return AdminUserManager.getInstance().UpdateEntity(user);
		}
	
        public  string LoadByName(HttpRequest request)
        {
			string name = PageHelper.GetParameter(request, "name");
			QueryBuilder where = new QueryBuilder();
			where.AddQuery("admin_RealName", name);
			// Matches on admin_RealName rather than on the login name.
			AdminUser entity = manager.QueryLoad(where);
			return entity == null ? "" : entity.toJSON();
		}
	
		public  AdminUser Load(string id)
		{
			return manager.Load(id);
		}
	
		public  AdminUser LoadByAccount(string account)
		{
			QueryBuilder where = new QueryBuilder();
			where.AddQuery("admin_LoginName", account);
			
			return manager.QueryLoad(where);
			
			
		}
	
		
		public  AdminUser LoadByMobile(string mobile)
		{
			QueryBuilder where = new QueryBuilder();
			where.AddQuery("admin_Mobile" , mobile);
			return manager.QueryLoad(where);
		}
	
	
		public  AdminUser LoadByEmail(string email)
		{
			QueryBuilder where = new QueryBuilder();
			where.AddQuery("admin_Email", email);
			return manager.QueryLoad(where);
		}
		#endregion
		
		
        public  Result Withdraw(HttpRequest request)
        {
			return WithdrawFacade.getInstance().Take(request);
		}

		
		public  Result Register(HttpRequest request)
		{
			Result result = new Result();
			// 设置实体
			AdminUser entity = new AdminUser();
			entity =(AdminUser)ReflectionObject.GetModel(entity, entity.GetType(), request);
			
			// 检查登录名是否重复
			if(entity.LoginName != "" && LoadByAccount(entity.LoginName) != null)
			{
				result.returnMessage = "该登录名已被其它用户注册。";
				return result;
			}
			
			// 检查邮箱是否重复
			if(entity.Email != "" && LoadByEmail(entity.Email) != null)
			{
				result.returnMessage = "该邮箱已被其它用户注册。";
				return result;
			}
			
			// 检查手机是否重复
			if(entity.Mobile != "" && LoadByMobile(entity.Mobile) != null)
			{
				result.returnMessage = "该手机已被其它用户注册。";
				return result;
			}
			
				 
			// Id, CreateTime, Money and Type are set after the request copy, so any values the
			// request sent for them are overwritten.
			entity.Id = System.Guid.NewGuid().ToString();
			entity.CreateTime = System.DateTime.Now.ToString();
			// 余额和类型不由注册请求设定
			entity.Money = 0;
			entity.Type = "";
			entity.Password = StringHelper.Md5(entity.Password);
			result =  AdminUserManager.getInstance().AddEntity(entity);
			// The success message replaces the manager's message only when the add reports
			// success; a failed Result comes back with the manager's own message.
			if(result.returnResult)
			{
				result.returnMessage="注册成功!";
			}

			return result;
			
		}

	}
}
