/*
 * Finds the repository root by walking up from the base directory until cloudpublish.sh appears.
 * It then expects the client's version calls to return the contents of the server's two version
 * files.
 */
using System;
using System.IO;
using CloudPublisher;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class VersionTests
    {
        [Fact]
        public void ClientAndWakerVersionsAreTheServersVersionFiles()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "cloudpublish.sh")))
            {
                // TrimEnd is needed because BaseDirectory ends in '/', and GetDirectoryName of
                // "/r/bin/" is "/r/bin", not "/r".
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Assert.Equal(File.ReadAllText(Path.Combine(root, "web/ClientVersion.txt")), EntityFacade.getInstance().GetClientVersion());
            Assert.Equal(File.ReadAllText(Path.Combine(root, "web/WakerVersion.txt")), EntityFacade.getInstance().GetWakerVersion());
        }
    }
}
