/*
 * Builds test fixtures of two kinds: ASP.NET requests and in-process sessions made without a web
 * server, and database rows inserted through the manager singletons. Each row helper gives its row
 * a new Guid id and derives the login name, mobile, email, title or URL from that id, so rows from
 * different tests or runs don't collide. Each helper asserts that the insert returned true, so a
 * failed insert fails the calling test at once. It then returns the object it inserted. Passwords
 * are stored as StringHelper.Md5 of the plain text, which is the form the account tests compare
 * stored Password values against.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.Common.StringUtil;
using Xunit;

namespace CloudPublish.Tests
{
    /// <summary>
    /// Requests, sessions and rows with fresh ids for the tests.
    /// </summary>
    public static class Data
    {
        public static HttpRequest Request(string query)
        {
            // The query string is parsed into QueryString, so Request("a=1&b=2") gives
            // QueryString["a"] equal to "1".
            return new HttpRequest("x.aspx", "http://localhost/x.aspx", query);
        }

        public static HttpSessionState Session()
        {
            HttpContext context = new HttpContext(Request(""), new HttpResponse(new StringWriter()));
            // Attaches a writable container with a new Guid session id, empty items, a 20-minute
            // timeout and the new-session flag set, so context.Session is non-null afterwards and
            // each call gets its own session.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(
                Guid.NewGuid().ToString(), new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            return context.Session;
        }

        public static AdminUser NewAdmin(decimal money, string password = "secret")
        {
            AdminUser admin = new AdminUser();
            admin.Id = Guid.NewGuid().ToString();
            admin.LoginName = "admin-" + admin.Id;
            // The tests later log in with the plain text, which defaults to "secret".
            admin.Password = StringHelper.Md5(password);
            admin.RealName = "管理员" + admin.Id;
            admin.Money = money;
            Assert.True(AdminUserManager.getInstance().Insert(admin));
            return admin;
        }

        public static User NewUser(decimal money, string password = "secret", string referId = "")
        {
            User user = new User();
            user.Id = Guid.NewGuid().ToString();
            user.LoginName = "user-" + user.Id;
            user.Mobile = "m-" + user.Id;
            user.Email = user.Id + "@example.com";
            user.Password = StringHelper.Md5(password);
            user.RealName = "用户" + user.Id;
            user.Money = money;
            // Empty by default; tests that pass one shared value make users grouped under one
            // referrer.
            user.ReferId = referId;
            Assert.True(UserManager.getInstance().Insert(user));
            return user;
        }

        public static Info NewInfo(string userId)
        {
            Info info = new Info();
            info.Id = Guid.NewGuid().ToString();
            info.Title = "信息" + info.Id;
            info.UserId = userId;
            Assert.True(InfoManager.getInstance().Insert(info));
            return info;
        }

        public static Site NewSite(string folderId, string name = null, string userId = "")
        {
            Site site = new Site();
            site.Id = Guid.NewGuid().ToString();
            // Only null falls back to "site-" plus the id; an empty string is kept as given.
            site.Name = name ?? "site-" + site.Id;
            site.Url = "http://" + site.Id + ".example/";
            site.FolderId = folderId;
            site.UserId = userId;
            Assert.True(SiteManager.getInstance().Insert(site));
            return site;
        }

        public static TaskGroup NewTaskGroup(string userId, string infoId = "")
        {
            TaskGroup group = new TaskGroup();
            group.Id = Guid.NewGuid().ToString();
            group.UserId = userId;
            group.InfoId = infoId;
            Assert.True(TaskGroupManager.getInstance().Insert(group));
            return group;
        }

        public static Task NewTask(TaskGroup group, string status = "", string wakerId = "")
        {
            Task task = new Task();
            task.Id = Guid.NewGuid().ToString();
            task.GroupId = group.Id;
            // The task takes its user from the group, so the two stay consistent; group must not
            // be null.
            task.UserId = group.UserId;
            task.Status = status;
            task.WakerId = wakerId;
            Assert.True(TaskManager.getInstance().Insert(task));
            return task;
        }
    }
}
