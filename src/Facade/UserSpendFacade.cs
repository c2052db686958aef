/*
 * Serves HTTP requests for spend records. It turns request parameters into UserSpend objects or
 * query conditions, passes them to UserSpendManager and returns JSON text. getInstance hands out a
 * single lazily created instance, whose manager field is taken from UserSpendManager.getInstance
 * when the facade is constructed. Add and Edit fill the model from the request through
 * ReflectionObject.GetModel, while Query builds its condition from the request against
 * UserSpendDict.
 */
using System;
using System.Text;
using System.Web;
using CloudPublish.Manager;

using CloudPublish.Dict;
using CloudPublish.Model;
using dorvara.Common;
using dorvara.ext;
using dorvara.http;
using dorvara.data.sql;
using System.Windows.Forms;
using System.Web.SessionState;
using System.Web.Security;
using dorvara.Json;
using System.Data;

namespace CloudPublish.Facade
{
    public class UserSpendFacade
    {
        static UserSpendFacade instance = null;

        /// <summary>
        /// 静态方法实例化
        /// </summary>
        /// <returns></returns>
        public static UserSpendFacade getInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            if (instance == null)
            {
                instance = new UserSpendFacade();
            }
            return instance;
        }

        /// <summary>
        ///   字段属性
        /// </summary>
        /// <returns></returns>
       public String getFieldList()
       {
   	       // Lists the four Spend columns in the same order as the grid columns below.
   	       dorvara.data.sql.Fields fields = new dorvara.data.sql.Fields();	            
           fields.Add("Spend_Id");
           fields.Add("Spend_CreateTime");
           fields.Add("Spend_UserId");
           fields.Add("Spend_Name");
           return fields.ToString();
        }

        /// <summary>
        /// 列表
        /// </summary>
       public ExtGridPanel Grid(String divId)
       {
           ExtGridPanel grid = new ExtGridPanel("gridcpp_Site", divId, divId , "");
           ExtGridColumns columns = grid.columnSet;	
           columns.AddColumn("", "Spend_Id", 100, true, true);
           columns.AddColumn("", "Spend_CreateTime", 100, true);
           columns.AddColumn("", "Spend_UserId", 100, true);
           columns.AddColumn("", "Spend_Name", 100, true);
           return grid;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public String Query(HttpRequest request)
        {
            // Builds the where condition from request values matched against UserSpendDict, then
            // returns every row of the resulting data set as JSON.
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.UserSpendDict));
            System.Data.DataSet ds = manager.GetDataSet(where.ToString());
            return dorvara.Json.JsonBuilder.Convert(ds.Tables[0]);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public String QueryJson(HttpRequest request)
        {
            // The request is not read; the manager is asked for a data set with an empty condition
            // string.
            System.Data.DataSet ds = manager.GetDataSet("");
            return dorvara.Json.JsonBuilder.Convert(ds.Tables[0]);
        }


        /// <summary>
        ///  删除
        /// </summary>
        public String Delete(HttpRequest request)
        {
            String Id = PageHelper.GetParameter(request, "id");
            return UserSpendManager.getInstance().DeleteEntity(Id).getJsonMessage();
        }

        /// <summary>
        ///  修改
        /// </summary>
        public String Edit(HttpRequest request)
        {
            String Id = PageHelper.GetParameter(request, "id");
            UserSpend spend = UserSpendManager.getInstance().Load(Id);
            // An unknown id returns a failure Result before any request values are applied.
            if (spend == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
		    // Request values are applied to the loaded record rather than a new one, and the
		    // result is cast back to UserSpend before the update.
		    spend = (UserSpend)ReflectionObject.GetModel(spend,spend.GetType(), request);
            return UserSpendManager.getInstance().UpdateEntity(spend).getJsonMessage();
        }

       

        /// <summary>
        ///  增加
        /// </summary>
        public String Add(HttpRequest request)
        {
            UserSpend spend = new UserSpend();
            spend = (UserSpend)ReflectionObject.GetModel(spend, spend.GetType(), request);
	        // Id and CreateTime are set after GetModel, so they replace anything the request
	        // supplied. The Id is a new GUID string, and the time is local time formatted by
	        // DateTime.ToString with the current culture.
	        spend.Id = Guid.NewGuid().ToString();
            spend.CreateTime = DateTime.Now.ToString();
            return UserSpendManager.getInstance().AddEntity(spend).getJsonMessage();
        }

        /// <summary>
        ///  增加
        /// </summary>
        public Result Add(String name, String userId, decimal money)
        {
            // Builds the record from arguments alone and saves through the manager field,
            // returning the Result itself rather than JSON.
            UserSpend spend = new UserSpend();
            spend.Id = Guid.NewGuid().ToString();
            spend.UserId = userId;
            spend.Name = name;
            spend.Money = money;
            spend.CreateTime = DateTime.Now.ToString();
            return manager.AddEntity(spend);
        }


        /// <summary>
        ///   取得所有的消费记录
        /// </summary>
        /// <returns></returns>
        public UserSpendList GetList()
        {
            // Fetches all records ordered by Spend_CreateTime.
            dorvara.data.sql.QueryBuilder where = new dorvara.data.sql.QueryBuilder();
            where.setOrderBy(new String[] { "Spend_CreateTime" });
            return manager.GetList(where);
        }

        /// <summary>
        ///  按条件取得消费记录
        /// </summary>
        /// <returns></returns>
        public UserSpendList GetList(dorvara.data.sql.QueryBuilder where)
        {
            return manager.GetList(where);
        }

        /// <summary>
        ///  按条件取得消费记录
        /// </summary>
        /// <returns></returns>
        public UserSpendList GetList(String where)
        {
            return manager.GetList(where);
        }

        /// <summary>
        ///  装载
        /// </summary>
        /// <returns></returns>
        public String Load(HttpRequest request)
        {
            String Id = PageHelper.GetParameter(request, "id");
            UserSpend spend = UserSpendManager.getInstance().Load(Id);
            // Returns an empty string when no record has that id.
            return spend == null ? "" : spend.toJSON();
        }

        /// <summary>
        ///  装载
        /// </summary>
        /// <returns></returns>
        public UserSpend Load(String id)
        {
            return UserSpendManager.getInstance().Load(id);
        }
        /// <summary>
        /// The field initializer runs when the facade is constructed, so manager is set before any
        /// instance method uses it.
        /// </summary>
        UserSpendManager manager = UserSpendManager.getInstance();
    }
}
