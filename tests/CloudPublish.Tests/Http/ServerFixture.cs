using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace CloudPublish.Tests.Http
{
    /// <summary>
    /// Starts the server (web/bin/CloudPublish.Host.exe) on the port of the ServerUrl setting
    /// for the tests of the "server" collection, and stops it after them.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly string Url = ConfigurationManager.AppSettings["ServerUrl"];
        private readonly Process process;

        public ServerFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "cloudpublish.sh")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            process = Process.Start(new ProcessStartInfo("mono", Path.Combine(root, "web/bin/CloudPublish.Host.exe") + " " + new Uri(Url).Port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            process.StandardOutput.ReadLine();
        }

        /// <summary>
        /// GET of path with the query, answer as text
        /// </summary>
        public string Get(string path, string query = "")
        {
            using (WebClient client = new WebClient())
            {
                return Encoding.UTF8.GetString(client.DownloadData(Url + path + (query == "" ? "" : "?" + query)));
            }
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
