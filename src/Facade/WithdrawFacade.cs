/*
 * Request handlers for withdrawal records that return JSON or lists built from WithdrawManager.
 * Query, Add, Edit, Load and Delete read parameters from the HttpRequest and pass them to the
 * manager, which does the storage. Take moves money from an AdminUser balance into a new pending
 * withdrawal, and Finish marks the listed withdrawals as transferred. One instance is shared
 * through getInstance, and it keeps the manager used for its list and load calls.
 */
using System;
using System.Data;
using System.Web;
using dorvara.http;
using dorvara.data.sql;
using dorvara.Json;
using dorvara.Common;
using dorvara.ext;
using CloudPublish.Base;
using CloudPublish.Model;
using CloudPublish.DAL;
using CloudPublish.Manager;
using CloudPublish.Dict;

namespace CloudPublish.Facade
{
	/// <summary>
    /// Param:
    /// Id:            
    /// </summary>
    public class WithdrawFacade
    {
        //单例设计模式
        private static WithdrawFacade instance = null;
        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on later
        /// calls.
        /// </summary>
        public static WithdrawFacade getInstance()
        {
            if (instance == null)
            {
                instance = new WithdrawFacade();
            }
            return instance;
        }

        /// <summary>
        /// Taken once when the facade is constructed; several methods call
        /// WithdrawManager.getInstance() directly instead.
        /// </summary>
        WithdrawManager manager = WithdrawManager.getInstance();
        public string getFieldList()
        {
            Fields fields = new Fields();
            
            fields.Add("Withdraw_Id");
            fields.Add("Withdraw_UserId");
            fields.Add("Withdraw_CreateTime");
            fields.Add("Withdraw_Money");
            fields.Add("Withdraw_Status");
            fields.Add("Withdraw_Operator");
            
            return fields.ToString();
        }

        #region 字段设置

        /// <summary>
        /// 查询界面的栏目列和编辑界面的
        /// </summary>
        public ExtGridPanel Grid(string divId)
        {
            // Every column has an empty heading and a width of 100; only the Id column passes the
            // extra fifth flag.
            ExtGridPanel grid = new ExtGridPanel("gridcpp_Site", divId, divId, "");
            ExtGridColumns colSet = grid.columnSet;
            colSet.AddColumn("", "Withdraw_Id",100, true, true);
            colSet.AddColumn("", "Withdraw_UserId",100, true);
            colSet.AddColumn("", "Withdraw_CreateTime",100, true);
            colSet.AddColumn("", "Withdraw_Money", 100, true);
            colSet.AddColumn("", "Withdraw_Status", 100, true);
            colSet.AddColumn("", "Withdraw_Operator",100, true);
            return grid;
        }
        #endregion

                                                                            
        public string Query(HttpRequest request)
        {
            // Builds the filter by reflecting request values against WithdrawDict, then returns
            // all matching rows as JSON without paging.
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(WithdrawDict));
            DataSet ds = manager.GetDataSet(where.ToString()); 
            return JsonBuilder.Convert(ds.Tables[0]);
        }

        public string QueryJson(HttpRequest request)
        {
            // Ignores the request and returns every withdrawal.
            DataSet ds = manager.GetDataSet("");
            return JsonBuilder.Convert(ds.Tables[0]);
        }

        #region 基本用法
        public string Delete(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            return WithdrawManager.getInstance().DeleteEntity(id).getJsonMessage();
        }
        
        
        public string Edit(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            CloudPublish.Model.Withdraw model = WithdrawManager.getInstance().Load(id);
            // An unknown id returns the failure message 保存失败 instead of binding request values.
            if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            model = (CloudPublish.Model.Withdraw)ReflectionObject.GetModel(model, model.GetType(), request);
            return (WithdrawManager.getInstance().UpdateEntity(model)).getJsonMessage();
        }

        public string Add(HttpRequest request)
        {
            CloudPublish.Model.Withdraw model = new CloudPublish.Model.Withdraw();
            model = (CloudPublish.Model.Withdraw)ReflectionObject.GetModel(model, model.GetType(), request);
            // Id and CreateTime are set after binding, so any values the request gives for them
            // are replaced.
            model.Id = Guid.NewGuid().ToString();
            model.CreateTime = DateTime.Now.ToString();
            return WithdrawManager.getInstance().AddEntity(model).getJsonMessage();
        }

