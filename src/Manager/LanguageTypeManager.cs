/*
 * Business layer for language types, subclassing LanguageTypeDAL and shared through a lazily
 * created singleton. AddEntity and SaveEntity first run CheckData, which rejects a LanT_Code
 * already used by another row. They then call the inherited Insert or Update and report the
 * outcome in a Result with a message. The request-facing methods fill a model or a QueryBuilder
 * from HttpRequest fields by reflection against LanguageTypeDict, and return JSON from
 * JsonBuilder.ConvertJQuery or a Result. Adding or editing a type also writes language values
 * through LanguageValusManager, copying its default list to the type's ID.
 */
using System;
using System.Web;
using dorvara;
using dorvara.http;
 
using dorvara.data.sql;
using CloudPublish.DAL;
using CloudPublish.Dict;
using System.Data;
using dorvara.jquery;
using dorvara.Common;
using CloudPublish.List;
using CloudPublish.Model;


namespace CloudPublish.Manager
{
	/// <summary>
	/// 业务管理器
	/// </summary>
	public class LanguageTypeManager:LanguageTypeDAL
	{
        #region 静态方法
        /// <summary>
        /// 单件实例
        /// </summary>
        private static LanguageTypeManager instance = null;

        /// <summary>
        /// 取得单例实例
        /// </summary>
        public static LanguageTypeManager getInstance()
        {
            // Created on the first call and reused afterwards, so every caller of getInstance
            // shares one manager.
            if (instance == null)
            {
                instance = new LanguageTypeManager();
            }

            return instance;
        }

        #endregion

        #region 初始化方法

        public LanguageTypeManager()
        {

        }

        #endregion

        #region 公共方法



        #region 计算

        /// <summary>
        /// GetList and GetEntityList with no argument pass an empty where, which GetList treats as
        /// no filter, so every row is returned.
        /// </summary>
        public DataSet GetList()
        {
            return GetList("");
        }
        public LanguageTypeList GetEntityList()
        {
            return GetEntityList("");
        }
        #endregion

        #region 检查

        /// <summary>
        /// 新增前，检测
        /// </summary>
        /// <returns></returns>
        public Result AddCheck(Model.LanguageType model)
        {
            // Starts as a pass and is switched to failure only when the code is already taken.
            Result result = new Result();
            result.returnResult = true;


            QueryBuilder where = new QueryBuilder();
            where.AddQuery("LanT_Code", model.Code);
            // Counts rows with the same LanT_Code; any match fails the check.
            int count = this.Count(where);

            if (count > 0)
            {
                result.returnResult = false;
                result.returnMessage = "编码不能重复";
            }

            return result;
        }
        /// <summary>
        /// 保存前，检测
        /// </summary>
        /// <returns></returns>
        public Result CheckData(Model.LanguageType model)
        {
            Result result = new Result();
            result.returnResult = true;

            // Matches rows with the same code but a different LanT_ID, so a row that keeps its own
            // code still passes. Example: saving ID A with code "en" fails only if some row other
            // than A already has "en".
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("LanT_Code", model.Code);
            where.AddQuery("LanT_ID", " <> ", model.ID.ToString());

            int count = Count(where);

            if (count > 0)
            {
                result.returnResult = false;
                result.returnMessage = "编码不能重复";
            }

            return result;
        }

        #endregion

        #region 业务方法

        /// <summary>
        /// 插入实体
        /// </summary>
        public Result AddEntity(Model.LanguageType model)
        {
             // CheckData runs first, and its failed Result is returned untouched. The insert runs
             // only when no other row holds the code.
             Result result = CheckData(model);
            if (result.returnResult == false)
            {
                return result;
            }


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

        public Result SaveEntity(Model.LanguageType model)
        {

            // Same check as AddEntity: an update may keep its own code but not take one owned by
            // another row.
            Result result = CheckData(model);
            if (result.returnResult == false)
            {
                return result;
            }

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
        /// 删除实体
        /// </summary>
        public Result DeleteEntity(string keyIds)
        {
            Result result = new Result();
            // keyIds must not be null. Ids are deleted one Delete call at a time in list order,
            // stopping at the first false. Example: with "a,b,c" and b failing, a is run, b fails,
            // c is never tried, and the failure message is returned.
            string[] ids = keyIds.Split(',');

            for (int i = 0; i < ids.Length; i++)
            {
                bool exeResult = Delete(ids[i]);

                if (exeResult == false)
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

        /// <summary>
        /// 加载树
        /// </summary>
        public DataSet LoadTree(string parentId)
        {
            return null;
        }


        #endregion





        #region web api










        public string Query(HttpRequest request)
        {
            // Builds the where from request fields named after the LanguageTypeDict constants,
            // using reflection.
            QueryBuilder w = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.LanguageTypeDict));

            // The request's page is 1-based and is shifted to 0-based. A page below 1, or rows of
            // 0 or less, returns every matching row without a count. Example: page=3, rows=20
            // passes 2 and 20 to PageGet.
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            if (page < 0 || rows <= 0)
            {
                DataSet da = GetList(w.ToString());

                return dorvara.Json.JsonBuilder.ConvertJQuery(da.Tables[0]);//json
            }
            // The total is counted with the full condition so the JSON carries it next to the
            // current page.
            int count = Count(w);


            DataSet ds = PageGet(page, rows, w.ToString(false), "");


            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);//json
        }
        public string Query2(HttpRequest request)
        {
            // Unlike Query, page goes to GetPage without shifting, and only rows decides between
            // paging and returning every matching row.
            int page = PageHelper.getIntParameter(request, "page");
            int rows = PageHelper.getIntParameter(request, "rows");

            QueryBuilder where =
                ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.LanguageTypeDict));

