using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnterpriseManagerControl.v8;
using Mitavan.Lib;
using Xunit;

namespace Program.Tests.EnterpriseManagerControl
{
    // Catalog data made for the run: master.db (enterprise Acme, catalog CH with two price zones), the catalog's
    // database (TOC Seating > Task > part TC-100 with option group FAB: F1 +10, F2 +5% dollar up; part TC-200 without options; 60 parts ST-n outside the TOC)
    // and the active catalogs list the catalog manager keeps (CH active, zone 1).
    static class CatalogData
    {
        const string Cat = "CREATE TABLE CAT_INFO (CAT_ID INTEGER, CAT_CODE TEXT, VER TEXT, ORIGIN_CAT_ID INTEGER, PROGRAM_ID INTEGER, ENT_ID INTEGER, START_DATE TEXT, END_DATE TEXT, DISABLE INTEGER, NOTES TEXT);"
            + "INSERT INTO CAT_INFO VALUES (10, 'CH', '1.0.0', 10, {0}, 1, '2024-01-01', '2099-01-01', 0, NULL);"
            + "CREATE TABLE CAT_DESC (CAT_ID INTEGER, LANG_ID INTEGER, CAT_NAME TEXT, CAT_DESC TEXT); INSERT INTO CAT_DESC VALUES (10, 1, 'Chairs', 'Task chairs');"
            + "CREATE TABLE ENT_INFO (ID INTEGER, ENT_CODE TEXT, ENT_NAME TEXT, URL TEXT, DISABLE INTEGER); INSERT INTO ENT_INFO VALUES (1, 'ACM', 'Acme', '', 0);"
            + "CREATE TABLE PRICE_LIST (ID INTEGER, CAT_ID INTEGER, PRICE_ZONE INTEGER, PRICE_DESC TEXT, START_DATE TEXT, END_DATE TEXT, CUR_ID INTEGER);"
            + "INSERT INTO PRICE_LIST VALUES (1, 10, 1, 'List USD', '2024-01-01', '2099-01-01', 1), (2, 10, 2, 'List CAD', '2024-01-01', '2099-01-01', 2);";

        public static void Make(string dir, int programId = 0)
        {
            Run(Path.Combine(dir, "master.db"), null, string.Format(Cat, programId),
                "CREATE TABLE PM_MANIFEST (PM_Key TEXT, PM_Value TEXT); INSERT INTO PM_MANIFEST VALUES ('Tables Version', '1.0.8');");
            Directory.CreateDirectory(Path.Combine(dir, "1", "Catalogs"));
            Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", string.Format(Cat, programId),
                "CREATE TABLE CURRENCY (ID INTEGER, CUR_CODE TEXT); INSERT INTO CURRENCY VALUES (1, 'USD'), (2, 'CAD');",
                "CREATE TABLE TOC_INFO (ID INTEGER, CAT_ID INTEGER, TOC_TYPE INTEGER, PARENT INTEGER, LEVEL INTEGER);"
                + "INSERT INTO TOC_INFO VALUES (1, 10, 0, 0, 0), (2, 10, 0, 1, 1), (3, 10, 2, 2, 2), (4, 10, 2, 2, 2);",
                "CREATE TABLE TOC_DESC (TOC_ID INTEGER, LANG_ID INTEGER, VALUE TEXT); INSERT INTO TOC_DESC VALUES (1, 1, 'Seating'), (2, 1, 'Task');",
                "CREATE TABLE PART_INFO (ID INTEGER, CAT_ID INTEGER, PART_NUM TEXT, VENDOR_CODE TEXT, GEN_CODE TEXT, G_TABLES TEXT, PART_TYPE INTEGER, WEIGHT TEXT, VOLUME TEXT, HEIGHT TEXT, WIDTH TEXT,"
                + " DEPTH TEXT, DIMENSIONS TEXT, PKG_COUNT TEXT, PKG_TYPE TEXT, DEF_HEIGHT TEXT, INSTALL_HEIGHT TEXT, LOCK_CNT TEXT, CUST_TAG TEXT, MEDIA_FILE TEXT, DWG_2D TEXT, DWG_3D TEXT,"
                + " AON TEXT, PON TEXT, POD TEXT, QT TEXT, IT TEXT, T TEXT, DH TEXT, CONN TEXT);"
                + "INSERT INTO PART_INFO (ID, CAT_ID, PART_NUM, G_TABLES, PART_TYPE) VALUES (3, 10, 'TC-100', 'FAB', 0);"
                + "INSERT INTO PART_INFO (ID, CAT_ID, PART_NUM, G_TABLES, PART_TYPE, DWG_3D) VALUES (4, 10, 'TC-200', '', 0, 'TC200');",
                "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 60) INSERT INTO PART_INFO (ID, CAT_ID, PART_NUM, G_TABLES, PART_TYPE) SELECT 100 + i, 10, 'ST-' || i, '', 0 FROM n;",
                "CREATE TABLE PART_DESC (ID INTEGER, TOC_ID INTEGER, LANG_ID INTEGER, CAT_ID INTEGER, PART_DESC TEXT);"
                + "INSERT INTO PART_DESC VALUES (1, 3, 1, 10, 'Task chair'), (2, 4, 1, 10, 'Stool');",
                "CREATE TABLE XRF_INFO (TOC_ID INTEGER, XRF TEXT);",
                "CREATE TABLE PART_PRICE (TOC_ID INTEGER, LIST_ID INTEGER, PRICE TEXT); INSERT INTO PART_PRICE VALUES (3, 1, '500.00'), (3, 2, '650.00'), (4, 1, '120.00'), (4, 2, '150.00');",
                "CREATE TABLE GTB_INFO (ID INTEGER, CAT_ID INTEGER, PO TEXT, OG TEXT); INSERT INTO GTB_INFO VALUES (1, 10, 'FAB', 'Fabric');",
                "CREATE TABLE OPT_INFO (ID INTEGER, CAT_ID INTEGER, OPT_ON TEXT, PO TEXT, OPT_SO TEXT, TEXT_OPT TEXT, MGV TEXT, MGT TEXT, SWATCH TEXT);"
                + "INSERT INTO OPT_INFO (ID, CAT_ID, OPT_ON, PO, OPT_SO) VALUES (1, 10, 'F1', 'FAB', ''), (2, 10, 'F2', 'FAB', '');",
                "CREATE TABLE OPT_DESC (OPT_ID INTEGER, LANG_ID INTEGER, OPT_DESC TEXT); INSERT INTO OPT_DESC VALUES (1, 1, 'Blue fabric'), (2, 1, 'Red leather');",
                "CREATE TABLE OPT_PRICE (OPT_ID INTEGER, LIST_ID INTEGER, PRICE TEXT); INSERT INTO OPT_PRICE VALUES (1, 1, '10.00'), (2, 1, '5%1');",
                "CREATE TABLE OPT_MAT (OPT_ID INTEGER, CAT_ID INTEGER, MATERIAL TEXT, LAYER TEXT); CREATE TABLE CAT_MAT (CAT_ID INTEGER, MATERIAL TEXT, LAYER TEXT);"
                + "CREATE TABLE PART_MAT (CAT_ID INTEGER, TOC_ID INTEGER, MATERIAL TEXT, LAYER TEXT);",
                "CREATE TABLE MG_INFO (ID INTEGER, CAT_ID INTEGER, PART_NUM TEXT, MGTN TEXT, MGTR TEXT, MGT TEXT, MGV TEXT, MG_TYPE TEXT, DWG_2D TEXT, DWG_2D_OFFSET TEXT, DWG_3D TEXT, DWG_3D_OFFSET TEXT, isDEFAULT INTEGER);");

