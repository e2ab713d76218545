using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Text;
using System.Threading.Tasks;
using Mitavan.Lib;
using Mitavan.Lib.Analytics;
using Mitavan.Lib.UI;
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

        // Runs job while a modal form of type T is answered by answer (on the same thread's message loop).
        internal static void Answer<T>(Action job, Action<T> answer) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => { var f = Application.OpenForms.OfType<T>().FirstOrDefault(); if (f != null && f.Visible) { timer.Stop(); answer(f); } };
            timer.Start();
            try { job(); } finally { timer.Dispose(); }
        }

        // The local collector at localhost:9090: the body of the one request that job's events post.
        private static string Collect(Action job)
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
                job();
                Assert.True(received.Wait(10000));
                return received.Result;
            }
            finally { listener.Stop(); }
        }

        private static string Base64Url(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Encoding.UTF8.GetString(Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '=')));
        }

        [Fact]
        public void Logger_writes_info_and_up_to_its_file_and_shows_errors_in_its_window()
        {
            var log = new Logger("Spec", "");
            string id = Guid.NewGuid().ToString("N"), shown = null;
            log.Debug("debug " + id, false);
            log.Info("info " + id);
            log.Warn("warn " + id);
            Answer<frmLogger>(() => log.Error("error " + id, new InvalidOperationException("boom")), f => { shown = f.txtMessage.Text; f.Close(); });
            NLog.LogManager.Flush();
            var lines = File.ReadAllLines(log.GetFileName()).Where(l => l.Contains(id)).ToList();
            Assert.Equal("error " + id, shown);
            Assert.Equal(new[] { "INFO", "WARN", "ERROR" }, lines.Select(l => l.Split('|')[2].Trim()));
            Assert.Contains("InvalidOperationException: boom", File.ReadAllText(log.GetFileName()));
        }

        // Paths that other programs and native code open: the error window's log file link hands xdg-open (a script on the
        // PATH that notes its argument when that file is there) the log's path; with a new PMPointer.xml a company swatch
        // under the default data path is read by GDI+ (libgdiplus), as PartPreview's material browser reads it.
        [Fact]
        public void Log_file_link_and_default_data_path_open_outside_managed_code()
        {
            string bin = Path.Combine(Path.GetTempPath(), "xdg-" + Guid.NewGuid().ToString("N")), rec = Path.Combine(bin, "opened.txt");
            var log = new Logger("Spec", "");
            log.Info("log line");
            NLog.LogManager.Flush();
            Program.Tests.FakeXdgOpen.Run(bin, "[ -f \"$1\" ] && echo \"$1\" > \"" + rec + "\"",
                () => Answer<frmLogger>(() => log.Error("failed"), f =>
                {
                    typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(f.llblLogFile, new object[] { new LinkLabelLinkClickedEventArgs(f.llblLogFile.Links[0]) });
                    f.Close();
                }),
                () => File.Exists(rec));
            Assert.Equal(log.GetFileName(), File.ReadAllText(rec).Trim());

            WithDataPath(_ =>
            {
                PMPointer.RemovePointerXML();
                string swatches = Path.Combine(PMPointer.GetDataPath(), "Acme", "Swatches");
                Directory.CreateDirectory(swatches);
                try
                {
                    using (var oak = new System.Drawing.Bitmap(8, 8)) using (var png = new MemoryStream())
                    {
                        oak.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                        File.WriteAllBytes(Path.Combine(swatches, "Oak.png"), png.ToArray());
                    }
                    using (var read = System.Drawing.Image.FromFile(Path.Combine(swatches, "Oak.png"))) Assert.Equal(8, read.Width);
                }
                finally { Directory.Delete(Path.GetDirectoryName(swatches), true); }
            });
        }

        [Fact]
        public void SpecBillOfMaterials_posts_the_bom_with_its_parts_under_the_project_id()
        {
            string body = Collect(() =>
            {
                using (var bom = new SpecBillOfMaterials(new SpecBOMHeaderData("P1", "USD", "2024-01-02", 345.5), true))
                {
                    bom.AddPartData(new PartEntryData { EnterpriseCode = "ABC", PartNumber = "DESK-1", Quantity = 2 });
                    Assert.Equal(1, bom.GetRowCount());
                    bom.AddRowData(new global::Snowplow.Tracker.Models.Contexts.GenericContext().SetSchema("iglu:com.mitavan.analytics.cil/bill_of_materials_entry/jsonschema/1-0-0").Add("part_number", "LAMP-2").Build());
                    Assert.Equal(2, bom.GetRowCount());
                    Assert.True(bom.Submit());
                    Assert.Equal(0, bom.GetRowCount());
                }
            });
            var ev = Newtonsoft.Json.Linq.JObject.Parse(body)["data"][0];
            Assert.Equal("P1", (string)ev["uid"]);
            Assert.Contains("\"total_list\":345.5", Base64Url((string)ev["ue_px"]));
            string cx = Base64Url((string)ev["cx"]);
            Assert.Contains("\"part_number\":\"DESK-1\"", cx);
            Assert.Contains("\"part_number\":\"LAMP-2\"", cx);
            Assert.DoesNotContain("ABC123", cx);
        }

        private class ThemedForm : DefaultForm
        {
            public TabControl tabs = new TabControl { Name = "tabs", ItemSize = new System.Drawing.Size(0, 1), SizeMode = TabSizeMode.Fixed };
            public ThemedForm() { Name = "ThemedForm"; tabs.TabPages.Add(new TabPage("one")); Controls.Add(tabs); }
        }

        [Fact]
        public void DefaultForm_applies_the_application_theme_and_borderless_tabs_on_load()
        {
            string theme = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(theme, "<Theme Name='TestDark'><WinForms><Containers><BackColor>#203040</BackColor></Containers></WinForms></Theme>");
            string old = C1.Win.Themes.C1ThemeController.ApplicationTheme;
            C1.Win.Themes.C1ThemeController.ApplicationTheme = C1.Win.Themes.C1ThemeController.RegisterTheme(theme);
            try
            {
                using (var form = new ThemedForm())
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal("TestDark", form.ThemeName);
                    Assert.Equal(System.Drawing.Color.FromArgb(0x20, 0x30, 0x40), form.ThemeBackColor);
                    var tabs = Assert.IsType<BorderlessTabControl>(form.Controls["tabs"]);
                    Assert.Equal(form.ThemeBackColor, tabs.TabPages[0].BackColor);
                }
            }
            finally { C1.Win.Themes.C1ThemeController.ApplicationTheme = old; }
        }

        [Fact]
        public void PMXExporter_turns_a_sif_file_into_a_spec_file()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pmx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string sif = Path.Combine(dir, "in.sif"), pmx = Path.Combine(dir, "out.pmx");
            File.WriteAllText(sif, "SF=in.sif\r\nST=Office\r\nPN=DESK-1\r\nPD=Desk\r\nQT=2\r\nPL=100\r\nON=OAK\r\nOD=Oak top\r\nAN=Note\r\nAD=Left\r\nPN=CHAIR\r\nPD=Chair, seat H=18\r\nQT=4\r\n");
            Assert.True(Mitavan.Lib.IO.PMXExporter.ExportMitavanSifToPMX(sif, Path.Combine(dir, "temp.pmx"), pmx));
            var db = new LanleVel.Specification.Database(pmx);
            Assert.Equal("Office", db.GetProjectInformationClass().ProjectName);
            var items = db.GetItemDataList();
            Assert.Equal(new[] { "DESK-1|2|200", "CHAIR|4|0" }, items.Select(i => i.PartNumber + "|" + i.Quantity + "|" + i.ListPriceExtended));
            Assert.Equal("Chair, seat H=18", items[1].PartDescription);
            Assert.Equal("OAK|Oak top", db.GetOptionList(items[0].ID.ToString()).Select(o => o.Code + "|" + o.Description).Single());
            Assert.Equal("Note|Left", db.GetAttributeList(items[0].ID.Value).Select(a => a.Note + "|" + a.Description).Single());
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
            string body = Collect(() =>
            {
                using (var dw = new DataWarehouse("user-1", true))
                {
                    Assert.True(dw.Add(new DataWarehouseAction { EnterpriseId = 7, EnterpriseCode = "ABC", Action = DataWarehouseActionType.Installed }));
                    Assert.False(dw.Add(new DataWarehouseAction { EnterpriseId = 8, EnterpriseCode = "ABC", Action = DataWarehouseActionType.Uninstall }));
                    Assert.True(dw.Submit());
                    Assert.False(dw.Submit());
                }
            });
            var ev = Newtonsoft.Json.Linq.JObject.Parse(body)["data"][0];
            Assert.Equal("user-1", (string)ev["uid"]);
            string decoded = Base64Url((string)ev["ue_px"]);
            Assert.Contains("catalogues_installation", decoded);
            Assert.Contains("\"action\":\"install\"", decoded);
        }
    }
}
