/*
 * Logs a fresh admin in through the admin login page, whose JSON reply is the account and must
 * carry the admin's Id. A wrong password is then sent to the Waker login page, which replies with
 * plain text rather than JSON, so the raw body is compared.
 */
using CloudPublish.Model;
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
            AdminUser admin = Data.NewAdmin(0);

            JObject account = JObject.Parse(server.Get("Admin/ServerPage/LoginServer.aspx", "model=login&username=" + admin.LoginName + "&password=secret"));
            Assert.Equal(admin.Id, (string)account["Id"]);
            Assert.Equal("密码不正确", server.Get("Waker/ServerPage/LoginServer.aspx", "model=login&username=" + admin.LoginName + "&password=wrong"));
        }
    }
}
