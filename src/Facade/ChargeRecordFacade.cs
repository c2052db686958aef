/*
 * Web-request entry points for charge records. Each handler reads parameters from the HttpRequest,
 * goes through the shared ChargeRecordManager singleton and returns JSON text from a Result or a
 * DataSet table. Charge creates a record marked unsettled and raises the user's Money by the same
 * amount. SalesFigure later gathers an admin's unsettled records, books the commission as a
 * BalanceRecord, credits the admin and marks those records settled. The facade is a lazily created
 * singleton with no per-request state.
 */
namespace CloudPublish.Facade
{
    using CloudPublish.Manager;
    using CloudPublish.Model;
    using dorvara.data.sql;
    using dorvara.ext;
    using dorvara.http;
    using dorvara.Json;
    using System;
    using System.Data;
    using System.Web;
    using dorvara.Common;
	public class ChargeRecordFacade {
        private ChargeRecordManager manager = ChargeRecordManager.getInstance();
		private static ChargeRecordFacade instance = null;
		/// <summary>
		/// Creates the instance on the first call and returns that same object on later calls.
		/// </summary>
		public static ChargeRecordFacade getInstance() {
			if (instance == null) {
				instance = new ChargeRecordFacade();
			}

			return instance;
		}
		/// <summary>
		/// Source appears in this field list but has no column in Grid.
		/// </summary>
		public string getFieldList(){
			Fields fields = new Fields();
			fields.Add("ChargeRecord_Id");
			fields.Add("ChargeRecord_UserId");
			fields.Add("ChargeRecord_CreateTime");
			fields.Add("ChargeRecord_PayMoney");
			fields.Add("ChargeRecord_Source");
			return fields.ToString();
		}


		/// <summary>
		/// Header texts are empty; only the Id column passes the fifth flag to AddColumn.
		/// </summary>
		public ExtGridPanel Grid(string divId){
			ExtGridPanel ext = new ExtGridPanel("gridcpp_Site",divId,divId,"");
			ExtGridColumns columnSet = ext.columnSet;
			columnSet.AddColumn("","ChargeRecord_Id", 100,true,true);
			columnSet.AddColumn("","ChargeRecord_UserId", 100,true);
			columnSet.AddColumn("","ChargeRecord_CreateTime", 100,true);
			columnSet.AddColumn("","ChargeRecord_PayMoney", 100,true);
			return ext;
		}

		/// <summary>
		/// Builds a condition from request parameters against ChargeRecordDict and returns
		/// Tables[0] as JSON, so GetDataSet has to yield at least one table.
		/// </summary>
		public string Query(HttpRequest request){
			QueryBuilder query = ReflectionObject.GetQuery(request,typeof(CloudPublish.Dict.ChargeRecordDict));
			DataSet set = manager.GetDataSet(query.ToString());
			return JsonBuilder.Convert(set.Tables[0]);
		}

        /// <summary>
        /// Same as Query, except that GetDataSet gets an empty condition instead of one built from
        /// the request.
        /// </summary>
        public string QueryJson(HttpRequest request)
        {
            DataSet set = manager.GetDataSet("");
            return JsonBuilder.Convert(set.Tables[0]);
        }