            DataSet ds = null;
            int count = 0;
            if (rows > 0)
            {

                ds = GetPage(where.ToString(false), string.Empty, rows, page, out count);


                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);//json
            }
            else
            {
                ds = GetList(where.ToString());
                return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0]);//json
            }
        }
        public Result Delete(HttpRequest request)
        {
            string id = dorvara.http.PageHelper.GetParameter(request, "id");
            return DeleteEntity(id);
        }
        public Result Edit(HttpRequest request)
        {
            string id = dorvara.http.PageHelper.GetParameter(request, "id");
            // Edit starts from the stored row, so fields absent from the request keep their
            // values. An unknown id returns a failed Result before any write.
            Model.LanguageType model = this.Load(id);
            if (model == null) return new Result { returnMessage = "保存失败" };

            bool isAdd = false;


            // ReflectionObject.GetModel overwrites the loaded model's properties from the request
            // fields.
            model = (LanguageType)ReflectionObject.GetModel(model, model.GetType(), request);
            LanguageValusList dlvs = LanguageValusManager.getInstance().GetDefaultList();
            LanguageValusList vlist = LanguageValusManager.getInstance()
                .GetValueList(model.ID.ToString());
            // For each default value, the inner loop looks for the same Key among this type's
            // values. Only keys not yet present are added, so repeated edits do not duplicate
            // them. A new value is bound to this type and given a new ID; the default's Value
            // becomes its Remark and its Key becomes its Value.
            foreach (LanguageValus v in dlvs)
            {
                isAdd = true;
                foreach (LanguageValus existing in vlist)
                {
                    if (v.Key == existing.Key)
                    {
                        isAdd = false;
                        break;
                    }
                }
                if (isAdd)
                {

                    v.Type = model.ID;
                    v.ID = Guid.NewGuid();
                    v.Remark = v.Value;
                    v.Value = v.Key;
                    LanguageValusManager.getInstance().AddEntity(v);
                }
            }


            // Saved last through SaveEntity, which applies the code check.
            return this.SaveEntity(model);
        }
        public Result Add(HttpRequest request)
        {
            Model.LanguageType model = new Model.LanguageType();
            model = (LanguageType)ReflectionObject.GetModel(model, model.GetType(), request);


            // Each default language value is rebound to model.ID with a fresh ID and inserted
            // before AddEntity handles the type itself.
            LanguageValusList dlvs = LanguageValusManager.getInstance().GetDefaultList();
            foreach (LanguageValus v in dlvs)
            {
                v.Type = model.ID;
                v.ID = Guid.NewGuid();
                LanguageValusManager.getInstance().AddEntity(v);
            }

            return AddEntity(model);
        }
        /// <summary>
        /// 获取树
        /// </summary>
        /// <param name="id"></param>
        /// <param name="rootName"></param>
        /// <returns></returns>
        public string LoadJqueryTree(string id, string rootName)
        {
            DataSet ds = LoadTree(id);
            // The tree is keyed on LanT_ID with an empty name field and the given id as root, and
            // is rendered from the DataSet that LoadTree returns.
            JQueryTreeBuilder tree = new JQueryTreeBuilder();
            tree.isPutoutItem = false;
            tree.IdField = "LanT_ID";
            tree.NameFiled = "";

            tree.rootId = id;

            return tree.ToString(ds, rootName);

        }
        /// <summary>
        /// 树查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string TreeQuery(HttpRequest request)
        {

            // Counts and pages through the shared singleton rather than this instance. Unlike
            // Query there is no fallback to a full list: page is shifted to 0-based and passed to
            // PageGet whatever its value.
            QueryBuilder w = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.LanguageTypeDict));



            string parentId = dorvara.http.PageHelper.GetParameter(request, "parentId");
            int page = PageHelper.getIntParameter(request, "page") - 1;
            int rows = PageHelper.getIntParameter(request, "rows");
            int count = getInstance().Count(w);


            DataSet ds = getInstance().PageGet(page, rows, w.ToString(false), "");
            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);//json




        }
        public LanguageType GetType(string type)
        {
            // Finds a type by LanT_Code, returning the first match or null.
            return Load("LanT_Code", type);
        }
        public LanguageType GetDefaultType()
        {
            // Loads the type whose key is Guid.Empty, or null if no such row exists.
            Guid defaultId = Guid.Empty;
            return Load(defaultId.ToString());
        }
        #endregion





        #endregion







    }
}
