/*
 * Withdrawal records layered on WithdrawDAL. Entity methods run CheckData and then wrap Insert,
 * Update and Delete in Result objects. Request handlers read HTTP parameters and return JSON
 * strings: either row data with counts, or Result messages through getJQueryMessage. Query and
 * SortQuery return every matching row when rows is not positive, and Query does so also when page
 * is below 1. One shared instance is reached through Instance or getInstance.
 */
using System;
using System.Data;
using System.Web;
using Framework.Base;
using dorvara;
using dorvara.jquery;
using dorvara.Common;
using dorvara.data.sql;
using dorvara.http;
using CloudPublish.DAL;
using CloudPublish.Model;
using CloudPublish.List;


namespace CloudPublish.Manager
{
	/// <summary>
    /// 提现
	/// </summary>
    public class WithdrawManager : WithdrawDAL
    {

        /// <summary>
        /// Instance and getInstance share this field, which is created on first access.
        /// </summary>
        private static WithdrawManager instance = null;
        public static WithdrawManager Instance
        {
            get
            {
                return WithdrawManager.getInstance();
            }
        }
        public static WithdrawManager getInstance()
        {
            if (instance == null)
            {
                instance = new WithdrawManager();
            }
            return instance;
        }
        public WithdrawManager()
        { }
        #region  BasicMethod

        /// <summary>
		/// 得到数据列表
		/// </summary>
		public DataSet GetDataSet()
		{
            // An empty filter returns every withdrawal row.
            return GetDataSet("");
        }
        /// <summary>
        /// 得到数据列表
        /// </summary>
        public WithdrawList GetList()
        {
            return GetList("");
        }

