/*
 * Builds a site folder and creates a site in it through the client facade. It then checks loading,
 * counting and site accounts, and finally deletes the folder through DeleteSite.
 */
using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.data.sql;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class SiteTests
    {
        private readonly EntityFacade facade = EntityFacade.getInstance();

        [Fact]
        public void SitesCreatedLoadedAndCountedSiteAccountsAndFolderDeleted()
        {
            SiteFolder folder = new SiteFolder();
            folder.Id = Guid.NewGuid().ToString();
            folder.UserId = "";
            Assert.True(SiteFolderManager.getInstance().Insert(folder));
            Assert.Contains(facade.GetFolderListManageView(), f => f.Id == folder.Id);

            string url = "http://news-" + folder.Id + ".example/";
            Assert.True(facade.CreateSiteEntity("news", url, folder.Id).success);
            // Creating the same name and url in the same folder a second time is refused.
            Assert.False(facade.CreateSiteEntity("news", url, folder.Id).success);
            QueryBuilder inFolder = new QueryBuilder();
            inFolder.AddQuery("site_FolderId", folder.Id);
            string id = SiteManager.getInstance().GetList(inFolder).Single().Id;
            Site site = facade.LoadSiteEntity(id);
            Assert.Equal(new[] { "news", url }, new[] { site.Name, site.Url });
            // GetSiteCount carries the count as text in msg.
            Assert.True(int.Parse(facade.GetSiteCount().msg) > 0);

            string user = Guid.NewGuid().ToString();
            // For a fresh user id the two-argument overload still returns an account, which the
            // manager can load afterwards with this site's id.
            SiteAccount account = facade.LoadSiteAccountEntity(user, id);
            Assert.Equal(id, SiteAccountManager.getInstance().Load(account.Id).SiteId);
            Assert.Equal(user, facade.LoadSiteAccountEntity(account.Id).UserId);

            // DeleteSite takes the folder id, and its return goes through createResult to give
            // success; afterwards the folder is gone.
            Assert.True(facade.createResult(facade.DeleteSite(folder.Id)).success);
            Assert.Null(SiteFolderManager.getInstance().Load(folder.Id));
        }
    }
}
