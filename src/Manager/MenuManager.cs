/*
 * Business and page layer for menus, built on MenuDAL. Entity methods run CheckData and then wrap
 * Insert, Update and Delete in Result objects. Request handlers turn HTTP parameters into queries,
 * models or JSON, and the menu builders read sys_menu rows and emit HTML. The builders load rows
 * in one query, group them in memory by ParentMenu and Id, and pass string values through
 * HtmlEncode or Js before writing markup. A shared instance is available through getInstance, and
 * several methods send their queries through it rather than through this object.
 */
using System;
using System.Data;
using System.Text;
using Framework.Base;
using dorvara;
using dorvara.jquery;
using dorvara.Common;
using dorvara.data.sql;
using dorvara.http;
using CloudPublish.DAL;
using CloudPublish.Model;
using CloudPublish.List;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;

namespace CloudPublish.Manager
{
	/// <summary>
	/// Menu
	/// </summary>
    public class MenuManager : MenuDAL
    {
        /// <summary>
        /// Created on the first getInstance call and reused after that; the public constructor
        /// still allows separate instances.
        /// </summary>
        private static MenuManager instance = null;
        public static MenuManager getInstance()
        {
            if (instance == null)
            {
                instance = new MenuManager();
            }
            return instance;
        }
        public MenuManager()
        { }
        #region  BasicMethod

        /// <summary>
		/// 得到数据列表
		/// </summary>
		public DataSet GetList()
		{
            // An empty filter makes GetList return every menu row.
            return GetList("");
        }
        /// <summary>
        /// 得到数据列表
        /// </summary>
        public MenuList GetEntityList()
        {
            return GetEntityList("");
        }

