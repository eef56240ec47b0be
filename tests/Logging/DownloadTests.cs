using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class DownloadTests
    {
        [Fact]
        public void ClientFetchesAFileAndAStringAndReportsAMissingOne()
        {
            // Port 0 lets the system pick a free port, which is then released so HttpListener can
            // bind to it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string site = "http://127.0.0.1:" + port + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(site);
            listener.Start();
            // The body echoes the request path so each request can be told apart.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is closed, and that ends the loop.
                    try { context = listener.GetContext(); }
                    catch { return; }
                    byte[] body = Encoding.UTF8.GetBytes("served " + context.Request.Url.AbsolutePath);
                    // Only /missing answers 404; every other path gets 200.
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                var client = new DownloadClient();
                Assert.True(client.TryDownloadString(out string text, site + "page", "Tests"));
                Assert.Equal("served /page", text);
                Assert.True(client.TryDownloadFile(folder, site + "files/report.txt", "Tests", out string fileName));
                // The saved file is named after the last URL segment.
                Assert.Equal(Path.Combine(folder, "report.txt"), fileName);
                Assert.Equal("served /files/report.txt", File.ReadAllText(fileName));

                Assert.False(client.TryDownloadString(out text, site + "missing", "Tests"));
                // LastError carries the status code of the failed request.
                Assert.Contains("404", client.LastError);
            }
            finally
            {
                // Closing the listener stops the server loop.
                listener.Close();
                Directory.Delete(folder, true);
            }
        }
    }
}
