/*
 * Runs an ASP.NET application from a standalone process. An HttpListener on the loopback address
 * accepts requests on the main thread and hands each one to the thread pool. There Server copies
 * it into a serializable RequestData, passes it through the AppHost proxy into the ASP.NET
 * application domain, and writes the returned ResponseData back. Inside that domain, Worker feeds
 * the request to HttpRuntime, buffers the status, headers and body bytes it is sent, and sets an
 * event at EndOfRequest, on which Process waits before returning. What crosses the domain boundary
 * is RequestData in and ResponseData out, both marked [Serializable].
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace CloudPublish.Host
{
    /// <summary>
    /// Serves the web root (the folder that holds bin/) through System.Web on http://127.0.0.1:PORT/.
    /// Usage: mono web/bin/CloudPublish.Host.exe [PORT]   (default 8080)
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no argument the port is 8080; a non-numeric argument makes int.Parse throw
            // before the listener starts.
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            // The web root is the parent of the folder holding this executable. For
            // web/bin/CloudPublish.Host.exe that is web, which becomes the physical path of the
            // application.
            string binDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string webRoot = Path.GetDirectoryName(binDir);
            // The prefix ends with '/', as HttpListener requires of registered prefixes.
            string prefix = "http://127.0.0.1:" + port + "/";

            // The ASP.NET domain is created before listening starts, so the first request does not
            // pay for it. CreateApplicationHost loads AppHost from the web root's bin folder,
            // which is why the executable has to live there.
            var server = new Server(webRoot);
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("CloudPublish server on " + prefix + " (web root " + webRoot + ")");

            // The loop never exits. GetContext blocks until a request arrives, and each request
            // runs on a pool thread so a slow one does not delay accepting the next.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // context is declared inside the loop body, so each work item captures its own
                // request rather than a shared variable.
                ThreadPool.QueueUserWorkItem(_ => server.Serve(context));
            }
        }
    }

    /// <summary>
    /// Lives in the default domain: copies each HttpListener request into plain data,
    /// hands it to the ASP.NET application domain and writes the answer back.
    /// </summary>
    public sealed class Server
    {
        private readonly AppHost host;

        public Server(string webRoot)
        {
            // CreateApplicationHost creates a new application domain with virtual path "/" rooted
            // at webRoot and returns a proxy to an AppHost inside it. Every later Process call
            // crosses into that domain.
            host = (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), "/", webRoot);
        }

        /// <summary>
        /// Any exception from reading, processing or writing is logged to stderr and answered with
        /// status 500 when the status can still be set. A failure while setting that status is
        /// ignored, so the finally block still closes the response and the client gets an answer.
        /// </summary>
        public void Serve(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                // ReadRequest finishes reading the body on this pool thread before the call
                // crosses domains. Process returns only after the request has ended, so
                // WriteResponse gets complete data.
                WriteResponse(host.Process(ReadRequest(context.Request)), response);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try
                {
                    response.StatusCode = 500;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Builds a detached copy of the request so that nothing tied to HttpListener has to cross
        /// into the ASP.NET domain.
        /// </summary>
        private static RequestData ReadRequest(HttpListenerRequest source)
        {
            var request = new RequestData();
            string rawUrl = source.RawUrl;
            int question = rawUrl.IndexOf('?');
            request.RawUrl = rawUrl;
            // Only the path is unescaped; the query stays as sent. For example, /a%20b?x=%31 gives
            // Path "/a b" and Query "x=%31", while RawUrl keeps the whole string unchanged. A URL
            // without '?' gives an empty Query.
            request.Path = Uri.UnescapeDataString(question < 0 ? rawUrl : rawUrl.Substring(0, question));
            request.Query = question < 0 ? "" : rawUrl.Substring(question + 1);
            request.Verb = source.HttpMethod;
            // Built from the version object, so version 1.1 gives "HTTP/1.1".
            request.Protocol = "HTTP/" + source.ProtocolVersion;
            // Names and values are kept as parallel arrays, so the same index pairs a header with
            // its value; Worker's header lookups depend on that.
            request.HeaderNames = source.Headers.AllKeys;
            request.HeaderValues = new string[request.HeaderNames.Length];
            for (int i = 0; i < request.HeaderNames.Length; i++)
            {
                request.HeaderValues[i] = source.Headers[request.HeaderNames[i]];
            }
            request.RemoteAddress = source.RemoteEndPoint.Address.ToString();
            request.RemotePort = source.RemoteEndPoint.Port;
            request.LocalAddress = source.LocalEndPoint.Address.ToString();
            request.LocalPort = source.LocalEndPoint.Port;
            // The whole body is buffered in memory. A request without a body yields an empty array
            // rather than null, so Worker can always report it as preloaded.
            using (var body = new MemoryStream())
            {
                if (source.HasEntityBody)
                {
                    source.InputStream.CopyTo(body);
                }
                request.Body = body.ToArray();
            }
            return request;
        }

        /// <summary>
        /// Copies a buffered ResponseData onto the listener response. The status description is set
        /// only when ASP.NET supplied one, so an empty description leaves HttpListener's default in
        /// place.
        /// </summary>
        private static void WriteResponse(ResponseData result, HttpListenerResponse response)
        {
            response.StatusCode = result.Status;
            if (!string.IsNullOrEmpty(result.StatusDescription))
            {
                response.StatusDescription = result.StatusDescription;
            }
            for (int i = 0; i < result.HeaderNames.Count; i++)
            {
                string name = result.HeaderNames[i];
                string value = result.HeaderValues[i];
                // Header names are compared in lower case, so "Content-Type" and "content-type"
                // take the same branch. Content-Type goes through its property, while the length,
                // transfer-encoding, connection, keep-alive and server headers are skipped; the
                // length is instead set below from the buffered body.
                switch (name.ToLowerInvariant())
                {
                    case "content-type":
                        response.ContentType = value;
                        break;
                    case "content-length":
                    case "transfer-encoding":
                    case "connection":
                    case "keep-alive":
                    case "server":
                        break;
                    default:
                        response.Headers.Add(name, value);
                        break;
                }
            }
            // ContentLength64 has to be set before the first write to OutputStream. Body is never
            // null here because WaitForEnd always assigns an array.
            response.ContentLength64 = result.Body.Length;
            response.OutputStream.Write(result.Body, 0, result.Body.Length);
        }
    }

    /// <summary>
    /// Lives in the ASP.NET application domain and runs one request there.
    /// </summary>
    public sealed class AppHost : MarshalByRefObject
    {
        /// <summary>
        /// ProcessRequest may return before the request is finished, so WaitForEnd blocks until
        /// Worker sees EndOfRequest. Only then is the buffered body attached to the returned data.
        /// </summary>
        public ResponseData Process(RequestData request)
        {
            var worker = new Worker(request);
            HttpRuntime.ProcessRequest(worker);
            worker.WaitForEnd();
            return worker.Response;
        }

        public override object InitializeLifetimeService()
        {
            // Without this the remoting lease ends after some idle minutes and the proxy dies.
            return null;
        }
    }

    /// <summary>
    /// Copied by value across the domain boundary. HeaderNames and HeaderValues are parallel arrays
    /// of equal length.
    /// </summary>
    [Serializable]
    public sealed class RequestData
    {
        public string Verb;
        public string RawUrl;
        public string Path;
        public string Query;
        public string Protocol;
        public string[] HeaderNames;
        public string[] HeaderValues;
        public byte[] Body;
        public string RemoteAddress;
        public int RemotePort;
        public string LocalAddress;
        public int LocalPort;
    }

    /// <summary>
    /// Status starts at 200 for responses where SendStatus is never called. The two header lists
    /// are parallel, one entry per header sent, with duplicates kept in send order. Body is filled
    /// only by Worker.WaitForEnd.
    /// </summary>
    [Serializable]
    public sealed class ResponseData
    {
        public int Status = 200;
        public string StatusDescription;
        public List<string> HeaderNames = new List<string>();
        public List<string> HeaderValues = new List<string>();
        public byte[] Body;
    }

    /// <summary>
    /// Feeds one RequestData to HttpRuntime and collects what it sends into a ResponseData.
    /// </summary>
    public sealed class Worker : SimpleWorkerRequest
    {
        private readonly RequestData request;
        /// <summary>
        /// Collects every response byte until WaitForEnd copies it out.
        /// </summary>
        private readonly MemoryStream body = new MemoryStream();
        /// <summary>
        /// Starts unset; EndOfRequest sets it and WaitForEnd waits on it.
        /// </summary>
        private readonly ManualResetEvent ended = new ManualResetEvent(false);

        /// <summary>
        /// The base class gets the path without its leading '/' and TextWriter.Null as its output,
        /// because the overrides below collect the response instead of that writer.
        /// </summary>
        public Worker(RequestData request)
            : base(request.Path.TrimStart('/'), request.Query, TextWriter.Null)
        {
            this.request = request;
            Response = new ResponseData();
        }

        public ResponseData Response { get; private set; }

        /// <summary>
        /// Must be called after HttpRuntime.ProcessRequest. It blocks the calling thread until
        /// EndOfRequest, then snapshots the body, so every byte written before the signal is
        /// included.
        /// </summary>
        public void WaitForEnd()
        {
            ended.WaitOne();
            Response.Body = body.ToArray();
        }

        // The base class splits the path at its first '/': give ASP.NET the whole path instead.
        public override string GetUriPath() { return request.Path; }

        /// <summary>
        /// Together with an empty GetPathInfo, the whole path is treated as the file path.
        /// </summary>
        public override string GetFilePath() { return request.Path; }

        public override string GetPathInfo() { return ""; }

        /// <summary>
        /// Maps the URL path under the application folder: /css/a.css becomes AppDomainAppPath
        /// combined with css/a.css. The leading '/' is trimmed because Path.Combine returns a
        /// rooted second argument on its own.
        /// </summary>
        public override string GetFilePathTranslated()
        {
            return Path.Combine(HttpRuntime.AppDomainAppPath, request.Path.TrimStart('/'));
        }

        public override string GetRawUrl() { return request.RawUrl; }

        public override string GetQueryString() { return request.Query; }

        public override string GetHttpVerbName() { return request.Verb; }

        public override string GetHttpVersion() { return request.Protocol; }

        public override string GetRemoteAddress() { return request.RemoteAddress; }

        public override int GetRemotePort() { return request.RemotePort; }

        public override string GetLocalAddress() { return request.LocalAddress; }

        public override int GetLocalPort() { return request.LocalPort; }

        /// <summary>
        /// Known headers are looked up by their standard name, so known and unknown lookups search
        /// the same arrays.
        /// </summary>
        public override string GetKnownRequestHeader(int index)
        {
            return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
        }

        /// <summary>
        /// A linear, case-insensitive search that returns the first matching value, or null when
        /// the header is absent.
        /// </summary>
        public override string GetUnknownRequestHeader(string name)
        {
            for (int i = 0; i < request.HeaderNames.Length; i++)
            {
                if (string.Equals(request.HeaderNames[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return request.HeaderValues[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Only headers without a known-header index are listed here; known ones are served through
        /// GetKnownRequestHeader.
        /// </summary>
        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new List<string[]>();
            for (int i = 0; i < request.HeaderNames.Length; i++)
            {
                if (GetKnownRequestHeaderIndex(request.HeaderNames[i]) < 0)
                {
                    headers.Add(new[] { request.HeaderNames[i], request.HeaderValues[i] });
                }
            }
            return headers.ToArray();
        }

        /// <summary>
        /// The whole body is reported as preloaded, so ReadEntityBody has nothing left to give and
        /// returns 0.
        /// </summary>
        public override byte[] GetPreloadedEntityBody() { return request.Body; }

        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        /// <summary>
        /// Replaces the default of 200; a later call overwrites an earlier one.
        /// </summary>
        public override void SendStatus(int statusCode, string statusDescription)
        {
            Response.Status = statusCode;
            Response.StatusDescription = statusDescription;
        }

        /// <summary>
        /// Known headers are stored by name, so WriteResponse handles all headers in one form.
        /// </summary>
        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Response.HeaderNames.Add(name);
            Response.HeaderValues.Add(value);
        }

        /// <summary>
        /// Output stays in memory, so nothing reaches the client before the request ends.
        /// </summary>
        public override void SendResponseFromMemory(byte[] data, int length)
        {
            body.Write(data, 0, length);
        }

        /// <summary>
        /// FileShare.ReadWrite lets the file be read while another handle has it open for writing.
        /// </summary>
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                CopyFrom(file, offset, length);
            }
        }

        /// <summary>
        /// A negative length means "to the end of the file": a 100-byte file with offset 40 copies
        /// 60 bytes. Reads go in 64 KB chunks, and the loop stops early when a read returns
        /// nothing, so a file shorter than length cannot make it loop forever.
        /// </summary>
        private void CopyFrom(Stream file, long offset, long length)
        {
            if (length < 0)
            {
                length = file.Length - offset;
            }
            file.Seek(offset, SeekOrigin.Begin);
            var buffer = new byte[64 * 1024];
            while (length > 0)
            {
                int read = file.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
                if (read <= 0)
                {
                    break;
                }
                body.Write(buffer, 0, read);
                length -= read;
            }
        }

        /// <summary>
        /// Nothing is sent here; output stays in memory until WaitForEnd copies it out.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
        }

        /// <summary>
        /// Releases WaitForEnd, which snapshots the body right after this signal, so anything
        /// written later is not included.
        /// </summary>
        public override void EndOfRequest()
        {
            ended.Set();
        }
    }
}
