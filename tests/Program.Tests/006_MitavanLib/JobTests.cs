using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Mitavan.Lib;
using Mitavan.Lib.Analytics;
using Mitavan.Lib.Tutorials.Parsing;
using Mitavan.Lib.Tutorials.Runtime;
using Xunit;

namespace Program.Tests.MitavanLib
{
    [Collection("PMPointer")]
    public class JobTests
    {
        private static string WithDataPath(Action<string> job)
        {
            string old = PMPointer.GetDataPath();
            string dir = Path.Combine(Path.GetTempPath(), "mitavan-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try { job(dir); } finally { PMPointer.SaveDataPath(old); }
            return dir;
        }

        [Fact]
        public void PMPointer_keeps_the_data_path_in_its_xml()
        {
            WithDataPath(dir =>
            {
                PMPointer.SaveDataPath(dir);
                Assert.True(PMPointer.PMPointerExists());
                Assert.Equal(dir, PMPointer.GetDataPath());
                Assert.Equal(dir + "\\12\\Symbols\\3D", PMPointer.Get3DSymbolsPath("12"));
            });
        }

        [Fact]
        public void BlockDownloader_fetches_a_2D_block_into_temp_or_reports_a_missing_one()
        {
            WithDataPath(dir =>
            {
                PMPointer.SaveDataPath(dir);
                Directory.CreateDirectory(PMPointer.Get2DSymbolsPath("12"));
                File.WriteAllText(PMPointer.Get2DSymbolsPath("12") + "\\DESK.dxf", "0\nEOF\n");
                var downloader = new BlockDownloader();
                ArrayList files = null;
                string error = null;
                downloader.OpenBlockFinished += f => files = f;
                downloader.OpenBlockError += (code, msg) => error = code;

                downloader.GetBlock("12", "DESK", false, false);
                Assert.Null(error);
                string fetched = (string)Assert.Single(files);
                Assert.Equal(BlockDownloader.GetTempFolder(false) + "\\DESK.dxf", fetched);
                Assert.Equal("0\nEOF\n", File.ReadAllText(fetched));

                files = null;
                downloader.GetBlock("12", "CHAIR", false, false);
                Assert.Equal("2", error);
                Assert.Null(files);
                downloader.DeleteTempFiles();
                Assert.False(File.Exists(fetched));
            });
        }

        [Fact]
        public void Tutorial_is_parsed_and_stepped_next_back_and_skipped()
        {
            var xml = "<tutorial id='t1' version='2'><step id='a' targetKey='btnOK'><title>OK</title><body>Press</body></step>"
                    + "<step id='b' targetKey='btnCancel' placement='left'/></tutorial>";
            var tutorial = TutorialParser.ParseXml(xml).Tutorial;
            Assert.Equal("2", tutorial.Version);
            Assert.Equal(2, tutorial.Steps.Count);

            var engine = new TutorialEngine();
            int shown = -1;
            bool cancelled = false;
            engine.StepChanged += (s, e) => shown = e.Index;
            engine.Cancelled += (s, e) => cancelled = true;
            Assert.True(engine.Start(tutorial));
            Assert.Equal(0, shown);
            engine.Next();
            Assert.Equal(1, shown);
            engine.Previous();
            Assert.Equal(0, shown);
            engine.Cancel();
            Assert.True(cancelled);

            Assert.Throws<InvalidOperationException>(() => TutorialParser.ParseXml("<tutorial id='t'><step id='a'/></tutorial>"));
        }

        [Fact]
        public void INI_value_is_written_and_read_back()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            INI.Write(file, "PSInsertionScale", "48", "PSPlace");
            INI.Write(file, "PSInsertionScale", "96", "PSPlace");
            Assert.Equal("96", INI.Read(file, "PSInsertionScale", "PSPlace"));
            Assert.Equal("", INI.Read(file, "Other", "PSPlace"));
        }

        [Fact]
        public void DataWarehouse_events_are_posted_to_the_local_collector()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:9090/");
            listener.Start();
            var received = Task.Run(() =>
            {
                var ctx = listener.GetContext();
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                ctx.Response.StatusCode = 200;
                ctx.Response.Close();
                return body;
            });
            try
            {
                using (var dw = new DataWarehouse("user-1", true))
                {
                    Assert.True(dw.Add(new DataWarehouseAction { EnterpriseId = 7, EnterpriseCode = "ABC", Action = DataWarehouseActionType.Installed }));
                    Assert.False(dw.Add(new DataWarehouseAction { EnterpriseId = 8, EnterpriseCode = "ABC", Action = DataWarehouseActionType.Uninstall }));
                    Assert.True(dw.Submit());
                    Assert.False(dw.Submit());
                }
                Assert.True(received.Wait(10000));
                var json = Newtonsoft.Json.Linq.JObject.Parse(received.Result);
                var ev = json["data"][0];
                Assert.Equal("user-1", (string)ev["uid"]);
                string ue = ((string)ev["ue_px"]).Replace('-', '+').Replace('_', '/');
                ue = ue.PadRight(ue.Length + (4 - ue.Length % 4) % 4, '=');
                string decoded = Encoding.UTF8.GetString(Convert.FromBase64String(ue));
                Assert.Contains("catalogues_installation", decoded);
                Assert.Contains("\"action\":\"install\"", decoded);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
