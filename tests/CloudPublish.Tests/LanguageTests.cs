/*
 * Covers the interface-language texts and the menu HTML. LanguageManager.GetString returns the key
 * itself when a text is unknown and stores it for both the asked language and the default
 * language. Changed values show only after Reload, and the admin export and import copy the texts
 * of one language type to another. The menu tests insert menu rows under a fresh product line and
 * compare the accordion, side and top menu markup character by character, including how quotes and
 * markup in menu fields are escaped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web.SessionState;
using CloudPublish.List;
using CloudPublish.Manager;
using CloudPublish.Manager.Language;
using CloudPublish.Model;
using dorvara.data.sql;
using Xunit;

namespace CloudPublish.Tests
{
    /// <summary>
    /// The menu HTML and the interface language.
    /// </summary>
    public class LanguageTests
    {
        private readonly LanguageValusManager values = LanguageValusManager.getInstance();

        /// <summary>
        /// Inserts a language type whose name and code derive from a new Guid, so each test works
        /// on texts that no other test has touched.
        /// </summary>
        private static LanguageType NewType()
        {
            LanguageType type = new LanguageType();
            type.ID = Guid.NewGuid();
            type.Name = "语言" + type.ID;
            type.Code = type.ID.ToString();
            Assert.True(LanguageTypeManager.getInstance().Insert(type));
            return type;
        }

        /// <summary>
        /// Returns the stored texts with this key under the given language type, found by its Guid.
        /// </summary>
        private LanguageValusList Stored(string key, Guid type)
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Lan_Key", key);
            where.AddQuery("Lan_type", type.ToString());
            return values.GetEntityList(where.ToString());
        }

        /// <summary>
        /// Inserts a menu row. The Guid suffix on Name and Title keeps them unique, while PageUrl
        /// and Css are built from the bare name, which the expected markup relies on.
        /// </summary>
        private static Menu NewMenu(string productLine, string parent, string name, int order)
        {
            Menu menu = new Menu();
            menu.Id = Guid.NewGuid().ToString();
            menu.ProductLine = productLine;
            menu.ParentMenu = parent;
            menu.Name = name + menu.Id;
            menu.Title = "t" + menu.Id;
            menu.PageUrl = name + ".aspx";
            menu.Css = "icon-" + name;
            menu.Order = order;
            Assert.True(MenuManager.getInstance().Insert(menu));
            return menu;
        }

        [Fact]
        public void MissingTextIsStoredAndReloaded()
        {
            LanguageType type = NewType();
            string key = "键" + type.ID;
            // An unknown key comes back unchanged and is stored with itself as its value, once for
            // this language and once for the default language.
            Assert.Equal(key, LanguageManager.GetString(key, type.Code));
            LanguageValus stored = Stored(key, type.ID)[0];
            Assert.Equal(key, stored.Value);
            Assert.Single(Stored(key, LanguageValusManager.DEFAULT));

            stored.Value = "译文";
            Assert.True(values.SaveEntity(stored).returnResult);
            // The saved translation is not seen yet because the text is cached, and asking again
            // adds no second row.
            Assert.Equal(key, LanguageManager.GetString(key, type.Code));
            Assert.Single(Stored(key, type.ID));
            Assert.True(LanguageManager.Reload().returnResult);

            HttpSessionState session = Data.Session();
            session[LanguageManager.LANGUAGE] = type.Code;
            // After Reload, the language code held in the session selects the translation.
            Assert.Equal("译文", LanguageManager.GetString(key, session));

            // a default text deleted by the admin while cached, then asked in another language
            string deleted = "删" + type.ID;
            // Asking in default caches the text and stores the default row, which is then deleted
            // while the cache still holds it.
            Assert.Equal(deleted, LanguageManager.GetString(deleted, "default"));
            Assert.True(values.DeleteEntity(Stored(deleted, LanguageValusManager.DEFAULT)[0].ID.ToString()).returnResult);
            // Asking in another language puts the default row back exactly once, even though the
            // cache still holds the text.
            Assert.Equal(deleted, LanguageManager.GetString(deleted, type.Code));
            Assert.Single(Stored(deleted, LanguageValusManager.DEFAULT));
        }

        [Fact]
        public void NewLanguageAskedByManyRequestsAtOnce()
        {
            LanguageType type = NewType();
            // The barrier releases all eight threads at once, so their GetString calls race on the
            // same new key.
            Barrier barrier = new Barrier(8);
            Exception error = null;
            List<Thread> threads = new List<Thread>();
            for (int i = 0; i < 8; i++)
            {
                threads.Add(new Thread(() =>
                {
                    barrier.SignalAndWait();
                    // Only the last exception survives in error, but any exception at all makes
                    // the test fail.
                    try { LanguageManager.GetString("键" + type.ID, type.Code); }
                    catch (Exception e) { error = e; }
                }));
                threads[i].Start();
            }
            threads.ForEach(thread => thread.Join());
            Assert.Null(error);
            // However the calls interleave, only one row for the key is stored.
            Assert.Single(Stored("键" + type.ID, type.ID));
        }

        [Fact]
        public void TextsExportedFromOneLanguageImportIntoAnother()
        {
            LanguageType from = NewType();
            LanguageType to = NewType();
            foreach (string key in new[] { "甲", "乙" })
            {
                LanguageValus value = new LanguageValus();
                value.ID = Guid.NewGuid();
                value.Type = from.ID;
                value.Key = key;
                value.Value = key + "的译文";
                value.Remark = "备注" + key;
                Assert.True(values.AddEntity(value).returnResult);
            }

            // The export table holds one row for each text of the source language.
            DataTable exported = values.ToExcel(from.ID.ToString()).Tables[0];
            Assert.Equal(2, exported.Rows.Count);
            Assert.True(values.InputData(to.ID.ToString(), exported).returnResult);

            LanguageValusList imported = values.GetEntityListByTypeCode(to.Code);
            Assert.Equal(2, imported.Count);
            foreach (LanguageValus value in imported)
            {
                Assert.Equal(to.ID, value.Type);
                Assert.Equal(value.Key + "的译文", value.Value);
                Assert.Equal("备注" + value.Key, value.Remark);
            }
            // Importing copies the texts, so the source language still has its two.
            Assert.Equal(2, values.GetEntityListByTypeCode(from.Code).Count);

            // a key twice in the table, or no table: the import fails and the texts stay as they were
            DataTable twice = exported.Clone();
            twice.Rows.Add("丙", "丙的译文", "");
            twice.Rows.Add("丙", "又一个", "");
            // Both failing imports leave the two imported texts and their values unchanged.
            Assert.False(values.InputData(to.ID.ToString(), twice).returnResult);
            Assert.False(values.InputData(to.ID.ToString(), null).returnResult);
            imported = values.GetEntityListByTypeCode(to.Code);
            Assert.Equal(2, imported.Count);
            Assert.All(imported, value => Assert.Equal(value.Key + "的译文", value.Value));

            // a text that the language has already is refused, and not added to the default language
            LanguageValus again = new LanguageValus();
            again.ID = Guid.NewGuid();
            again.Type = to.ID;
            again.Key = "丁" + to.ID;
            Assert.True(values.AddEntity(again).returnResult);
            // A fresh ID with the same language and key is still a duplicate, so AddLanguageValue
            // refuses it and adds nothing to the default language.
            again.ID = Guid.NewGuid();
            Assert.False(values.AddLanguageValue(again).returnResult);
            Assert.Empty(Stored(again.Key, LanguageValusManager.DEFAULT));
        }

        [Fact]
        public void MenuHtmlFromMenuRows()
        {
            string line = Guid.NewGuid().ToString();
            // The children are inserted out of order, yet the expected markup lists first before
            // second, following Order.
            Menu top = NewMenu(line, "", "top", 1);
            // A top-level menu with no children does not appear in the accordion.
            NewMenu(line, "", "empty", 2);
            Menu second = NewMenu(line, top.Id, "second", 2);
            Menu first = NewMenu(line, top.Id, "first", 1);
            // An account with no fields set is enough for the markup built here.
            AdminUser account = new AdminUser();

            string html = AdminLoginFacade.getInstance().buildMenuHtmlWithType(line, account);
            Assert.Equal("<div id=\"aa\" class=\"easyui-accordion\" fit=\"true\">"
                + "<div title=\"" + top.Name + "\" iconCls=\"icon-top\"><div style=\"padding:10px 10px 10px 25px;\">"
                + Link(first, first.Name) + Link(second, second.Name) + "</div></div></div>", html);
            // The facade and the manager produce the same accordion.
            Assert.Equal(html, MenuManager.getInstance().buildMenuHtmlWithType(line, account));

            HttpSessionState session = Data.Session();
            Assert.Equal(Link(first, first.Name) + Link(second, second.Name), MenuManager.getInstance().buildMenuHtml(top.Id, account, session));
            // The top menu holds the top-level menus of every product line, so only this entry is
            // looked for.
            Assert.Contains("<li ><a id='" + top.Title + "' href='#' onclick=\"openLink('" + top.Id + "','top.aspx',this)\" >" + top.Name + "</a></li>",
                MenuManager.getInstance().buildTopMenuHtml(account, session));

            // names, addresses and styles with quotes and markup are written as text
            string quotedLine = Guid.NewGuid().ToString();
            Menu parent = NewMenu(quotedLine, "", "R&D", 1);
            Menu quoted = NewMenu(quotedLine, parent.Id, "it's \"<new>\"", 1);
            string js = "it\\u0027s \\&quot;\\u003cnew\\u003e\\&quot;";
            string link = "<a href=\"#\" class=\"easyui-linkbutton\" plain=\"true\" iconCls=\"icon-it&#39;s &quot;&lt;new&gt;&quot;\"  style=\"margin:5px 0px 5px 0px;\" onclick=\"buildTable('"
                + js + quoted.Id + "', '" + js + ".aspx','0', 'icon-" + js + "')\">it&#39;s &quot;&lt;new&gt;&quot;" + quoted.Id + "</a><br/>";
            Assert.Equal("<div id=\"aa\" class=\"easyui-accordion\" fit=\"true\"><div title=\"R&amp;D" + parent.Id + "\" iconCls=\"icon-R&amp;D\"><div style=\"padding:10px 10px 10px 25px;\">"
                + link + "</div></div></div>", MenuManager.getInstance().buildMenuHtmlWithType(quotedLine, account));
            Assert.Equal(link, MenuManager.getInstance().buildMenuHtml(parent.Id, account, session));
            // The ampersand in the parent's name is HTML-encoded in the top menu as well.
            Assert.Contains(" >R&amp;D" + parent.Id + "</a></li>", MenuManager.getInstance().buildTopMenuHtml(account, session));
        }

        /// <summary>
        /// Builds the expected side-menu link with the menu's fields inserted unescaped, so it is
        /// only used for names without quotes or markup.
        /// </summary>
        private static string Link(Menu menu, string text)
        {
            return "<a href=\"#\" class=\"easyui-linkbutton\" plain=\"true\" iconCls=\"" + menu.Css + "\"  style=\"margin:5px 0px 5px 0px;\" onclick=\"buildTable('"
                + menu.Name + "', '" + menu.PageUrl + "','0', '" + menu.Css + "')\">" + text + "</a><br/>";
        }
    }
}
