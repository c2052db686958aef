/*
 * Fetches the two version text files from the running server and checks that each body parses as a
 * System.Version, such as 1.2.3.4.
 */
using System;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class VersionFileTests
    {
        private readonly ServerFixture server;

        public VersionFileTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void ClientAndWakerVersionsAreServedAsText()
        {
            Version version;
            Assert.True(Version.TryParse(server.Get("ClientVersion.txt"), out version));
            Assert.True(Version.TryParse(server.Get("WakerVersion.txt"), out version));
        }
    }
}
