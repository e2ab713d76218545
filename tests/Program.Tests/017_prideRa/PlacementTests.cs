using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Utils = Autodesk.AutoCAD.Internal.Utils;
using Xunit;

namespace prideRa.Tests
{
    // Placing catalog parts: the catalog data of 008's tests (enterprise Acme, id 1, code ACM) with its catalog named TST and
    // its part TC-200 named NSAMF1FP (the part OUT places), whose symbol NSAMF1FP.dxf stands in the enterprise's Symbols\2D
    // and Symbols\3D folders, and TC-100 named NOPE-2, whose symbol NOPE is in neither; the 2D placement option.
    [Collection("AutoCAD host")]
    public class PlacementTests : IDisposable
    {
        readonly Action restore;
        readonly string placement = psCommon.registry.psPlacementOptionGet();
        readonly string dir = Path.Combine(Path.GetTempPath(), "prideRa-catalog-" + Guid.NewGuid().ToString("N"));

        public PlacementTests()
        {
            restore = PrideRaHost.TstCatalog(dir, "UPDATE PART_INFO SET PART_NUM = 'NSAMF1FP', DWG_2D = 'NSAMF1FP', DWG_3D = 'NSAMF1FP' WHERE PART_NUM = 'TC-200'; UPDATE PART_INFO SET PART_NUM = 'NOPE-2', DWG_2D = 'NOPE', DWG_3D = 'NOPE' WHERE PART_NUM = 'TC-100'");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    var edge = new Line(Point3d.Origin, new Point3d(24, 0, 0));
                    ms.AppendEntity(edge); tr.AddNewlyCreatedDBObject(edge, true);
                    foreach (string tag in new[] { "PSPN", "PSMC", "PSEC", "PSON", "DESCRIP", "TAG1" })
                    {
                        var ad = new AttributeDefinition { Tag = tag, TextString = "", Height = 1, Invisible = true };
                        ms.AppendEntity(ad); tr.AddNewlyCreatedDBObject(ad, true);
                    }
                    tr.Commit();
                }
                foreach (string view in new[] { "2D", "3D" })
                {
                    string symbols = Path.Combine(dir, "1", "Symbols", view);
                    Directory.CreateDirectory(symbols);
                    db.DxfOut(Path.Combine(symbols, "NSAMF1FP.dxf"), 8, DwgVersion.Current);
                }
            }
            psCommon.registry.psPlacementOptionSet("2D");
            PrideRaHost.NewCatalogPalette();
        }

        public void Dispose()
        {
            psCommon.registry.psPlacementOptionSet(placement);
            restore();
        }

        // Job 3: the catalog palette (PSPLACE's work past the licence check) hosts the catalog control; a part picked there
        // is fetched by the block downloader and placed by InsBlk: block from the DXF, dragged to the point, turned,
        // part attributes written, the description among them. A cancelled 3DTO2D or 2DTO3D (their work past the check, the
        // selection left empty) leaves placing on.
        [Fact]
        public void APartPickedInThePaletteIsPlaced()
        {
            string behind = "NETLOAD " + typeof(EditTests.BehindTheCheck).Assembly.Location;
            string[] pick = { "dclick EnterpriseTreeView Acme", "dclick EnterpriseTreeView TST", "dclick EnterpriseTreeView Seating",
                "dclick EnterpriseTreeView Task", "dclick EnterpriseTreeView NSAMF1FP", "click acceptButton", "50,60", "50,70", "", "LIST", "last" };
            PrideRaHost.Run(null, "CatInit", behind, "prideRaBehindTheCheck", "Convert3DTo2D.Converting3DTo2D", "");
            PrideRaHost.Call("CatalogPalette", "CreateCatalogPalette");
            string list = PrideRaHost.Run(null, pick);
            Assert.Contains("Block Name: \"NSAMF1FP\"", list);
            Assert.Contains("at point, X=50.0000  Y=60.0000", list);
            Assert.Contains("rotation angle 90.0000", list);
            Assert.Contains("Tag: PSPN   Value: NSAMF1FP", list);
            Assert.Contains("Tag: PSEC   Value: ACM", list);
            Assert.Contains("Tag: DESCRIP   Value: Stool", list);
            Assert.Contains("Block Name: \"NSAMF1FP\"",
                PrideRaHost.Run(null, new[] { behind, "prideRaBehindTheCheck", "Convert2DTo3D.Converting2DTo3D", "" }.Concat(pick).ToArray()));
        }

        // A multi-graphic part (symbols MG2 in 2D, MG3 in 3D, as the catalog's part XML lists them) placed by InsBlk: returns the
        // names of the blocks that each block definition of the drawing references.
        static System.Collections.Generic.Dictionary<string, string[]> PlaceMultiGraphic(string dir, string placement, int times)
        {
            string mg = Path.Combine(dir, "mg");
            Directory.CreateDirectory(mg);
            File.Copy(Path.Combine(dir, "1", "Symbols", "2D", "NSAMF1FP.dxf"), Path.Combine(mg, "MG2.dxf"), true);
            File.Copy(Path.Combine(dir, "1", "Symbols", "3D", "NSAMF1FP.dxf"), Path.Combine(mg, "MG3.dxf"), true);
            CatalogPaletteControl.psPlacementOptionsValue = placement;
            (CatalogPaletteControl.EnterpriseCode, CatalogPaletteControl.CatalogCode, CatalogPaletteControl.PartNumber) = ("ACM", "TST", "MG-1");
            (CatalogPaletteControl.mgSymbol2D, CatalogPaletteControl.mgSymbol3D) = (new[] { "MG2" }, new[] { "MG3" });
            CatalogPaletteControl.mgBlockPath2D = CatalogPaletteControl.mgBlockPath3D = mg;
            CatalogPaletteControl.optionsMG = "F1";
            object info = typeof(Commands).Assembly.GetType("prideRa.ReadXML").GetField("blockInfoXML").GetValue(null);
            info.GetType().GetProperty("MultiGraphicInformationMGType").SetValue(info, "1");
            Utils.AddCommand("prideRa tests", "MG-PLACE", "MG-PLACE", CommandFlags.Modal, () =>
            {
                CatalogPaletteControl.mgBlocksData2D.Add(new CatalogPaletteControl.BlockData { BlockName = "MG2.dxf" });
                CatalogPaletteControl.mgBlocksData3D.Add(new CatalogPaletteControl.BlockData { BlockName = "MG3.dxf" });
                Commands.InsertBlock();
            });
            try { PrideRaHost.Run(null, Enumerable.Range(0, times).SelectMany(i => new[] { "MG-PLACE", "10," + (10 + 50 * i), "", "" }).ToArray()); }
            finally { CatalogPaletteControl.mgSymbol2D = CatalogPaletteControl.mgSymbol3D = new string[0]; }
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return ((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead)).Cast<ObjectId>().Select(id => (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead))
                    .ToDictionary(b => b.Name, b => b.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().Select(r => r.Name).ToArray());
        }

        // Placed 2D3D, the 3D block of a multi-graphic part takes none of the 2D symbols.
        [Fact]
        public void AMultiGraphicPart2D3DKeepsIts2DSymbolsOutOfIts3DBlock()
        {
            Assert.DoesNotContain("MG2.dxf", PlaceMultiGraphic(dir, "2D3D", 1)["MG3.dxf"]);
        }

        // A multi-graphic part placed a second time, its combined block already in the drawing, leaves none of its symbols'
        // references that were inserted to combine it (placed 2D or 2D3D): model space holds the two parts only.
        [Fact]
        public void AMultiGraphicPartPlacedTwiceLeavesNoSymbolReferences()
        {
            Assert.Equal(new[] { "ACM_TST_MG-1_F1", "ACM_TST_MG-1_F1" }, PlaceMultiGraphic(dir, "2D", 2)["*Model_Space"]);
            Assert.Equal(new[] { "ACM_TST_MG-1_F1_-2D3D", "ACM_TST_MG-1_F1_-2D3D" }, PlaceMultiGraphic(dir, "2D3D", 2)["*Model_Space"]);
        }

        // Job 4, PN: the part-number dialog (what PN opens past the check) searches the catalog; the part found is placed.
        [Fact]
        public void PnPlacesThePartNumberTyped()
        {
            Utils.AddCommand("prideRa tests", "PN-PASSED", "PN-PASSED", CommandFlags.Modal, () => new PartPlaceForm().ShowDialog());
            PrideRaHost.PaletteSearchingByPartNumber();
            string list = PrideRaHost.Run(null, "PN-PASSED", "set txtPartNumber NSAMF1FP", "click btnPlace", "click acceptButton", "30,40", "", "", "LIST", "last");
            Assert.Contains("Block Name: \"NSAMF1FP\"", list);
            Assert.Contains("at point, X=30.0000  Y=40.0000", list);
            Assert.Contains("Tag: PSPN   Value: NSAMF1FP", list);
        }

        // Job 4, PNP: the "Part #" palette (what PNP opens past the check) places the part typed there.
        [Fact]
        public void PnpPlacesThePartNumberTypedInThePalette()
        {
            Utils.AddCommand("prideRa tests", "PNP-PASSED", "PNP-PASSED", CommandFlags.Modal, () => PrideRaHost.Call("DragDrop", "DragDropMethod"));
            PrideRaHost.PaletteSearchingByPartNumber();
            string list = PrideRaHost.Run(null, "PNP-PASSED", "set txtPartNumber NSAMF1FP", "click btnPlace", "click acceptButton", "70,80", "", "", "LIST", "last");
            Assert.Contains("Block Name: \"NSAMF1FP\"", list);
            Assert.Contains("at point, X=70.0000  Y=80.0000", list);
        }

        // Job 7, OUT: places its fixed test part (NSAMF1FP of catalog TST) at the origin, turned -90 degrees; a second OUT in
        // an earlier drawing, which already holds the merged block, leaves nothing of its part for this one to merge.
        [Fact]
        public void OutPlacesItsTestPart()
        {
            outPN.lstBlockReferences.Clear();
            PrideRaHost.Run(null, "CatInit", "OUT", "", "OUT", "");
            PrideRaHost.Run(null, "CatInit", "OUT", "");
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                var part = (BlockReference)tr.GetObject(System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<ObjectId>(ms)), OpenMode.ForRead);
                var pieces = new DBObjectCollection();
                part.Explode(pieces);
                Line edge = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<Line>(pieces));
                Assert.Equal(Point3d.Origin, part.Position);
                Assert.True(Math.Abs(edge.EndPoint.X) < 1e-6 && edge.EndPoint.Y < 0);   // the symbol's edge along X, turned -90 degrees
            }
        }

        // SETSCALE's insertion scale is the one placing reads: OUT's part (its 24-long edge), placed afterwards, takes it.
        [Fact]
        public void SetScaleScalesThePartsPlacedAfterwards()
        {
            string ini = psCommon.Methods.psPlaceAPathFilename;
            byte[] saved = File.Exists(ini) ? File.ReadAllBytes(ini) : null;
            outPN.lstBlockReferences.Clear();
            try { PrideRaHost.Run(null, "SETSCALE", "set numericUpDown1 2.5", "click btnSet", "CatInit", "OUT", ""); }
            finally { if (saved != null) File.WriteAllBytes(ini, saved); else File.Delete(ini); }
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                var pieces = new DBObjectCollection();
                ((BlockReference)tr.GetObject(System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<ObjectId>(ms)), OpenMode.ForRead)).Explode(pieces);
                Assert.Equal(60, System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<Line>(pieces)).Length, 6);
            }
        }

        // Job 6, ZXFLOAD: the .zxf dialog (what ZXFLOAD opens past the check) places each part listed at its position and turn,
        // its description written.
        [Fact]
        public void ZxfLoadPlacesThePartsListed()
        {
            string zxf = Path.Combine(dir, "parts.zxf");
            File.WriteAllLines(zxf, new[] { "base NSAMF1FP", "mc TST", "pos 10 20 0", "orient 90", "end", "base NSAMF1FP", "mc TST", "pos 200 0 0", "orient 0", "end" });
            outPN.lstBlockReferences.Clear();
            Utils.AddCommand("prideRa tests", "ZXFLOAD-PASSED", "ZXFLOAD-PASSED", CommandFlags.Modal, () => new zxfPnForm().ShowDialog());
            string list = PrideRaHost.Run(null, "ZXFLOAD-PASSED", "click btnOpenFile", "file " + zxf, "click btnOK", "", "LIST", "all");
            Assert.Contains("at point, X=10.0000  Y=20.0000", list);
            Assert.Contains("at point, X=200.0000  Y=0.0000", list);
            Assert.Contains("Tag: DESCRIP   Value: Stool", list);
        }

        // ZXFLOAD places the file's last part, which ends with its orient line, at its dot-decimal position on a
        // machine whose decimal mark is a comma.
        [Fact]
        public void ZxfLoadPlacesTheLastPartAtItsDotDecimalPosition()
        {
            string zxf = Path.Combine(dir, "last.zxf");
            File.WriteAllLines(zxf, new[] { "base NSAMF1FP", "mc TST", "pos 10.5 20 0", "orient 90" });
            outPN.lstBlockReferences.Clear();
            Utils.AddCommand("prideRa tests", "ZXFLOAD-PASSED", "ZXFLOAD-PASSED", CommandFlags.Modal, () => new zxfPnForm().ShowDialog());
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            string list;
            try { list = PrideRaHost.Run(null, "ZXFLOAD-PASSED", "click btnOpenFile", "file " + zxf, "click btnOK", "", "LIST", "all"); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            Assert.Contains("at point, X=10.5000  Y=20.0000", list);
        }

        // Job 6, SIFTODWG: the .sif dialog (what SIFTODWG opens past the check) places each part as many times as its quantity,
        // in a column from the picked point, and starts no other insertion: the script's next line is a command again; every
        // copy of a part carries its options; a part without a TG= line gets no tag, and none the options of a part without
        // QT= (not placed), before it.
        [Fact]
        public void SifToDwgPlacesThePartsListedWithTheirQuantities()
        {
            string sif = Path.Combine(dir, "parts.sif");
            File.WriteAllLines(sif, new[] { "PN=NSAMF1FP", "MC=TST", "QT=2", "TG=B2", "ON=F1", "PN=NSAMF1FP", "MC=TST", "ON=WAL", "PN=NSAMF1FP", "MC=TST", "QT=1" });
            outPN.lstBlockReferences.Clear();
            Utils.AddCommand("prideRa tests", "SIFTODWG-PASSED", "SIFTODWG-PASSED", CommandFlags.Modal, () => new SifToDWG().ShowDialog());
            string list = PrideRaHost.Run(null, "SIFTODWG-PASSED", "click btnBrowse", "file " + sif, "set chkIncludeQty True", "set cmbDistance 100",
                "set radInsertIntoColumn True", "click btnOK", "5,5", "close", "LIST", "all");
            Assert.Contains("at point, X=5.0000  Y=5.0000", list);
            Assert.Contains("at point, X=5.0000  Y=105.0000", list);
            Assert.Contains("at point, X=5.0000  Y=205.0000", list);
            Assert.Contains("3 found", list);
            Assert.Contains("Tag: TAG1   Value: B2", list);
            int second = list.IndexOf("Y=105.0000"), third = list.IndexOf("Y=205.0000");
            Assert.Contains("Tag: PSON   Value: \\,\\F1\\", list.Substring(second, third - second));
            foreach (string before in new[] { "B2", "\\F1", "WAL" })
                Assert.DoesNotContain(before, list.Substring(third));
        }

        // A ZXFLOAD after a SIFTODWG writes none of the .sif file's tags or options onto its parts.
        [Fact]
        public void ZxfLoadAfterSifToDwgTakesNoneOfItsTags()
        {
            string sif = Path.Combine(dir, "tagged.sif"), zxf = Path.Combine(dir, "untagged.zxf");
            File.WriteAllLines(sif, new[] { "PN=NSAMF1FP", "MC=TST", "QT=2", "TG=B2", "ON=F1" });
            File.WriteAllLines(zxf, new[] { "base NSAMF1FP", "mc TST", "pos 10 20 0", "orient 90", "end", "base NSAMF1FP", "mc TST", "pos 200 0 0", "orient 0", "end" });
            outPN.lstBlockReferences.Clear();
            Utils.AddCommand("prideRa tests", "SIFTODWG-PASSED", "SIFTODWG-PASSED", CommandFlags.Modal, () => new SifToDWG().ShowDialog());
            Utils.AddCommand("prideRa tests", "ZXFLOAD-PASSED", "ZXFLOAD-PASSED", CommandFlags.Modal, () => new zxfPnForm().ShowDialog());
            PrideRaHost.Run(null, "SIFTODWG-PASSED", "click btnBrowse", "file " + sif, "set chkIncludeQty True", "set cmbDistance 100", "click btnOK", "5,5", "close");
            string list = PrideRaHost.Run(null, "ZXFLOAD-PASSED", "click btnOpenFile", "file " + zxf, "click btnOK", "", "LIST", "all");
            Assert.Contains("Tag: DESCRIP   Value: Stool", list);
            Assert.DoesNotContain("Value: B2", list);
            Assert.DoesNotContain("\\F1\\", list);
        }

        // SIFTODWG reads the file to its last line: a one-part file ending with its quantity places the part that many times.
        [Fact]
        public void SifToDwgReadsTheLastLine()
        {
            string sif = Path.Combine(dir, "one.sif");
            File.WriteAllLines(sif, new[] { "PN=NSAMF1FP", "MC=TST", "QT=2" });
            outPN.lstBlockReferences.Clear();
            Utils.AddCommand("prideRa tests", "SIFTODWG-PASSED", "SIFTODWG-PASSED", CommandFlags.Modal, () => new SifToDWG().ShowDialog());
            string list = PrideRaHost.Run(null, "SIFTODWG-PASSED", "click btnBrowse", "file " + sif, "set chkIncludeQty True", "set cmbDistance 100",
                "set radInsertIntoColumn True", "click btnOK", "5,5", "close", "LIST", "all");
            Assert.Contains("2 found", list);
        }

        // A SIFTODWG whose point prompt is cancelled places nothing and leaves placing from the palette on.
        [Fact]
        public void SifToDwgCancelledAtThePointPlacesNothing()
        {
            string sif = Path.Combine(dir, "cancel.sif");
            File.WriteAllLines(sif, new[] { "PN=NSAMF1FP", "MC=TST", "QT=1" });
            Utils.AddCommand("prideRa tests", "SIFTODWG-PASSED", "SIFTODWG-PASSED", CommandFlags.Modal, () => new SifToDWG().ShowDialog());
            PrideRaHost.Run(null, "SIFTODWG-PASSED", "click btnBrowse", "file " + sif, "set cmbDistance 100", "click btnOK", "(command)");
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                Assert.Empty(((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead)).Cast<ObjectId>());
            Assert.False(SifToDWG.runSifToDWG);
        }

        // Each SIFTODWG run names only its own missing parts (NOPE-2, whose symbol is in neither folder), not an earlier
        // command's: after a ZXFLOAD of NOPE-2, a file whose parts are all found completes successfully.
        [Fact]
        public void SifToDwgNamesOnlyItsOwnMissingParts()
        {
            string sif = Path.Combine(dir, "nope.sif"), zxf = Path.Combine(dir, "nope.zxf"), found = Path.Combine(dir, "found.sif");
            File.WriteAllLines(sif, new[] { "PN=NOPE-2", "MC=TST", "QT=1" });
            File.WriteAllLines(zxf, new[] { "base NOPE-2", "mc TST", "pos 0 0 0", "orient 0", "end" });
            File.WriteAllLines(found, new[] { "PN=NSAMF1FP", "MC=TST", "QT=1" });
            Utils.AddCommand("prideRa tests", "SIFTODWG-PASSED", "SIFTODWG-PASSED", CommandFlags.Modal, () => new SifToDWG().ShowDialog());
            Utils.AddCommand("prideRa tests", "ZXFLOAD-PASSED", "ZXFLOAD-PASSED", CommandFlags.Modal, () => new zxfPnForm().ShowDialog());
            CatalogPaletteControl.dxf2dFileInfo = null;   // an earlier test's fetched symbol, which would stand in for NOPE
            PrideRaHost.Run(null, "ZXFLOAD-PASSED", "click btnOpenFile", "file " + zxf, "click btnOK");
            Assert.Contains("Converting completed successfully", PrideRaHost.Run(null, "SIFTODWG-PASSED", "click btnBrowse", "file " + found, "set cmbDistance 100", "click btnOK", "5,5", "close"));
            Assert.Contains("completed with error! NOPE-2, was not found", PrideRaHost.Run(null, "SIFTODWG-PASSED", "click btnBrowse", "file " + sif, "set cmbDistance 100", "click btnOK", "5,5"));
        }
    }
}
