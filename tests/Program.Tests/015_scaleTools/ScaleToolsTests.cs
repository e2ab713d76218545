using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Program.Tests.psCommon;
using Xunit;

namespace Program.Tests.scaleTools
{
    [Collection("AutoCAD host")]
    public class ScaleToolsTests
    {
        [Fact]
        public void ScaleBlocks_SetsANumberAsTheScaleAndTakesKeywordsAsSteps()
        {
            string dwg;
            string insert;
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    var blk = new BlockTableRecord { Name = "B1" };
                    bt.Add(blk);
                    tr.AddNewlyCreatedDBObject(blk, true);
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    var br = new BlockReference(new Point3d(5, 5, 0), blk.ObjectId) { ScaleFactors = new Scale3d(2) };
                    ms.AppendEntity(br);
                    tr.AddNewlyCreatedDBObject(br, true);
                    insert = br.Handle.ToString();
                    tr.Commit();
                }
                dwg = System.IO.Path.GetTempFileName() + ".dwg";
                db.SaveAs(dwg, DwgVersion.Current);
            }
            Acad.Run(dwg, "NETLOAD", typeof(global::scaleTools.Methods).Assembly.Location, "scaleBlocks", insert, "3", "scaleBlocks", insert, "Half");
            // 3 is the scale wanted (from 2), then Half halves it.
            Assert.Equal(1.5, Acad.Get<BlockReference>(insert).ScaleFactors.X, 6);
        }
    }
}
