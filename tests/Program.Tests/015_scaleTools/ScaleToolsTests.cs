using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Program.Tests.psCommon;
using Xunit;

namespace Program.Tests.scaleTools
{
    [Collection("AutoCAD host")]
    public class ScaleToolsTests
    {
        // A drawing with an insert of block B1 for each scale given; answers the inserts' handles.
        static string Drawing(out string[] inserts, params double[] scales)
        {
            inserts = new string[scales.Length];
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    var blk = new BlockTableRecord { Name = "B1" };
                    bt.Add(blk);
                    tr.AddNewlyCreatedDBObject(blk, true);
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    for (int i = 0; i < scales.Length; i++)
                    {
                        var br = new BlockReference(new Point3d(5 + 10 * i, 5, 0), blk.ObjectId) { ScaleFactors = new Scale3d(scales[i]) };
                        ms.AppendEntity(br);
                        tr.AddNewlyCreatedDBObject(br, true);
                        inserts[i] = br.Handle.ToString();
                    }
                    tr.Commit();
                }
                string dwg = System.IO.Path.GetTempFileName() + ".dwg";
                db.SaveAs(dwg, DwgVersion.Current);
                return dwg;
            }
        }

        [Fact]
        public void ScaleBlocks_SetsANumberAsTheScaleAndTakesKeywordsAsSteps()
        {
            string dwg = Drawing(out string[] inserts, 2);
            string insert = inserts[0];
            Acad.Run(dwg, "NETLOAD", typeof(global::scaleTools.Methods).Assembly.Location, "scaleBlocks", insert, "3", "scaleBlocks", insert, "Half");
            // 3 is the scale wanted (from 2), then Half halves it.
            Assert.Equal(1.5, Acad.Get<BlockReference>(insert).ScaleFactors.X, 6);
        }

        [Fact]
        public void ScaleBlocks_TakesThePickFirstSetOnceAndEnterLeavesTheScale()
        {
            string dwg = Drawing(out string[] inserts, 1, 1, -1);
            // The blocks selected before the command: the first is scaled to 3, the mirrored one after it is left as it is; the
            // next commands ask for their own block: Half halves it, and Enter at the scale prompt (whose default is not in use)
            // leaves it as it was.
            Acad.Run(dwg, "NETLOAD", typeof(global::scaleTools.Methods).Assembly.Location, "SELECT " + inserts[0] + " " + inserts[2], "scaleBlocks", "3",
                "scaleBlocks", inserts[1], "Half", "scaleBlocks", inserts[1], "");
            Assert.Equal(3, Acad.Get<BlockReference>(inserts[0]).ScaleFactors.X, 6);
            Assert.Equal(-1, Acad.Get<BlockReference>(inserts[2]).ScaleFactors.X, 6);
            Assert.Equal(0.5, Acad.Get<BlockReference>(inserts[1]).ScaleFactors.X, 6);
        }
    }
}
