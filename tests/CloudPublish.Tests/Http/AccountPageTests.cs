/*
 * Exercises the admin and user account pages over HTTP against the shared server: password change,
 * login by several identifiers, registration, edit and the list of users per referrer. Accounts
 * are created directly in the database through Data and then driven through the pages. Results are
 * checked either from the JSON reply or by reloading the row through the managers. Account names
 * and ids are fresh Guids, so tests sharing one server and database don't see each other's rows.
 */
using System;
using CloudPublish.Facade;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.Common.StringUtil;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class AccountPageTests
    {
        private const string AdminUserPage = "adminext/ServerPage/AdminUserServer.aspx";
        private const string UserPage = "adminext/ServerPage/UserServer.aspx";
        private readonly ServerFixture server;

        public AccountPageTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Parses the reply as a JSON object and returns its msg value; JObject.Parse throws if the
        /// reply is not JSON.
        /// </summary>
        private string Message(string page, string query)
        {
            return (string)JObject.Parse(server.Get(page, query))["msg"];
        }

        [Fact]
        public void AdminChangesPasswordOnlyWithTheOldOneAndTheSameConfirmation()
        {
            AdminUser admin = Data.NewAdmin(0, "old");
            string change = "mode=changepassword&id=" + admin.Id;

            // The old password is correct here, so the message can only come from the confirmation
            // check and not from the old-password check.
            Assert.Equal("密码二次确认不相同，请重新输入", Message(AdminUserPage, change + "&oldPassword=old&newPassword=new&confirm=other"));
            Assert.Equal("密码不正确,无法更改", Message(AdminUserPage, change + "&oldPassword=wrong&newPassword=new&confirm=new"));
            Assert.True((bool)JObject.Parse(server.Get(AdminUserPage, change + "&oldPassword=old&newPassword=new&confirm=new"))["success"]);
            // Logging in with the new password proves the change was stored, not only reported.
            JObject account = JObject.Parse(server.Get("Admin/ServerPage/LoginServer.aspx", "model=login&username=" + admin.LoginName + "&password=new"));
            Assert.Equal(admin.Id, (string)account["Id"]);
        }

        [Fact]
        public void UserLogsInByLoginNameMobileOrEmailAndChangesPassword()
        {
            User user = Data.NewUser(0);
            // The one password must work with each of the three identifiers Data.NewUser derived
            // from the id; EscapeDataString encodes the @ of the email.
            foreach (string name in new[] { user.LoginName, user.Mobile, user.Email })
            {
                JObject account = JObject.Parse(server.Get("User/ServerPage/LoginServer.aspx", "model=login&username=" + Uri.EscapeDataString(name) + "&password=secret"));
                Assert.Equal(user.Id, (string)account["Id"]);
            }

            Assert.Equal("密码二次确认不相同，请重新输入", Message(UserPage, "mode=changepassword&id=" + user.Id + "&oldPassword=secret&newPassword=new&confirm=other"));
            // After the rejected change the stored hash is still that of "secret", so a failed
            // check leaves the row unchanged.
            Assert.Equal(StringHelper.Md5("secret"), UserManager.getInstance().Load(user.Id).Password);
            Assert.True((bool)JObject.Parse(server.Get(UserPage, "mode=changepassword&id=" + user.Id + "&oldPassword=secret&newPassword=new&confirm=new"))["success"]);
            Assert.Equal(StringHelper.Md5("new"), UserManager.getInstance().Load(user.Id).Password);
        }

        [Fact]
        public void RegistrationRefusesATakenLoginNameEmailOrMobile()
        {
            string name = "reg-" + Guid.NewGuid();
            string email = Guid.NewGuid() + "@example.com";
            string mobile = "m-" + Guid.NewGuid();
            Assert.Equal("注册成功!", Message("User/Register.aspx", "LoginName=" + name + "&Password=secret&Email=" + Uri.EscapeDataString(email) + "&Mobile=" + mobile + "&Money=500&Type=vip"));
            User registered = UserFacade.getInstance().LoadByAccount(name);
            // Money=500 and Type=vip were sent, yet the row holds 0 and an empty Type, so
            // registration must drop those client fields; 0m is needed because object elements
            // compare a decimal only with a decimal.
            Assert.Equal(new object[] { StringHelper.Md5("secret"), email, mobile, 0m, "" }, new object[] { registered.Password, registered.Email, registered.Mobile, registered.Money, registered.Type });

            // Each refusal reuses exactly one taken value: first the login name alone, then a new
            // name with the taken email, then a new name with the taken mobile. Each message
            // therefore comes from a single uniqueness check.
            Assert.Equal("该登录名已被其它用户注册。", Message("User/Register.aspx", "LoginName=" + name + "&Password=other"));
            Assert.Equal("该邮箱已被其它用户注册。", Message("User/Register.aspx", "LoginName=" + name + "-2&Password=other&Email=" + Uri.EscapeDataString(email)));
            Assert.Equal("该手机已被其它用户注册。", Message("User/Register.aspx", "LoginName=" + name + "-3&Password=other&Mobile=" + mobile));
        }

        [Fact]
        public void AdminRegistrationRefusesATakenLoginName()
        {
            string name = "waker-" + Guid.NewGuid();
            Assert.Equal("注册成功!", Message(AdminUserPage, "mode=register&LoginName=" + name + "&Password=secret&Money=500&Type=admin"));
            AdminUser registered = AdminUserFacade.getInstance().LoadByAccount(name);
            Assert.Equal(new object[] { StringHelper.Md5("secret"), 0m, "" }, new object[] { registered.Password, registered.Money, registered.Type });
            Assert.Equal("该登录名已被其它用户注册。", Message(AdminUserPage, "mode=register&LoginName=" + name + "&Password=other"));
        }

        [Fact]
        public void EditHashesOnlyANewPassword()
        {
            AdminUser admin = Data.NewAdmin(0);
            AdminUser stored = AdminUserManager.getInstance().Load(admin.Id);
            // An edit without Password must keep the stored hash. The later edit sends a plain
            // password and login with it succeeds, so the page hashes only a supplied password.
            Assert.Equal("保存成功", Message(AdminUserPage, "mode=edit&id=" + admin.Id + "&RealName=renamed"));
            AdminUser edited = AdminUserManager.getInstance().Load(admin.Id);
            Assert.Equal(new[] { stored.Password, "renamed" }, new[] { edited.Password, edited.RealName });
            Assert.Equal("保存成功", Message(AdminUserPage, "mode=edit&id=" + admin.Id + "&Password=new"));
            JObject account = JObject.Parse(server.Get("Admin/ServerPage/LoginServer.aspx", "model=login&username=" + admin.LoginName + "&password=new"));
            Assert.Equal(admin.Id, (string)account["Id"]);

            User user = Data.NewUser(0);
            Assert.Equal("保存成功", Message(UserPage, "mode=edit&id=" + user.Id + "&Password=new"));
            Assert.Equal(StringHelper.Md5("new"), UserManager.getInstance().Load(user.Id).Password);
        }

        [Fact]
        public void SaleListGivesTheUsersOfOneReferrer()
        {
            string sales = Guid.NewGuid().ToString();
            User first = Data.NewUser(0, referId: sales);
            User second = Data.NewUser(0, referId: sales);
            Data.NewUser(0, referId: Guid.NewGuid().ToString());

            // The third user has another referrer, so a count of two plus both ids found shows the
            // list filters on ReferId.
            UserList users = JsonConvert.DeserializeObject<UserList>(server.Get(UserPage, "mode=saleList&ReferId=" + sales));
            Assert.Equal(2, users.Count);
            Assert.NotNull(users.Find(first.Id));
            Assert.NotNull(users.Find(second.Id));
        }
    }
}
