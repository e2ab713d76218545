using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Mitavan.Lib;
using Xunit;

namespace Program.Tests.MitavanLib
{
    public class NetworkTests
    {
        // A server on this machine answering /files/<name> with a text, anything else with 404.
        static void Serve(Action<string> job)
        {
            var listener = new HttpListener();
            string root = "http://localhost:9091/";
            listener.Prefixes.Add(root);
            listener.Start();
            var serving = Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; }
                    bool found = ctx.Request.Url.AbsolutePath.StartsWith("/files/");
                    ctx.Response.StatusCode = found ? 200 : 404;
                    var bytes = System.Text.Encoding.UTF8.GetBytes(found ? "content of " + ctx.Request.Url.AbsolutePath : "");
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });
            try { job(root); } finally { listener.Stop(); }
        }

        [Fact]
        public void Download_fetches_a_file_into_a_new_folder_and_a_string()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dl-" + Guid.NewGuid().ToString("N"), "sub");
            Serve(root =>
            {
                Network.DownloadFile(root + "files/ABC.xml", folder);
                Assert.Equal("content of /files/ABC.xml", File.ReadAllText(Path.Combine(folder, "ABC.xml")));
                Network.DownloadFile(root + "files/DEF.xml?v=2", folder);
                Assert.Equal("content of /files/DEF.xml", File.ReadAllText(Path.Combine(folder, "DEF.xml")));
                Assert.Equal("content of /files/version", Network.DownloadString(root + "files/version"));
                var ex = Assert.Throws<WebException>(() => Network.DownloadString(root + "missing"));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)ex.Response).StatusCode);
            });
        }
    }
}
