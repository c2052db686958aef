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
            return new HttpRequest("x.aspx", "http://localhost/x.aspx", query);
        }

        public static HttpSessionState Session()
        {
            HttpContext context = new HttpContext(Request(""), new HttpResponse(new StringWriter()));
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
            user.ReferId = referId;
            Assert.True(UserManager.getInstance().Insert(user));
            return user;
        }
    }
}
