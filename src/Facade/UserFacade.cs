/*
 * Handles user accounts for web requests. Through the shared UserManager it lists, edits, adds and
 * registers users, and looks them up by login name, mobile or email; it can also fetch a user from
 * a remote endpoint over HTTP. Every path that accepts a new password stores its MD5 hash from
 * StringHelper, and Edit keeps the stored hash when no new password is sent. Registration refuses
 * a login name, email or mobile that is already in use before inserting. Results come back as JSON
 * text, or as Result objects for other callers.
 */
using System;
using System.Web;
using System.Data;

using dorvara.ext;
using dorvara.data.sql;
using dorvara.http;
using dorvara.Json;
using dorvara.Common;

using CloudPublish.Model;
using CloudPublish.Manager;
using CloudPublish.Dict;

using dorvara.Common.StringUtil;



namespace CloudPublish.Facade
{
  public class UserFacade
  {
    private static UserFacade instance=null;
    public static UserFacade getInstance()
    {
      if(instance==null)
      {
        instance=new UserFacade();
      }
      return instance;
    }


    private UserManager manager=UserManager.getInstance();
    /// <summary>
    /// Only LoadUserEntity uses this helper, to reach the remote user endpoint.
    /// </summary>
    public CloudPublisher.HttpHelper http=CloudPublisher.HttpHelper.getInstance();
    
    /// <summary>
    /// Lists twelve column names, including the two company location fields that the grid does not
    /// show.
    /// </summary>
    public string getFieldList()
    {
    	Fields fields=new Fields();
			fields.Add("User_Id");
			fields.Add("User_LoginName");
			fields.Add("User_Password");
			fields.Add("User_Status");
			fields.Add("User_Mobile");
			fields.Add("User_Email");
			fields.Add("User_Money");
			fields.Add("User_Type");
			fields.Add("User_CreateTime");
			fields.Add("User_Source");
			fields.Add("User_CompanyProvince");
			fields.Add("User_CompanyCity");
			return fields.ToString();
    }

    public ExtGridPanel Grid(string divId)
    {
      ExtGridPanel grid=new ExtGridPanel("gridcpp_User",divId,divId,"");
      ExtGridColumns cols=grid.columnSet;
      cols.AddColumn("","User_Id",100,true,true);
      cols.AddColumn("","User_LoginName",100,true);
			cols.AddColumn("","User_Password",100,true);
			cols.AddColumn("","User_Status",100,true);
			cols.AddColumn("","User_Mobile",100,true);
			cols.AddColumn("","User_Email",100,true);
			cols.AddColumn("","User_Money",100,true);
			cols.AddColumn("","User_Type",100,true);
			cols.AddColumn("","User_CreateTime",100,true);
			cols.AddColumn("","User_Source",100,true);

      return grid;
    }

    public string Query(HttpRequest request)
    {
      QueryBuilder where= ReflectionObject.GetQuery(request,typeof(UserDict));
      DataSet dataset=UserManager.getInstance().GetDataSet(where.ToString());
      return JsonBuilder.Convert(dataset.Tables[0]);
    }

    public string Delete(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      return UserManager.getInstance().DeleteEntity(id).getJsonMessage();
    }

