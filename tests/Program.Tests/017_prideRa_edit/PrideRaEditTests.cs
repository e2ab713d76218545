using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa.EditTests
{
    // prideRa's editing, specification and 2D/3D commands run from scripts in the stand-in host on a drawing with project
    // symbols; the licence stand-in refuses, so the gated commands' work is reached through the method behind the check.
    [Collection("AutoCAD host")]
    public class PrideRaEditTests
    {
        static readonly string Plugin = typeof(prideRa.Commands).Assembly.Location;

        // Two project symbols DESK (handles in desks) with part, catalogue, enterprise, options, tag, TYPE, quantity attributes,
        // and a symbol TABLE of part table if one is named; a text.
        static string Drawing(out string[] desks, out string text, string part = "DESK-1", string catalog = "HMI1", string enterprise = "HMI", string options = "\\,\\FIN", string table = null, string quantity = "1")
        {
            string path = Path.Combine(Path.GetTempPath(), "prideRaEdit-" + Guid.NewGuid().ToString("N") + ".dwg");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    var symbols = new System.Collections.Generic.List<string>();
                    foreach (string name in table == null ? new[] { "DESK" } : new[] { "DESK", "TABLE" })
                    {
                        string[] tags = { "PSPN", name == "DESK" ? part : table, "PSMC", catalog, "PSEC", enterprise, "PSON", options, "TAG1", "A", "TYPE", "C:\\old\\desk.typ", "PSUT1", "", "PSUT2", "", "PSUT3", "", "PSQT", quantity };
                        var btr = new BlockTableRecord { Name = name };
                        bt.Add(btr); tr.AddNewlyCreatedDBObject(btr, true);
                        var edge = new Line(Point3d.Origin, new Point3d(10, 0, 0));
                        btr.AppendEntity(edge); tr.AddNewlyCreatedDBObject(edge, true);
                        for (int i = 0; i < tags.Length; i += 2)
                        {
                            var ad = new AttributeDefinition { Tag = tags[i], TextString = tags[i + 1], Height = 1, Prompt = tags[i] == "TYPE" ? "TYPE Path" : tags[i] };
                            btr.AppendEntity(ad); tr.AddNewlyCreatedDBObject(ad, true);
                        }
                        for (int k = 0; k < (name == "DESK" ? 2 : 1); k++)
                        {
                            var br = new BlockReference(new Point3d(20 * k, name == "DESK" ? 0 : 30, 0), btr.ObjectId);
                            ms.AppendEntity(br); tr.AddNewlyCreatedDBObject(br, true);
                            for (int i = 0; i < tags.Length; i += 2)
                            {
                                var ad = new AttributeDefinition { Tag = tags[i], TextString = tags[i + 1], Height = 1 };
                                var ar = new AttributeReference();
                                ar.SetAttributeFromBlock(ad, br.BlockTransform);
                                ar.TextString = tags[i + 1];
                                br.AttributeCollection.AppendAttribute(ar); tr.AddNewlyCreatedDBObject(ar, true);
                            }
                            symbols.Add(br.Handle.ToString());
                        }
                    }
                    desks = symbols.ToArray();
                    var t = new DBText { TextString = "note", Height = 2.5 };
                    ms.AppendEntity(t); tr.AddNewlyCreatedDBObject(t, true);
                    text = t.Handle.ToString();
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            return path;
        }

        static T Open<T>(string handle) where T : DBObject
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return (T)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0), OpenMode.ForRead);
        }

        static string Att(string handle, string tag)
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var br = (BlockReference)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0), OpenMode.ForRead);
                return br.AttributeCollection.Cast<ObjectId>().Select(i => (AttributeReference)tr.GetObject(i, OpenMode.ForRead)).First(a => a.Tag == tag).TextString;
            }
        }

        // The plug-in's start and each refused licence check sign in (refused by the stand-in) on a task of their own: each
        // such sign-in is let finish (PrideRaHost), so that its forms do not take the lines of the next script.
        static void AwaitSignIn(Mitavan.Lib.Credentials.Login before, Mitavan.Lib.Credentials.Login now)
        {
            if (now != null && !ReferenceEquals(before, now)) prideRa.Tests.PrideRaHost.WaitFor(now);
        }

        static string Run(string drawing, params string[] script)
        {
            prideRa.Tests.PrideRaHost.Load();
            var was = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { ScriptHost.Run(drawing, new[] { "NETLOAD", Plugin }.Concat(script)); }
            finally { Console.SetOut(was); }
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "prideRaEdit.log"), sw.ToString());
            return sw.ToString();
        }

        // Each licence-gated command stops at the check from the host: nothing in the drawing changes, no form opens.
        [Fact]
        public void GatedCommandsStopAtTheLicenceCheck()
        {
            string drawing = Drawing(out string[] desks, out string text), output = "";
            foreach (string command in new[] { "PSREOPT", "EQC", "2DTO3D", "3DTO2D", "optionCopy", "optionView", "psUpgradeDwg", "replaceBlock" })
            {
                var before = Commands.login;
                output += Run(drawing, command);
                AwaitSignIn(before, Commands.login);
            }
            Assert.False(psCommon.Methods.isValidAccessCode);
            Assert.DoesNotContain("Unhandled exception", output);
            Assert.DoesNotContain("Select", output);
            Assert.Equal("\\,\\FIN", Att(desks[0], "PSON"));
        }

        // SetBlkAttributes doubles the attribute heights of the picked block; PSCHGTXT sets every text's height.
        [Fact]
        public void SetBlkAttributesAndChangeAllTextHeights()
        {
            Run(Drawing(out string[] desks, out string text), "SetBlkAttributes", desks[0], "PSCHGTXT", "4");
            Assert.Equal(2, Open<AttributeReference>(AttId(desks[0], "TAG1")).Height);
            Assert.Equal(1, Open<AttributeReference>(AttId(desks[1], "TAG1")).Height);
            Assert.Equal(4, Open<DBText>(text).Height);
        }

        // NumInc places the numbers 1, 2 at the picked points.
        [Fact]
        public void NumIncPlacesIncrementingNumbers()
        {
            Run(Drawing(out string[] desks, out string text), "NumInc", "set Middle 7", "click btnOK", "5,5", "10,10", "");
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                var texts = ms.Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<DBText>().Select(t => t.TextString).ToArray();
                Assert.Contains("7", texts);
                Assert.Contains("8", texts);
            }
        }

        // NumInc's label A19 is followed by A20.
        [Fact]
        public void NumIncIncrementsALetteredNumber()
        {
            Run(Drawing(out string[] desks, out string text), "NumInc", "set Middle A19", "click btnOK", "5,5", "10,10", "");
            Assert.Equal(new[] { "A19", "A20" }, ModelSpace<DBText>().Select(t => t.TextString).Where(t => t != "note"));
        }

        // NumInc's circle border is drawn around the placed number.
        [Fact]
        public void NumIncDrawsTheCircleAroundTheNumber()
        {
            Run(Drawing(out string[] desks, out string text), "NumInc", "set Border Circle", "click btnOK", "5,5", "");
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                var number = ms.Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<DBText>().Single(t => t.TextString == "1");
                var circle = ms.Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<Circle>().Single();
                Extents3d e = number.GeometricExtents;
                Assert.Equal(e.MinPoint + (e.MaxPoint - e.MinPoint) / 2, circle.Center);
            }
        }

        // uText writes the chosen symbol values (part number, tag 1) into the user-text attributes of the selected symbols.
        [Fact]
        public void UTextFillsUserTextAttributes()
        {
            Run(Drawing(out string[] desks, out string text), "uText", "set cmbxUText1 Part Number", "set cmbxUText2 Tag 1", "click btnOK", desks[1], "");
            Assert.Equal("DESK-1", Att(desks[1], "PSUT1"));
            Assert.Equal("A", Att(desks[1], "PSUT2"));
            Assert.Equal("", Att(desks[0], "PSUT1"));
        }

        // psAttributeModifier sets the height of a kind of attribute across all symbols of the picked one's part.
        [Fact]
        public void PsAttributeModifierSetsHeightsAcrossSymbols()
        {
            Run(Drawing(out string[] desks, out string text), "psAttributeModifier", desks[0], "set dgvAttributes[0,1] 3", "click btnApply");
            Assert.Equal(3, Open<AttributeReference>(AttId(desks[1], "PSPN")).Height);
            Assert.Equal(1, Open<AttributeReference>(AttId(desks[1], "TAG1")).Height);
            // A pre-selection without a project symbol opens no dialog on the symbols of the run before.
            string output = Run(Drawing(out desks, out text), "SELECT " + text, "psAttributeModifier");
            Assert.DoesNotContain("[psAttributeModifierForm]", output);
            Assert.DoesNotContain("Unhandled exception", output);
        }

        // updateTypePaths replaces the folder of the TYPE attribute paths with the chosen existing folder.
        [Fact]
        public void UpdateTypePathsRewritesTypeAttributes()
        {
            string dir = Path.GetTempPath().TrimEnd('/');
            Run(Drawing(out string[] desks, out string text), "updateTypePaths", "set txtBxNewPath " + dir, "set rdBtnIndividual true", "set rdBtnAll true", "click btnOK");
            Assert.Equal(dir + "\\desk.typ", Att(desks[1], "TYPE"));
        }

        // Catalog data made for the run (008's CatalogData: enterprise ACM, catalog TST, part ED-100 at 500.00 with the
        // fabric options F1 +10.00 and F2 +5%) as the catalog reader's data path while the action runs.
        // With drawings, ED-100 has the 2D drawing TC100 and the 3D drawing TC100_3D, each a DXF file with a line and the
        // part number's attribute; sql changes the catalog's parts further. Placement 2D while the action runs: with 2D3D (a workspace's default) a part is inserted as its 2D/3D block and each insertion adds another system variable event.
        static void WithCatalog(Action action, bool drawings = true, string sql = "")
        {
            string dir = Path.Combine(Path.GetTempPath(), "prideRaEdit-catalog-" + Guid.NewGuid().ToString("N"));
            // The catalog is named TST, as in the placement tests, and TC-100 is ED-100: the catalog palette keeps the catalogs
            // and parts it read first.
            Action restore = prideRa.Tests.PrideRaHost.TstCatalog(dir,
                "UPDATE PART_INFO SET PART_NUM = 'ED-100'" + (drawings ? ", DWG_2D = 'TC100', DWG_3D = 'TC100_3D'" : "") + " WHERE PART_NUM = 'TC-100'" + sql);
            if (drawings)
            {
                foreach (string d in new[] { "2D/TC100", "3D/TC100_3D" })
                {
                    Directory.CreateDirectory(Path.Combine(dir, "1", "Symbols", d.Substring(0, 2)));
                    File.WriteAllText(Path.Combine(dir, "1", "Symbols", d + ".dxf"), string.Join("\n", "0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "0",
                        "10", "0", "20", "0", "30", "0", "11", "30", "21", "0", "31", d[0] == '3' ? "20" : "0",
                        "0", "ATTDEF", "8", "0", "10", "0", "20", "0", "30", "0", "40", "1", "1", "", "2", "PSPN", "3", "PSPN", "70", "0", "0", "ENDSEC", "0", "EOF") + "\n");
                }
            }
            string export = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleVel", "CatalogReader", "ManufacturerExport_AutoCAD.xml");
            byte[] savedExport = File.Exists(export) ? File.ReadAllBytes(export) : null;
            prideRa.Tests.PrideRaHost.NewCatalogPalette();
            string option = psCommon.registry.psPlacementOptionGet();
            psCommon.registry.psPlacementOptionSet("2D");
            try
            {
                // The catalog reader's last export for AutoCAD, which the palette reads back: ED-100 of this catalog.
                string part = "PriceLine Reoption RegenerateImage Id Quantity Name Description ListPrice PriceZone VendorCode GenericCode PartType Weight Volume Height Width"
                    + " Depth PackageCount DefaultHeight CustomerTag InstallHeight MediaFile LockCount Dimensions ImageFile DXFFile Drawing2D Drawing3D AON PON POD QT IT T DH CONN"
                    + " OptionGroups OptionCount OptioningComplete";
                Directory.CreateDirectory(Path.GetDirectoryName(export));
                new System.Xml.Linq.XElement("Manufacturer", new System.Xml.Linq.XElement("Id", "1"), new System.Xml.Linq.XElement("Code", "ACM"), new System.Xml.Linq.XElement("Name", "Acme"),
                    new System.Xml.Linq.XElement("Catalog", "Id Code Name Description Version StartDate EndDate TableOfContentsPath".Split(' ').Select(n => new System.Xml.Linq.XElement(n, n == "Code" ? "TST" : "")),
                        new System.Xml.Linq.XElement("Part", part.Split(' ').Select(n => new System.Xml.Linq.XElement(n, n == "Name" ? "ED-100" : n == "Quantity" ? "1"
                            : drawings && n == "Drawing2D" ? "TC100" : drawings && n == "Drawing3D" ? "TC100_3D" : ""))),
                        new System.Xml.Linq.XElement("TagInformation", "Tag1 Tag2 Tag3 Tag4 Tag5".Split(' ').Select(n => new System.Xml.Linq.XElement(n, ""))))).Save(export);
                action();
            }
            finally
            {
                restore();
                psCommon.registry.psPlacementOptionSet(option);
                if (savedExport != null) File.WriteAllBytes(export, savedExport); else File.Delete(export);
            }
        }

        // PSSymbolsActive.ini made for the run with the catalog's enterprise (ACM) the one active, and put back after it.
        static void WithActiveAcme(Action action)
        {
            string ini = psCommon.Methods.psSymbolsActivePathFilename;
            byte[] saved = File.Exists(ini) ? File.ReadAllBytes(ini) : null;
            try
            {
                Directory.CreateDirectory(psCommon.Methods.roamingFolder);
                File.WriteAllText(ini, "[Active Enterprises]\r\n1=ACM - Acme\r\nNumEntries=1\r\n");
                action();
            }
            finally { if (saved != null) File.WriteAllBytes(ini, saved); else File.Delete(ini); }
        }

        // Runs, in the host, the method a licence-gated command calls once its check passes (BehindTheCheck), with the
        // lines that answer its prompts and forms.
        static string Behind(string drawing, string method, params string[] answers)
        {
            return Run(drawing, new[] { "NETLOAD " + typeof(BehindTheCheck).Assembly.Location, "prideRaBehindTheCheck", method }.Concat(answers).ToArray());
        }

        // PSREOPT: the symbol is priced and re-optioned through the catalog reader (its options dialog accepted); the
        // options attribute keeps the catalog's F2 and loses X9, which the catalog does not have. It starts no insertion:
        // the next point places no part.
        [Fact]
        public void PsReoptReoptionsThroughTheCatalogReader()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F2\\X9");
            WithCatalog(() => Behind(drawing, "PsReopt.PsReoptBlock", desks[0], "click acceptButton", "50,50"));
            Assert.Equal("\\,\\F2", Att(desks[0], "PSON"));
            Assert.Equal("\\,\\F2\\X9", Att(desks[1], "PSON"));
            Assert.Equal(new[] { "DESK", "DESK" }, BlockNames());
            // Then a symbol without a catalog code keeps its options: the part of the run before is not written onto it.
            drawing = Drawing(out desks, out text, "ED-100", "", "ACM", "\\,\\X9");
            WithCatalog(() => Behind(drawing, "PsReopt.PsReoptBlock", desks[0]));
            Assert.Equal("\\,\\X9", Att(desks[0], "PSON"));
        }

        // EQC: both symbols priced into the spec file as one line (quantity 2, 500.00 + F1 10.00); the tag edited in
        // DisplayFromDB's grid is written back to the spec file and to both symbols' attributes.
        [Fact]
        public void EqcPricesIntoTheSpecFileAndWritesGridEditsBack()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1");
            WithCatalog(() => Behind(drawing, "LoadXDataToPS.SelectXData", desks[0] + " " + desks[1], "set dgvItems[0,6] B7", "click btnUpdate"));
            Assert.Equal("B7", Att(desks[0], "TAG1"));
            Assert.Equal("B7", Att(desks[1], "TAG1"));
            using (var c = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.GetTempPath() + "SimpleDataBase.pmx;Password=<db-password>"))
            using (var cmd = new System.Data.SQLite.SQLiteCommand("SELECT PART_NUM || ' ' || QTY || ' ' || LIST_PRICE || ' ' || LIST_PRICE_EXT || ' ' || TAG1 FROM ITEM_DATA", c))
            {
                c.Open();
                Assert.Equal("ED-100 2.0 510.0 1020.0 B7", cmd.ExecuteScalar());
            }
        }

        // EQC of one symbol whose quantity attribute is 2: its line in the spec file is 2 at twice the unit price; EQC of both
        // such symbols adds the second one's 2 to that line.
        [Fact]
        public void EqcPricesTheSymbolsQuantity()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1", quantity: "2");
            WithCatalog(() => Behind(drawing, "LoadXDataToPS.SelectXData", desks[0], "close"));
            using (var c = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.GetTempPath() + "SimpleDataBase.pmx;Password=<db-password>"))
            using (var cmd = new System.Data.SQLite.SQLiteCommand("SELECT PART_NUM || ' ' || QTY || ' ' || LIST_PRICE || ' ' || LIST_PRICE_EXT FROM ITEM_DATA", c))
            {
                c.Open();
                Assert.Equal("ED-100 2.0 510.0 1020.0", cmd.ExecuteScalar());
                c.Close();
                WithCatalog(() => Behind(drawing, "LoadXDataToPS.SelectXData", desks[0] + " " + desks[1], "close"));
                c.Open();
                Assert.Equal("ED-100 4.0 510.0 2040.0", cmd.ExecuteScalar());
            }
        }

        // oemPn's part-number dialog (its work past the licence check) finds the part typed in the catalog and places it at
        // the picked point; SXD writes that part's XData (as the search leaves it in insertPn, priced through the catalog
        // reader) onto the picked symbol; GXD prints it; DXD puts it in its table (of a selection with a symbol without XData too),
        // and the part number edited in its grid is written back to the XData; a second DXD makes its table again.
        [Fact]
        public void SxdGxdDxdSetPrintAndEditXData()
        {
            string data = Path.Combine(Path.GetTempPath(), "prideRaEdit-" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(data, "[TST:ED-100]\nPD=Work desk\nPL=1200.00\nEC=ACM\n");
            Environment.SetEnvironmentVariable("PS_CATALOG_DATA", data);
            string drawing = Drawing(out string[] desks, out string text), output = null;
            try
            {
                WithActiveAcme(() => WithCatalog(() =>
                {
                    prideRa.Tests.PrideRaHost.PaletteSearchingByPartNumber();
                    output = Behind(drawing, "OemPn.oemPnMethod", "set cmboxPartNumber ED-100", "click btnPlace", "click acceptButton", "50,60", "", "",
                        "SXD", desks[0], "GXD", desks[0], "DXD", desks[1] + " " + desks[0], "set dataGridView1[0,3] NEWPN", "click btnSave", "DXD", desks[0], "close");
                }));
                ResultBuffer rb = Open<BlockReference>(desks[0]).GetXDataForApplication("XData");
                Assert.Equal(new object[] { "XData", "TC100", "TC100_3D", "NEWPN" }, rb.AsArray().Take(4).Select(v => v.Value));
                Assert.Equal("Work desk", rb.AsArray()[16].Value);
            }
            finally { Environment.SetEnvironmentVariable("PS_CATALOG_DATA", null); insertPn.crossRefValues = null; }
            Assert.Equal(new Point3d(50, 60, 0), ModelSpace<BlockReference>().Single(b => b.Name == "TC100").Position);
            Assert.Contains(" 3 ED-100", output);
            Assert.Contains(" 19 ACM", output);
            Assert.DoesNotContain("Exception", output);
        }

        // DXD whose selection is cancelled shows an empty grid; its Save closes it without an error.
        [Fact]
        public void DxdCancelledThenSavedClosesQuietly()
        {
            Assert.DoesNotContain("Exception", Run(null, "DXD", "(command)", "click btnSave"));
        }

        // oemPn stops at the licence check from the host. Past it, its dialog asks of a part number that is not in the
        // catalog whether to search with a wild card; answered No, the dialog stays, and its Cancel places nothing.
        [Fact]
        public void OemPnAsksOfAPartNotFoundAndCancelPlacesNothing()
        {
            string drawing = Drawing(out string[] desks, out string text), output = null;
            var before = Commands.login;
            string stop = Run(drawing, "oemPn", "close");
            AwaitSignIn(before, Commands.login);
            WithActiveAcme(() => WithCatalog(() => output = Behind(drawing, "OemPn.oemPnMethod", "set cmboxPartNumber NOPE-9", "click btnPlace", "click No", "click btnCancel")));
            Assert.Contains("User is not authorized", stop);
            Assert.Contains("Part Number NOPE-9 was not found in all active manufactures", output);
            Assert.DoesNotContain("Unknown command", output);
            Assert.Equal(new[] { "DESK", "DESK" }, BlockNames());
        }

        // catalogReader stops at the licence check from the host. Past it, the native catalog reader (whose stand-in has no
        // browser) answers the empty part number it is handed with "select a part number", and the launcher falls back to
        // the part-number command pn, which stops at the check in turn.
        [Fact]
        public void CatalogReaderFallsBackToPn()
        {
            string drawing = Drawing(out string[] desks, out string text), ini = psCommon.Methods.psPlaceAPathFilename, stop, output;
            byte[] saved = File.Exists(ini) ? File.ReadAllBytes(ini) : null;
            try
            {
                Directory.CreateDirectory(psCommon.Methods.roamingFolder);
                new Common.IniFile(ini).WriteString("PSPlace", "ActiveMfg", "ACM");   // the reader asks for an active enterprise first
                var before = Commands.login;
                stop = Run(drawing, "catalogReader", "close");
                AwaitSignIn(before, Commands.login);
                before = Commands.login;
                output = Behind(drawing, "CatalogReader.catalogReaderMethod", "close");
                AwaitSignIn(before, Commands.login);
            }
            finally { if (saved != null) File.WriteAllBytes(ini, saved); else File.Delete(ini); }
            Assert.Contains("User is not authorized", stop);
            Assert.Contains("Command: pn", output);
            Assert.Contains("User is not authorized", output);
        }

        // Sets the options (PSON) of the symbol with the given handle in the saved drawing.
        static void SetOptions(string drawing, string handle, string options)
        {
            using (var db = new Database(false, true))
            {
                db.ReadDwgFile(drawing, FileOpenMode.OpenForReadAndAllShare, false, null);
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var br = (BlockReference)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0), OpenMode.ForRead);
                    psAcCommon.Methods.setOptionAttributeValues(tr, br, options);
                    tr.Commit();
                }
                db.SaveAs(drawing, DwgVersion.Current);
            }
        }

        // optionCopy: the picked symbol's options (F2) are copied onto every symbol of the drawing (optionCopyForm's choice,
        // kept in the registry); optionCopyClearRegistry removes the kept choices.
        [Fact]
        public void OptionCopyCopiesOptionsAndClearRegistryForgetsTheChoices()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F2");
            SetOptions(drawing, desks[1], "\\,\\F1");
            WithCatalog(() => Behind(drawing, "OptionCopy.optionCopyMethod", desks[0], "set rdBtnEntireDrawing true", "click btnApply"));
            Assert.Equal("\\,\\F2", Att(desks[1], "PSON"));
            Assert.Equal(1, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(OptionCopy.regFolder).GetValue("rdBtnEntireDrawing"));
            Run(drawing, "optionCopyClearRegistry");
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(OptionCopy.regFolder).GetValue("rdBtnEntireDrawing"));
        }

        // optionCopy to a picked target part: the picked symbol's part (TC-200) is the target that the form shows and applies
        // to; the source's other symbol (ED-100) keeps its options.
        [Fact]
        public void OptionCopyAppliesToThePickedTargetPart()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1", "TC-200");
            SetOptions(drawing, desks[0], "\\,\\F2");
            try
            {
                WithCatalog(() => Behind(drawing, "OptionCopy.optionCopyMethod", desks[0], "set chkBxPartNumberTo true", "click btnPartNumber", desks[2],
                    "set rdBtnEntireDrawing true", "click btnApply"));
            }
            finally { OptionCopy.selectedPartPn = null; }
            Assert.Equal(("\\,\\F1", "\\,\\F2"), (Att(desks[1], "PSON"), Att(desks[2], "PSON")));
        }

        // optionView: optionViewForm's edits of the picked symbol (tag 1, options, rotation, scale) are written to it; the
        // form shows again until cancelled.
        [Fact]
        public void OptionViewWritesTheFormsEdits()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1");
            WithCatalog(() => Behind(drawing, "OptionView.optionViewMethod", desks[0], "set txtbxTag1 C3", "set txtbxOptions \\,\\F2",
                "set txtbxRotation 90", "set txtbxScale 2", "click btnOK", "click btnCancel"));
            var br = Open<BlockReference>(desks[0]);
            Assert.Equal((Math.Round(Math.PI / 2, 9), 2.0), (Math.Round(br.Rotation, 9), br.ScaleFactors.X));
            Assert.Equal(("C3", "\\,\\F2"), (Att(desks[0], "TAG1"), Att(desks[0], "PSON")));
            Assert.Equal("A", Att(desks[1], "TAG1"));
        }

        // replaceBlock: every DESK-1 symbol is replaced with the TABLE symbol picked in the drawing (replaceBlockForm, the
        // "this drawing" tab).
        [Fact]
        public void ReplaceBlockReplacesSymbolsWithABlockOfTheDrawing()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1", "TC-200");
            WithCatalog(() => Behind(drawing, "ReplaceBlock.replaceBlockMethod", "click btnSelect", desks[0], "click tabFromThisDwg",
                "set rdBtnThisSelect true", "click btnThisSelect", desks[2], "click btnApplyAll"));
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                var names = ms.Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<BlockReference>().Select(b => b.Name).ToArray();
                Assert.Equal(new[] { "TABLE", "TABLE", "TABLE" }, names.OrderBy(n => n));
            }
        }

        // replaceBlock, the catalog reader tab: ED-100 picked in the form's catalog reader (CPATForm) replaces every TC-200
        // symbol with ED-100's block TC100. It leaves insertPn set to repeat its insertion: the flags are put back.
        [Fact]
        public void ReplaceBlockReplacesSymbolsWithACatalogPart()
        {
            string drawing = Drawing(out string[] desks, out string text, "TC-200", "TST", "ACM", "");
            var flags = (insertPn.repeat, insertPn.skipInserting, insertPn.skipRotating);
            try
            {
                WithCatalog(() => Behind(drawing, "ReplaceBlock.replaceBlockMethod", "click btnSelect", desks[0], "click tabCatalogReader", "click btnCatalogReader",
                    "dclick EnterpriseTreeView Acme", "dclick EnterpriseTreeView TST", "dclick EnterpriseTreeView Seating", "dclick EnterpriseTreeView Task",
                    "dclick EnterpriseTreeView ED-100", "click acceptButton", "click btnApplyAll"));
            }
            finally
            {
                (insertPn.repeat, insertPn.skipInserting, insertPn.skipRotating) = flags;
                prideRa.Tests.PrideRaHost.NewCatalogPalette();
            }
            BlockReference[] symbols = ModelSpace<BlockReference>();
            Assert.Equal(new[] { "TC100", "TC100" }, symbols.Select(b => b.Name));
            Assert.Equal("ED-100", Att(symbols[0].Handle.ToString(), "PSPN"));
        }

        // replaceBlock, a part number searched on the catalog reader tab: ED-100 replaces every TC-200 symbol, and a part
        // placed from the catalog palette afterwards is shown.
        [Fact]
        public void ReplaceBlockWithASearchedPartLeavesLaterPartsShown()
        {
            string drawing = Drawing(out string[] desks, out string text, "TC-200", "TST", "ACM", "");
            var flags = (insertPn.repeat, insertPn.skipInserting, insertPn.skipRotating);
            try
            {
                WithCatalog(() =>
                {
                    prideRa.Tests.PrideRaHost.PaletteSearchingByPartNumber();
                    Behind(drawing, "ReplaceBlock.replaceBlockMethod", "click btnSelect", desks[0], "click tabCatalogReader", "set rdBtnCREnter true",
                        "set cmboxPartNumber ED-100", "click btnSearch", "click acceptButton", "click btnApplyAll", "dclick EnterpriseTreeView Acme",
                        "dclick EnterpriseTreeView TST", "dclick EnterpriseTreeView Seating", "dclick EnterpriseTreeView Task", "dclick EnterpriseTreeView ED-100",
                        "click acceptButton", "50,60", "");
                });
            }
            finally
            {
                (insertPn.repeat, insertPn.skipInserting, insertPn.skipRotating) = flags;
                prideRa.Tests.PrideRaHost.NewCatalogPalette();
                Common.Methods.saveLast(ReplaceBlock.regFolder, "crSelectionMethod", "reader");   // the form's kept choice, as the other cases take it
            }
            Assert.Equal(new[] { ("TC100", true), ("TC100", true), ("TC100", true) }, ModelSpace<BlockReference>().Select(b => (b.Name, b.Visible)));
        }

        // thruView hides the picked symbol behind a see-through copy (material psClear); ThruViewSettings sets the
        // material's opacity from its slider; thruView-Restore removes the copies and shows the symbol again.
        [Fact]
        public void ThruViewSettingsAndRestore()
        {
            string drawing = Drawing(out string[] desks, out string text);
            Run(drawing, "thruView", desks[0], "", "ThruViewSettings", "set trkBrOpacity 40", "click btnOK");
            Assert.False(Open<BlockReference>(desks[0]).Visible);
            Assert.Contains("DESK-PsWoAttsAndPnts", BlockNames());
            Assert.Equal(0.4, Open<Material>(ThruView.zzGetMaterialID("psClear").Handle.ToString()).Opacity.Percentage, 6);
            // A reflectivity of 0 is set and shown again.
            Run(drawing, "thruView", desks[0], "", "ThruViewSettings", "set trkBrReflectivity 0", "click btnOK", "ThruViewSettings", "set trkBrOpacity 30", "click btnOK");
            Assert.Equal(0, Open<Material>(ThruView.zzGetMaterialID("psClear").Handle.ToString()).Reflectivity);
            Assert.Equal(0.3, Open<Material>(ThruView.zzGetMaterialID("psClear").Handle.ToString()).Opacity.Percentage, 6);
            Run(drawing, "thruView", desks[0], "", "thruView-Restore");
            Assert.True(Open<BlockReference>(desks[0]).Visible);
            Assert.DoesNotContain("DESK-PsWoAttsAndPnts", BlockNames());
        }

        // psDowngradeDwg puts each symbol's 2D block in its place on the 2D layer; manage2d3dLayers, in plan view, thaws
        // the 2D layer and freezes the 3D one. With 2D/3D placement a change to the plan view does the same through the
        // system variable event, which the plug-in's start and addSysVarAppEvent add; once removeSysVarAppEvent has taken
        // both away it does not (the start's one is put back at the end).
        [Fact]
        public void Manage2d3dLayersDowngradeAndSysVarEvents()
        {
            string drawing = Drawing(out string[] desks, out string text);
            TwoLayers(drawing);
            Run(drawing, "psDowngradeDwg", "manage2d3dLayers");
            Assert.Equal(new[] { "ps2D", "ps2D" }, ModelSpace<BlockReference>().Select(b => b.Layer));
            Assert.Equal((false, true), (Layer("ps2D").IsFrozen, Layer("ps3D").IsFrozen));
            string option = psCommon.registry.psPlacementOptionGet();
            try
            {
                psCommon.registry.psPlacementOptionSet("2D3D");
                foreach (bool added in new[] { true, false })
                {
                    drawing = Drawing(out desks, out text);
                    TwoLayers(drawing);
                    string[] events = added ? new[] { "addSysVarAppEvent" } : new[] { "removeSysVarAppEvent", "removeSysVarAppEvent" };
                    Run(drawing, events.Concat(new[] { "VPOINT", "1,-1,1", "PLAN", "" }).ToArray());
                    Assert.Equal(added, !Layer("ps2D").IsFrozen);
                }
            }
            finally { psCommon.registry.psPlacementOptionSet(option); Run(null, "addSysVarAppEvent"); }
        }

        // Saves the drawing with the 2D layer (frozen) and the 3D layer.
        static void TwoLayers(string drawing)
        {
            using (var db = new Database(false, true))
            {
                db.ReadDwgFile(drawing, FileOpenMode.OpenForReadAndAllShare, false, null);
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                    foreach (string name in new[] { "ps2D", "ps3D" })
                    {
                        var layer = new LayerTableRecord { Name = name, IsFrozen = name == "ps2D" };
                        lt.Add(layer); tr.AddNewlyCreatedDBObject(layer, true);
                    }
                    tr.Commit();
                }
                db.SaveAs(drawing, DwgVersion.Current);
            }
        }

        static LayerTableRecord Layer(string name)
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                return lt.Has(name) ? (LayerTableRecord)tr.GetObject(lt[name], OpenMode.ForRead) : null;
            }
        }

        static T[] ModelSpace<T>() where T : Entity
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                return ms.Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<T>().ToArray();
            }
        }

        static string[] BlockNames() => ModelSpace<BlockReference>().Select(b => b.Name).ToArray();

        // ps2dTo3d makes each wall of an L (two walls drawn with dordeLin's psDrawWalls) a solid of its length, width and
        // height, standing on the floor, and unites them (the solid united into the other is erased); psSolidToMesh
        // covers the picked solid with faces.
        [Fact]
        public void Ps2dTo3dAndSolidToMesh()
        {
            Run(null, "NETLOAD " + typeof(dordeLin.Methods).Assembly.Location, "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "0,0", "100,0", "100,100", "",
                "ps2dTo3d", "psSolidToMesh", "last");
            Solid3d[] solids = ModelSpace<Solid3d>();
            Assert.Single(solids);
            Extents3d wall = solids[0].GeometricExtents;
            Assert.Equal((0.0, -4.5, 0.0, 104.5, 100.0, dordeLin.Methods.getWallHeight(ModelSpace<Line>()[0].ObjectId)),
                (Math.Round(wall.MinPoint.X, 9) + 0, Math.Round(wall.MinPoint.Y, 9), Math.Round(wall.MinPoint.Z, 9) + 0, Math.Round(wall.MaxPoint.X, 9), Math.Round(wall.MaxPoint.Y, 9), Math.Round(wall.MaxPoint.Z, 9)));
            Face[] faces = ModelSpace<Face>();
            Assert.NotEmpty(faces);
            Assert.Equal(wall.MaxPoint.Z, faces.Max(f => Enumerable.Range(0, 4).Max(i => f.GetVertexAt((short)i).Z)));
        }

        // tagBySelection writes the ticked tag value of the form into the picked symbols only.
        [Fact]
        public void TagBySelectionWritesTheTickedTag()
        {
            Run(Drawing(out string[] desks, out string text), "tagBySelection", "set chkbxTag1 true", "set cmbbxTag1 B7", "click grphbtnApply", desks[1], "");
            Assert.Equal(("A", "B7"), (Att(desks[0], "TAG1"), Att(desks[1], "TAG1")));
        }

        // 2DTO3D swaps the symbols for their part's 3D block (placement 3D, chosen in psPreferences), 3DTO2D swaps those for
        // the part's 2D block (placement 2D), each block built from the catalog's DXF drawing, at the symbol's place.
        [Fact]
        public void Convert2DTo3DAndBack()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1"), in3d = drawing + ".3d.dwg";
            string option = psCommon.registry.psPlacementOptionGet();
            string[] to3d = null;
            string load = "NETLOAD " + typeof(BehindTheCheck).Assembly.Location, behind = "prideRaBehindTheCheck";
            try
            {
                WithCatalog(() =>
                {
                    Run(drawing, "psPreferences", "set rdBtn3d true", "click btnApply", load, behind, "Convert2DTo3D.Converting2DTo3D", desks[0] + " " + desks[1], "click No", "click Yes",
                        "SAVEAS", in3d);
                    to3d = BlockNames();
                    Run(in3d, "psPreferences", "set rdBtn2d true", "click btnApply", load, behind, "Convert3DTo2D.Converting3DTo2D",
                        string.Join(" ", ModelSpace<BlockReference>().Select(b => b.Handle.ToString())), "click No", "click Yes");
                }, drawings: true);
            }
            finally { psCommon.registry.psPlacementOptionSet(option); }
            Assert.Equal(new[] { "TC100_3D-3", "TC100_3D-3" }, to3d);
            Assert.Equal(new[] { "TC100", "TC100" }, BlockNames());
            Assert.Equal(new Scale3d(1), ModelSpace<BlockReference>()[1].ScaleFactors);
        }

        // 3DTO2D passes over what carries no part XData (a text, a symbol left in 2D) and swaps the 3D symbol for its 2D
        // block, both on a copy moved by the picked points and in place.
        [Fact]
        public void Convert3DTo2DPassesOverWhatHasNoPartXData()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1"), option = psCommon.registry.psPlacementOptionGet();
            try
            {
                WithCatalog(() =>
                {
                    Run(drawing, "psPreferences", "set rdBtn3d true", "click btnApply", "NETLOAD " + typeof(BehindTheCheck).Assembly.Location, "prideRaBehindTheCheck",
                        "Convert2DTo3D.Converting2DTo3D", desks[0], "click No", "click Yes", "SAVEAS", drawing);
                    string picked = text + " " + desks[1] + " " + ModelSpace<BlockReference>().Single(b => b.Name.EndsWith("-3")).Handle;
                    Run(drawing, "psPreferences", "set rdBtn2d true", "click btnApply", "NETLOAD " + typeof(BehindTheCheck).Assembly.Location, "prideRaBehindTheCheck",
                        "Convert3DTo2D.Converting3DTo2D", picked, "click Yes", "0,0", "0,100", "prideRaBehindTheCheck", "Convert3DTo2D.Converting3DTo2D", picked, "click No", "click Yes");
                });
            }
            finally { psCommon.registry.psPlacementOptionSet(option); }
            Assert.Equal(new[] { "DESK", "DESK", "TC100", "TC100" }, BlockNames().OrderBy(n => n));
        }

        // 2DTO3D of a part whose 3D drawing has gone from the catalog, after a SIFTODWG (its work past the check) placed a part
        // in 2D in another drawing twice (its block there the second time), and after a 2DTO3D of another part (TC-200, its 3D block built from the drawings the
        // catalog reader's export names), builds no 3D block from a file fetched before it: the not-found path runs each
        // time and the symbol stays.
        [Fact]
        public void Convert2DTo3DWithoutTheParts3dDrawingBuildsNoBlock()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1", "TC-200"), after2d = "", after3d = "";
            string option = psCommon.registry.psPlacementOptionGet(), sif = drawing + ".sif";
            File.WriteAllLines(sif, new[] { "PN=ED-100", "MC=TST", "QT=1" });
            Autodesk.AutoCAD.Internal.Utils.AddCommand("prideRa tests", "SIFTODWG-PASSED", "SIFTODWG-PASSED", Autodesk.AutoCAD.Runtime.CommandFlags.Modal, () => new SifToDWG().ShowDialog());
            try
            {
                WithCatalog(() =>
                {
                    string dxf3d = Path.Combine(Mitavan.Lib.PMPointer.GetDataPath(), "1", "Symbols", "3D", "TC100_3D.dxf");
                    string[] place = { "SIFTODWG-PASSED", "click btnBrowse", "file " + sif, "set cmbDistance 100", "click btnOK", "100,100", "close" };
                    Run(null, place.Concat(place).ToArray());
                    File.Move(dxf3d, dxf3d + ".gone");
                    after2d = Run(drawing, "psPreferences", "set rdBtn3d true", "click btnApply", "NETLOAD " + typeof(BehindTheCheck).Assembly.Location, "prideRaBehindTheCheck",
                        "Convert2DTo3D.Converting2DTo3D", desks[0], "click No", "click Yes", "close", "close", "SAVEAS", drawing);
                    File.Move(dxf3d + ".gone", dxf3d);
                    Behind(drawing, "Convert2DTo3D.Converting2DTo3D", desks[2], "click No", "click Yes", "SAVEAS", drawing);
                    File.Delete(dxf3d);
                    after3d = Behind(drawing, "Convert2DTo3D.Converting2DTo3D", desks[0], "click No", "click Yes", "close", "close");
                }, sql: "; UPDATE PART_INFO SET DWG_2D = 'TC100' WHERE PART_NUM = 'TC-200'");
            }
            finally { psCommon.registry.psPlacementOptionSet(option); }
            Assert.All(new[] { after2d, after3d }, output => Assert.Contains("Block not found.", output));
            Assert.DoesNotContain("Error:", after3d);
            Assert.Equal(new[] { "DESK", "DESK", "TC200-3" }, BlockNames());
        }

        // After an optionView (cancelled), a finished 2DTO3D (three symbols of ED-100 and TC-200) and 3DTO2D, a part picked in
        // the catalog palette is placed once: these start no insertion and leave the palette's one handler on the catalog
        // reader. The palette, shown on this run's data, is made afresh.
        [Fact]
        public void APalettePickAfterTheConversionsPlacesOnePart()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1", "TC-200"), output = "";
            WithCatalog(() =>
            {
                output += Behind(drawing, "OptionView.optionViewMethod", desks[0], "click btnCancel");
                output += Behind(drawing, "Convert2DTo3D.Converting2DTo3D", string.Join(" ", desks), "click No", "click Yes", "SAVEAS", drawing);
                string symbols3d = string.Join(" ", ModelSpace<BlockReference>().Where(b => b.Name.EndsWith("-3")).Select(b => b.Handle.ToString()));
                output += Behind(drawing, "Convert3DTo2D.Converting3DTo2D", symbols3d, "click No", "click Yes");
                prideRa.Tests.PrideRaHost.Call("CatalogPalette", "CreateCatalogPalette");
                output += Run(null, "dclick EnterpriseTreeView Acme", "dclick EnterpriseTreeView TST", "dclick EnterpriseTreeView Seating", "dclick EnterpriseTreeView Task",
                    "dclick EnterpriseTreeView ED-100", "click acceptButton", "50,60", "50,70", "");
                prideRa.Tests.PrideRaHost.NewCatalogPalette();
            });
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "InsBlk"));
            Assert.Equal(new[] { new Point3d(50, 60, 0) }, ModelSpace<BlockReference>().Select(b => b.Position));
        }

        // psUpgradeDwg replaces the picked symbol with its part's 2D block from the catalog (TC100, with the part number),
        // the other symbol stays; the catalog's enterprise is the active one of PSSymbolsActive.ini, made for the run.
        // It leaves insertPn's flags set to insert without prompting (a later insertion from the catalog would then repeat
        // without end) and its handlers on the catalog palette: the flags are put back, the palette made afresh, the ini restored.
        [Fact]
        public void PsUpgradeDwgReplacesTheSymbolWithThePartsBlock()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1");
            var flags = (insertPn.repeat, insertPn.skipInserting, insertPn.skipRotating);
            try
            {
                WithActiveAcme(() => WithCatalog(() =>
                {
                    prideRa.Tests.PrideRaHost.PaletteSearchingByPartNumber();
                    Behind(drawing, "PsUpgradeDwg.psUpgradeDwgMethod", desks[0], "");
                }));
            }
            finally
            {
                (insertPn.repeat, insertPn.skipInserting, insertPn.skipRotating) = flags;
                prideRa.Tests.PrideRaHost.NewCatalogPalette();
            }
            BlockReference[] symbols = ModelSpace<BlockReference>();
            Assert.Equal(new[] { "DESK", "TC100" }, symbols.Select(b => b.Name).OrderBy(n => n));
            Assert.Equal("ED-100", Att(symbols.Single(b => b.Name == "TC100").Handle.ToString(), "PSPN"));
            Assert.Equal("A", Att(desks[1], "TAG1"));
            // A drawing without symbols ends it at once with its running flag put back, so the catalog palette inserts again.
            try { WithActiveAcme(() => Behind(null, "PsUpgradeDwg.psUpgradeDwgMethod")); }
            finally { prideRa.Tests.PrideRaHost.NewCatalogPalette(); }
            Assert.False((bool)typeof(prideRa.Commands).Assembly.GetType("prideRa.PsUpgradeDwg").GetField("runPsUpgradeDWG").GetValue(null));
        }

        static string AttId(string handle, string tag)
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var br = (BlockReference)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0), OpenMode.ForRead);
                return br.AttributeCollection.Cast<ObjectId>().First(i => ((AttributeReference)tr.GetObject(i, OpenMode.ForRead)).Tag == tag).Handle.ToString();
            }
        }

        // replaceBlock, the "this drawing" tab: the replace-with labels show the part picked (TC-200, a stool), not the
        // selected symbol's (ED-100, a task chair), looked up last. The form's label is read while the form waits for a line.
        [Fact]
        public void ReplaceBlockLabelsThePartPickedInTheDrawing()
        {
            string drawing = Drawing(out string[] desks, out string text, "ED-100", "TST", "ACM", "\\,\\F1", "TC-200");
            string shown = null;
            EventHandler look = (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.OfType<replaceBlockForm>()) shown = f.Controls.Find("lblReplaceWithDescriptionValue", true)[0].Text; };
            System.Windows.Forms.Application.Idle += look;
            try
            {
                WithCatalog(() => Behind(drawing, "ReplaceBlock.replaceBlockMethod", "click btnSelect", desks[0], "click tabFromThisDwg",
                    "set rdBtnThisSelect true", "click btnThisSelect", desks[2], "set rdBtnThisSelect true", "close"));
            }
            finally { System.Windows.Forms.Application.Idle -= look; }
            Assert.Equal("Stool", shown);
        }
    }
}