            // the stool's 3D symbol: one line
            Directory.CreateDirectory(Path.Combine(dir, "1", "Symbols", "3D"));
            File.WriteAllText(Path.Combine(dir, "1", "Symbols", "3D", "TC200.dxf"), "0\nSECTION\n2\nENTITIES\n0\nLINE\n8\nLEGS\n10\n0\n20\n0\n30\n0\n11\n0\n21\n0\n31\n18\n0\nENDSEC\n0\nEOF\n");

            var ds = new DataSet();
            Table(ds, "ent", "Active:b ID:l ENT_CODE ENT_NAME URL DISABLE:l", true, 1L, "ACM", "Acme", "", 0L);
            Table(ds, "cat", "Active:b Status CAT_ID:l CAT_CODE VER ORIGIN_CAT_ID:l PROGRAM_ID:l ENT_ID:l START_DATE END_DATE DISABLE:l NOTES CAT_NAME PriceZoneCount:l isCurrent:b PriceZone:i",
                true, "", 10L, "CH", "1.0.0", 10L, (long)programId, 1L, "2024-01-01", "2099-01-01", 0L, null, "Chairs", 2L, true, 1);
            Table(ds, "lst", "ID:l CAT_ID:l PRICE_ZONE:l", 1L, 10L, 1L);
            Directory.CreateDirectory(PMPointer.GetCatalogsActiveFolder());
            ds.WriteXml(PMPointer.GetCatalogsActivePath(), XmlWriteMode.WriteSchema);
        }

        static void Table(DataSet ds, string name, string columns, params object[] row)
        {
            DataTable t = ds.Tables.Add(name);
            foreach (string c in columns.Split(' '))
                t.Columns.Add(c.Split(':')[0], c.EndsWith(":b") ? typeof(bool) : c.EndsWith(":l") ? typeof(long) : c.EndsWith(":i") ? typeof(int) : typeof(string));
            t.Rows.Add(row);
        }