        public WithdrawList GetWakerWithdrawList(HttpRequest request)
        {
            string UserId = PageHelper.GetParameter(request, "userid"); 
            QueryBuilder where = new QueryBuilder();
            // An empty userid adds no filter, so every user's withdrawals are returned.
            if(UserId != "") where.AddQuery("Withdraw_UserId", UserId);
            
            return manager.GetList(
                where
            );
        }

        public WithdrawList GetFinanceList(HttpRequest request)
        {
            string UserId = PageHelper.GetParameter(request, "userid"); 
            QueryBuilder where = new QueryBuilder();
            if(UserId != "") where.AddQuery("Withdraw_UserId", UserId);
            return GetFinanceList(where);
        }

        public WithdrawList GetFinanceList(QueryBuilder where)
        {
            where.SetOrderByDesc("Withdraw_Status");
            return manager.GetList(
                where
            );
        }

        public WithdrawList GetList(QueryBuilder where)
        {
            return manager.GetList(where);
        }
        public WithdrawList GetList(string where)
        {
            return manager.GetList(where);
        }

        public string Load(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            CloudPublish.Model.Withdraw model = WithdrawManager.getInstance().Load(id);
            // A missing record yields an empty string rather than JSON.
            return model == null ? "" : model.toJSON();
        }
        public CloudPublish.Model.Withdraw Load(string id)
        {
            return WithdrawManager.getInstance().Load(id);
        }

        public Result Take(HttpRequest request)
        {
            Result result = new Result();
            string UserId = PageHelper.GetParameter(request, "userid");
            string Money = PageHelper.GetParameter(request, "money");
            AdminUser user = AdminUserFacade.getInstance().Load(UserId);
            if(user != null)
            {
                decimal backMoney;
                // An unparsable amount, or one above the balance, becomes the whole balance; for
                // example a balance of 250 with money "300" or "abc" withdraws 250 and leaves 0.
                if (!decimal.TryParse(Money, out backMoney) || backMoney > user.Money) backMoney = user.Money;
                // Checked after the clamp above, so a balance under 100 always fails; a balance of
                // 80 is rejected and nothing is saved.
                if(backMoney < 100) 
                {
                    result.returnMessage ="提现最少金额为100元。";
                    return result;
                }
                // The reduced balance is saved first and the withdrawal record is written only
                // when that update reports success; the returned Result comes from whichever call
                // ran last.
                user.Money -= backMoney;
                result = AdminUserManager.getInstance().UpdateEntity(user);
                if (result.returnResult)
                {
                    CloudPublish.Model.Withdraw withdraw = new CloudPublish.Model.Withdraw();
                    withdraw.Id = System.Guid.NewGuid().ToString();
                    withdraw.CreateTime = DateTime.Now.ToString();
                    // New requests start in status 申请中; Finish later sets 已转帐.
                    withdraw.Status = "申请中";
                    withdraw.UserId = UserId;
                    withdraw.Money = backMoney;
                    result = WithdrawManager.getInstance().AddEntity(withdraw);
                }      
            }
            else
            {
                 result.returnMessage ="用户不存在！";
            }
            return result;
        }
        public string Finish(HttpRequest request)
        {
            string adminId = PageHelper.GetParameter(request, "adminid");
            string ids = PageHelper.GetParameter(request, "ids");
            // ids is comma-separated; empty pieces, as in "a,,b,", are dropped.
            string[] idsArr = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            for(int i = 0; i < idsArr.Length; i ++)
            {
                // Each listed record gets status 已转帐, the current time as FinishTime and adminid
                // as Operator.
                CloudPublish.Model.Withdraw model = manager.Load(idsArr[i]);
                model.Status = "已转帐";
                model.FinishTime = DateTime.Now.ToString();
                model.Operator = adminId;
                manager.UpdateEntity(model);
            }

            Result result = new Result();
            result.returnResult = true;
            return result.getJsonMessage();
        }
        #endregion       
    }
}
