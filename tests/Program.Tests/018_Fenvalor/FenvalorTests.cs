using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Fenvalor.Tests
{
    // The replacement server on a free port with the key of the tests' settings (App.config), which the code signs with;
    // the code is pointed at it as the setting does.
    public class FenvalorServerFixture : IDisposable
    {
        public readonly string Key = System.Configuration.ConfigurationManager.AppSettings["SignatureKey"];
        public readonly string BaseUrl;
        readonly FenvalorServer.Server server;

        public FenvalorServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new FenvalorServer.Server(port, Key, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenvalorData"));
            server.Start();
            BaseUrl = "http://localhost:" + port;
        }

        public void Dispose() => server.Stop();
    }

    // Runs the dialog's await continuations on the test thread while it pumps (the WinForms context of
    // the test host may belong to another thread that created the first control of the run).
    sealed class PumpedContext : SynchronizationContext
    {
        readonly System.Collections.Concurrent.ConcurrentQueue<Action> queue = new System.Collections.Concurrent.ConcurrentQueue<Action>();
        public override void Post(SendOrPostCallback d, object state) => queue.Enqueue(() => d(state));
        public void Run() { while (queue.TryDequeue(out Action next)) next(); }
    }

    public class FenvalorTests : IClassFixture<FenvalorServerFixture>
    {
        readonly FenvalorServerFixture fixture;
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        public FenvalorTests(FenvalorServerFixture fixture)
        {
            this.fixture = fixture;
            JalrelixDirectLink.HSSWebServices.ServiceBaseURL = fixture.BaseUrl;
        }

        static ProductData Chair() => new ProductData("FEN", "OCD", "SCS", "200.9.11", "442A30", "USD", "en", 200);

        // Job 2 and 6: create, then process the selections written by XMLProcessor; both responses saved.
        [Fact]
        public void CatalogServicesCreateAndProcess()
        {
            string created = Path.Combine(Path.GetTempPath(), "fenvalor_create.xml"), selected = Path.Combine(Path.GetTempPath(), "fenvalor_selected.xml"),
                processed = Path.Combine(Path.GetTempPath(), "fenvalor_process.xml");
            string endPoint = FenvalorCatalogServices.BuildCreateEndPointCommand(Chair());
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH"); // a user's culture with a Buddhist-era year
            try { FenvalorCatalogServices.GetSpecCreate(FenvalorCatalogServices.PCE, endPoint, created); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            Assert.StartsWith(DateTime.UtcNow.Year + "-", FenvalorHeader.TimeStamp); // the signed timestamp header keeps the Gregorian year
            var doc = new XmlDocument();
            doc.Load(created);
            ProductData pd = Chair();
            Assert.Equal(new[] { "S0648", "S0213", "S0215", "S0300" }, pd.GetFeatureList(doc).Features.Select(f => f.Code));
            Assert.False(Utilities.isSelectionComplete(doc));

            var xml = new XMLProcessor(selected);
            xml.WriteStartDocument("Specification");
            xml.WriteHeaderData(pd.GetHeaderData(doc));
            xml.WriteProductDetails(pd.GetProductDetails(doc));
            xml.WriteEndDocument();
            xml.Close();
            var append = new XMLProcessor();
            append.AppendingSelectedFeature(selected, "S0648", "NONCONTR");
            append.AppendingSelectedFeature(selected, "S0213", "NOARM");
            append.AppendingSelectedFeature(selected, "S0213", "360ARM");
            append.AppendingSelectedFeature(selected, "S0215", "SOFTCAP");
            append.AppendingSelectedFeature(selected, "S0300", "18.5");
            FenvalorCatalogServices.PostSpecProcess(FenvalorCatalogServices.PCE, "/specification/process", processed, selected);

            doc.Load(processed);
            Assert.True(Utilities.isSelectionComplete(doc));
            Assert.Equal(150m, pd.GetTotalUpCharges(processed));
        }

        // Job 3: a response with a value made invalid by another choice, and a required feature left open.
        [Fact]
        public void SpecResponseParsing()
        {
            string selected = Path.Combine(Path.GetTempPath(), "fenvalor_selected2.xml"), validated = Path.Combine(Path.GetTempPath(), "fenvalor_validate.xml");
            File.WriteAllText(selected, "<Specification><Header><Currency>USD</Currency><Language>en</Language><PriceList>200</PriceList><PriceDate>2025-01-02</PriceDate></Header>" +
                "<Product><Code>442A30</Code><Catalog><VendorCode>FEN</VendorCode><Type>OCD</Type><Code>SCS</Code><Version>200.9.11</Version></Catalog></Product></Specification>");
            new XMLProcessor().AppendingSelectedFeature(selected, "S0648", "CONTR");
            new XMLProcessor().AppendingSelectedFeature(selected, "S0213", "NOARM");
            new XMLProcessor().AppendingSelectedFeature(selected, "S0215", "SOFTCAP");
            string response = FenvalorCatalogServices.PostSpecProcess(FenvalorCatalogServices.PCE, "/specification/validate", validated, selected);

            var doc = new XmlDocument();
            doc.LoadXml(response);
            ProductData pd = Chair();
            Assert.Equal("Value SOFTCAP is not valid for Arm Caps", ProductData.GetValidationMessage(response));
            Assert.Equal("S0215", ProductData.GetErrorMessageForFeature(response).Code);
            Assert.Null(ProductData.GetNextFeatureRequired(response));
            Assert.Equal(new[] { "NOCAP" }, pd.GetFeatureList(doc).Features.Single(f => f.Code == "S0215").FeatureValues.Select(v => v.Code));
            Assert.Equal(2, pd.GetFeatureList(doc, false).Features.Single(f => f.Code == "S0215").FeatureValues.Count);
            Assert.Equal("45.00", pd.GetAllCharges(doc).Single().Total);
            Assert.Equal("2025-01-02", pd.GetHeaderData(doc).PriceDate);
            Assert.Equal("FENVALOR SEATING", pd.GetProductDetails(doc).CatalogInfo.Name);
            string start = "", end = "", step = "";
            Assert.True(Utilities.isParametricFeature(pd.GetFeatureList(doc).Features.Single(f => f.Code == "S0300").FeatureValues[0].Code, ref start, ref end, ref step));
            Assert.Equal(new[] { "16", "21", "0.5" }, new[] { start, end, step });
        }

        // Job 4: the active list keeps AMER OCD current catalogs and survives its own rewrite, which keeps the restricted ones.
        [Fact]
        public void ActiveCatalogListRewrite()
        {
            string file = AppDomain.CurrentDomain.BaseDirectory + "CatalogActiveList.xml";
            string Entry(string code, string region, string status, string restricted) =>
                $"<Catalog{restricted}><FenvalorRegion>{region}</FenvalorRegion><Name>N{code}</Name><Type>OCD</Type><Version>1</Version><Code>{code}</Code>" +
                $"<VendorCode>V{code}</VendorCode><Status>{status}</Status></Catalog>";
            File.WriteAllText(file, "<CatalogList>" + Entry("A", "AMER", "Active", "") + Entry("B", "EMEA", "Active", "") + Entry("C", "AMER", "Future", "") +
                Entry("D", "AMER", "Active", " Restricted=\"true\"") + Entry("E", "AMER", "Active", " Restricted=\"false\"") + "</CatalogList>");

            Assert.Equal(new[] { "A", "E" }, CatalogList.GetActiveCatalogList().Select(c => c.Code));
            List<CatalogData> reread = CatalogList.GetCatalogList(true, true);
            Assert.Equal(new[] { "VA", "VD", "VE" }, reread.Select(c => c.VendorCode));
            Assert.Equal("true", reread[1].Restricted);
        }

        // Job 5: SCS0/1/2.ASC from CatalogContents.xml and PriceList.xml.
        [Fact]
        public void ExportAscFiles()
        {
            string contents = Path.Combine(Dir, "CatalogContents.xml"), asc = Path.Combine(Path.GetTempPath(), "fenvalor_asc");
            File.WriteAllText(contents, "<CatalogContents><Catalog><Code>SCS</Code><Version>200.9.11</Version><Type>OCD</Type><Name><Text>Seating</Text></Name></Catalog>" +
                "<SectionList><Section><Name>Chairs</Name><ProductCode>442A30</ProductCode></Section></SectionList>" +
                "<ProductList><Product><Code>442A30</Code><Description><Text>Gesture chair</Text></Description><PriceInfoList>" +
                "<PriceInfo PriceList=\"200\"><Price>1233.00</Price></PriceInfo><PriceInfo PriceList=\"999\"><Price>1.00</Price></PriceInfo></PriceInfoList></Product></ProductList></CatalogContents>");
            File.WriteAllText(Path.Combine(Dir, "PriceList.xml"), "<PriceLists><PriceList Status=\"Current\"><Region>AMER</Region><PriceListCode>200</PriceListCode><Currency>USD</Currency>" +
                "<BeginDate>2025-01-01</BeginDate></PriceList><PriceList Status=\"Future\"><PriceListCode>202</PriceListCode></PriceList></PriceLists>");

            CatalogDetail.SaveSCS0File(contents, Path.Combine(asc, "SCS0.ASC"));
            CatalogContents.SaveSCS1File(contents, Path.Combine(asc, "SCS1.ASC"));
            CatalogContents.SaveSCS2File(contents, Path.Combine(asc, "SCS2.ASC"));

            Assert.Equal(new[] { "MC=SCS", "MN=VERSION 200.9.11 - Seating", "CR=200.9.11", "TY=1" }, File.ReadAllLines(Path.Combine(asc, "SCS0.ASC")).Take(4));
            Assert.Equal(new[] { "Z3=200", "ZD3=200 USD EFFECTIVE 2025-01-01", "CU3=USD" }, File.ReadAllLines(Path.Combine(asc, "SCS0.ASC")).Skip(5));
            Assert.Equal(new[] { "CR=200.9.11", "SL=Chairs", "PN=442A30" }, File.ReadAllLines(Path.Combine(asc, "SCS1.ASC")));
            Assert.Equal(new[] { "PN=442A30", "PD=Gesture chair", "P3=1233.00" }, File.ReadAllLines(Path.Combine(asc, "SCS2.ASC")));
        }

        // The Jalrelix services refuse a request signed with another key.
        [Fact]
        public async System.Threading.Tasks.Task JalrelixRefusesWrongKey()
        {
            string key = JalrelixDirectLink.HSSWebServices.SignatureKey, result;
            JalrelixDirectLink.HSSWebServices.SignatureKey = Convert.ToBase64String(new byte[32]);
            try { result = await JalrelixDirectLink.ProcessInformationHttpRequest(JalrelixDirectLinkXmlBuilder.ServiceTypeRequestXml(), "generalInformationInquiry", "01.00.02"); }
            finally { JalrelixDirectLink.HSSWebServices.SignatureKey = key; } // the key of the settings again, for the tests that follow
            Assert.Contains("401", result);
            Assert.DoesNotContain("<system>HSS</system>", result);
        }

        // Config Setup refused (a wrong Security Key): the status line keeps the error, not the success text.
        [Fact]
        public void DirectLinkDialogRefusedKeepsError()
        {
            var previous = SynchronizationContext.Current;
            string key = JalrelixDirectLink.HSSWebServices.SignatureKey;
            var context = new PumpedContext();
            var form = new JalrelixDirectLinkMain(new List<JalrelixOrderLineItemData>());
            T Get<T>(string name) => (T)typeof(JalrelixDirectLinkMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            try
            {
                form.Show();
                SynchronizationContext.SetSynchronizationContext(context);
                Get<TextBox>("txtSecurityKey").Text = Convert.ToBase64String(new byte[32]);
                Get<Button>("btnConfigSetup").PerformClick();
                for (var clock = Stopwatch.StartNew(); form.Cursor != Cursors.Default && clock.Elapsed.TotalSeconds < 20; Thread.Sleep(10)) { context.Run(); Application.DoEvents(); }
                Assert.Equal("Error. Please check your connection and try again.", Get<ToolStripStatusLabel>("toolStripStatusLabel").Text);
            }
            finally
            {
                form.Close();
                SynchronizationContext.SetSynchronizationContext(previous);
                JalrelixDirectLink.HSSWebServices.SignatureKey = key;
            }
        }

        // Job 1: the dialog the program opens; ERP config setup, a value for each setup type, then Create Quote.
        [Fact]
        public void DirectLinkDialogCreatesQuote()
        {
            var previous = SynchronizationContext.Current;
            string key = JalrelixDirectLink.HSSWebServices.SignatureKey;
            var context = new PumpedContext();
            var messages = new List<string>();
            var closer = new System.Windows.Forms.Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            var item = new JalrelixOrderLineItemData { VendorRef = "STC", Qty = "2", PartNumber = "442A30", ItemId = "1", PriceListVersion = "204", ListPrice = "2466.00" };
            var form = new JalrelixDirectLinkMain(new List<JalrelixOrderLineItemData> { item });
            T Get<T>(string name) => (T)typeof(JalrelixDirectLinkMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            void Until(Func<bool> done)
            {
                var clock = Stopwatch.StartNew();
                while (!done() && clock.Elapsed.TotalSeconds < 20) { context.Run(); Application.DoEvents(); Thread.Sleep(10); }
                Assert.True(done(), string.Join(" | ", messages) + " status: " + Get<ToolStripStatusLabel>("toolStripStatusLabel").Text);
            }
            try
            {
                form.Show();
                SynchronizationContext.SetSynchronizationContext(context);
                closer.Start();
                Get<TextBox>("txtSecurityKey").Text = fixture.Key;
                Get<Button>("btnConfigSetup").PerformClick();
                var choices = Get<ComboBox>("cboConfigTypes");
                Until(() => choices.Items.Contains("Fenvalor North America") && Get<ToolStripStatusLabel>("toolStripStatusLabel").Text.StartsWith("Config request"));
                choices.SelectedItem = "Fenvalor North America";
                Get<Button>("btnNext").PerformClick();
                Until(() => choices.Items.Count == 2 && choices.Items.Contains("CUS00038 Helmet Shop"));
                choices.SelectedItem = "CUS00038 Helmet Shop";
                Get<Button>("btnNext").PerformClick();
                Until(() => Get<Button>("btnInboundOrder").Enabled);
                var grid = Get<C1.Win.FlexGrid.C1FlexGrid>("c1FlexgridConfigTypes");
                Assert.Equal("CUS00038 Helmet Shop", grid[2, "VALUE"]);
                Get<Button>("btnInboundOrder").PerformClick();
                Until(() => messages.Any(m => m.StartsWith("Order created")));
                Assert.Contains("Your Order No is: SO-10024", messages.Last());
                Assert.Contains("Your Quote No is: QT-20087", messages.Last());
            }
            finally
            {
                closer.Stop();
                form.Close();
                SynchronizationContext.SetSynchronizationContext(previous);
                JalrelixDirectLink.HSSWebServices.SignatureKey = key; // the dialog signs with its Security Key box: the settings' key again for the tests that follow
            }
        }

        // A server with a single setup type: Next after its choice finishes the setup (it indexed past the list).
        [Fact]
        public void DirectLinkDialogSingleSetupType()
        {
            string data = Path.Combine(Path.GetTempPath(), "fenvalor_onetype"), url = JalrelixDirectLink.HSSWebServices.ServiceBaseURL, key = JalrelixDirectLink.HSSWebServices.SignatureKey;
            Directory.CreateDirectory(data);
            File.Copy(Path.Combine(Dir, "FenvalorData", "Catalog.xml"), Path.Combine(data, "Catalog.xml"), true);
            File.WriteAllText(Path.Combine(data, "Setup.xml"), "<SetupData><Services><system>HSS</system></Services><Setup system=\"ERP\" type=\"SUB\" description=\"Subsidiary\" promptOrder=\"1\" />" +
                "<Entry type=\"SUB\" id=\"4\" description=\"Fenvalor North America\" /></SetupData>");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new FenvalorServer.Server(port, fixture.Key, data);
            server.Start();
            var previous = SynchronizationContext.Current;
            var context = new PumpedContext();
            var closer = new System.Windows.Forms.Timer { Interval = 50 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => f.Close());
            var form = new JalrelixDirectLinkMain(new List<JalrelixOrderLineItemData>());
            T Get<T>(string name) => (T)typeof(JalrelixDirectLinkMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            void Until(Func<bool> done)
            {
                for (var clock = Stopwatch.StartNew(); !done() && clock.Elapsed.TotalSeconds < 20; Thread.Sleep(10)) { context.Run(); Application.DoEvents(); }
                Assert.True(done(), Get<ToolStripStatusLabel>("toolStripStatusLabel").Text);
            }
            try
            {
                JalrelixDirectLink.HSSWebServices.ServiceBaseURL = "http://localhost:" + port;
                form.Show();
                SynchronizationContext.SetSynchronizationContext(context);
                closer.Start();
                Get<TextBox>("txtSecurityKey").Text = fixture.Key;
                Get<Button>("btnConfigSetup").PerformClick();
                var choices = Get<ComboBox>("cboConfigTypes");
                Until(() => choices.Items.Contains("Fenvalor North America") && Get<ToolStripStatusLabel>("toolStripStatusLabel").Text.StartsWith("Config request"));
                choices.SelectedItem = "Fenvalor North America";
                Get<Button>("btnNext").PerformClick();
                Until(() => Get<Button>("btnInboundOrder").Enabled);
                Assert.Equal("Fenvalor North America", Get<C1.Win.FlexGrid.C1FlexGrid>("c1FlexgridConfigTypes")[1, "VALUE"]);
            }
            finally
            {
                closer.Stop();
                form.Close();
                server.Stop();
                SynchronizationContext.SetSynchronizationContext(previous);
                JalrelixDirectLink.HSSWebServices.ServiceBaseURL = url;
                JalrelixDirectLink.HSSWebServices.SignatureKey = key;
            }
        }
    }
}
