/*
 * Adds request handling and result messages to the BalanceRecord data access inherited from
 * BalanceRecordDAL, whose Insert, Update, Delete, Count, PageGet, GetPage and GetDataSet do the
 * database work. The Add, Edit and Delete request methods build or load a record, pass it through
 * AddEntity, UpdateEntity or DeleteEntity, and return a Result as a jQuery message. Query,
 * SortQuery and getTreeQuery build a QueryBuilder from request parameters via BalanceRecordDict
 * and return grid JSON, paged or unpaged. A single shared instance comes from getInstance, though
 * the public constructor also allows others.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;


using System.Web;



using CloudPublish.DAL;
using CloudPublish.Model;

using dorvara.data;
using dorvara.data.sql;
using dorvara.ext;
using dorvara.Common;
using dorvara.http;
using dorvara.Json;
using dorvara.jquery;
using CloudPublish.Dict;

namespace CloudPublish.Manager
{
    /// <summary>
    /// @ClassName: BalanceRecordManager
    /// @Description: 对象BalanceRecord要使用的方法
    /// </summary>
    public class BalanceRecordManager : BalanceRecordDAL
    {
        /// <summary>
        /// Set on the first getInstance call, reached directly or through the Instance property.
        /// </summary>
        private static BalanceRecordManager instance = null;
		public static BalanceRecordManager Instance {
			get { return getInstance(); }
		}
        public static BalanceRecordManager getInstance()
        {
            if (instance == null)
            {
                instance = new BalanceRecordManager();
            }
            return instance;
        }

		 public BalanceRecordManager() : base() { }

        public DataSet GetDataSet()
        {
            return GetDataSet("");
        }

        public BalanceRecordList GetList() {
            return GetList("");
        }

        /// <summary>
        /// 实体类增加方法
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddCheck(BalanceRecord model) {
            // Always succeeds, and nothing in this class calls it.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 添加时候的判断逻辑
        /// </summary>
        public Result CheckData(BalanceRecord model) {
            // As written this always succeeds, so AddEntity and UpdateEntity depend only on Insert
            // or Update.
            Result result = new Result();
            result.returnResult = true;
            return result;
        }

        /// <summary>
        /// 增加记录
        /// </summary>
        public Result AddEntity(BalanceRecord model) {
            Result result = CheckData(model);
            if (!result.returnResult) {
                return result;
            }
            if (Insert(model)) {
                result.returnResult = true;
                result.returnMessage = "添加成功";
           }   else   {
                result.returnResult = false;
                result.returnMessage = "添加失败";
           }
            return result;
         }

        /// <summary>
        /// 修改记录
        /// </summary>
        public Result UpdateEntity(BalanceRecord model) {
            Result result = CheckData(model);
            if (!result.returnResult) {
              return result;
            }
           if (Update(model)) {
                result.returnResult = true;
                result.returnMessage = "保存成功";
           }   else   {
                result.returnResult = false;
                result.returnMessage = "保存失败";
           }
           return result;
		    }

        /// <summary>
        /// 删除记录
        /// </summary>
        public Result DeleteEntity(string keyIds) {
            Result result = new Result();
            // Ids are comma separated, e.g. "a,b,c" with b failing deletes a, stops at b and never
            // tries c; an empty text gives one empty id, which is still passed to Delete.
            string[] ids = keyIds.Split(new char[] { ',' });
            for (int i = 0; i < ids.Length; i++) {
                // The first failure returns at once, and ids before it have already gone through
                // Delete.
                if (!Delete(ids[i])) {
                    result.returnMessage = "删除失败";
                    result.returnResult = false;
                    return result;
                }
            }
            result.returnResult = true;
            result.returnMessage = "删除成功";
            return result;
        }

        public DataSet LoadTree(string parentId) {
            return null;
        }
        
        public string Query(HttpRequest request) {
            QueryBuilder query = ReflectionObject.GetQuery(request,typeof(BalanceRecordDict));
            // The client's page is 1-based and PageGet's is 0-based, so page=1 with rows=20 asks
            // for page 0 of 20 rows.
            int PageNumber = PageHelper.getIntParameter(request, "page") - 1;
            int PageSize = PageHelper.getIntParameter(request, "rows");
            // A missing or zero row count, or a page below 1, falls back to returning every
            // matching row without a total.
            if (PageSize > 0 && PageNumber >= 0) {
                // The total is counted separately so the grid can show how many pages there are.
                int RecordCount = Count(query);
                DataSet ds_Data = PageGet(PageNumber, PageSize, query.ToString(false), "");
                return JsonBuilder.ConvertJQuery(ds_Data.Tables[0], RecordCount);
            } else {
                DataSet dt = this.GetDataSet(query.ToString());
                return JsonBuilder.ConvertJQuery(dt.Tables[0]);
            }
        }
        
        public string SortQuery(HttpRequest request) {
            string tableName = TableName;
            // Used unless the request gives a sort column and direction that pass IsSafeOrderBy.
            string orderBy = "Balance_CreateTime";
            int PageNumber = PageHelper.getIntParameter(request, "page");
            int PageSize = PageHelper.getIntParameter(request, "rows");
            string sort = PageHelper.GetParameter(request, "sort");
            string order = PageHelper.GetParameter(request, "order");
            // Null values get past the empty checks, but IsSafeOrderBy rejects them.
            if (sort != string.Empty && order != string.Empty && IsSafeOrderBy(sort, order)) {
                // E.g. sort "Balance_Amount" with order "DESC" gives "Balance_Amount DESC", while
                // a sort holding a space or semicolon keeps the default.
                orderBy = sort + " " + order;
            }
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(BalanceRecordDict));
            DataSet ds_Data = null;
            int totalRecord = 0;
            if (PageSize > 0) {
                // Unlike Query, the page number goes to GetPage unchanged, and the total comes
                // back through totalRecord.
                ds_Data = GetPage(tableName, " * ", query.ToString(false), orderBy, PageSize, PageNumber, out totalRecord);
                return JsonBuilder.ConvertJQuery(ds_Data.Tables[0], totalRecord);
            } else {
                // Without paging the order is put on the query itself, since GetDataSet takes no
                // separate order argument.
                query.setOrderBy(new string[] { orderBy });
                ds_Data = GetDataSet(query.ToString());
                return JsonBuilder.ConvertJQuery(ds_Data.Tables[0]);
            }
        }

        /// <summary>
        /// The column must be a plain identifier (a letter or underscore, then letters, digits or
        /// underscores), and the direction must be asc or desc in any case.
        /// </summary>
        private static bool IsSafeOrderBy(string sort, string order) {
            return sort != null && order != null
                && Regex.IsMatch(sort, @"^[A-Za-z_][A-Za-z0-9_]*$")
                && (string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase) || string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 对象删除功能
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Delete(HttpRequest request) {
            string ids = PageHelper.GetParameter(request, "id");
            return this.DeleteEntity(ids).getJQueryMessage();
        }
        
        /// <summary>
        /// 对象修改功能
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Edit(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            BalanceRecord BalanceRecordObj = this.Load(id);
            // Request values are copied onto the loaded record, so fields the request leaves out
            // keep their stored values.
            BalanceRecordObj = (BalanceRecord)ReflectionObject.GetModel(BalanceRecordObj, BalanceRecordObj.GetType(), request);
            
            return this.UpdateEntity(BalanceRecordObj).getJQueryMessage();
        }
        
        /// <summary>
        /// 对象新增功能
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(HttpRequest request) {
            BalanceRecord BalanceRecordObj = new BalanceRecord();
            // No Id is assigned here, so the new record uses whatever the request or the model's
            // default gives.
            BalanceRecordObj = (BalanceRecord)ReflectionObject.GetModel(BalanceRecordObj, BalanceRecordObj.GetType(), request);
            
            return this.AddEntity(BalanceRecordObj).getJQueryMessage();
        }
     
        public string getjQueryTree(string id,string rootName) {
            DataSet ds_Tree = LoadTree(id);
            // isPutoutItem is turned off, Balance_Id is the id column, the name column is empty,
            // and the tree starts at the given id.
            JQueryTreeBuilder jq = new JQueryTreeBuilder();
            jq.isPutoutItem = false;
            jq.IdField = "Balance_Id";
            jq.NameFiled = "";
            jq.rootId = id;
            return jq.ToString(ds_Tree, rootName);
        }
        
       public string getTreeQuery(HttpRequest request) {
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(BalanceRecordDict));
            string parentId = PageHelper.GetParameter(request, "parentId");
            int PageNumber = PageHelper.getIntParameter(request, "page")-1;
            int PageSize = PageHelper.getIntParameter(request, "rows");
            // Unlike Query there is no unpaged fallback, so the page is always turned 0-based and
            // PageGet is called even when rows is zero.
            int RecordCount = Count(query);
            DataSet ds_Data = PageGet(PageNumber, PageSize, query.ToString(false), "");
            return JsonBuilder.ConvertJQuery(ds_Data.Tables[0], RecordCount);
       }
    }
}
