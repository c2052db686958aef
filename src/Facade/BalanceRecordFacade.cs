/*
 * Turns HTTP requests into balance record operations (grid layout, query, add, edit, delete, load
 * and top-up), delegating storage to the BalanceRecordManager singleton and answering with JSON
 * text or record lists. Charge is the path that also changes a user's stored money: it builds a
 * record from userid, money and adminid, raises that user's balance, then inserts the record. The
 * filtered list methods build a QueryBuilder from request parameters and order results by
 * Balance_CreateTime.
 */
using System;
using System.Data;
using System.Text;
using CloudPublish.Model;
using CloudPublish.Manager;
using dorvara.data;
using dorvara.http;
using dorvara.ext;
using CloudPublish.Dict;
using dorvara.Json;
using dorvara.data.sql;

namespace CloudPublish.Facade
{
    public class BalanceRecordFacade
    {
        private BalanceRecordManager manager = BalanceRecordManager.getInstance();

        private static BalanceRecordFacade instance = null;

        /// <summary>
        /// Created lazily on the first call and reused afterwards.
        /// </summary>
        public static BalanceRecordFacade getInstance()
        {
            if (instance == null)
            {
                instance = new BalanceRecordFacade();
            }
            return instance;
        }

        #region Grid
        public ExtGridPanel Grid(string divId)
        {
            // Builds a grid definition with four columns 100 wide; the Id column gets an extra
            // true flag the others lack.
            ExtGridPanel grid = new ExtGridPanel("gridcpp_Site", divId, divId, "");
            ExtGridColumns columnSet = grid.columnSet;
            columnSet.AddColumn("", "Balance_Id", 100, true,true);
            columnSet.AddColumn("", "Balance_UserId", 100, true);

            columnSet.AddColumn("", "Balance_Money", 100, true);
            columnSet.AddColumn("", "Balance_CreateTime", 100, true);
          
            return grid;
        }
        #endregion

        #region 查询数据
        public string Query(System.Web.HttpRequest request)
        {
            // Request parameters are turned into conditions through the keys declared in
            // BalanceRecordDict.
            QueryBuilder sql = ReflectionObject.GetQuery(request, typeof(BalanceRecordDict));
            DataSet ds = manager.GetDataSet(sql.ToString());
            return JsonBuilder.Convert(ds.Tables[0]);
        }
        #endregion

        #region 查询数据By Json
        public string QueryJson(System.Web.HttpRequest request)
        {
             DataSet ds = manager.GetDataSet("");
            return JsonBuilder.Convert(ds.Tables[0]);
        }
        #endregion

        #region 删除记录
        public string Delete(System.Web.HttpRequest request)
        {
            string keyIds = PageHelper.GetParameter(request, "id");

            return BalanceRecordManager.getInstance().DeleteEntity(keyIds).getJsonMessage();
        }
        #endregion

        #region 编辑数据
        public string Edit(System.Web.HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            BalanceRecord model = BalanceRecordManager.getInstance().Load(id);
            // An id that loads nothing produces a failure message, and no update is attempted.
            if (model == null) return new dorvara.Common.Result { returnMessage = "保存失败" }.getJsonMessage();
            // Request values are written onto the loaded record before it is saved.
            model = (BalanceRecord)ReflectionObject.GetModel(model, model.GetType(), request);
     

            return BalanceRecordManager.getInstance().UpdateEntity(model).getJsonMessage();
        }
        #endregion

        #region 增加数据
        public string Add(System.Web.HttpRequest request)
        {
            BalanceRecord model = new BalanceRecord();
            model = (BalanceRecord)ReflectionObject.GetModel(model, model.GetType(), request);
            // Id and CreateTime are set after GetModel, so any values the request carried for them
            // are replaced.
            model.Id = Guid.NewGuid().ToString();
            model.CreateTime = DateTime.Now.ToString();
      

            return BalanceRecordManager.getInstance().AddEntity(model).getJsonMessage();
        }
        #endregion

        #region 查询列表
        public BalanceRecordList GetAllList(System.Web.HttpRequest request)
        {
            QueryBuilder sql =new QueryBuilder();
            string status = PageHelper.GetParameter(request, "status");

                string waker = PageHelper.GetParameter(request, "wakerId");
                
                // Each filter is added only when its parameter is non-empty; with neither, the
                // list is only ordered by creation time.
                if (waker != "")
                {
                    sql.AddQuery("Balance_AdminUserId", waker); 
                }
                if(status!="")
                {
                    sql.AddQuery("Balance_Status" ,status);
                }
                sql.setOrderBy(new string[] { "Balance_CreateTime" });
                // Loads only the columns named in getFieldList.
                return manager.GetList(getFieldList(), sql);
        }

        /// <summary>
        /// Lists the six columns read by GetAllList; AdminUserId and Status serve as filters there
        /// but are not among them.
        /// </summary>
        public Fields getFieldList()
        {
            Fields fields = new Fields();
            fields.Add("Balance_Id");
            fields.Add("Balance_UserId");
            fields.Add("Balance_Money");
            fields.Add("Balance_CreateTime"); 
            fields.Add("Balance_Source");
            fields.Add("Balance_Remark");
            return fields;
        }
        #endregion

        public BalanceRecordList GetWakerList(System.Web.HttpRequest request)
        {
            QueryBuilder sql =new QueryBuilder();
            string wakerId = PageHelper.GetParameter(request, "wakerid");
            string status = PageHelper.GetParameter(request, "status");
            // Unlike status, the wakerid filter is added even when the parameter is empty.
            sql.AddQuery("Balance_UserId", wakerId);
            if (status != "")
            {
                sql.AddQuery("Balance_Status", status);
            }
            sql.setOrderBy(new string[] { "Balance_CreateTime" });

            return manager.GetList(sql);
        }

        #region FacadeBalanceRecord
        /// <summary>
        /// 数据库表FacadeBalanceRecord
        /// </summary>
        public BalanceRecordList GetList(QueryBuilder where)
        {
            return manager.GetList(where);
        }
        public BalanceRecordList GetList(string where)
        {
            return manager.GetList(where);
        }
        #endregion

        #region load记录
        /// <summary>
        /// 加载一条记录
        /// </summary>
        public string Load(System.Web.HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");  
            BalanceRecord model = BalanceRecordManager.getInstance().Load(id);
            // Returns an empty string, not JSON, when no record has that id.
            return model == null ? "" : model.toJSON();
        }

        public BalanceRecord Load(string id)
        {
            return BalanceRecordManager.getInstance().Load(id);
        }
       
        #endregion

        #region 充值
        public string Charge(System.Web.HttpRequest request)
        {
             string userid =  PageHelper.GetParameter(request, "userid");
             string moneyStr =  PageHelper.GetParameter(request, "money");
             string adminid =  PageHelper.GetParameter(request, "adminid");

             decimal money = 0;

             // TryParse writes 0 on failure, so money=12.50 gives 12.50 while money=abc gives 0
             // and still produces a record.
             decimal.TryParse(moneyStr, out money);

             BalanceRecord model = new BalanceRecord();

             model.Id = Guid.NewGuid().ToString();
             model.Money = money;
             model.UserId = userid;
             model.AdminUserId = adminid;
             model.CreateTime = DateTime.Now.ToString();
             User user = UserManager.getInstance().Load(userid);
             // The balance changes only if the user loads; the record below is added either way,
             // and this update runs before the insert.
             if (user != null)
             {
                 user.Money += money;
                 UserManager.getInstance().UpdateEntity(user);
             }
             return BalanceRecordManager.getInstance().AddEntity(model).getJsonMessage();
        }
        #endregion
    }
}
