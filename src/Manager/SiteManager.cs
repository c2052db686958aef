/*
 * Business layer over SiteDAL for Site records, shaped like InfoManager: a lazily created shared
 * instance, entity operations that return Result objects, and request handlers that answer with
 * JSON. CheckData holds the one real rule, that a user may not have two sites with the same URL,
 * and it runs before both AddEntity and SaveEntity. Add and Edit fill a Site from request values,
 * Delete takes a comma list of ids, and Query and TreeQuery page through SiteDAL's PageGet with a
 * one-based page parameter.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using dorvara.Json;
using dorvara.http;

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
    public class SiteManager:SiteDAL
    {
        #region 工具栏方法
        public static SiteManager getInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            if (instance == null)
            {
               instance = new SiteManager(); 
            }

            return instance;
        }

        public SiteManager():base()
        {

        }

        public DataSet GetDataSet() {
            return this.GetDataSet("");
        }

        public SiteList GetList() {
            return this.GetList("");
        }

        public Result AddCheck(Site model)
        {
            // Always reports success and is not called by AddEntity, which uses CheckData.
            Result ret = new Result();
            ret.returnResult = true;
            return ret;
        }
        public Result CheckData(CloudPublish.Model.Site model)
        {
            Result ret = new Result();
            ret.returnResult=true;
          
            // 同一用户的别的站点已用此网址
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("site_Url", model.Url);
            where.AddQuery("site_UserId", model.UserId);
            where.AddQuery("site_Id", " <> ", model.Id);
            // Counts this user's sites with the same URL but a different id. Example: site 1 has
            // URL X for user U; adding site 2 with X for U counts 1 and is refused, while saving
            // site 1 itself excludes its own row and counts 0.
            if (this.Count(where) > 0)
            {
                ret.returnMessage = "网址已经存在，不允许重复。";
                ret.returnResult = false;
                return ret;
            }

           return ret ;
        }

        public Result AddEntity(Site model)
        { 
            Result ret = this.CheckData(model);
            // A refusal from CheckData returns before any write, carrying its message.
            if (!ret.returnResult) {
                return ret;
            }

             // SiteDAL.Insert turns database exceptions into false, so a failed insert arrives
             // here as the failure message.
             if (this.Insert(model))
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
        public Result SaveEntity(Site model)
        {
            Result ret= this.CheckData(model);
            if (!ret.returnResult)
            {
                return ret;
            }

            // SiteDAL.Update does not catch exceptions, so a database error propagates from here
            // instead of producing the failure message.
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

            // Deletes one id per call in list order and stops at the first failure; ids already
            // deleted stay deleted and the rest are not tried.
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
            // SiteDict.
            dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.SiteDict));
            // page is one-based in the request: page=1 becomes 0, and page=0 becomes -1, which
            // sends the call to the unpaged branch.
            int page = PageHelper.getIntParameter(request,"page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");

            if (rows > 0 && page >= 0)
            {
                int count = this.Count(where);
                // An empty orderby makes SiteDAL.PageGet page by site_Id alone; the count renders
                // the builder with ToString() and the page with ToString(false).
                DataSet dsPage = this.PageGet(page, rows, where.ToString(false), "");

                return JsonBuilder.ConvertJQuery(dsPage.Tables[0], count);
            }
            else
            {
                DataSet ds = this.GetDataSet(where.ToString());
                return JsonBuilder.ConvertJQuery(ds.Tables[0]);
            }
        }




        /// <summary>
        /// 删除请求
        /// </summary>
        /// <param name="request">参数 id</param>
        /// <returns>Json数据</returns>
        public string Delete(HttpRequest request)
        {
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
            // The stored site and the request go to GetModel, and SaveEntity then reruns the
            // duplicate-URL check, which leaves out this site's own id.
            Site Entity = this.Load(id);

            Entity = (Site)ReflectionObject.GetModel(Entity, Entity.GetType(), request);
            return this.SaveEntity(Entity).getJQueryMessage();



        }



        /// <summary>
        /// Add请求
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(HttpRequest request)
        { 
            // A new Site filled from the request goes through CheckData and then Insert; whether
            // its Id is written depends on IsAutoKey in GetInsertSql.
            Site Entity = new Site();
            Entity = (Site)ReflectionObject.GetModel(Entity, Entity.GetType() , request);
            return this.AddEntity(Entity).getJQueryMessage();

        }


        #endregion

        #endregion

        #region jquery easyui

        public string LoadJqueryTree(string id, string rootName)
        {
            DataSet ds = this.LoadTree(id);
            JQueryTreeBuilder tree=new JQueryTreeBuilder();

            // Tree nodes take their id from site_Id, and the tree is rooted at the given id.
            tree.isPutoutItem=false;
            tree.IdField="site_Id";
            tree.NameFiled="";
            tree.rootId=id;

            return tree.ToString(ds,rootName);
        }

         /// <summary>
        /// 树数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string TreeQuery(HttpRequest request)
        {
             dorvara.data.sql.QueryBuilder where = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.SiteDict));
            
            string parentId=PageHelper.GetParameter(request,"parentId");
            
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");

            // Counting and paging go through the shared instance from getInstance rather than this
            // object; paging always runs here, with page one-based as in Query.
            int count = getInstance().Count(where);
            DataSet dsPage = getInstance().PageGet(page, rows, where.ToString(false), "");

            return JsonBuilder.ConvertJQuery(dsPage.Tables[0], count);
        }
        #endregion
        /// <summary>
        /// Backing field for getInstance; null until the first call.
        /// </summary>
        private static SiteManager instance = null;
    }
}
