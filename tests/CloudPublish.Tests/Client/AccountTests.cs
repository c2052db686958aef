/*
 * Checks the client's EntityFacade account calls against a running server. A new user is listed,
 * found through its referrer id, loaded and marked online. A new waker then goes through the same
 * steps, including a lookup by real name. Each online call is confirmed by reading OnlineTime back
 * through the server-side managers.
 */
using System;
using System.Linq;
using CloudPublish.Facade;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using Xunit;

namespace CloudPublish.Tests.Client
{
    /// <summary>
    /// xUnit runs classes in the "server" collection one after another, never in parallel with each
    /// other.
    /// </summary>
    [Collection("server")]
    public class AccountTests
    {
        private readonly EntityFacade facade = EntityFacade.getInstance();

        [Fact]
        public void UsersAndWakersListedLoadedAndMarkedOnline()
        {
            User user = Data.NewUser(0, referId: Guid.NewGuid().ToString());
            Assert.Contains(facade.LoadUserList(), u => u.Id == user.Id);
            // The referrer id is a fresh GUID, so exactly one user can match it and Single holds.
            Assert.Equal(user.Id, facade.LoadSaleUserList(user.ReferId).Single().Id);
            Assert.Equal(user.LoginName, facade.LoadUserEntity(user.Id).LoginName);
            Assert.True(facade.UserOnline(user.Id).success);
            Assert.NotEmpty(UserManager.getInstance().Load(user.Id).OnlineTime);

            AdminUser waker = Data.NewAdmin(0);
            Assert.Contains(facade.LoadWakerList(), w => w.Id == waker.Id);
            Assert.Equal(waker.Id, AdminUserFacade.getInstance().GetListByUserId(waker.Id).Single().Id);
            Assert.Equal(waker.LoginName, facade.LoadAdminUserEntity(waker.Id).LoginName);
            Assert.Equal(waker.Id, facade.LoadAdminUserEntityByName(waker.RealName).Id);
            Assert.True(facade.AdminUserOnline(waker.Id).success);
            Assert.NotEmpty(AdminUserManager.getInstance().Load(waker.Id).OnlineTime);
        }
    }
}
