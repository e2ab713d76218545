using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Program.Tests.psCommon;
using Xunit;

namespace Program.Tests.selectionSetTools
{
    [Collection("AutoCAD host")]
    public class SelectionSetToolsTests
    {
        [Fact]
        public void SsGetAtPoint2_DrawsThePickSquareAndCountsWhatCrossesIt()
        {
            string dwg = Acad.Drawing(out _, (Acad.Line(-5, -5, 5, 5), "A"), (Acad.Line(100, 100, 110, 100), "A"));
            string output = Acad.Run(dwg, "NETLOAD", typeof(global::selectionSetTools.Methods).Assembly.Location, "ssGetAtPoint2", "0,0", "LIST", "all");
            // The crossing line only (the far line stays out); the pick square is drawn after the selection.
            Assert.Contains("Entitys at point selected: 1", output);
            Assert.Contains("LWPOLYLINE", output);
        }

        [Fact]
        public void SsGetAtPoint2_LeavesOutAPickSquareOnTheSameLinesThatDoesNotTouchIt()
        {
            string dwg = Acad.Drawing(out _);
            // The second pick square's top and bottom lie on the lines of the first one's, far from it: neither finds anything.
            string output = Acad.Run(dwg, "NETLOAD", typeof(global::selectionSetTools.Methods).Assembly.Location, "ssGetAtPoint2", "0,0", "ssGetAtPoint2", "1000,0");
            Assert.DoesNotContain("Entitys at point selected", output);
        }

        [Fact]
        public void SsGetAtPoint2_PicksAPolylineByItsSegmentsNotItsExtents()
        {
            var l = new Polyline();
            foreach (var p in new[] { new Point2d(-1, 1), new Point2d(-1, -1), new Point2d(1, -1) }) l.AddVertexAt(l.NumberOfVertices, p, 0, 0, 0);
            string dwg = Acad.Drawing(out _, (l, "A"));
            // Beside the L (inside its extents, 0.9 from its segments) nothing; on its lower segment the L.
            string output = Acad.Run(dwg, "NETLOAD", typeof(global::selectionSetTools.Methods).Assembly.Location, "ssGetAtPoint2", "0,0", "ssGetAtPoint2", "0,-1");
            Assert.Equal(1, Regex.Matches(output, "Entitys at point selected: 1").Count);
        }

        // Of two inserts, one with an attribute and one without, the selection of inserts with attributes keeps the first.
        [Fact]
        public void SsGetInsertsWithAttributes_LeavesOutInsertsWithoutAttributes()
        {
            string dwg = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ssAtt-" + System.Guid.NewGuid().ToString("N") + ".dwg");
            var refs = new BlockReference[2];
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    var btr = new BlockTableRecord { Name = "B" };
                    bt.Add(btr); tr.AddNewlyCreatedDBObject(btr, true);
                    for (int i = 0; i < 2; i++)
                    {
                        refs[i] = new BlockReference(Point3d.Origin, btr.ObjectId);
                        ms.AppendEntity(refs[i]); tr.AddNewlyCreatedDBObject(refs[i], true);
                    }
                    var ar = new AttributeReference { Tag = "FOO", TextString = "x" };
                    refs[0].AttributeCollection.AppendAttribute(ar); tr.AddNewlyCreatedDBObject(ar, true);
                    tr.Commit();
                }
                db.SaveAs(dwg, DwgVersion.Current);
            }
            string[] picked = null;
            Autodesk.AutoCAD.Internal.Utils.AddCommand("selectionSetTools tests", "SSATT", "SSATT", Autodesk.AutoCAD.Runtime.CommandFlags.Modal,
                () => picked = global::selectionSetTools.Methods.ssGetInsertsWithAttributes("Select: ").Value.GetObjectIds().Select(i => i.Handle.ToString()).ToArray());
            Acad.Run(dwg, "SSATT", "all", "");
            Assert.Equal(new[] { refs[0].Handle.ToString() }, picked);
        }
    }
}
