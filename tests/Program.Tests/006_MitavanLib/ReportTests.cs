using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Mitavan.Lib;
using Mitavan.Lib.UI;
using Xunit;

namespace Program.Tests.MitavanLib
{
    // Part error reports go to the error service named by the logger's DSN; here the DSN names a listener on this machine.
    [Collection("PMPointer")]
    public class ReportTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Every request body the error service receives while job runs (gzip undone), one after another, waiting up to 10 s for the first.
        static string Receive(int port, Action job, int wait = 10000)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            var bodies = new System.Collections.Concurrent.ConcurrentQueue<string>();
            var first = new System.Threading.ManualResetEventSlim();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (Exception) { return; }
                    Stream body = ctx.Request.InputStream;
                    if (ctx.Request.Headers["Content-Encoding"] == "gzip") body = new GZipStream(body, CompressionMode.Decompress);
                    bodies.Enqueue(ctx.Request.Url.AbsolutePath + "\n" + new StreamReader(body).ReadToEnd());
                    first.Set();
                    ctx.Response.StatusCode = 200;
                    ctx.Response.Close();
                }
            });
            try
            {
                job();
                Sentry.SentrySdk.Flush(TimeSpan.FromSeconds(5));
                return first.Wait(wait) ? string.Join("\n", bodies) : null;
            }
            finally { listener.Stop(); Sentry.SentrySdk.Close(); }
        }

        [Fact]
        public void PartError_asks_for_the_symbol_change_request_and_sends_it_with_the_part()
        {
            int port = FreePort();
            var log = new Logger("Spec", $"http://public@localhost:{port}/7");
            string shown = null;
            string sent = Receive(port, () => JobTests.Answer<frmSymbolChangeRequest>(
                () => log.PartError(new InvalidOperationException("bad symbol"), "symbol failed", "ABC", "CAT1", "DESK-1"),
                f => { shown = f.txtMFG.Text + "|" + f.txtCAT.Text + "|" + f.txtPN.Text; f.AcceptButton.PerformClick(); }));
            Assert.Equal("ABC|CAT1|DESK-1", shown);
            Assert.NotNull(sent);
            Assert.StartsWith("/api/7/envelope/", sent);
            Assert.Contains("bad symbol", sent);
            Assert.Contains("\"part.number\":\"DESK-1\"", sent);
            Assert.Contains("\"enterprise.code\":\"ABC\"", sent);
            NLog.LogManager.Flush();
            Assert.Contains("symbol failed", File.ReadAllText(log.GetFileName()));
        }

        // The issue chosen in the symbol change request and the comments go with the report as the signed-in user's feedback.
        [Fact]
        public void PartError_feedback_carries_the_issue_chosen()
        {
            Mitavan.Lib.Credentials.MCSettings.Initialize();
            Mitavan.Lib.Credentials.MCSettings.mcUserId = "u-7";
            Mitavan.Lib.Credentials.MCSettings.mcIdLast = "user@example.com";
            Mitavan.Lib.Credentials.MCSettings.SaveXML();
            int port = FreePort();
            var log = new Logger("Spec", $"http://public@localhost:{port}/7");
            string sent;
            try
            {
                sent = Receive(port, () => JobTests.Answer<frmSymbolChangeRequest>(
                    () => log.PartError(new InvalidOperationException("bad symbol"), "symbol failed", "ABC", "CAT1", "DESK-1"),
                    f => { f.cboIssue.SelectedItem = "Wrong size"; f.txtComments.Text = "The desk is 72 wide"; f.AcceptButton.PerformClick(); }));
            }
            finally { Mitavan.Lib.Credentials.MCSettings.mcUserId = Mitavan.Lib.Credentials.MCSettings.mcIdLast = ""; Mitavan.Lib.Credentials.MCSettings.SaveXML(); }
            Assert.Contains("Wrong size\\r\\n\\r\\nThe desk is 72 wide", sent);
        }

        [Fact]
        public void PartError_cancelled_sends_nothing()
        {
            int port = FreePort();
            var log = new Logger("Spec", $"http://public@localhost:{port}/7");
            string sent = Receive(port, () => JobTests.Answer<frmSymbolChangeRequest>(
                () => log.PartError(new InvalidOperationException("bad symbol"), "symbol failed", "ABC", "CAT1", "DESK-1"),
                f => f.CancelButton.PerformClick()), 2000);
            Assert.Null(sent);
        }
    }
}