        /// <summary>
        /// 增加前数据检查
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddCheck(Withdraw model)
        {
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 数据有效性检查
        /// </summary>
        /// <param name="model">需要检查的数据对象</param>
        /// <returns>检查后的结果</returns>
        public Result CheckData(Withdraw model)
        {
            // Returns success without any checks, so AddEntity and UpdateEntity go straight to the
            // database.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }
        /// <summary>
        /// 增加对象
        /// </summary>
        /// <param name="model"></param>
        /// <returns>增加是否成功</returns>
        public Result AddEntity(Withdraw model)
        {
            Result result = CheckData(model);
            if (!result.returnResult) return result;
            // The bool from Insert alone decides the flag and message written into the reused
            // CheckData result.
            if (Insert(model))
            {
                result.returnResult = true;
                result.returnMessage = "添加成功";
            }
            else
            {
                result.returnResult = false;
                result.returnMessage = "添加失败";
            }
            return result;
        }
        /// <summary>
        /// 保存对象信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns>保存是否成功</returns>
        public Result UpdateEntity(Withdraw model)
        {
            Result result = CheckData(model);
            if (!result.returnResult) return result;
            if (Update(model))
            {
                result.returnResult = true;
                result.returnMessage = "保存成功";
            }
            else
            {
                result.returnResult = false;
                result.returnMessage = "保存失败";
            }
            return result;
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="keyIds">需要删除的记录ID</param>
        /// <returns>删除是否成功</returns>
		public Result DeleteEntity(String keyIds)
		{
			Result result = new Result();
			// Deletes ids one by one and stops at the first failure while keeping earlier
			// deletions, so "1,2,3" failing on 2 leaves 1 deleted and 3 untouched.
			String[] keys = keyIds.Split(',');
			for (int i = 0; i < keys.Length;i++ )
            {
                if (!Delete(keys[i]))
                {
                    result.returnMessage = "删除失败";
                    result.returnResult = false;
                    return result;
                }
			}
			result.returnResult = true;
			result.returnMessage = "删除成功";
			return result;
		}

        public DataSet LoadTree(string parentId)
        {
            return null;
        }
        #endregion

        #region 页面操作
        public string Query(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.WithdrawDict));
            // page is one-based on the request, so page=2 gives start 1 and page=0 gives start -1.
            int start = PageHelper.getIntParameter(request, "page") - 1;
            int limit = PageHelper.getIntParameter(request, "rows");
            // Without a usable page size or page number, such as rows=0 or page=0, the whole
            // filtered set is returned without a total.
            if (limit <= 0 || start < 0)
            {
                DataSet allDs = GetDataSet(where.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(allDs.Tables[0]);
            }
            int count = Count(where);
            DataSet ds = PageGet(start, limit, where.ToString(false), "");
            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);
        }

        public string SortQuery(HttpRequest request)
        {
            string tableName = TableName;
            // The default order is the creation-time column. A client ordering replaces it only
            // when sort and order are both non-empty, sort is a single identifier of letters,
            // digits and underscores that does not start with a digit, and order is asc or desc in
            // any case. Otherwise the default is kept without error; for example, sort=Withdraw_Id
            // with order=DESC gives "Withdraw_Id DESC".
            String orderStr = "Withdraw_CreateTime";
            int page = PageHelper.getIntParameter(request, "page");
            int rows = PageHelper.getIntParameter(request, "rows");
            string sort = PageHelper.GetParameter(request, "sort");
            string order = PageHelper.GetParameter(request, "order");
            if (sort != string.Empty && order !=string.Empty)
            {
                if (sort != null && order != null
                    && System.Text.RegularExpressions.Regex.IsMatch(sort, "^[A-Za-z_][A-Za-z0-9_]*$")
                    && (order.Equals("asc", StringComparison.OrdinalIgnoreCase) || order.Equals("desc", StringComparison.OrdinalIgnoreCase)))
                {
                    orderStr = sort + " " + order;
                }
            }

            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.WithdrawDict));
            DataSet ds = null; 
            int count = 0;
            // When rows is above zero, paging goes through the base GetPage with page passed
            // unchanged, not minus one as in Query, and the total comes from its out value.
            if (rows > 0)
            {
                ds =GetPage(tableName, " * ", where.ToString(false), orderStr, rows, page, out count);
                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);
            }
            else
            {
                where.setOrderBy(orderStr);
                // Without paging, the ordering is attached to the filter and all matching rows
                // come back without a total.
                ds = GetDataSet(where.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }

        public string Delete(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            // id may hold several comma-separated ids, and the Result is turned into a JSON
            // message string.
            return DeleteEntity(id).getJQueryMessage();
        }

        public string Edit(HttpRequest request)
        {
            String KeyId = PageHelper.GetParameter(request, "id");
            // The stored record is loaded by key, then filled from the request and saved through
            // UpdateEntity.
            Withdraw model = Load(KeyId);
            model =(Withdraw)ReflectionObject.GetModel(model, model.GetType(), request);
            return UpdateEntity(model).getJQueryMessage();
        }

        public string Add(HttpRequest request)
        {
            Withdraw model = new Withdraw();
            model = (Withdraw)ReflectionObject.GetModel(model, model.GetType(), request);
            return AddEntity(model).getJQueryMessage();
        }
        #region JQuery Tree
        public string getjQueryTree(string id, string rootName)
        {
            DataSet ds = LoadTree(id);
            JQueryTreeBuilder builder = new JQueryTreeBuilder();
            builder.isPutoutItem = false;
            builder.IdField = "Withdraw_Id";
            builder.NameFiled = "";
            builder.rootId = id;
            return builder.ToString(ds, rootName);
        }
        public String getTreeQuery(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.WithdrawDict));
            String parentId = PageHelper.GetParameter(request, "parentId");
            // Uses the same one-based paging as Query but without the all-rows fallback, so page
            // and rows reach PageGet as given.
            int start = PageHelper.getIntParameter(request, "page") - 1;
            int limit = PageHelper.getIntParameter(request, "rows");
            int count = Count(where);

            DataSet ds = PageGet(start, limit, where.ToString(false),"");
            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);
        }
        #endregion
        #endregion

    }
}
