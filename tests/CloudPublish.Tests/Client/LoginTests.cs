/*
 * Checks the HttpHelper login calls. Users and wakers who give the right password get their entity
 * back in returnObject, a wrong password yields the server's fixed message, and a password full of
 * form-encoding characters still works. A second test stands up an HttpListener in place of the
 * server to inspect the raw request.
 */
using System.IO;
using System.Net;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.Common;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class LoginTests
    {
        [Fact]
        public void UserAndWakerLogInAndAWrongPasswordGivesTheMessage()
        {
            User user = Data.NewUser(0);
            AdminUser waker = Data.NewAdmin(0);
            HttpHelper http = HttpHelper.getInstance();

            Result login = http.webLogin(user.LoginName, "secret");
            Assert.True(login.returnResult);
            Assert.Equal(user.Id, ((User)login.returnObject).Id);
            Assert.Equal("密码不正确", http.webLogin(user.LoginName, "wrong").returnMessage);
            login = http.wakerLogin(waker.LoginName, "secret");
            Assert.True(login.returnResult);
            Assert.Equal(waker.Id, ((AdminUser)login.returnObject).Id);
            Assert.Equal("密码不正确", http.wakerLogin(waker.LoginName, "wrong").returnMessage);
            // &, +, space and % all change meaning in a URL-encoded form, so this login passes
            // only if the password is escaped before it is sent.
            Assert.True(http.webLogin(Data.NewUser(0, "p&ss+ 1%").LoginName, "p&ss+ 1%").returnResult);
        }

        [Fact]
        public void ThePasswordGoesInTheBodyNotTheUrl()
        {
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:8099/");
                listener.Start();
                // webLogin runs on another thread because GetContext blocks until the request
                // arrives; the third argument points the client at the listener.
                var login = System.Threading.Tasks.Task.Run(() => HttpHelper.getInstance().webLogin("name", "secret", "http://127.0.0.1:8099/"));
                HttpListenerContext context = listener.GetContext();
                Assert.DoesNotContain("secret", context.Request.RawUrl);
                Assert.Contains("password=secret", new StreamReader(context.Request.InputStream).ReadToEnd());
                // The response is closed with no body, so the login result must be false.
                context.Response.Close();
                Assert.False(login.Result.returnResult);
            }
        }
    }
}
