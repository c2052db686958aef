/*
 * Checks the JSON of Site. ToJson names each value after its dictionary column, such as site_Id,
 * rather than after the property, and the toJSON output deserializes back into an equal Site.
 */
using System;
using CloudPublish.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ToJsonKeysEachPropertyByItsDictColumn()
        {
            Site site = new Site();
            site.Id = "s1";
            site.Name = "站点";
            site.FolderId = "f1";
            JObject json = JObject.Parse(site.ToJson());
            Assert.Equal("s1", (string)json["site_Id"]);
            Assert.Equal("站点", (string)json["site_Name"]);
            Assert.Equal("f1", (string)json["site_FolderId"]);
            // No key carries a bare property name.
            Assert.Null(json["SiteLoginName"]);
        }

        [Fact]
        public void ToJsonAndBackGivesTheSameModel()
        {
            Site site = new Site();
            site.Id = "s2";
            site.Url = "http://a.example/";
            Site back = (Site)Newtonsoft.Json.JavaScriptConvert.DeserializeObject(site.toJSON(), typeof(Site));
            Assert.Equal("s2", back.Id);
            Assert.Equal("http://a.example/", back.Url);
        }
    }
}
