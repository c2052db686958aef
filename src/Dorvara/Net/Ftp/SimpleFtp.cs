/*
 * Downloads single files over FTP through WebRequest. The parameterless constructor takes host and
 * credentials from Constants, and each Download builds a fresh request, so no connection is kept
 * between calls. Leading slashes of the server path are trimmed before it is appended after the
 * host and one '/', so "/a/b.txt" and "a/b.txt" request the same file.
 */
using System.IO;
using System.Net;

namespace Dorvara.Net.Ftp
{
    /// <summary>
    /// FTP 下载; 构造时不连接
    /// </summary>
    public class SimpleFtp
    {
        private string host;
        private string user;
        private string password;

        public SimpleFtp() : this(CloudPublish.Constants.FtpHost, CloudPublish.Constants.FtpUser, CloudPublish.Constants.FtpPass)
        {
        }

        public SimpleFtp(string host, string user, string password)
        {
            this.host = host;
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// 把服务器上的 serverFile 下载到 localFile
        /// </summary>
        public void Download(string serverFile, string localFile)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + host + "/" + serverFile.TrimStart('/'));
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = new NetworkCredential(user, password);
            // The usings open in order, so localFile is created or truncated only after the server
            // has answered; a failed connection leaves any existing local file untouched.
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(localFile))
            {
                input.CopyTo(output);
            }
        }
    }
}
