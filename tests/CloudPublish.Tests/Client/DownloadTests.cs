/*
 * Writes a file with a fresh name into the directory named by CLOUDPUBLISH_FTP_ROOT and expects
 * EntityFacade.Download to copy its text into a temp file. Download must return false for a name
 * that was never written.
 */
using System;
using System.IO;
using CloudPublisher;
using Xunit;

namespace CloudPublish.Tests.Client
{
    public class DownloadTests
    {
        [Fact]
        public void DownloadFetchesTheFileFromTheFtpServer()
        {
            string name = Guid.NewGuid() + ".txt";
            File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("CLOUDPUBLISH_FTP_ROOT"), name), "发布文件");
            string local = Path.GetTempFileName();
            Assert.True(EntityFacade.getInstance().Download(name, local));
            Assert.Equal("发布文件", File.ReadAllText(local));
            Assert.False(EntityFacade.getInstance().Download("missing-" + name, local));
        }
    }
}
