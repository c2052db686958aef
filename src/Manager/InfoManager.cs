/*
 * Business layer over InfoDAL for Info records: one lazily created shared instance, entity
 * operations that wrap insert, update and delete in Result objects with messages, and request
 * handlers that read HttpRequest parameters and answer with JSON. Add and Edit build an entity
 * from request values by reflection and pass it through CheckData before writing, and Delete
 * splits a comma list of ids and deletes them one by one. Query and getTreeQuery page with a
 * one-based page parameter, while SortQuery adds a checked sort column and direction and pages
 * through GetPage.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using dorvara.http;
using dorvara.Json;

using CloudPublish.Base;
using Framework.Base;
using dorvara.data.sql;
using dorvara.jquery;
using CloudPublish.Model;
using dorvara.Common;
using CloudPublish.DAL;
using CloudPublish.Dict;

namespace CloudPublish.Manager
{
    public class InfoManager:InfoDAL
    {
        public static InfoManager Instance
        {
             get
             {
                 // Returns the same object as getInstance.
                 return InfoManager.getInstance();
             }
        }


        #region 工具栏方法
        public static InfoManager getInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call; it lives in the static field at the end of the class.
            if (instance == null)
            {
               instance = new InfoManager(); 
            }

            return instance;
        }

        public InfoManager():base()
        {

        }

        public DataSet GetDataSet() {
            return this.GetDataSet("");
        }

        public InfoList GetList() {
            return this.GetList("");
        }

        public Result AddCheck(Info model)
        {
            Result ret = new Result();
            ret.returnResult = true;
            return ret;
        }
        /// <summary>
        /// Returns success for every model, so AddEntity and UpdateEntity fail only when the write
        /// itself reports failure.
        /// </summary>
        public Result CheckData(Info model)
        {
            Result ret = new Result();
            ret.returnResult=true;
          
            return ret ;
        }

        public Result AddEntity(Info model)
        { 
            // CheckData's Result becomes the return value, so its flag and message are overwritten
            // after the insert.
            Result ret = this.CheckData(model);
            if (!ret.returnResult) {
                return ret;
            }

             if ( this.Insert(model))
            {
                ret.returnResult = true;
                ret.returnMessage = "添加成功";
            }
            else
            {
                ret.returnResult = false;
                ret.returnMessage="添加失败";
            }
            return ret;
        }

        /// <summary>
        /// 修改实体
        /// </summary>
        /// <param name="model"></param>
        public Result UpdateEntity(Info model)
        {
            Result ret= this.CheckData(model);
            if (!ret.returnResult)
            {
                return ret;
            }

            if (this.Update(model))
            {
                ret.returnResult = true;
                ret.returnMessage = "保存成功";
            }
            else
            {
                ret.returnResult = false;
                ret.returnMessage = "保存失败";
            }
            return ret;
        }




        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="keyIds"></param>
        /// <returns></returns>
        public Result DeleteEntity(string keyIds)
        {
            Result ret = new Result();

            // Ids are deleted one call at a time in list order, and the loop stops at the first
            // failure without undoing earlier deletions. Example: "a,b,c" with b failing deletes
            // a, never tries c and returns false.
            string[] ids = keyIds.Split(',');
            for (int i = 0; i < ids.Length ; i++)
            {
                if (!this.Delete(ids[i]))
                {
                    ret.returnMessage = "删除失败";
                    ret.returnResult = false;
                    return ret;
                }
            }
            ret.returnResult = true;
            ret.returnMessage = "删除成功";
            return ret;

        }

    

        public DataSet LoadTree(string parentId)
        {
            return null;
        }

        #region Json接口
        /// <summary>
        /// 查询请求
        /// </summary>
        /// <param name="request">参数 page,rows,查询参数</param>
        /// <returns>Json数据</returns>
        public string Query(HttpRequest request)
        {
            // Filter conditions are built by reflection from request values matched against
            // InfoDict.
            dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.InfoDict));
            // The page parameter is one-based, so page=1 with rows=20 becomes page 0; a page of 0
            // gives -1 and falls to the unpaged branch.
            int page = PageHelper.getIntParameter(request,"page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");

            // Paged answers carry the total match count, while the unpaged answer returns all
            // matching rows without it.
            if (rows > 0 && page >= 0)
            {
                int count = this.Count(where);
                DataSet dsPage = this.PageGet(page, rows, where.ToString(false), "");

                return JsonBuilder.ConvertJQuery(dsPage.Tables[0], count);
            }
            else
            {
                DataSet ds = this.GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }


        public string SortQuery(HttpRequest request)
        {
           string tableName=TableName;
           // Default order used when the request gives no sort, or when the sort or direction
           // fails IsSafeSort.
           string sqlSort="Info_CreateTime";
           int page = PageHelper.getIntParameter(request,"page");
           int rows = PageHelper.getIntParameter(request, "rows");
           string sort=PageHelper.GetParameter(request,"sort");
           string order=PageHelper.GetParameter(request,"order");
           if(sort!=string.Empty &&  order != string.Empty && IsSafeSort(sort, order))
           {
              // The order text is appended as received, so "DESC" passes the lowercase check and
              // is used unchanged.
              sqlSort= sort + " " + order;
           }
           dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.InfoDict));
           DataSet ds = null;
           int recordCount=0;
           // Unlike Query, page is passed to GetPage as read, with no one subtracted.
           if (rows > 0 )
            {
                ds = this.GetPage(tableName," * ",where.ToString(false), sqlSort,rows,page,out  recordCount);
                return JsonBuilder.ConvertJQuery(ds.Tables[0],recordCount);
            }
            else
            {
                where.setOrderBy(sqlSort);
                ds = this.GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }

        /// <summary>
        /// 排序字段只允许字母、数字和下划线，方向只允许 asc/desc
        /// </summary>
        private static bool IsSafeSort(string sort, string order)
        {
            // Only letters, digits and underscore are accepted in the column name, and
            // char.IsLetterOrDigit also accepts non-ASCII letters. The direction is compared after
            // trimming and lowercasing, so " Asc" passes.
            if (string.IsNullOrEmpty(sort) || string.IsNullOrEmpty(order))
            {
                return false;
            }
            foreach (char c in sort)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            string direction = order.Trim().ToLower();
            return direction == "asc" || direction == "desc";
        }
         
        /// <summary>
        /// 删除请求
        /// </summary>
        /// <param name="request">参数 id</param>
        /// <returns>Json数据</returns>
        public string Delete(HttpRequest request)
        {
            // id may hold several comma-separated ids; DeleteEntity does the split.
            string id = PageHelper.GetParameter(request, "id");
            return this.DeleteEntity(id).getJQueryMessage() ;
        }


        /// <summary>
        /// Edit请求
        /// </summary>
        /// <param name="request">参数 id</param>
        /// <returns>Json数据</returns>
        public string Edit(HttpRequest request)
        {
            string id = PageHelper.GetParameter(request, "id");
            // The stored record is loaded and handed to GetModel together with the request, and
            // the object GetModel returns is what UpdateEntity saves.
            Info Entity = this.Load(id);

            Entity = (Info)ReflectionObject.GetModel(Entity, Entity.GetType(), request);
            return this.UpdateEntity(Entity).getJQueryMessage();



        }



        /// <summary>
        /// Add请求
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(HttpRequest request)
        { 
            // A new Info is filled from the request by GetModel and then goes through AddEntity's
            // CheckData and insert.
            Info Entity = new Info();
            Entity = (Info)ReflectionObject.GetModel(Entity, Entity.GetType() , request);
            return this.AddEntity(Entity).getJQueryMessage();

        }


        #endregion

        #endregion

        #region jquery easyui

        public string getjQueryTree(string id, string rootName)
        {
            DataSet ds = this.LoadTree(id);
            JQueryTreeBuilder tree=new JQueryTreeBuilder();

            // Tree nodes take their id from Info_Id, and the tree is rooted at the given id.
            tree.isPutoutItem=false;
            tree.IdField="Info_Id";
            tree.NameFiled="";
            tree.rootId=id;

            return tree.ToString(ds,rootName);
        }

         /// <summary>
        /// 树数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string getTreeQuery(HttpRequest request)
        {
            dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.InfoDict));
            
            string parentId=PageHelper.GetParameter(request,"parentId");
            
            // Same one-based page handling as Query, but here paging always runs, with no check on
            // rows or page.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");

            int count = Count(where);
            DataSet dsPage = PageGet(page, rows, where.ToString(false), "");

            return JsonBuilder.ConvertJQuery(dsPage.Tables[0], count);
        }
        #endregion
        /// <summary>
        /// Backing field for getInstance; null until the first call.
        /// </summary>
        private static InfoManager instance = null;
    }
}
