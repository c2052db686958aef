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
        }
    }
}