        internal static void Run(string file, string password, params string[] sql)
        {
            using (var c = new SQLiteConnection("Data Source=" + file + (password == null ? "" : ";Password=" + password)))
            {
                c.Open();
                foreach (string s in sql)
                    using (var cmd = new SQLiteCommand(s, c)) cmd.ExecuteNonQuery();
            }
        }
    }

    [Collection("PMPointer")]
    public class CatalogReaderTests : IDisposable
    {
        readonly string old = PMPointer.GetDataPath();
        readonly string dir = Path.Combine(Path.GetTempPath(), "catalog-data-" + Guid.NewGuid().ToString("N"));
        readonly string active = PMPointer.GetCatalogsActivePath();
        readonly byte[] savedActive;
        readonly Form form = new Form();
        readonly CatalogReaderControl control;
        static readonly System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(CatalogReaderControl).Assembly
            .GetType("EnterpriseManagerControl.v8.Properties.Settings").GetProperty("Default").GetValue(null);
        readonly Timer answer = new Timer { Interval = 50 };
        readonly List<string> shown = new List<string>();
        readonly List<ManufactureInformation> changed = new List<ManufactureInformation>();
        Action<Form> onForm = f => f.Close();

        public CatalogReaderTests()
        {
            savedActive = File.Exists(active) ? File.ReadAllBytes(active) : null;
            Directory.CreateDirectory(dir);
            CatalogData.Make(dir);
            PMPointer.SaveDataPath(dir);
            settings.Reset();
            control = Open();
            control.MfcInformationDataChanged += (s, e) => changed.Add(e.mfgInformation);
            // modal dialogs are answered by onForm once shown
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Tag == null).ToList())
                {
                    f.Tag = "seen";
                    shown.Add(f.GetType().Name == "MessageBoxForm" ? (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) : f.Text);
                    f.BeginInvoke(new Action(() => onForm(f)));
                }
            };
            answer.Start();
        }

        public void Dispose()
        {
            answer.Stop();
            form.Dispose();
            PMPointer.SaveDataPath(old);
            if (savedActive != null) File.WriteAllBytes(active, savedActive); else File.Delete(active);
        }

        CatalogReaderControl Open()
        {
            var c = new CatalogReaderControl { Dock = DockStyle.Fill };
            form.Controls.Add(c);
            form.Show();
            c.InitializeControl(CatalogReaderControl.CallingApplicationEnum.AutoCAD, false);
            return c;
        }

        // Types into the search box and lets the debounce timer run the search; answers the listed part numbers.
        static string[] Search(CatalogReaderControl c, string text)
        {
            var delay = (Timer)typeof(CatalogReaderControl).GetField("delayTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
            Find<ComboBox>(c, "partSearchBox").Text = text;
            for (DateTime until = DateTime.Now.AddSeconds(5); delay.Enabled && DateTime.Now < until; System.Threading.Thread.Sleep(10))
                Application.DoEvents();
            return Find<ListView>(c, "partlistView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        // A line as prideRa holds it: catalog code, part number, options.
        static ManufactureInformation Line(string part, string option = null, string catalog = "CH")
        {
            var line = new ManufactureInformation();
            line.CatalogInfo.Code = catalog;
            line.PartInformation.Name = part;
            if (option != null) line.PartInformation.PartOptions.Add(new PartOptions { OptionGroup = "FAB", Code = option });
            return line;
        }

        static void Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        // Mono's X11 drag loop runs until the mouse button is released: another thread ends it without a drop and wakes it.
        static void EndDragSoon(Control c)
        {
            new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(300);
                Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
                object driver = x11.GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                FieldInfo field = x11.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).First(f => f.FieldType.Name == "X11Dnd");
                object dnd = field.GetValue(field.IsStatic ? null : driver);
                dnd.GetType().GetField("tracking", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dnd, false);
                c.BeginInvoke(new Action(() => { }));
            }) { IsBackground = true }.Start();
        }

        // Makes the catalog a Fenvalor one (PROGRAM_ID 1, version in NOTES) and starts the Fenvalor replacement server on this
        // machine with TC-100 and the features given, and with the key of the tests' settings (App.config), which the
        // catalog services sign with; the service address points at it.
        FenvalorServer.Server FenvalorCatalog(string features)
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE CAT_INFO SET PROGRAM_ID = 1, NOTES = '1.0';");
            control.ReloadInformation();
            string data = Path.Combine(dir, "fenvalor");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "Catalog.xml"), "<CatalogData><Catalog VendorCode=\"ACM\" Type=\"OCD\" Code=\"CH\" Version=\"1.0\" Name=\"Chairs\">"
                + "<Product Code=\"TC-100\" Status=\"Active\"><Description>Task chair</Description><Price PriceList=\"202\" Currency=\"USD\">800.00</Price>"
                + features + "</Product></Catalog></CatalogData>");
            File.WriteAllText(Path.Combine(data, "Setup.xml"), "<SetupData />");
            int free = FreePort();
            var server = new FenvalorServer.Server(free, System.Configuration.ConfigurationManager.AppSettings["SignatureKey"], data);
            server.Start();
            Fenvalor.JalrelixDirectLink.HSSWebServices.ServiceBaseURL = "http://localhost:" + free;
            return server;
        }

        // The codes of the options the dialog offers for its current group.
        static string Offered(Form f) => string.Join(",", Find<DataGridView>(f, "availableOptiondataGridView").Rows.Cast<DataGridViewRow>().Select(r => ((PartOptions)r.Tag).Code));

        static void DoubleClickRow(Form f, int row)
        {
            DataGridView available = Find<DataGridView>(f, "availableOptiondataGridView");
            available.Rows[row].Selected = true;
            Call(f, "availableOptiondataGridView_DoubleClick", available, EventArgs.Empty);
        }

        static devDept.Eyeshot.Control.Design Viewport(PartPreview.PartPreviewControl preview) =>
            (devDept.Eyeshot.Control.Design)typeof(PartPreview.PartPreviewControl).GetField("vp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview);

        // TC-100 gets a second option group ARM: A1 +30, A2.
        void AddArmGroup() => CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE PART_INFO SET G_TABLES = 'FAB|ARM' WHERE ID = 3;"
            + "INSERT INTO GTB_INFO VALUES (2, 10, 'ARM', 'Arms'); INSERT INTO OPT_INFO (ID, CAT_ID, OPT_ON, PO, OPT_SO) VALUES (3, 10, 'A1', 'ARM', ''), (4, 10, 'A2', 'ARM', '');"
            + "INSERT INTO OPT_DESC VALUES (3, 1, 'Fixed arms'), (4, 1, 'No arms'); INSERT INTO OPT_PRICE VALUES (3, 1, '30.00'), (4, 1, '0');");

        static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        T Find<T>(string name) where T : Control => Find<T>(control, name);
        static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).Single();
        static void Raise(Control c, string on, EventArgs e = null) => c.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e?.GetType() ?? typeof(EventArgs) }, null).Invoke(c, new object[] { e ?? EventArgs.Empty });

        // Double-clicks the browse tree's nodes along the path of texts, the way a user opens them.
        TreeNode Browse(params string[] path)
        {
            TreeView tree = Find<TreeView>("EnterpriseTreeView");
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith(text));
                tree.SelectedNode = node;
                Raise(tree, "OnDoubleClick");
                nodes = node.Nodes;
            }
            return node;
        }

        // Job 1: the control, hosted by a form, opens master.db, reads the active catalogs and fills the browse tree.
        [Fact]
        public void InitializeControl_fills_the_browse_tree_from_the_active_catalogs()
        {
            TreeNode enterprise = Find<TreeView>("EnterpriseTreeView").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Acme", enterprise.Text);
            Assert.Equal("CH : Chairs", enterprise.Nodes.Cast<TreeNode>().Single().Text);
        }
    
        // Job 2: browse catalog > TOC levels > parts; a part node goes to part processing (the options dialog, previewing
        // the part's symbol), whose OK hands the priced part to the caller.
        [Fact]
        public void Browsing_to_a_part_and_accepting_it_notifies_the_caller()
        {
            string previewed = null;
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                previewed = Viewport(Find<PartPreview.PartPreviewControl>(f, "optionsPartPreviewControl")).Entities.Single().LayerName; // the dialog's own preview
                Find<Button>(f, "acceptButton").PerformClick();
            };
            TreeNode task = Browse("Acme", "CH", "Seating", "Task");
            Assert.Equal(new[] { "TC-100 : Task chair", "TC-200 : Stool" }, task.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Browse("Acme", "CH", "Seating", "Task", "TC-200");
            Assert.Equal("LEGS", previewed);
            ManufactureInformation part = changed.Single(c => c != null); // closing the dialog also sends null
            Assert.Empty(shown.Where(t => !t.StartsWith("Part")));
            Assert.Equal(("TC-200", 120.0, 1), (part.PartInformation.Name, part.PartInformation.ListPrice, part.PartInformation.OptionsComplete));
        }
    
        // Job 2: the browse tree's context menu (collapse all, expand all, collapse the selected enterprise, copy a part's path),
        // the manufacturer filter showing one enterprise opened, and View > Log File handing the control's log to the viewer.
        [Fact]
        public void Browse_tree_menus_filter_and_log()
        {
            TreeView tree = Find<TreeView>("EnterpriseTreeView");
            TreeNode acme = Browse("Acme", "CH", "Seating", "Task").Parent.Parent.Parent;
            ToolStripItemCollection menu = tree.ContextMenuStrip.Items;
            menu["toolStripMenuItemCollapseTree"].PerformClick();
            Assert.False(acme.IsExpanded);
            menu["toolStripMenuExpandAll"].PerformClick();
            Assert.True(acme.Nodes[0].Nodes[0].Nodes[0].IsExpanded);
            tree.SelectedNode = acme.Nodes[0].Nodes[0].Nodes[0].Nodes[1];
            menu["toolStripMenuItemCopyPartInfo"].PerformClick();
            Assert.Equal(@"TC-200 : Stool : Acme\CH : Chairs\Seating\Task\TC-200 : Stool", Clipboard.GetText());
            tree.SelectedNode = acme;
            menu["toolStripMenuItemCollapseSelected"].PerformClick();
            Assert.False(acme.IsExpanded);

            Find<ComboBox>("filterManufacturerComboBox").SelectedIndex = 1;
            Assert.Equal(("Acme", true), (tree.Nodes.Cast<TreeNode>().Single().Text, tree.Nodes[0].IsExpanded));

            // View > Log File hands the control's log to xdg-open (a script on the PATH that notes its argument)
            string rec = Path.Combine(dir, "xdg-open.txt");
            Program.Tests.FakeXdgOpen.Run(Path.Combine(dir, "bin"), "echo \"$1\" > \"" + rec + "\"", () =>
            {
                global::EnterpriseManagerControl.v8.Global.logger.Info("log line");
                ((ToolStripMenuItem)typeof(CatalogReaderControl).GetField("ViewlogFileToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control)).PerformClick();
            }, () => File.Exists(rec) && File.ReadAllText(rec) != "");
            Assert.Equal(global::EnterpriseManagerControl.v8.Global.logger.GetFileName(""), File.ReadAllText(rec).Trim());
        }

        // Job 3: search by part number (after the typing pause) and by description, within the limit picked under Search Limits;
        // a part opened from the results is kept in the search history.
        [Fact]
        public void Search_by_part_number_and_description_within_the_limit()
        {
            control.SearchByPart();
            Assert.Equal(new[] { "TC-100", "TC-200" }, Search(control, "TC-"));
            control.SearchByDescription();
            Assert.Equal(new[] { "TC-100" }, Search(control, "chair"));
            control.SearchByPart();
            Assert.Equal(60, Search(control, "ST-").Length);
            ((ToolStripMenuItem)typeof(CatalogReaderControl).GetField("limit50", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control)).PerformClick();
            Assert.Equal(50, Search(control, "ST-%").Length);

            onForm = f => { if (f is PartOptionsForm) Find<Button>(f, "acceptButton").PerformClick(); else f.Close(); };
            Search(control, "TC-");
            Find<C1.Win.Command.C1DockingTab>("SearchBrowseDockingTab").SelectedTab = Find<C1.Win.Command.C1DockingTabPage>("SearchTabPage");
            ListView found = Find<ListView>("partlistView");
            found.Items[1].Selected = true;
            Call(control, "partlistView_MouseDoubleClick", found, null); // a found part goes to part processing and into the search history
            Assert.Equal("TC-200", changed.Single(c => c != null).PartInformation.Name);
            Assert.Equal(new[] { "TC-200" }, Find<ComboBox>("partSearchBox").Items.Cast<string>());
        }
    
        // A found part of a Haworth catalog (PROGRAM_ID 2) carries its program and catalog type.
        [Fact]
        public void Found_part_carries_the_catalog_type_of_its_program()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE CAT_INFO SET PROGRAM_ID = 2;");
            control.SearchByPart();
            Search(control, "TC-100");
            CatalogInformation found = ((ManufactureInformation)Find<ListView>("partlistView").Items[0].Tag).CatalogInfo;
            Assert.Equal((2L, "HAWORTH"), (found.ProgramId, found.CatType));
        }

        // The options of an option table, as id:code:sub code:description:table:swatch.
        [Fact]
        public void GetOptions_lists_the_options_of_the_table()
        {
            Assert.Equal(new[] { "1:F1::Blue fabric:FAB:", "2:F2::Red leather:FAB:" }, new CatalogDatabaseManager(0).GetOptions("FAB", 10));
        }

        // A search result maps onto the line: enterprise and catalog ids, catalog code and version.
        [Fact]
        public void MapMfgInformationFromSearch_takes_the_ids_of_the_found_part()
        {
            control.SearchByPart();
            var db = new CatalogDatabaseManager(0);
            var line = new ManufactureInformation();
            db.MapMfgInformationFromSearch(ref line, db.SearchForParts(Line("TC-100"), ""));
            Assert.Equal((1UL, 10UL, "CH", "1.0.0"), (line.ID, line.CatalogInfo.ID, line.CatalogInfo.Code, line.CatalogInfo.Version));
        }

        // Job 7: prideRa prices a line it holds (part and options given): the hidden options dialog prices it, notifies and closes by itself.
        [Fact]
        public void PriceLine_prices_the_part_with_its_options()
        {
            onForm = f => { if (!(f is PartOptionsForm)) f.Close(); };
            var line = new ManufactureInformation();
            line.CatalogInfo.Code = "CH";
            line.PartInformation.Name = "TC-100";
            line.PartInformation.PartOptions.Add(new PartOptions { OptionGroup = "FAB", Code = "F2" });
            control.PriceLine(line);
            ManufactureInformation priced = changed.Single(c => c != null); // prideRa reads the priced line from the notification
            Assert.Equal(("TC-100", 525.0, 1), (priced.PartInformation.Name, priced.PartInformation.ListPrice, priced.PartInformation.OptionsComplete));
            Assert.Empty(shown.Where(t => !t.StartsWith("Part")));
        }

        // Job 7: the part information prideRa asks for, a part found by number and priced from the catalog with its options.
        [Fact]
        public void GetPartInformation_SearchForParts_and_PriceFromCatalog_answer_the_caller()
        {
            onForm = f => { if (f is PartOptionsForm) Find<Button>(f, "acceptButton").PerformClick(); else f.Close(); };
            Assert.Equal("Task chair", control.GetPartInformation(Line("TC-100")).PartInformation.Description);
            Assert.True(control.SearchForParts(Line("TC-200")));
            ManufactureInformation found = changed.Last(c => c != null);
            Assert.Equal(("TC-200", 120.0), (found.PartInformation.Name, found.PartInformation.ListPrice));
            control.PriceFromCatalog(Line("TC-100", "F1"));
            ManufactureInformation priced = changed.Last(c => c != null);
            Assert.Equal(("TC-100", 510.0, 1), (priced.PartInformation.Name, priced.PartInformation.ListPrice, priced.PartInformation.OptionsComplete));
            Assert.Empty(shown.Where(t => !t.StartsWith("Part")));
        }
    
        // Job 4: selecting a part in the browse tree shows its 3D symbol (the enterprise's Symbols\3D DXF) in the preview.
        [Fact]
        public void Selecting_a_part_previews_its_symbol()
        {
            TreeNode task = Browse("Acme", "CH", "Seating", "Task");
            Find<TreeView>("EnterpriseTreeView").SelectedNode = task.Nodes[1];
            Assert.Equal("LEGS", Viewport(Find<PartPreview.PartPreviewControl>("partPreviewControl1")).Entities.Single().LayerName);
            Assert.EndsWith("TC200.dxf", ((PartInformation)control.CurrentPart).DXFFile);
        }

        // Job 5: a catalog priced by the Haworth service (PROGRAM_ID 2): the complete part's price comes from the service on
        // this machine that the client's setting points at, not from the catalog.
        [Fact]
        public void Haworth_catalog_prices_through_the_pricing_service()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE CAT_INFO SET PROGRAM_ID = 2;");
            int free = FreePort();
            string prices = Path.Combine(dir, "prices.xml");
            File.WriteAllText(prices, "<Prices><Part number=\"TC-100\"><Price zone=\"1\">700</Price><Option code=\"F2\"><Price zone=\"1\">30</Price></Option></Part></Prices>");
            var server = new HaworthDynamicPricingTool.PricingServer(free, prices);
            server.Start();
            HaworthDynamicPricingTool.Properties.Settings.Default.PricingServiceURL = "http://localhost:" + free + "/";
            try
            {
                onForm = f => { if (!(f is PartOptionsForm)) f.Close(); };
                var line = new ManufactureInformation();
                line.CatalogInfo.Code = "CH";
                line.PartInformation.Name = "TC-100";
                line.PartInformation.PartOptions.Add(new PartOptions { OptionGroup = "FAB", Code = "F2" });
                control.PriceLine(line);
                ManufactureInformation priced = changed.Single(c => c != null);
                Assert.Equal(("TC-100", 730.0, 1), (priced.PartInformation.Name, priced.PartInformation.ListPrice, priced.PartInformation.OptionsComplete));
                Assert.Empty(shown.Where(t => !t.StartsWith("Part")));
            }
            finally { server.Stop(); }
        }
    
        // Job 5: a Fenvalor catalog (PROGRAM_ID 1, its version in NOTES): the part's features come from the Fenvalor service
        // (the replacement server on this machine, reached through the service address setting, the requests signed with
        // the key of the application's settings); picking a value
        // posts the selection for processing, and the value's upcharge comes back into the part's price.
        [Fact]
        public void Fenvalor_catalog_features_and_upcharges_come_from_the_service()
        {
            FenvalorServer.Server server = FenvalorCatalog("<Feature Code=\"ARM\" Name=\"Arms\" Required=\"true\"><Value Code=\"A1\" Name=\"Fixed\" /><Value Code=\"A2\" Name=\"Adjustable\" Charge=\"40.00\" /></Feature>");
            var features = new List<string>();
            try
            {
                onForm = f =>
                {
                    if (!(f is PartOptionsForm)) { f.Close(); return; }
                    DataGridView available = Find<DataGridView>(f, "availableOptiondataGridView");
                    features.AddRange(available.Rows.Cast<DataGridViewRow>().Select(r => ((PartOptions)r.Tag).Code));
                    if (features.Count > 1) DoubleClickRow(f, 1); // none when the service was not reached
                    Find<Button>(f, "acceptButton").PerformClick();
                };
                Browse("Acme", "CH", "Seating", "Task", "TC-100");
                Assert.Equal(new[] { "A1", "A2" }, features);
                ManufactureInformation part = changed.Single(c => c != null);
                Assert.Equal(("TC-100", 540.0, 1), (part.PartInformation.Name, part.PartInformation.ListPrice, part.PartInformation.OptionsComplete)); // catalog price + the service's upcharge
                Assert.Equal("A2", part.PartInformation.PartOptions.Single().Code);
                Assert.Empty(shown.Where(t => !t.StartsWith("Part")));
            }
            finally { server.Stop(); }
        }
    
        // Job 6: dragging a part node out of the browse tree prices it, writes the caller's export file and sets DraggedItem.
        [Fact]
        public void Dragging_a_part_out_prices_and_exports_it()
        {
            TreeNode stool = Browse("Acme", "CH", "Seating", "Task").Nodes[1];
            string export = global::EnterpriseManagerControl.v8.Utilities.GetMFGExportFile(CatalogReaderControl.CallingApplicationEnum.AutoCAD);
            File.Delete(export);
            EndDragSoon(control);
            Call(control, "generic_ItemDrag", Find<TreeView>("EnterpriseTreeView"), new ItemDragEventArgs(MouseButtons.Left, stool));
            var dragged = (ManufactureInformation)control.DraggedItem;
            Assert.Equal(("TC-200", 120.0), (dragged.PartInformation.Name, dragged.PartInformation.ListPrice));
            Assert.Contains("TC-200", File.ReadAllText(export));
        }

        // Job 6: a part dragged out of the search results is priced in the catalog's default zone, the zone it goes out with.
        [Fact]
        public void Dragging_a_found_part_out_prices_it_in_the_default_zone()
        {
            var ds = new DataSet();
            ds.ReadXml(active);
            ds.Tables["cat"].Rows[0]["PriceZone"] = 2;
            ds.WriteXml(active, XmlWriteMode.WriteSchema);
            control.ReloadInformation();
            control.SearchByPart();
            Search(control, "TC-");
            ListView found = Find<ListView>("partlistView");
            EndDragSoon(control);
            Call(control, "generic_ItemDrag", found, new ItemDragEventArgs(MouseButtons.Left, found.Items[1]));
            var dragged = (ManufactureInformation)control.DraggedItem;
            Assert.Equal(("TC-200", 2, 150.0), (dragged.PartInformation.Name, dragged.PartInformation.PriceZone, dragged.PartInformation.ListPrice));
        }

        // Job 7: the rest of the caller's API: data path, a part's catalog level found in the tree, layouts saved and restored,
        // batch pricing of a list (a line of a catalog that is not active comes back with its error), temp files cleared.
        [Fact]
        public void Caller_API_finds_nodes_prices_a_list_and_keeps_layouts()
        {
            Assert.Equal(dir, control.GetServerInformation());
            control.HighlightCatalogueNode(Line("TC-200"));
            TreeView tree = Find<TreeView>("EnterpriseTreeView");
            Assert.Equal(@"Acme\CH : Chairs\Seating\Task", tree.SelectedNode.FullPath); // the part's table-of-contents level, opened
            tree.SelectedNode = tree.SelectedNode.Nodes[1];
            string block = Mitavan.Lib.BlockDownloader.GetTempFolder(true) + "\\TC200.dxf";
            Assert.True(File.Exists(block)); // the preview fetched the part's symbol
            control.ClearTempFiles();
            Assert.False(File.Exists(block));
            control.SelectBrowserTreeNode(CatalogReaderControl.NodeLevel.TopofTree);
            Assert.Equal("Acme", tree.SelectedNode.Text);
            control.ExpandTreeNodeByText("CH : Chairs"); // a child of the selected node, opened
            Assert.Equal(("CH : Chairs", "Seating"), (tree.SelectedNode.Text, tree.SelectedNode.Nodes[0].Text));

            control.SaveCatalogReaderLayout();
            Assert.True(File.Exists(global::EnterpriseManagerControl.v8.Utilities.GetApplicationFolder(global::EnterpriseManagerControl.v8.Utilities.DefaultLayoutName())));
            control.RestoreLayout();

            List<ManufactureInformation> priced = control.ProcessManufacturerInformationsList(new List<ManufactureInformation> { Line("TC-100", "F1"), Line("TC-200"), Line("X-1", null, "XX") });
            Assert.Equal(new[] { 510.0, 120.0 }, priced.Take(2).Select(m => m.PartInformation.ListPrice));
            Assert.Contains("'XX' is not active", priced[2].ErrorInformation.Message);
            Assert.Empty(shown.Where(t => !t.StartsWith("Part")));
        }

        [Fact]
        public void Complete_table_of_contents_holds_the_levels_and_parts()
        {
            TreeNode toc = new CatalogDatabaseManager(0).GetCompleteTOC(10);
            Assert.Equal("Table of Contents", toc.Text);
            TreeNode task = toc.Nodes["1"].Nodes["2"];
            Assert.Equal(("Seating", "Task"), (toc.Nodes["1"].Text, task.Text));
            Assert.Equal(new[] { "TC-100", "TC-200" }, task.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Empty(shown);
        }

        // Job 7: batch pricing of a list (GetPriceFromCatalogList) finds each line's enterprise, catalog and part, and the
        // part's price in the master database: two parts of CH and one of a second active catalog DK, whose DK-2 (not asked)
        // has TC-100's id.
        [Fact]
        public void GetPriceFromCatalogList_fills_the_part_data_and_prices()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "11.db"), "CATALOG_DB_PASSWORD", "CREATE TABLE PART_INFO (ID INTEGER, CAT_ID INTEGER, PART_NUM TEXT); INSERT INTO PART_INFO VALUES (5, 11, 'DK-1'), (3, 11, 'DK-2');",
                "CREATE TABLE PART_DESC (ID INTEGER, TOC_ID INTEGER, LANG_ID INTEGER, CAT_ID INTEGER, PART_DESC TEXT); INSERT INTO PART_DESC VALUES (1, 5, 1, 11, 'Desk'); CREATE TABLE XRF_INFO (TOC_ID INTEGER, XRF TEXT);");
            var ds = new DataSet();
            ds.ReadXml(active);
            object[] desks = ds.Tables["cat"].Rows[0].ItemArray;
            (desks[2], desks[3]) = (11L, "DK");
            ds.Tables["cat"].Rows.Add(desks);
            ds.WriteXml(active, XmlWriteMode.WriteSchema);
            control.ReloadInformation();
            CatalogData.Run(Path.Combine(dir, "master.db"), null, "INSERT INTO PRICE_LIST VALUES (3, 11, 1, 'Desks USD', '2024-01-01', '2099-01-01', 1);"
                + "CREATE TABLE PART_PRICE (TOC_ID INTEGER, CAT_ID INTEGER, LIST_ID INTEGER, PRICE TEXT); INSERT INTO PART_PRICE VALUES (3, 10, 1, '500.00'), (4, 10, 1, '120.00'), (5, 11, 3, '900.00'), (3, 11, 3, '700.00');");
            var lines = new List<ManufactureInformation> { Line("TC-100"), Line("TC-200"), Line("DK-1", null, "DK") };
            lines.ForEach(l => l.Code = "ACM");
            control.GetPriceFromCatalogList(lines);
            Assert.Equal(new[] { "DK-1", "TC-100", "TC-200" }, control.dtPartData.Rows.Cast<DataRow>().Select(r => (string)r["PART_NUM"]).OrderBy(p => p));
            Assert.Equal(new[] { "DK-1", "TC-100", "TC-200" }, control.dtPartDetailInformation.Rows.Cast<DataRow>().Select(r => (string)r["PART_NUM"]).OrderBy(p => p));
            Assert.Equal(new[] { "120.00", "500.00", "900.00" }, control.dtPartPrices.Rows.Cast<DataRow>().Select(r => (string)r["PRICE"]).OrderBy(p => p));
            Assert.Empty(shown);
        }

        // Job 7: the manager and standard options dialogs the caller opens through the control.
        [Fact]
        public void LaunchCatalogManager_and_EditStandardOptions_open_their_dialogs()
        {
            var types = new List<string>();
            onForm = f => { types.Add(f.GetType().FullName); f.Close(); };
            LanleVel.CatalogManager.Globals.frm = null; // the manager keeps its window between opens: one an earlier test answered would not be answered again
            control.LaunchCatalogManager();
            control.EditStandardOptions();
            Assert.Equal(new[] { "LanleVel.CatalogManager.frmCatalogManager", "StandardOptionsLibrary.Form1" }, types);
        }

        // Job 8: for ProjectSpec the Custom tab lists the spec files (.pmx) of the custom catalog folder picked in its
        // location dialog, with their parts; the data connection menu points the control at another data folder.
        [Fact]
        public void Custom_tab_lists_the_spec_files_of_the_custom_folder()
        {
            string custom = Path.Combine(dir, "Custom");
            Directory.CreateDirectory(custom);
            var spec = new LanleVel.Specification.Database(Path.Combine(custom, "Office.pmx"));
            spec.CreateDatabase();
            spec.InsertItemData(new LanleVel.Specification.DataDefinitions.ItemData { PartNumber = "D1", PartDescription = "Desk", EnterpriseCode = "ACM", CatalogCode = "CH", Quantity = 1, LineNumber = 1 });
            control.InitializeControl(CatalogReaderControl.CallingApplicationEnum.ProjectSpec, false);
            onForm = f => { Find<TextBox>(f, "locationTextBox").Text = custom; Find<Button>(f, "SaveButton").PerformClick(); };
            Call(control, "toolStripCustomCatalogLocation_Click", null, EventArgs.Empty);
            TreeNode root = Find<TreeView>("CustomCatalogTreeView").Nodes.Cast<TreeNode>().Single();
            Assert.Equal(("Custom", "Office.pmx", "D1 : Desk"), (root.Text, root.Nodes[0].Text, root.Nodes[0].Nodes[0].Text));

            string other = Path.Combine(dir, "other");
            Directory.CreateDirectory(other);
            CatalogData.Make(other);
            onForm = f => { Find<TextBox>(f, "txtData").Text = other; Find<Button>(f, "btnOK").PerformClick(); };
            Call(control, "connectionToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(other, control.GetServerInformation());
            Assert.Equal("Acme", Find<TreeView>("EnterpriseTreeView").Nodes.Cast<TreeNode>().Single().Text);
        }

        // Job 9: the export file the control writes for a part is read back by PriceLine(file), which prices the part it names.
        [Fact]
        public void Exported_part_file_is_priced_by_PriceLine()
        {
            onForm = f => { if (!(f is PartOptionsForm)) f.Close(); };
            string file = Path.Combine(dir, "line.xml");
            ManufactureInformation line = Line("TC-100", "F1");
            line.Code = "ACM";
            line.PartInformation.PartOptions[0].Material = "Gold";
            line.PartInformation.PartOptions[0].UserEnteredText = "Navy wool";
            line.PartInformation.OptionsComplete = 1;
            new XMLGenerator("", "").Export(line, "");
            File.Copy(global::EnterpriseManagerControl.v8.Utilities.GetMFGExportFile(CatalogReaderControl.CallingApplicationEnum.AutoCAD), file, true);
            ManufactureInformation read = new XMLGenerator("", "").Import(file); // the file read back keeps what was written
            Assert.Equal(("Gold", "Navy wool", 1), (read.PartInformation.PartOptions.Single().Material, read.PartInformation.PartOptions.Single().UserEnteredText, read.PartInformation.OptionsComplete));
            control.PriceLine(file);
            ManufactureInformation priced = changed.Single(c => c != null);
            Assert.Equal(("TC-100", 510.0, "F1"), (priced.PartInformation.Name, priced.PartInformation.ListPrice, priced.PartInformation.PartOptions.Single().Code));
        }
    
        // Job 9: a part with function-assisted alternatives (several rows of the part) asks for one in the function option
        // dialog; the part goes on as the row picked.
        [Fact]
        public void Function_option_dialog_picks_the_part_row()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD",
                "UPDATE PART_INFO SET PON = 'STD' WHERE ID = 4; INSERT INTO PART_INFO (ID, CAT_ID, PART_NUM, G_TABLES, PART_TYPE, PON) VALUES (4, 10, 'TC-200', '', 0, 'FA');");
            onForm = f =>
            {
                if (f is FunctionOptionSelectionForm fo) { fo.listBoxFunctionItems.SelectedIndex = 1; Find<Button>(f, "button1").PerformClick(); }
                else if (f is PartOptionsForm) Find<Button>(f, "acceptButton").PerformClick();
                else f.Close();
            };
            TreeView tree = Find<TreeView>("EnterpriseTreeView");
            tree.SelectedNode = Browse("Acme", "CH", "Seating", "Task").Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith("TC-200")); // a node for each row
            Raise(tree, "OnDoubleClick");
            Assert.Equal(("TC-200", "FA"), (changed.Single(c => c != null).PartInformation.Name, changed.Single(c => c != null).PartInformation.PON));
        }

        // Job 9: a Fenvalor feature taking a number on a range asks for it in the parametric value dialog; the number
        // entered is the option's code, sent to the service and kept on the part.
        [Fact]
        public void Parametric_dialog_gives_a_range_feature_its_value()
        {
            FenvalorServer.Server server = FenvalorCatalog("<Feature Code=\"HGT\" Name=\"Seat height\" Required=\"true\"><Value Code=\"[16, 21, 0.5]\" Name=\"Seat height 16 to 21 in\" /></Feature>");
            try
            {
                onForm = f =>
                {
                    if (f is ParametricDataForm) { Find<NumericUpDown>(f, "numericUpDown1").Value = 18.5m; Find<Button>(f, "okButton").PerformClick(); }
                    else if (Application.OpenForms.OfType<ParametricDataForm>().Any()) f.Tag = null; // the options dialog asks while loading: answer it later
                    else if (f is PartOptionsForm) Find<Button>(f, "acceptButton").PerformClick(); // the group's one value is taken by itself
                    else f.Close();
                };
                Browse("Acme", "CH", "Seating", "Task", "TC-100");
                ManufactureInformation part = changed.Single(c => c != null);
                Assert.Equal(("18.5", 1), (part.PartInformation.PartOptions.Single().Code, part.PartInformation.OptionsComplete));
            }
            finally { server.Stop(); }
        }
    
        // Job 5: in the options dialog the filter narrows the available options to those matching it; Skip leaves the
        // group unselected ("?"), so the part is accepted at its base price and not complete.
        [Fact]
        public void Options_dialog_filters_and_skips_a_group()
        {
            var visible = new List<string>();
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                Find<TextBox>(f, "textBoxFilter").Text = "leather";
                visible.AddRange(Find<DataGridView>(f, "availableOptiondataGridView").Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => ((PartOptions)r.Tag).Code));
                Find<Button>(f, "skipButton").PerformClick();
                if (!f.IsDisposed && f.Visible) Find<Button>(f, "acceptButton").PerformClick();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "F2" }, visible);
            ManufactureInformation part = changed.Single(c => c != null);
            Assert.Equal(("?", 500.0, 0), (part.PartInformation.PartOptions.Single().Code, part.PartInformation.ListPrice, part.PartInformation.OptionsComplete));
        }
    
        // Job 5, error path: with the Haworth pricing service out of reach the line keeps the catalog's price and carries the
        // connection error for the caller.
        [Fact]
        public void Haworth_pricing_out_of_reach_leaves_the_catalog_price_and_an_error()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE CAT_INFO SET PROGRAM_ID = 2;");
            HaworthDynamicPricingTool.Properties.Settings.Default.PricingServiceURL = "http://localhost:" + FreePort() + "/";
            onForm = f => { if (!(f is PartOptionsForm)) f.Close(); };
            control.PriceLine(Line("TC-100", "F2"));
            ManufactureInformation priced = changed.Single(c => c != null);
            Assert.Equal(525.0, priced.PartInformation.ListPrice);
            Assert.StartsWith("Haworth pricing service issue: Status: Unreachable", priced.ErrorInformation.Message);
        }
    
        // Job 5: with standard optioning on, an option the standard options table (011) holds for the part is chosen by itself.
        [Fact]
        public void Standard_option_of_the_part_is_chosen_by_itself()
        {
            control.StandardOptioning = true;
            control.StandardOptionsDataTable.Rows.Add("TC-100", "ACM", "CH", "", "", "", "", "", "F2", "Red leather", 1);
            onForm = f => { if (f is PartOptionsForm && f.Visible) Find<Button>(f, "acceptButton").PerformClick(); else f.Close(); };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            ManufactureInformation part = changed.Single(c => c != null);
            Assert.Equal(("F2", 525.0, 1), (part.PartInformation.PartOptions.Single().Code, part.PartInformation.ListPrice, part.PartInformation.OptionsComplete));
        }
    
        // Job 5: a special text option asks for the customer's own code and description, which follow the option chosen on the part.
        [Fact]
        public void Special_text_option_takes_the_text_entered()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE OPT_INFO SET TEXT_OPT = 'Customer fabric' WHERE ID = 1;");
            onForm = f =>
            {
                if (f is SpecialInformationForm)
                {
                    Find<TextBox>(f, "optionCodeTextBox").Text = "COM-7";
                    Find<TextBox>(f, "optionDescriptionTextBox").Text = "Customer's own wool";
                    Find<Button>(f, "okButton").PerformClick();
                }
                else if (f is PartOptionsForm) { DoubleClickRow(f, 0); if (!f.IsDisposed && f.Visible) Find<Button>(f, "acceptButton").PerformClick(); }
                else f.Close();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "F1 Blue fabric", "COM-7 Customer's own wool" }, changed.Single(c => c != null).PartInformation.PartOptions.Select(o => o.Code + " " + o.Description));
        }
    
        // Job 5: Back in the options dialog returns to the previous group with its upcharge taken off; the option chosen
        // again and the next group's option make the part.
        [Fact]
        public void Options_dialog_back_returns_to_the_previous_group()
        {
            AddArmGroup();
            var steps = new List<string>();
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                string Group() => Offered(f)
                    + " " + Find<Label>(f, "upchargelabel").Text;
                DoubleClickRow(f, 0); // F1
                steps.Add(Group());
                Find<Button>(f, "backupbutton").PerformClick();
                steps.Add(Group());
                DoubleClickRow(f, 1); // F2
                DoubleClickRow(f, 0); // A1
                if (!f.IsDisposed && f.Visible) Find<Button>(f, "acceptButton").PerformClick();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "A1,A2 10.00", "F1,F2 0.00" }, steps);
            ManufactureInformation part = changed.Single(c => c != null);
            Assert.Equal(("F2 A1", 555.0, 1), (string.Join(" ", part.PartInformation.PartOptions.Select(o => o.Code)), part.PartInformation.ListPrice, part.PartInformation.OptionsComplete));
        }
    
        // Job 5: with auto-option turned on in the dialog, a later group offering the option already chosen (arm pads in the
        // seat's fabric) takes it by itself.
        [Fact]
        public void Auto_option_repeats_a_choice_in_a_later_group()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE PART_INFO SET G_TABLES = 'FAB|PAD' WHERE ID = 3;"
                + "INSERT INTO GTB_INFO VALUES (2, 10, 'PAD', 'Arm pads'); INSERT INTO OPT_INFO (ID, CAT_ID, OPT_ON, PO, OPT_SO) VALUES (3, 10, 'F1', 'PAD', ''), (4, 10, 'F2', 'PAD', '');"
                + "INSERT INTO OPT_DESC VALUES (3, 1, 'Blue fabric'), (4, 1, 'Red leather'); INSERT INTO OPT_PRICE VALUES (3, 1, '0'), (4, 1, '0');");
            var selected = new List<string>();
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                DataGridView chosen = Find<DataGridView>(f, "selectedOptiondataGridView");
                Find<ToolStrip>(f, "toolStrip1").Items["toolStripButtonAutoOption"].PerformClick();
                DoubleClickRow(f, 1); // F2, and F2 again for the pads
                selected.Add(string.Join(",", chosen.Rows.Cast<DataGridViewRow>().Select(r => ((PartOptions)r.Tag).OptionGroup + ":" + ((PartOptions)r.Tag).Code)));
                if (!f.IsDisposed && f.Visible) Find<Button>(f, "acceptButton").PerformClick();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "FAB:F2,PAD:F2" }, selected);
            Assert.Equal("F2 F2", string.Join(" ", changed.Single(c => c != null).PartInformation.PartOptions.Select(o => o.Code)));
        }
    
        // Job 5: change one option puts a chosen option's group back (its upcharge taken off) for another choice.
        [Fact]
        public void Change_one_option_redoes_its_group()
        {
            AddArmGroup();
            var steps = new List<string>();
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                DataGridView chosen = Find<DataGridView>(f, "selectedOptiondataGridView");
                DoubleClickRow(f, 0); // F1
                chosen.CurrentCell = chosen.Rows[0].Cells[2];
                chosen.Rows[0].Selected = true;
                System.Drawing.Rectangle cell = chosen.GetCellDisplayRectangle(2, 0, false);
                Call(f, "selectedOptiondataGridView_MouseDown", chosen, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0)); // the click on the row enables the button
                Find<Button>(f, "changeSingleOptionButton").PerformClick();
                steps.Add(Offered(f)
                    + " " + Find<Label>(f, "upchargelabel").Text);
                DoubleClickRow(f, 1); // F2
                steps.Add(Offered(f));
                DoubleClickRow(f, 0); // A1
                if (!f.IsDisposed && f.Visible) Find<Button>(f, "acceptButton").PerformClick();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "F1,F2 0.00", "A1,A2" }, steps);
            ManufactureInformation part = changed.Single(c => c != null);
            Assert.Equal(("F2 A1", 555.0), (string.Join(" ", part.PartInformation.PartOptions.Select(o => o.Code)), part.PartInformation.ListPrice));
        }
    
        // Job 5: an option's swatch (the enterprise's Swatches\<name>.png) is shown when its row is picked, "no swatch" for
        // one without; the chosen option keeps its swatch for the caller.
        [Fact]
        public void Options_dialog_shows_the_swatch_of_an_option()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE OPT_INFO SET SWATCH = 'BLUE' WHERE ID = 1;");
            Directory.CreateDirectory(Path.Combine(dir, "1", "Swatches"));
            using (var blue = new System.Drawing.Bitmap(8, 8)) blue.Save(Path.Combine(dir, "1", "Swatches", "BLUE.png"));
            var seen = new List<string>();
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                DataGridView available = Find<DataGridView>(f, "availableOptiondataGridView"), chosen = Find<DataGridView>(f, "selectedOptiondataGridView");
                void Swatch() => seen.Add(Find<Label>(f, "swatchLabelName").Text + " " + (Find<PictureBox>(f, "swatchPictureBox").Image != null));
                foreach (int row in new[] { 1, 0 })
                {
                    available.CurrentCell = available.Rows[row].Cells[1];
                    Call(f, "availableOptiondataGridView_Click", available, EventArgs.Empty);
                    Swatch();
                }
                DoubleClickRow(f, 0);
                chosen.CurrentCell = chosen.Rows[0].Cells[0];
                Call(f, "selectedOptiondataGridView_CellClick", chosen, new DataGridViewCellEventArgs(0, 0));
                Swatch();
                Find<Button>(f, "acceptButton").PerformClick();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "No swatch available False", "BLUE True", "BLUE True" }, seen);
            ImageData swatch = changed.Single(c => c != null).PartInformation.PartOptions.Single().SwatchData;
            Assert.Equal(("BLUE", true), (swatch.ImageName, swatch.FilePath.EndsWith("BLUE.png")));
        }

        // Job 5: Redo in the options dialog drops every choice and starts again at the first group at the base price.
        [Fact]
        public void Options_dialog_redo_starts_the_part_again()
        {
            AddArmGroup();
            var steps = new List<string>();
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                DoubleClickRow(f, 0); // F1
                Find<Button>(f, "redoButton").PerformClick();
                steps.Add(Offered(f)
                    + " " + Find<DataGridView>(f, "selectedOptiondataGridView").Rows.Count + " " + Find<Label>(f, "upchargelabel").Text + " " + Find<Label>(f, "totalPriceLabel").Text);
                DoubleClickRow(f, 1); // F2
                DoubleClickRow(f, 1); // A2
                if (!f.IsDisposed && f.Visible) Find<Button>(f, "acceptButton").PerformClick();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "F1,F2 0 0.00 500.00" }, steps);
            ManufactureInformation part = changed.Single(c => c != null);
            Assert.Equal(("F2 A2", 525.0), (string.Join(" ", part.PartInformation.PartOptions.Select(o => o.Code)), part.PartInformation.ListPrice));
        }

        // Job 5: an option naming a multi-graphic (MGT/MGV) adds its extra 3D graphic (MG_INFO) to the preview, Back takes
        // it out again; the export file hands the option's drawing information and graphic files to the caller.
        [Fact]
        public void Option_with_multi_graphics_adds_its_graphic()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE OPT_INFO SET MGT = 'BASE', MGV = 'F1' WHERE ID = 1;"
                + "INSERT INTO MG_INFO (ID, CAT_ID, PART_NUM, MGT, MGV, DWG_3D, DWG_3D_OFFSET) VALUES (7, 10, 'TC-100', 'BASE', 'F1', 'TC200', '0;0;10;0');");
            var layers = new List<string>();
            onForm = f =>
            {
                if (!(f is PartOptionsForm)) { f.Close(); return; }
                string Layers() => string.Join(",", Viewport(Find<PartPreview.PartPreviewControl>(f, "optionsPartPreviewControl")).Entities.Select(e => e.LayerName));
                DoubleClickRow(f, 0); // F1
                layers.Add(Layers());
                Find<Button>(f, "backupbutton").PerformClick();
                layers.Add(Layers());
                DoubleClickRow(f, 0);
                Find<Button>(f, "acceptButton").PerformClick();
            };
            Browse("Acme", "CH", "Seating", "Task", "TC-100");
            Assert.Equal(new[] { "LEGS", "" }, layers);
            var graphic = System.Xml.Linq.XDocument.Parse(File.ReadAllText(global::EnterpriseManagerControl.v8.Utilities.GetMFGExportFile(CatalogReaderControl.CallingApplicationEnum.AutoCAD)))
                .Descendants("MultiGraphicInformation").Single();
            Assert.Equal(("7", "TC200", "0;0;10;0", "0;0;10;0"), ((string)graphic.Element("ID"), (string)graphic.Element("Drawing3D"), (string)graphic.Element("Drawing3DOffset"),
                (string)graphic.Element("DXFBlockInformation").Element("BlockName_GUID_Offset")));
            Assert.EndsWith("TC200.dxf", (string)graphic.Element("DXFBlockInformation").Element("File"));
        }

        // Job 5: an option with a layer and material (OPT_MAT) puts the material on that layer of the 3D preview, turned
        // as the catalog's MAT_ROTATE says; the export file hands the option's rotation to the caller.
        [Fact]
        public void Option_material_is_applied_to_the_preview()
        {
            CatalogData.Run(Path.Combine(dir, "1", "Catalogs", "10.db"), "CATALOG_DB_PASSWORD", "UPDATE PART_INFO SET DWG_3D = 'TC100' WHERE ID = 3;"
                + "INSERT INTO OPT_MAT VALUES (1, 10, 'Gold', 'SEAT'); CREATE TABLE MAT_ROTATE (LAYER TEXT, ROTATE INTEGER, DWG_3D TEXT); INSERT INTO MAT_ROTATE VALUES ('SEAT', 90, 'TC100');");
            File.WriteAllText(Path.Combine(dir, "1", "Symbols", "3D", "TC100.dxf"), "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nSEAT\n10\n0\n20\n0\n30\n0\n0\n3DFACE\n8\nSEAT\n"
                + "10\n0\n20\n0\n30\n18\n11\n20\n21\n0\n31\n18\n12\n20\n22\n20\n32\n18\n13\n0\n23\n20\n33\n18\n0\nENDBLK\n0\nENDSEC\n0\nSECTION\n2\nENTITIES\n0\nINSERT\n8\n0\n2\nSEAT\n10\n0\n20\n0\n30\n0\n0\nENDSEC\n0\nEOF\n");
            var generic = typeof(PartPreview.PartPreviewControl).Assembly.GetType("PartPreview.Properties.Settings").GetProperty("Default").GetValue(null) as System.Configuration.ApplicationSettingsBase;
            generic["usegenericmaterials"] = true; // a generic material: the catalog's .mat files can't be made here
            string material = null;
            try
            {
                onForm = f =>
                {
                    if (!(f is PartOptionsForm)) { f.Close(); return; }
                    DoubleClickRow(f, 0); // F1
                    devDept.Eyeshot.Control.Design vp = Viewport(Find<PartPreview.PartPreviewControl>(f, "optionsPartPreviewControl"));
                    material = string.Join(",", vp.Blocks["SEAT"].Entities.Select(e => e.GetType().Name + ":" + e.MaterialName));
                    Find<Button>(f, "acceptButton").PerformClick();
                };
                Browse("Acme", "CH", "Seating", "Task", "TC-100");
            }
            finally { generic["usegenericmaterials"] = false; }
            Assert.Equal("Mesh:Gold", material);
            var option = System.Xml.Linq.XDocument.Parse(File.ReadAllText(global::EnterpriseManagerControl.v8.Utilities.GetMFGExportFile(CatalogReaderControl.CallingApplicationEnum.AutoCAD)))
                .Descendants("Option").Single();
            Assert.Equal(("Gold", "SEAT", "90"), ((string)option.Element("Material"), (string)option.Element("Layer"), (string)option.Element("MaterialRotation")));
        }

        [Fact]
        public void DeepCopy_of_a_part_has_its_own_media_files_and_image_data()
        {
            var part = new PartInformation();
            part.MediaFiles.Add("TC-100.pdf");
            part.ImageInformation.ImageName = "TC-100.png";
            var copy = part.DeepCopy();
            copy.ClearMediaFiles();
            copy.ImageInformation.ImageName = "";
            Assert.Equal(new[] { "TC-100.pdf" }, part.MediaFiles);
            Assert.Equal("TC-100.png", part.ImageInformation.ImageName);
        }

        // An option's upcharge taken off the labels (which start at "0.00") in a decimal-comma culture.
        [Fact]
        public void SubtractFromTotal_reads_the_labels_in_a_decimal_comma_culture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try { Assert.Equal(("0,00", "12,50"), (global::EnterpriseManagerControl.v8.Utilities.SubtractFromTotal("0.00", ""), global::EnterpriseManagerControl.v8.Utilities.SubtractFromTotal("15,00", "2,50"))); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