		public string Delete(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			return ChargeRecordManager.getInstance().DeleteEntity(id).getJsonMessage();
		}
		public string Edit(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			ChargeRecord model = ChargeRecordManager.getInstance().Load(id);
			// An unknown id yields a failure Result rather than an exception.
			if (model == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
			model = (ChargeRecord)ReflectionObject.GetModel(model,model.GetType(), request);
			return ChargeRecordManager.getInstance().UpdateEntity(model).getJsonMessage();
		}
		public string Add(HttpRequest request)
	    {
            ChargeRecord model = new ChargeRecord();
	        model = (ChargeRecord)ReflectionObject.GetModel(model, model.GetType(), request);
	        // Id and CreateTime are set after reflection, so they replace any values the request
	        // supplied for them.
	        model.Id = Guid.NewGuid().ToString();
            model.CreateTime = DateTime.Now.ToString();
			return ChargeRecordManager.getInstance().AddEntity(model).getJsonMessage();
		}
		public ChargeRecordList GetList(QueryBuilder where){
			return manager.GetList(where);
		}
		public ChargeRecordList GetList( string where){
			return manager.GetList(where);
		}
		public string Load(HttpRequest request){
			string id = PageHelper.GetParameter(request,"id");
			ChargeRecord model = ChargeRecordManager.getInstance().Load(id);
            // Returns an empty string, not null, when no record is found.
            return model == null ? "" : model.toJSON();
		}
		public ChargeRecord Load(string id){
			return ChargeRecordManager.getInstance().Load(id);
		}

	    public string Charge(HttpRequest request)
	    {
            string userId = PageHelper.GetParameter(request, "userid");
            string money = PageHelper.GetParameter(request, "money");
	        decimal pay = 0;
            // TryParse leaves pay at 0 on missing or malformed input, so money=abc still adds a
            // record with PayMoney 0.
            decimal.TryParse(money, out pay);
            ChargeRecord model = new ChargeRecord();
            model.Id = Guid.NewGuid().ToString();
            model.PayMoney = pay;
            model.UserId = userId;
            model.UserName = UserFacade.getInstance().Load(userId).RealName;
            string adminId = PageHelper.GetParameter(request, "adminid");
            model.AdminId = adminId;
            model.Source = "手工充值";
            model.CreateTime = DateTime.Now.ToString();
            // SalesFigure selects records by this unsettled status.
            model.Status = "未结算";

	        // The balance update and the record insert are separate calls, and the returned JSON
	        // reports only the insert.
	        User user = UserManager.getInstance().Load(userId);
            if (user != null)
            {
                user.Money += pay;
                UserManager.getInstance().UpdateEntity(user);
            }

            return manager.AddEntity(model).getJsonMessage();
	    }

	    /// <summary>
	    /// Follows the same flow as the request overload, but the caller supplies the amount and
	    /// the source.
	    /// </summary>
	    public string Charge(string userId,string adminId,decimal money, string source)
	    {
	        ChargeRecord model = new ChargeRecord();
	        model.Id = Guid.NewGuid().ToString();
	        model.PayMoney = money;
	        model.UserId = userId;
	        model.UserName = UserFacade.getInstance().Load(userId).RealName;
	        model.AdminId = adminId;
	        model.Source = source;
	        model.CreateTime = DateTime.Now.ToString();
	        model.Status = "未结算";
	        User user = UserManager.getInstance().Load(userId);
	        if (user != null)
	        {
	            user.Money += money;
	            UserManager.getInstance().UpdateEntity(user);
	        }
	        return manager.AddEntity(model).getJsonMessage();
	    }

        /// <summary>
        /// Adds the AdminId condition to the caller's own QueryBuilder, so that object keeps the
        /// filter afterwards.
        /// </summary>
        public ChargeRecordList GetListBySalesId(QueryBuilder where, string id)
        {
            where.AddQuery("ChargeRecord_AdminId", id);
            return manager.GetList(where);
        }

	    /// <summary>
	    /// Settles commission for one admin. Each unsettled record whose AdminId is the admin's Id
	    /// adds PayMoney times Constants.InfoSale; with a rate of 0.1, records of 100 and 50 give
	    /// 15.
	    /// </summary>
	    public Result SalesFigure(AdminUser user)
	    {
            Result result = new Result();
            result.returnResult = true;
	        decimal saleSum = 0.0M;
            QueryBuilder where = new QueryBuilder();
	        where.AddQuery("ChargeRecord_Status", "未结算");//条件
            ChargeRecordList records = GetListBySalesId(where, user.Id);
	        // When there is nothing to settle, it returns a successful Result without a message
	        // and writes nothing.
	        if (records == null || records.Count == 0)
	        {
	            return result;
	        }
	       
	        for (int i = 0; i < records.Count; i++)
	        {
	            ChargeRecord record = records[i];
	            decimal sale = record.PayMoney*Constants.InfoSale;
	            saleSum += sale;//总共的提成

	        }
	        BalanceRecord balance = new BalanceRecord();
            balance.Id = GUIDBuilder.NewGuid();
	        balance.Money = saleSum;
	        balance.UserId = user.Id;
	        balance.CreateTime = DateTime.Now.ToString();
	        balance.Source = "客户充值";
            // The balance record is written first; if that fails, the admin's Money and the record
            // statuses are left unchanged.
            result = BalanceRecordManager.getInstance().AddEntity(balance);//结算
            if (!result.returnResult)
            {
                return result;
            }
            // The admin is credited and each record marked settled only after the balance record
            // succeeds, so the next run skips these records.
            user.Money += saleSum;
            AdminUserManager.getInstance().Update(user);
            for (int i = 0; i < records.Count; i++)
            {
                ChargeRecord record = records[i];
                record.Status = "已结算";
                manager.UpdateEntity(record);
            }
            // The message gives the admin's real name, the number of records settled and the
            // commission total.
            result.returnMessage = "已完成对加盟商(" + user.RealName + ")的所有客户共" + records.Count + "次充值消费结算,总金额为" + saleSum + "元";
	        return result;
	    }
	}
}
