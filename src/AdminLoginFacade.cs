/*
 * Authenticates administrator accounts, changes their passwords, keeps the signed-in account in
 * the web session, and renders the accordion navigation menu as HTML. Submitted passwords go
 * through StringHelper.Md5 before they are compared with or written to AdminUser.Password, so
 * stored and submitted values share one hashing step. Outcomes are reported through a Result;
 * CheckLogin sets returnResult to true only on success, and the password methods pass on whatever
 * manager.UpdateEntity returns. Lookups and updates go through the AdminUserManager instance in
 * manager, and menus come from the MenuManager instance. The session methods share the "account"
 * key, so GetAccount(session) finds an account only after SetInSession has stored one.
 */
using CloudPublish.Manager;
using CloudPublish.Model;
using System;
using System.Text;
using System.Web.SessionState;
using dorvara.Common;
using dorvara.Common.StringUtil;
using dorvara.data.sql;

namespace CloudPublish
{
    public class AdminLoginFacade
    {
        /// <summary>
        /// Session key shared by SetInSession, GetAccount and RemoveInSession; changing it in one
        /// place only would make the stored account impossible to find.
        /// </summary>
        public const string ACCOUNT = "account";
        public AdminUserManager manager = AdminUserManager.getInstance();
        /// <summary>
        /// Created lazily by the Instance getter; later calls return the same object, and
        /// getInstance is simply another way to reach it.
        /// </summary>
        private static AdminLoginFacade instance = null;
        public static AdminLoginFacade Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdminLoginFacade();
                }
                return instance;
            }
        }

        public static AdminLoginFacade getInstance()
        {
            return Instance;
        }


        /// <summary>
        /// Checks run in this order and stop at the first failure: blank account, blank password,
        /// unknown account, wrong password. Trim makes whitespace-only input count as blank. For
        /// example, account "admin" with password "  " returns the empty-password message without
        /// querying the database.
        /// </summary>
        public Result CheckLogin(string account, string password)
        {
            Result result = new Result();

            if (account == null || account.Trim().Equals(""))
            {
                result.returnMessage = "账号不允许为空";
                return result;
            }

            if (password == null || password.Trim().Equals(""))
            {
                result.returnMessage = "密码不允许为空";
                return result;
            }


            // The submitted password is hashed as given, without trimming, because the comparison
            // below is made against the stored digest.
            password = StringHelper.Md5(password);
            //检查帐号
            QueryBuilder queryBuilder = new QueryBuilder();
            queryBuilder.AddQuery("admin_LoginName", account);
            // QueryLoad returns null when no row matches the login name, and that null is reported
            // as an unknown account.
            AdminUser item = manager.QueryLoad(queryBuilder);

            if (item == null)
            {
                result.returnMessage = "账号不存在";
                return result;
            }

            // Only the stored value is trimmed, so padding stored in the column cannot cause a
            // mismatch. Stored Password must not be null, because Trim is called on it.
            if (!item.Password.Trim().Equals(password))
            {
                result.returnMessage = "密码不正确";
                return result;
            }

            // The loaded AdminUser is handed back in returnObject so the caller can pass it to
            // SetInSession.
            result.returnObject = item;
            result.returnResult = true;
            result.returnMessage = "登陆成功";

            return result;
        }

        /// <summary>
        /// 密码修改
        /// </summary>
        public Result ChangePassword(String id, String oldPassword, String newPassword, String confirm)
        {
            Result result = new Result();
            // The confirmation is checked before any database access and compared exactly, with no
            // trimming, so "abc" and "abc " do not match. newPassword must not be null, because
            // Equals is called on it.
            if (!newPassword.Equals(confirm))
            {
                result.returnMessage = "密码二次确认不相同，请重新输入";
                return result;
            }

            AdminUser user = manager.Load(id);

            if (user == null)
            {
                result.returnMessage = "账号资料无效";
                return result;
            }

            // The old password is hashed and compared exactly. Unlike CheckLogin, the stored value
            // is not trimmed first.
            oldPassword = StringHelper.Md5(oldPassword);
            if (!user.Password.Equals(oldPassword))
            {
                result.returnMessage = "密码不正确,无法更改";
                return result;
            }

            user.Password = StringHelper.Md5(newPassword);
            // The update's own Result replaces the local one, so success or failure comes from the
            // manager.
            result = manager.UpdateEntity(user);
            return result;
        }

        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <returns>The change password.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="newpassword">New password.</param>
        public Result ForceChangePassword(string id, string newpassword)
        {
            // No old password is required. A null newpassword leaves the stored hash as it is, yet
            // the update still runs.
            Result result = new Result();
            //检查帐号
            AdminUser user = manager.Load(id);

            if (user == null)
            {
                result.returnMessage = "账号资料无效";
                return result;
            }
            if (newpassword != null)
            {
                user.Password = StringHelper.Md5(newpassword);
            }
            result = manager.UpdateEntity(user);
            return result;
        }

        public void SetInSession(HttpSessionState session, AdminUser account)
        {
            // session.Add writes the account under ACCOUNT, where GetAccount(session) reads it.
            session.Add(ACCOUNT, account);
        }

        public AdminUser GetAccount(HttpSessionState session)
        {
            AdminUser account = null;
            object value = session[ACCOUNT];

            // The type test yields null both when nothing was stored and after RemoveInSession has
            // set the key to null.
            if (value is AdminUser)
            {
                account = (AdminUser)value;
            }

            return account;
        }
        public void RemoveInSession(HttpSessionState session)
        {
            // The key is set to null instead of being removed, and GetAccount then reports no
            // signed-in account.
            session[ACCOUNT] = null;
        }

        public AdminUser GetAccount(String accountName)
        {
            // Looks up an account by login name rather than by key.
            return manager.Load("admin_LoginName", accountName);
        }

        /// <summary>
        /// 设置用户菜单
        /// </summary>
        /// <returns>The menu html with type.</returns>
        /// <param name="productLine">Product line.</param>
        /// <param name="account">Account.</param>
        public String buildMenuHtmlWithType(String productLine, AdminUser account)
        {
            // Collects the top-level menus to render. Only menus with at least one submenu
            // returned by GetSubMenu for this account are kept.
            List.MenuList parentMenuList = new List.MenuList();

            QueryBuilder queryBuilder = new QueryBuilder();
            queryBuilder.AddQuery("mn_productLine", productLine);

            // Loads the product line's menus ordered by parent, then by Mn_order, so top-level
            // entries and their children keep their configured order.
            queryBuilder.setOrderBy("Mn_parentMenu", "Mn_order");
            CloudPublish.List.MenuList menuList = CloudPublish.Manager.MenuManager.getInstance().GetEntityList(queryBuilder.ToString());

            for (int i = 0; i < menuList.Count; i++)
            {
                // A blank ParentMenu marks a top-level entry. ParentMenu must not be null, because
                // Trim is called on it.
                if (menuList[i].ParentMenu.Trim().Equals(""))
                {
                    Model.Menu menu = menuList[i];
                    // Submenus are appended to the loaded menu object's SubMenu list, and the
                    // rendering loop below reads them from there.
                    menu.SubMenu.AddRange(Manager.MenuManager.getInstance().GetSubMenu(menuList, menu.Id, account));
                    if (menu.SubMenu.Count > 0)
                    {
                        parentMenuList.Add(menu);
                    }
                }
            }

            StringBuilder sBuilder = new StringBuilder();
            // The markup is one accordion container. Each top-level menu becomes a panel titled
            // with its Name and Css icon, holding one link button per submenu.
            sBuilder.Append("<div id=\"aa\" class=\"easyui-accordion\" fit=\"true\">");

            //第一层菜单
            for (int i = 0; i < parentMenuList.Count; i++)
            {
                Model.Menu menu = parentMenuList[i];

                sBuilder.Append(string.Format(
                    "<div title=\"{0}\" iconCls=\"{1}\">", menu.Name, menu.Css));
                sBuilder.Append("<div style=\"padding:10px 10px 10px 25px;\">");

                for (int j = 0; j < menu.SubMenu.Count; j++)
                {
                    Model.Menu sub = menu.SubMenu[j];
                    // Each link calls buildTable with the submenu's Name, PageUrl, Type and Css.
                    // For example, Name "Users", PageUrl "user.aspx", Type "1" and Css "icon-user"
                    // produce onclick="buildTable('Users', 'user.aspx','1', 'icon-user')".
                    sBuilder.Append(string.Format(
                        "<a href=\"#\" class=\"easyui-linkbutton\" plain=\"true\" iconCls=\"{0}\"" +
                        "  style=\"margin:5px 0px 5px 0px;\" onclick=\"buildTable('{1}', '{2}','{3}', '{4}')\">{5}</a><br/>"
                                , sub.Css, sub.Name, sub.PageUrl, sub.Type, sub.Css, sub.Name));
                }

                // Closes the padding div first and then the panel div, matching the order in which
                // they were opened.
                sBuilder.Append("</div>");
                sBuilder.Append("</div>");

            }
            sBuilder.Append("</div>");

            return sBuilder.ToString();

        }
    }
}
