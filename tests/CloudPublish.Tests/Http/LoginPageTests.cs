using System;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.Common.StringUtil;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class LoginPageTests
    {
        private readonly ServerFixture server;

        public LoginPageTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void AdminLoginGivesTheAccountOrTheMessage()
        {
            AdminUser admin = new AdminUser();
            admin.Id = Guid.NewGuid().ToString();
            admin.LoginName = "admin-" + admin.Id;
            admin.Password = StringHelper.Md5("secret");
            Assert.True(AdminUserManager.getInstance().Insert(admin));

            JObject account = JObject.Parse(server.Get("Admin/ServerPage/LoginServer.aspx", "model=login&username=" + admin.LoginName + "&password=secret"));
            Assert.Equal(admin.Id, (string)account["Id"]);
            Assert.Equal("密码不正确", server.Get("Waker/ServerPage/LoginServer.aspx", "model=login&username=" + admin.LoginName + "&password=wrong"));
        }
    }
}
