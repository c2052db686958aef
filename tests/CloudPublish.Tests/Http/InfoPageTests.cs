/*
 * Adds info rows and info files over HTTP under fresh Guid owners, then reads them back through
 * the list and load pages of the shared server.
 */
using System;
using System.Linq;
using CloudPublish.Model;
using CloudPublisher;
using Newtonsoft.Json;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class InfoPageTests
    {
        private const string Pages = "adminext/ServerPage/";
        private readonly ServerFixture server;

        public InfoPageTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void InfoAddedListedLoadedAndCut()
        {
            string user = Guid.NewGuid().ToString();
            string folder = Guid.NewGuid().ToString();
            Assert.True(JsonReturn.parse(server.Get(Pages + "InfoServer.aspx", "mode=add&Title=title&Content=text&UserId=" + user + "&FolderId=" + folder)).success);
            // The user id is fresh, so Single yields the id of the info just added.
            string id = JsonConvert.DeserializeObject<InfoList>(server.Get(Pages + "InfoServer.aspx", "mode=clientList&UserId=" + user)).Single().Id;

            Assert.Equal("text", JsonConvert.DeserializeObject<Info>(server.Get(Pages + "InfoServer.aspx", "mode=load&id=" + id)).Content);
            string other = Guid.NewGuid().ToString();
            // cut moves the listed ids to folderId; the reload shows FolderId changed from folder
            // to other.
            Assert.True(JsonReturn.parse(server.Get(Pages + "InfoServer.aspx", "mode=cut&ids=" + id + "&folderId=" + other)).success);
            Assert.Equal(other, JsonConvert.DeserializeObject<Info>(server.Get(Pages + "InfoServer.aspx", "mode=load&id=" + id)).FolderId);
        }

        [Fact]
        public void InfoFilesAddedAndListedByInfo()
        {
            string info = Guid.NewGuid().ToString();
            Assert.True(JsonReturn.parse(server.Get(Pages + "InfoFileServer.aspx", "mode=add&Id=x&Name=a.jpg&Size=2048&InfoId=" + info)).success);

            // The row is found only by its fresh InfoId, and Size must come back as the number
            // 2048.
            InfoFile file = JsonConvert.DeserializeObject<InfoFileList>(server.Get(Pages + "InfoFileServer.aspx", "mode=clientList&InfoId=" + info)).Single();
            Assert.Equal("a.jpg", file.Name);
            Assert.Equal(2048, file.Size);
        }
    }
}
