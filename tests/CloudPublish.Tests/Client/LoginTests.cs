using System;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.Common;
using dorvara.Common.StringUtil;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class LoginTests
    {
        [Fact]
        public void UserAndWakerLogInAndAWrongPasswordGivesTheMessage()
        {
            User user = new User();
            user.Id = Guid.NewGuid().ToString();
            user.LoginName = "user-" + user.Id;
            user.Password = StringHelper.Md5("secret");
            Assert.True(UserManager.getInstance().Insert(user));
            AdminUser waker = new AdminUser();
            waker.Id = Guid.NewGuid().ToString();
            waker.LoginName = "waker-" + waker.Id;
            waker.Password = StringHelper.Md5("secret");
            Assert.True(AdminUserManager.getInstance().Insert(waker));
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
