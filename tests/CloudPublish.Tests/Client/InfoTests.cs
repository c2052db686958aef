/*
 * Inserts an Info through InfoManager and reads its title back through the client facade. It then
 * submits an InfoFile for it and expects GetInfoFileList to return only that file, with its name
 * and size intact.
 */
using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class InfoTests
    {
        [Fact]
        public void InfoLoadedAndItsFilesAddedAndListed()
        {
            EntityFacade facade = EntityFacade.getInstance();
            Info info = new Info();
            info.Id = Guid.NewGuid().ToString();
            info.Title = "title";
            Assert.True(InfoManager.getInstance().Insert(info));
            Assert.Equal("title", facade.LoadInfoEntity(info.Id).Title);

            InfoFile file = new InfoFile();
            file.Name = "a.jpg";
            file.Size = 2048;
            file.InfoId = info.Id;
            // The info id is a fresh GUID, so its file list can hold only this file.
            Assert.True(facade.SubmitInfoFileEntity(file).success);
            InfoFile listed = facade.GetInfoFileList(info.Id).Single();
            Assert.Equal(new object[] { "a.jpg", 2048 }, new object[] { listed.Name, listed.Size });
        }
    }
}
