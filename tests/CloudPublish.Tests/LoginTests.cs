/*
 * Checks the admin and user login facades: login results and messages, password changes, the
 * account kept in a session, and the duplicate checks of registration. The accounts come from the
 * Data helpers, and the tests expect their password to be secret. Registration goes through
 * requests built from query strings.
 */
using System;
using System.Web.SessionState;
using CloudPublish.Facade;
using CloudPublish.Model;
using dorvara.Common;
using dorvara.Common.StringUtil;
using Xunit;

namespace CloudPublish.Tests
{
    /// <summary>
    /// Logins, passwords, the session's account, registration.
    /// </summary>
    public class LoginTests
    {
        private readonly AdminLoginFacade admins = AdminLoginFacade.getInstance();
        private readonly UserLoginFacade users = UserLoginFacade.getInstance();

        [Fact]
        public void AdminLoginAndChangePassword()
        {
            AdminUser admin = Data.NewAdmin(0);
            // A successful login carries the account in returnObject.
            Result right = admins.CheckLogin(admin.LoginName, "secret");
            Assert.True(right.returnResult);
            Assert.Equal(admin.Id, ((AdminUser)right.returnObject).Id);
            Assert.Equal("密码不正确", admins.CheckLogin(admin.LoginName, "wrong").returnMessage);
            // A blank account name is refused before any lookup.
            Assert.Equal("账号不允许为空", admins.CheckLogin(" ", "secret").returnMessage);
            Assert.Equal("账号不存在", admins.CheckLogin("nobody-" + admin.Id, "secret").returnMessage);

            Assert.Equal("密码不正确,无法更改", admins.ChangePassword(admin.Id, "wrong", "new", "new").returnMessage);
            // The old password is checked first, and then the two new ones must match.
            Assert.Equal("密码二次确认不相同，请重新输入", admins.ChangePassword(admin.Id, "secret", "new", "other").returnMessage);
            Assert.True(admins.ChangePassword(admin.Id, "secret", "new", "new").returnResult);
            Assert.True(admins.CheckLogin(admin.LoginName, "new").returnResult);
            Assert.False(admins.CheckLogin(admin.LoginName, "secret").returnResult);

            // Forcing a change needs no old password, and an unknown id is refused.
            Assert.True(admins.ForceChangePassword(admin.Id, "forced").returnResult);
            Assert.True(admins.CheckLogin(admin.LoginName, "forced").returnResult);
            Assert.Equal("账号资料无效", admins.ForceChangePassword("nobody-" + admin.Id, "x").returnMessage);
        }

        [Fact]
        public void UserLoginByLoginNameMobileOrEmail()
        {
            User user = Data.NewUser(0);
            // Login name, mobile and email each identify the same user. The account is passed as
            // the assertion message so that a failure shows which one it was.
            foreach (string account in new[] { user.LoginName, user.Mobile, user.Email })
            {
                Result result = users.CheckLogin(account, "secret");
                Assert.True(result.returnResult, account);
                Assert.Equal(user.Id, ((User)result.returnObject).Id);
            }
            Assert.Equal("密码不正确", users.CheckLogin(user.Mobile, "wrong").returnMessage);
        }

        [Fact]
        public void SessionHoldsTheLoggedInAccount()
        {
            HttpSessionState session = Data.Session();
            AdminUser admin = new AdminUser();
            admins.SetInSession(session, admin);
            Assert.Same(admin, admins.GetAccount(session));
            // Admin and user accounts sit under separate session entries, so setting an admin
            // leaves the user slot empty.
            Assert.Null(users.GetAccount(session));
            admins.RemoveInSession(session);
            Assert.Null(admins.GetAccount(session));

            User user = new User();
            users.SetInSession(session, user);
            Assert.Same(user, users.GetAccount(session));
            users.RemoveInSession(session);
            Assert.Null(users.GetAccount(session));
        }

        [Fact]
        public void RegistrationRefusesATakenLoginNameEmailOrMobile()
        {
            string name = "reg-" + Guid.NewGuid();
            Result done = UserFacade.getInstance().Register(Data.Request("LoginName=" + name + "&Password=pw&Email=" + name + "@example.com&Mobile=m-" + name));
            Assert.Equal("注册成功!", done.returnMessage);
            User stored = users.GetAccount(name);
            // The password is stored as its MD5 hash, and a new user starts in the 试用 status.
            Assert.Equal(StringHelper.Md5("pw"), stored.Password);
            Assert.Equal("试用", stored.Status);
            Assert.True(users.CheckLogin(name, "pw").returnResult);

            Assert.Equal("该登录名已被其它用户注册。", UserFacade.getInstance().Register(Data.Request("LoginName=" + name + "&Password=pw")).returnMessage);
            // These two requests use a fresh login name, so only the email or the mobile clashes.
            Assert.Equal("该邮箱已被其它用户注册。", UserFacade.getInstance().Register(Data.Request("LoginName=x" + name + "&Email=" + name + "@example.com")).returnMessage);
            Assert.Equal("该手机已被其它用户注册。", UserFacade.getInstance().Register(Data.Request("LoginName=x" + name + "&Mobile=m-" + name)).returnMessage);

            // two admins without a mobile: the empty mobile of the first is no duplicate
            Assert.True(AdminUserFacade.getInstance().Register(Data.Request("LoginName=" + name + "&Password=pw")).returnResult);
            Assert.True(AdminUserFacade.getInstance().Register(Data.Request("LoginName=x" + name + "&Password=pw")).returnResult);
            // A third admin with a login name already used by an admin is refused.
            Assert.Equal("该登录名已被其它用户注册。", AdminUserFacade.getInstance().Register(Data.Request("LoginName=" + name)).returnMessage);
            Assert.True(admins.CheckLogin(name, "pw").returnResult);
        }
    }
}
