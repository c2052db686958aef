/*
 * Checks the generic data-access methods through SiteManager and the other managers against the
 * database: insert, load, update, delete, exists, lists, counts, paging and JSON pages. Each test
 * instance draws a fresh folder id and InFolder filters on it, so lists and counts see only the
 * sites that test created.
 */
using System;
using System.Data;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.data.sql;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests
{
    public class DalTests
    {
        private readonly SiteManager sites = SiteManager.getInstance();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder GUID.
        /// </summary>
        private readonly string folder = Guid.NewGuid().ToString();

        private QueryBuilder InFolder()
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("site_FolderId", folder);
            return where;
        }

        [Fact]
        public void AddLoadUpdateDelete()
        {
            Site site = Data.NewSite(folder, "甲");
            Assert.Equal("甲", sites.Load(site.Id).Name);
            site.Name = "乙";
            Assert.True(sites.Update(site));
            Assert.Equal("乙", sites.Load(site.Id).Name);
            Assert.True(sites.Exists(site.Id));
            Assert.True(sites.Delete(site.Id));
            Assert.False(sites.Exists(site.Id));
            Assert.Null(sites.Load(site.Id));
        }

        [Fact]
        public void ListCountAndDeleteListByCondition()
        {
            Site a = Data.NewSite(folder, "a");
            Site b = Data.NewSite(folder, "b");
            Data.NewSite(folder, "c");
            Assert.Equal(3, sites.GetList(InFolder()).Count);
            Assert.Equal(3, sites.Count(InFolder()));
            // DeleteList takes ids joined by commas; removing a and b leaves c as the only row in
            // the folder.
            Assert.True(sites.DeleteList(a.Id + "," + b.Id));
            Assert.Equal("c", sites.GetList(InFolder())[0].Name);
        }

        [Fact]
        public void ValuesReachTheDatabaseAsParameters()
        {
            // The name holds a quote, a backslash, a brace placeholder, a semicolon and SQL text.
            // Finding the row by its exact name works only if values travel as parameters rather
            // than inside the SQL text.
            Site site = Data.NewSite(folder, "O'Brien \\ {@p:x} ; drop table cpp_Site");
            QueryBuilder where = InFolder();
            where.AddQuery("site_Name", site.Name);
            Assert.Equal(site.Id, sites.QueryLoad(where).Id);
        }

        [Fact]
        public void PagesCountFromZeroInPageGetAndFromOneInGetPage()
        {
            foreach (string name in new[] { "d", "b", "e", "a", "c" })
            {
                Data.NewSite(folder, name);
            }
            // PageGet counts pages from 0: page 1 of size 2 over a,b,c,d,e sorted ascending gives
            // c and d.
            DataSet second = sites.PageGet(1, 2, InFolder().ToString(false), "site_Name");
            Assert.Equal("c", second.Tables[0].Rows[0]["site_Name"]);
            Assert.Equal("d", second.Tables[0].Rows[1]["site_Name"]);
            int total;
            // GetPage takes the size and then a one-based index. Size 2, page 3 over e,d | c,b | a
            // holds only a, while total counts all 5 matches.
            DataSet third = sites.GetPage(InFolder().ToString(false), "site_Name desc", 2, 3, out total);
            Assert.Equal(5, total);
            Assert.Equal(1, third.Tables[0].Rows.Count);
            Assert.Equal("a", third.Tables[0].Rows[0]["site_Name"]);
        }

        [Fact]
        public void ExistsAnswersOnEveryTable()
        {
            User user = Data.NewUser(0);
            Assert.True(UserManager.getInstance().Exists(user.Id));
            string none = "none-" + Guid.NewGuid();
            // Each Exists must answer false for an id that is in none of the tables. The calls
            // after the loop use the overloads that take a column name.
            foreach (Func<string, bool> exists in new Func<string, bool>[] {
                AdminUserManager.getInstance().Exists, BalanceRecordManager.getInstance().Exists,
                ChargeRecordManager.getInstance().Exists, ElementBindManager.getInstance().Exists,
                InfoManager.getInstance().Exists, SiteAccountManager.getInstance().Exists,
                SysSettingManager.getInstance().Exists, TaskManager.getInstance().Exists,
                TaskFileManager.getInstance().Exists, WithdrawManager.getInstance().Exists,
                DictionaryManager.getInstance().Exists, ExtFieldManager.getInstance().Exists,
                LanguageTypeManager.getInstance().Exists, LanguageValusManager.getInstance().Exists,
                SysLogManager.getInstance().Exists })
            {
                Assert.False(exists(none));
            }
            Assert.False(DictionaryManager.getInstance().Exists("Dic_ID", none));
            Assert.False(ExtFieldManager.getInstance().Exists("ExtField_Id", none));
            Assert.False(LanguageTypeManager.getInstance().Exists("LanT_ID", none));
            Assert.False(LanguageValusManager.getInstance().Exists("Lan_ID", none));
            Assert.False(SysLogManager.getInstance().Exists("UserId", none));
        }

        [Fact]
        public void JsonPageHoldsTheRowsOfItsCondition()
        {
            User user = Data.NewUser(0);
            Data.NewUser(0);
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("User_Id", user.Id);
            // Two users exist but the condition matches one, so total counts matching rows, not
            // the whole table, and each row keeps its column names as keys.
            JObject page = JObject.Parse(UserManager.getInstance().PageGet(where, 0, 10));
            Assert.Equal(1, (int)page["total"]);
            Assert.Equal(user.Id, (string)Assert.Single(page["rows"])["User_Id"]);
        }

        [Fact]
        public void OrderedConditionWithoutTermsStillSelects()
        {
            Site site = Data.NewSite(folder, "z");
            // Only an order is set, with no terms, and GetList must still run and return rows that
            // include the new site.
            QueryBuilder where = new QueryBuilder();
            where.setOrderBy("site_Name");
            Assert.Contains(sites.GetList(where), s => s.Id == site.Id);
        }
    }
}
