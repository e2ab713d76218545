using System;
using System.Data.SQLite;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Utils = Autodesk.AutoCAD.Internal.Utils;
using Mitavan.Lib;
using Xunit;

namespace prideRa.Tests
{
    // Placing catalog parts: the catalog data of 008's tests (enterprise Acme, id 1; catalog CH; parts TC-100, TC-200) with
    // TC-200's 2D symbol TC200.dxf in the enterprise's Symbols\2D folder; the 2D placement option.
    [Collection("AutoCAD host")]
    public class PlacementTests : IDisposable
    {
        readonly string oldData = PMPointer.GetDataPath();
        readonly string active = PMPointer.GetCatalogsActivePath();
        readonly byte[] savedActive;
        readonly string placement = psCommon.registry.psPlacementOptionGet();
        readonly string dir = Path.Combine(Path.GetTempPath(), "prideRa-catalog-" + Guid.NewGuid().ToString("N"));

        public PlacementTests()
        {
            savedActive = File.Exists(active) ? File.ReadAllBytes(active) : null;
            Directory.CreateDirectory(dir);
            Program.Tests.EnterpriseManagerControl.CatalogData.Make(dir);
            using (var c = new SQLiteConnection("Data Source=" + Path.Combine(dir, "1", "Catalogs", "10.db") + ";Password=CATALOG_DB_PASSWORD"))
            {
                c.Open();
                using (var cmd = new SQLiteCommand("UPDATE PART_INFO SET DWG_2D = 'TC200' WHERE PART_NUM = 'TC-200'", c)) cmd.ExecuteNonQuery();
            }
            string symbols = Path.Combine(dir, "1", "Symbols", "2D");
            Directory.CreateDirectory(symbols);
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    var edge = new Line(Point3d.Origin, new Point3d(24, 0, 0));
                    ms.AppendEntity(edge); tr.AddNewlyCreatedDBObject(edge, true);
                    foreach (string tag in new[] { "PSPN", "PSMC", "PSEC", "PSON" })
                    {
                        var ad = new AttributeDefinition { Tag = tag, TextString = "", Height = 1, Invisible = true };
                        ms.AppendEntity(ad); tr.AddNewlyCreatedDBObject(ad, true);
                    }
                    tr.Commit();
                }
                db.DxfOut(Path.Combine(symbols, "TC200.dxf"), 8, DwgVersion.Current);
            }
            PMPointer.SaveDataPath(dir);
            psCommon.registry.psPlacementOptionSet("2D");
        }

        public void Dispose()
        {
            psCommon.registry.psPlacementOptionSet(placement);
            PMPointer.SaveDataPath(oldData);
            if (savedActive != null) File.WriteAllBytes(active, savedActive); else File.Delete(active);
        }

        // Job 3: the catalog palette (PSPLACE's work past the licence check) hosts the catalog control; a part picked there
        // is fetched by the block downloader and placed by InsBlk: block from the DXF, dragged to the point, turned,
        // part attributes written.
        [Fact]
        public void APartPickedInThePaletteIsPlaced()
        {
            PrideRaHost.Run(null, "CatInit");
            PrideRaHost.Call("CatalogPalette", "CreateCatalogPalette");
            string list = PrideRaHost.Run(null, "dblclick EnterpriseTreeView Acme", "dblclick EnterpriseTreeView CH", "dblclick EnterpriseTreeView Seating",
                "dblclick EnterpriseTreeView Task", "dblclick EnterpriseTreeView TC-200", "click acceptButton", "50,60", "50,70", "", "LIST", "last");
            Assert.Contains("Block Name: \"TC200\"", list);
            Assert.Contains("at point, X=50.0000  Y=60.0000", list);
            Assert.Contains("rotation angle 90.0000", list);
            Assert.Contains("Tag: PSPN   Value: TC-200", list);
            Assert.Contains("Tag: PSEC   Value: ACM", list);
        }

        // Job 4, PN: the part-number dialog (what PN opens past the check) searches the catalog; the part found is placed.
        [Fact]
        public void PnPlacesThePartNumberTyped()
        {
            Utils.AddCommand("prideRa tests", "PN-PASSED", "PN-PASSED", CommandFlags.Modal, () => new PartPlaceForm().ShowDialog());
            string list = PrideRaHost.Run(null, "PN-PASSED", "set txtPartNumber TC-200", "click btnPlace", "click acceptButton", "30,40", "", "", "LIST", "last");
            Assert.Contains("Block Name: \"TC200\"", list);
            Assert.Contains("at point, X=30.0000  Y=40.0000", list);
            Assert.Contains("Tag: PSPN   Value: TC-200", list);
        }

        // Job 4, PNP: the "Part #" palette (what PNP opens past the check) places the part typed there.
        [Fact]
        public void PnpPlacesThePartNumberTypedInThePalette()
        {
            Utils.AddCommand("prideRa tests", "PNP-PASSED", "PNP-PASSED", CommandFlags.Modal, () => PrideRaHost.Call("DragDrop", "DragDropMethod"));
            string list = PrideRaHost.Run(null, "PNP-PASSED", "set txtPartNumber TC-200", "click btnPlace", "click acceptButton", "70,80", "", "", "LIST", "last");
            Assert.Contains("Block Name: \"TC200\"", list);
            Assert.Contains("at point, X=70.0000  Y=80.0000", list);
        }
    }
}
