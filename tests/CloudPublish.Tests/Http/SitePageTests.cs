/*
 * Covers the site pages over HTTP: folders as list, tree and sorted grid, sites by folder with
 * their account login name, partial edit, cut, count, site accounts, and batch registration that
 * creates task groups. Rows are made with NewFolder, Data.NewSite or the pages themselves, then
 * checked through page replies or the managers. Owner and folder ids are fresh Guids, so filtered
 * replies contain only this test's rows. The unfiltered count is the exception, and it is checked
 * against a range.
 */
using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.data.sql;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class SitePageTests
    {
        private const string Pages = "adminext/ServerPage/";
        private readonly ServerFixture server;

        public SitePageTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Inserts a folder directly through the manager and asserts the insert succeeded; it seeds
        /// the sorted grid.
        /// </summary>
        private static SiteFolder NewFolder(string userId, string name)
        {
            SiteFolder folder = new SiteFolder();
            folder.Id = Guid.NewGuid().ToString();
            folder.UserId = userId;
            folder.Name = name;
            Assert.True(SiteFolderManager.getInstance().Insert(folder));
            return folder;
        }

        [Fact]
        public void SiteFoldersOfAUserAsATree()
        {
            string user = Guid.NewGuid().ToString();
            Assert.True(JsonReturn.parse(server.Get(Pages + "SiteFolderServer.aspx", "mode=add&Name=news&UserId=" + user)).success);

            SiteFolderList folders = JsonConvert.DeserializeObject<SiteFolderList>(server.Get(Pages + "SiteFolderServer.aspx", "mode=clientList&UserId=" + user));
            Assert.Equal("news", folders.Single().Name);
            // The tree reply is a grid object with total and rows, and its row fields use column
            // names such as siteFolder_Id rather than the model properties of clientList.
            JObject tree = JObject.Parse(server.Get(Pages + "SiteFolderServer.aspx", "mode=treeQuery&page=1&rows=10&UserId=" + user));
            Assert.Equal(1, (int)tree["total"]);
            Assert.Equal(folders[0].Id, (string)tree["rows"][0]["siteFolder_Id"]);
        }

        [Fact]
        public void SitesByFolderCarryTheSiteAccountName()
        {
            string folder = Guid.NewGuid().ToString();
            string user = Guid.NewGuid().ToString();
            Site site = Data.NewSite(folder, userId: user);
            // A second site of the same user in another folder must not appear, so the list
            // filters by FolderId and not by user.
            Data.NewSite(Guid.NewGuid().ToString(), userId: user);
            SiteAccount account = new SiteAccount();
            account.Id = Guid.NewGuid().ToString();
            account.SiteId = site.Id;
            account.UserId = user;
            account.LoginName = "login-" + user;
            Assert.True(SiteAccountManager.getInstance().Insert(account));

            SiteList sites = JsonConvert.DeserializeObject<SiteList>(server.Get(Pages + "SiteServer.aspx", "mode=clientList&FolderId=" + folder));
            Assert.Equal(site.Id, sites.Single().Id);
            // The listed site carries the LoginName of the SiteAccount stored for it.
            Assert.Equal(account.LoginName, sites[0].SiteLoginName);
        }

        [Fact]
        public void SiteEditChangesOnlyTheFieldsSent()
        {
            Site site = Data.NewSite(Guid.NewGuid().ToString());

            Assert.True(JsonReturn.parse(server.Get(Pages + "SiteServer.aspx", "mode=edit&id=" + site.Id + "&Name=renamed")).success);
            Site edited = JsonConvert.DeserializeObject<Site>(server.Get(Pages + "SiteServer.aspx", "mode=load&Id=" + site.Id));
            // Only Name is sent and Url must be unchanged, so edit touches only the fields present
            // in the query.
            Assert.Equal(new[] { "renamed", site.Url }, new[] { edited.Name, edited.Url });
        }

        [Fact]
        public void CutMovesSitesToAnotherFolder()
        {
            string from = Guid.NewGuid().ToString();
            string to = Guid.NewGuid().ToString();
            Site a = Data.NewSite(from);
            Site b = Data.NewSite(from);

            // ids is comma-separated, and both sites must move.
            Assert.True(JsonReturn.parse(server.Get(Pages + "SiteServer.aspx", "mode=cut&ids=" + a.Id + "," + b.Id + "&folderId=" + to)).success);
            Assert.Equal(to, SiteManager.getInstance().Load(a.Id).FolderId);
            Assert.Equal(to, SiteManager.getInstance().Load(b.Id).FolderId);
        }

        [Fact]
        public void CountIsTheNumberOfSites()
        {
            Data.NewSite(Guid.NewGuid().ToString());
            // Rows can be added between the calls, so the page's count only has to lie between the
            // manager counts taken before and after it.
            int before = SiteManager.getInstance().Count(new QueryBuilder());
            JsonReturn count = JsonReturn.parse(server.Get(Pages + "SiteServer.aspx", "mode=count"));
            int after = SiteManager.getInstance().Count(new QueryBuilder());

            Assert.True(count.success);
            // msg carries the number as text; when before and after are both 40, it must be
            // exactly 40.
            Assert.InRange(int.Parse(count.msg), Math.Min(before, after), Math.Max(before, after));
        }

        [Fact]
        public void SiteAccountSavedThenLoadedByPairOrById()
        {
            string user = Guid.NewGuid().ToString();
            string site = Guid.NewGuid().ToString();
            string pair = "UserId=" + user + "&SiteId=" + site;
            // The account is saved by its UserId and SiteId pair, then loaded both by that pair
            // and by the id the saved row received.
            Assert.True(JsonReturn.parse(server.Get(Pages + "SiteAccountServer.aspx", "mode=save&" + pair + "&LoginName=me&Password=pw")).success);

            SiteAccount byPair = JsonConvert.DeserializeObject<SiteAccount>(server.Get(Pages + "SiteAccountServer.aspx", "mode=load&" + pair));
            Assert.Equal("me", byPair.LoginName);
            SiteAccount byId = JsonConvert.DeserializeObject<SiteAccount>(server.Get(Pages + "SiteAccountServer.aspx", "mode=load&id=" + byPair.Id));
            Assert.Equal("pw", byId.Password);
            Assert.Equal(site, byId.SiteId);
        }

        [Fact]
        public void BatchRegistrationMakesAGroupWithATaskPerSite()
        {
            string folder = Guid.NewGuid().ToString();
            Site a = Data.NewSite(folder);
            Site b = Data.NewSite(folder);
            Site c = Data.NewSite(Guid.NewGuid().ToString());
            string byNode = Guid.NewGuid().ToString();
            string byIds = Guid.NewGuid().ToString();

            // One batch picks sites by nodeid, the folder holding a and b; the other picks c by
            // ids. Each uses a fresh user, so its group can be found on its own.
            Assert.True(JsonReturn.parse(server.Get(Pages + "SiteServer.aspx", "mode=batchRegister&nodeid=" + folder + "&userid=" + byNode)).success);
            Assert.True(JsonReturn.parse(server.Get(Pages + "SiteServer.aspx", "mode=batchRegister&ids=" + c.Id + "&userid=" + byIds)).success);

            // Task order is not fixed, so both sides are sorted before comparing.
            Assert.Equal(new[] { a.Id, b.Id }.OrderBy(x => x), TaskSites(byNode).OrderBy(x => x));
            Assert.Equal(new[] { c.Id }, TaskSites(byIds));
        }

        /// <summary>
        /// the sites of the tasks of the user's only task group, which must be a batch registration
        /// </summary>
        private static string[] TaskSites(string userId)
        {
            QueryBuilder byUser = new QueryBuilder();
            byUser.AddQuery("Group_UserId", userId);
            // Single requires exactly one group for the user; its Title and each task's Type must
            // equal the fixed texts.
            TaskGroup group = TaskGroupManager.getInstance().GetList(byUser).Single();
            Assert.Equal("批量注册网站帐号", group.Title);
            QueryBuilder inGroup = new QueryBuilder();
            inGroup.AddQuery("task_GroupId", group.Id);
            TaskList tasks = TaskManager.getInstance().GetList(inGroup);
            Assert.All(tasks, t => Assert.Equal("注册", t.Type));
            return tasks.Select(t => t.SiteId).ToArray();
        }

        [Fact]
        public void RecordGridIsPagedAndSorted()
        {
            string user = Guid.NewGuid().ToString();
            NewFolder(user, "a");
            NewFolder(user, "c");
            NewFolder(user, "b");

            // Sorting siteFolder_Name descending gives c, b, a. Page 1 of 2 rows holds c and b,
            // while total still counts all 3.
            JObject grid = JObject.Parse(server.Get(Pages + "SiteFolderServer.aspx", "mode=sortQuery&page=1&rows=2&sort=siteFolder_Name&order=desc&UserId=" + user));
            Assert.Equal(3, (int)grid["total"]);
            Assert.Equal(new[] { "c", "b" }, grid["rows"].Select(r => (string)r["siteFolder_Name"]));
        }
    }
}