    public string Edit(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      User entity=UserManager.getInstance().Load(id);
      if (entity == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
      // Captured before binding can overwrite it. When the request has a non-empty Password
      // parameter, the bound value is MD5-hashed instead.
      string password=entity.Password;
      entity=(User)ReflectionObject.GetModel(entity,entity.GetType(),request);
      // 请求没有带新密码时保留原密码
      entity.Password=PageHelper.GetParameter(request,"Password")=="" ? password : StringHelper.Md5(entity.Password);
      return UserManager.getInstance().UpdateEntity(entity).getJsonMessage();
    }

    public string Add(HttpRequest request)
    {
      return AddEntity(request).getJsonMessage();
    }

		/// <summary>
		/// Builds a new user from request values and then sets the fields the request cannot
		/// choose: a new GUID Id, the current local time as text, status 试用, and the MD5 of the
		/// submitted password. Unlike Register, no uniqueness check is made here.
		/// </summary>
		public Result AddEntity(HttpRequest request)
    {
      User entity=new User();
      entity=(User)ReflectionObject.GetModel(entity,entity.GetType(),request);
      entity.Id=Guid.NewGuid().ToString();
      entity.CreateTime=DateTime.Now.ToString();
      entity.Status="试用";
      entity.Password=StringHelper.Md5(entity.Password);
      return manager.AddEntity(entity);
    }
    
    public User LoadByAccount(string account)
    {
      QueryBuilder query=new QueryBuilder();
      query.AddQuery("User_LoginName",account);
      return manager.QueryLoad(query);
    }
    
    public User LoadByMobile(string mobile)
    {
      QueryBuilder query=new QueryBuilder();
      query.AddQuery("User_Mobile",mobile);
      return manager.QueryLoad(query);
    }
    
    public User LoadByEmail(string email)
    {
      QueryBuilder query=new QueryBuilder();
      query.AddQuery("User_Email",email);
      return manager.QueryLoad(query);
    }
    
    /// <summary>
    /// Tries the account as a login name, then as a mobile, then as an email, and returns the first
    /// match or null. For example, an account string that matches no login name but equals a stored
    /// mobile is returned by the second lookup, and email is never queried.
    /// </summary>
    public User CheckLoad(string account)
    {
      QueryBuilder query=new QueryBuilder();
      query.AddQuery("User_LoginName",account);
      User entity=manager.QueryLoad(query);
      if(entity==null)
      {
        query=new QueryBuilder();
        query.AddQuery("User_Mobile",account);
        entity=manager.QueryLoad(query);
      }
      if(entity==null)
      {
        query=new QueryBuilder();
        query.AddQuery("User_Email",account);
        entity=manager.QueryLoad(query);
      }
      return entity;
    }
    
    public Result Register(HttpRequest request)
    {
      Result result=new Result();
      User entity=new User();
      entity=(User)ReflectionObject.GetModel(entity,entity.GetType(),request);
      
      // The checks run in the order login name, email, mobile, and stop at the first conflict,
      // returning its message without inserting. An empty login name or email skips its check; the
      // mobile check is skipped for null as well as empty.
      if(entity.LoginName!="" && LoadByAccount(entity.LoginName)!=null)
      {
        result.returnMessage="该登录名已被其它用户注册。";
        return result;
      }
      
      if(entity.Email!="" && LoadByEmail(entity.Email)!=null)
      {
        result.returnMessage="该邮箱已被其它用户注册。";
        return result;
      }
      
      if(!string.IsNullOrEmpty(entity.Mobile) && LoadByMobile(entity.Mobile)!=null)
      {
        result.returnMessage="该手机已被其它用户注册。";
        return result;
      }
      
      entity.Id=Guid.NewGuid().ToString();
      entity.CreateTime=DateTime.Now.ToString();
      entity.Status="试用";
      // 余额和类型不由注册请求设定
      entity.Money=0;
      entity.Type="";
      // The plain password taken from the request is replaced by its MD5 hash just before the
      // insert.
      entity.Password=StringHelper.Md5(entity.Password);
      result=UserManager.getInstance().AddEntity(entity);
      // Only a successful insert replaces the message; on failure the manager's own message is
      // returned unchanged.
      if(result.returnResult)
      {
        result.returnMessage="注册成功!";
      }
      return result;
    }

    public UserList GetList(QueryBuilder where)
    {
      return UserManager.getInstance().GetList(where);
    }
    
    /// <summary>
    /// Lists the users whose User_ReferId equals the ReferId request parameter.
    /// </summary>
    public UserList GetSaleUserList(HttpRequest request)
    {
			string saleId=PageHelper.GetParameter(request,"ReferId");
			return GetSaleUserList(saleId);
    }
    
    public UserList GetSaleUserList(string saleId)
    {
			QueryBuilder where=new QueryBuilder();
			where.AddQuery("User_ReferId",saleId);
			return UserManager.getInstance().GetList(where);
    }

    public UserList GetList(string where)
    {
      return UserManager.getInstance().GetList(where);
    }

    public string Load(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      User entity=UserManager.getInstance().Load(id);
      // An unknown id gives an empty string instead of JSON.
      return entity==null ? "" : entity.toJSON();
    }
    
    /// <summary>
    /// Stamps the user's OnlineTime with the current local time and saves it. The update's outcome
    /// is not reported, and an empty string is returned either way.
    /// </summary>
    public string Online(HttpRequest request)
    {
      string id=PageHelper.GetParameter(request,"id");
      User entity=UserManager.getInstance().Load(id);
      entity.OnlineTime=DateTime.Now.ToString();
      UserManager.getInstance().UpdateEntity(entity);
      return "";
    }
    
    public User Load(string id)
    {
      return UserManager.getInstance().Load(id);
    }
    
    /// <summary>
    /// Fetches the user from http.UserUrl with id and mode=load added as query parameters, then
    /// deserializes the response text into a User with Newtonsoft.Json.
    /// </summary>
    public User LoadUserEntity(string id)
    {
      CloudPublisher.HttpParam param=new CloudPublisher.HttpParam();
      param.add("id",id);
      param.add("mode","load");
      string url=http.addParams(http.UserUrl,param);
      string rs=http.httpGet(url);
      return (User)Newtonsoft.Json.JavaScriptConvert.DeserializeObject(rs, typeof(User));
    }

  }

}