        /// <summary>
        /// 增加前数据检查
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddCheck(Menu model)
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
        public Result CheckData(Menu model)
        {
            // Returns success without any checks, so AddEntity and SaveEntity go straight to the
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
        public Result AddEntity(Menu model)
        {
            // The CheckData result object is reused: a failing check is returned as it is, and
            // otherwise the insert outcome overwrites its flag and message.
            Result result = CheckData(model);
            if (!result.returnResult) return result;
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
        public Result SaveEntity(Menu model)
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
			// Ids are deleted one at a time by key, and the first failed delete stops the loop and
			// returns failure. Rows deleted before that stay deleted: for "a,b,c" with b failing,
			// a is removed and c is never tried. keyIds must not be null.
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

        /// <summary>
        /// Returns only the direct children of parentId as raw rows for the tree builder.
        /// </summary>
        public DataSet LoadTree(string parentId)
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Mn_parentMenu", parentId);
            return GetList(where.ToString());
        }
        #endregion

        #region 页面操作
        public string Query(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.MenuDict));
            // page is one-based on the request and is converted here, so page=3 becomes start 2;
            // rows is the page size.
            int start = PageHelper.getIntParameter(request, "page") - 1;
            int limit = PageHelper.getIntParameter(request,"rows");
            // The total is counted with the same filter so that the JSON can report it alongside
            // one page of rows.
            int count = Count(where);
            DataSet ds = PageGet(start, limit, where.ToString(false),"");
            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);
        }

        public Result Delete(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            return DeleteEntity(id);
        }

        public Result Edit(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            // The stored record is loaded first and passed to GetModel together with the request;
            // an unknown id returns a failed result without any further database work.
            Menu model = Load(id);
            if (model == null) return new Result { returnMessage = "保存失败" };
            model =(Menu)ReflectionObject.GetModel(model, model.GetType(), request);
            return SaveEntity(model);
        }

        public Result Add(HttpRequest request)
        {
            // A new Menu is filled from the request parameters and goes through the same CheckData
            // path as edits.
            Menu model = new Menu();
            model = (Menu)ReflectionObject.GetModel(model, model.GetType(), request);
            return AddEntity(model);
        }
        #region JQuery Tree
        public string LoadJqueryTree(string id, string rootName)
        {
            DataSet ds = LoadTree(id);
            // The tree uses Mn_id and Mn_name as node id and label, with the requested id as root.
            JQueryTreeBuilder builder = new JQueryTreeBuilder();
            builder.isPutoutItem = false;
            builder.IdField = "Mn_id";
            builder.NameFiled = "Mn_name";
            builder.rootId = id;
            return builder.ToString(ds, rootName);
        }
        public string TreeQuery(HttpRequest request)
        {
            QueryBuilder where = ReflectionObject.GetQuery(request, typeof(Dict.MenuDict));
            String parentId = PageHelper.GetParameter(request, "parentId");
            int start = PageHelper.getIntParameter(request, "page") - 1;
            int limit = PageHelper.getIntParameter(request, "rows");
            // Uses the same one-based paging and total count as Query, but through the shared
            // instance.
            int count = getInstance().Count(where);

            DataSet ds = getInstance().PageGet(start, limit, where.ToString(false),"");
            return dorvara.Json.JsonBuilder.ConvertJQuery(ds.Tables[0], count);
        }
        #endregion
        #endregion

        #region Land
        /// <summary>
        /// 根据类型生成页面菜单
        /// </summary>
        /// <param name="productLine"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public String buildMenuHtmlWithType(string productLine, AdminUser account)
        {
            MenuList result = new MenuList();
            QueryBuilder w = new QueryBuilder();
            // All menus of the product line are read in one query, ordered by parent and then by
            // Mn_order, so children come out in display order.
            w.AddQuery("mn_productLine", productLine);
            w.setOrderBy("Mn_parentMenu", "Mn_order");
            MenuList menus = getInstance().GetEntityList(w.ToString());
            //对菜单进行归类
            for (int i = 0; i < menus.Count; i++)
            {
                // A ParentMenu that is blank after trimming marks a top-level menu, and ParentMenu
                // must not be null. A top-level menu is kept only if it has at least one child: A
                // with child B is shown, while C with no children is dropped.
                if (menus[i].ParentMenu.Trim().Equals(""))
                {
                    Menu menu = menus[i];
                    // Children are attached to the Menu objects that this query's Load calls
                    // created.
                    menu.SubMenu.AddRange(GetSubMenu(menus, menu.Id, account));
                    if (menu.SubMenu.Count > 0)
                    {
                        result.Add(menu);
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"aa\" class=\"easyui-accordion\" fit=\"true\">");
            for (int i = 0; i < result.Count; i++)
            {
                Menu menu = result[i];
                // Each top-level menu becomes one accordion panel titled with its name, and each
                // child becomes a link inside it. Attribute text is HTML-encoded, and onclick
                // arguments go through Js.
                sb.Append(string.Format("<div title=\"{0}\" iconCls=\"{1}\">", HttpUtility.HtmlEncode(menu.Name), HttpUtility.HtmlEncode(menu.Css)));
                sb.Append("<div style=\"padding:10px 10px 10px 25px;\">");
                for (int j = 0; j < menu.SubMenu.Count; j++)
                {
                    Menu sub = menu.SubMenu[j];
                    sb.Append(string.Format("<a href=\"#\" class=\"easyui-linkbutton\" plain=\"true\" iconCls=\"{0}\"  style=\"margin:5px 0px 5px 0px;\" onclick=\"buildTable('{1}', '{2}','{3}', '{4}')\">{5}</a><br/>", HttpUtility.HtmlEncode(sub.Css), Js(sub.Name), Js(sub.PageUrl), sub.Type, Js(sub.Css), HttpUtility.HtmlEncode(sub.Name)));
                }
                sb.Append("</div>");
                sb.Append("</div>");
            }
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// 生成用户菜单
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public String buildMenuHtml(string parentID, AdminUser account, HttpSessionState Session)
        {
            QueryBuilder w = new QueryBuilder();
            w.AddQuery("Mn_parentMenu", parentID);
            w.setOrderBy("Mn_parentMenu", "Mn_order");
            // Only the direct children of parentID are rendered, one link each. The visible label
            // is translated through LanguageManager for the session, while buildTable still
            // receives the untranslated name.
            MenuList menus = getInstance().GetEntityList(w.ToString());
            StringBuilder builder = new StringBuilder();
            foreach (Menu menu in menus)
            {
                builder.Append(
                    string.Format("<a href=\"#\" class=\"easyui-linkbutton\" plain=\"true\" iconCls=\"{0}\"  style=\"margin:5px 0px 5px 0px;\" onclick=\"buildTable('{1}', '{2}','{3}', '{4}')\">{5}</a><br/>",
                    HttpUtility.HtmlEncode(menu.Css), Js(menu.Name), Js(menu.PageUrl), menu.Type, Js(menu.Css), HttpUtility.HtmlEncode(Manager.Language.LanguageManager.GetString(menu.Name, Session))));
            }
            return builder.ToString();
        }
        /// <summary>
        /// 获取子菜单结构
        /// </summary>
        /// <param name="list"></param>
        /// <param name="parentId"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public MenuList GetSubMenu(MenuList list, String parentId, AdminUser account)
        {
            // Keeps list order and compares ParentMenu with parentId exactly, without the trimming
            // used by the top-level test. Only direct children are returned, not deeper levels.
            MenuList result = new MenuList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ParentMenu.Equals(parentId))
                {
                    Menu menu = list[i];
                    result.Add(menu);
                }
            }
            return result;
        }
        /// <summary>
        /// 获取排序顺序
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public int GetMaxOrder(String parentId)
        {
            QueryBuilder w = new QueryBuilder();
            w.AddQuery("Mn_parentMenu", parentId);
            // Returns the number of existing children plus one, so three children under parentId
            // give 4; the Mn_order values themselves are not read.
            int count = this.Count(w);
            return count + 1;
        }

        /// <summary>
        /// 生成顶部菜单
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public String buildTopMenuHtml(AdminUser account, HttpSessionState Session)
        {
            QueryBuilder w = new QueryBuilder();
            // Top-level menus here are those whose Mn_parentMenu matches the empty string.
            w.AddQuery("Mn_parentMenu", string.Empty);
            w.setOrderBy("Mn_parentMenu", "Mn_order");
            MenuList menus = getInstance().GetEntityList(w.ToString());
            StringBuilder builder = new StringBuilder();
            foreach (Menu menu in menus)
            {
                String tag = String.Empty;
                String id = String.Empty;
                // Only menus with a non-blank PageUrl get an id attribute, set to their encoded
                // Title; PageUrl must not be null.
                if (!(menu.PageUrl.Trim()==String.Empty))
                {
                    id=String.Format("id='{0}'",HttpUtility.HtmlEncode(menu.Title));
                }
                // Placeholder {4} is the id attribute, {0} and {1} are the openLink arguments, and
                // {3}{2} is the label after tag, which stays empty.
                builder.AppendFormat("<li ><a {4} href='#' onclick=\"openLink('{0}','{1}',this)\" >{3}{2}</a></li>", Js(menu.Id), Js(menu.PageUrl), HttpUtility.HtmlEncode(Manager.Language.LanguageManager.GetString(menu.Name, Session)), tag, id).AppendLine();
            }
            return builder.ToString();
        }

        /// <summary>
        /// 写入 onclick 脚本字符串的菜单值
        /// </summary>
        private static String Js(String value)
        {
            return HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(value));
        }
        #endregion

    }
}
