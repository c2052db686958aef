using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class AccountTests
    {
        private readonly EntityFacade facade = EntityFacade.getInstance();

        [Fact]
        public void UsersAndWakersListedLoadedAndMarkedOnline()
        {
            User user = new User();
            user.Id = Guid.NewGuid().ToString();
            user.LoginName = "user-" + user.Id;
            user.ReferId = Guid.NewGuid().ToString();
            Assert.True(UserManager.getInstance().Insert(user));
            Assert.Contains(facade.LoadUserList(), u => u.Id == user.Id);
            Assert.Equal(user.Id, facade.LoadSaleUserList(user.ReferId).Single().Id);
            Assert.Equal(user.LoginName, facade.LoadUserEntity(user.Id).LoginName);
            Assert.True(facade.UserOnline(user.Id).success);
            Assert.NotEmpty(UserManager.getInstance().Load(user.Id).OnlineTime);

            AdminUser waker = new AdminUser();
            waker.Id = Guid.NewGuid().ToString();
            waker.LoginName = "waker-" + waker.Id;
            waker.RealName = "name-" + waker.Id;
            Assert.True(AdminUserManager.getInstance().Insert(waker));
            Assert.Contains(facade.LoadWakerList(), w => w.Id == waker.Id);
            Assert.Equal(waker.LoginName, facade.LoadAdminUserEntity(waker.Id).LoginName);
            Assert.Equal(waker.Id, facade.LoadAdminUserEntityByName(waker.RealName).Id);
            Assert.True(facade.AdminUserOnline(waker.Id).success);
            Assert.NotEmpty(AdminUserManager.getInstance().Load(waker.Id).OnlineTime);
        }
    }
}
