using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace zoomTools.Tests
{
    // zoomTools loaded into the stand-in host with NETLOAD and run from a script on a drawing with entities.
    [Collection("AutoCAD host")]
    public class ZoomToolsTests
    {
        static readonly string Plugin = typeof(zoomTools.Methods).Assembly.Location;

        // A drawing with a line (0,0)-(100,50) and a circle at (200,0) radius 10: extents (0,-10)-(210,50).
        // With a paper-space viewport, answers its handle.
        static string Drawing(out string viewportHandle)
        {
            string path = Path.Combine(Path.GetTempPath(), "zoomTools-" + Guid.NewGuid().ToString("N") + ".dwg");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                    var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    foreach (Entity e in new Entity[] { new Line(new Point3d(0, 0, 0), new Point3d(100, 50, 0)), new Circle(new Point3d(200, 0, 0), Vector3d.ZAxis, 10) })
                    {
                        ms.AppendEntity(e);
                        tr.AddNewlyCreatedDBObject(e, true);
                    }
                    var ps = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.PaperSpace], OpenMode.ForWrite);
                    var vp = new Viewport { CenterPoint = new Point3d(5, 4, 0), Width = 8, Height = 5 };
                    ps.AppendEntity(vp);
                    tr.AddNewlyCreatedDBObject(vp, true);
                    viewportHandle = vp.Handle.ToString();
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            return path;
        }

        static void AssertView(double cx, double cy, double size)
        {
            var ctr = (Point3d)CoreApp.GetSystemVariable("VIEWCTR");
            Assert.Equal(cx, ctr.X, 6);
            Assert.Equal(cy, ctr.Y, 6);
            Assert.Equal(size, (double)CoreApp.GetSystemVariable("VIEWSIZE"), 6);
        }

        [Fact]
        public void ModelZoomExtentsSetsTheViewToTheDrawingExtents()
        {
            ScriptHost.Run(Drawing(out _), new[] { "NETLOAD", Plugin, "ModelZoomExtents" });
            // 210 wide by 60 high in a 1.6:1 window: the width decides, so the height is 210 / 1.6.
            AssertView(105, 20, 210 / 1.6);
        }

        [Fact]
        public void PaperZoomExtentsFitsTheViewportToTheDrawingExtents()
        {
            string drawing = Drawing(out string vp);
            ScriptHost.Run(drawing, new[] { "NETLOAD", Plugin, "PaperZoomExtents", vp });
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var v = (Viewport)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(vp, 16)), 0), OpenMode.ForRead);
                Assert.Equal(105, v.ViewCenter.X, 6);
                Assert.Equal(20, v.ViewCenter.Y, 6);
                Assert.Equal(210 / 1.6, v.ViewHeight, 6);
            }
        }

        [Fact]
        public void ZoomToObjectShowsTheObjectEnlargedByTheScaleFactor()
        {
            ScriptHost.Run(Drawing(out _), new string[0]);
            Document doc = CoreApp.DocumentManager.MdiActiveDocument;
            ObjectId circle = ObjectId.Null;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(doc.Database.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in ms) if (tr.GetObject(id, OpenMode.ForRead) is Circle) circle = id;
                tr.Commit();
            }
            zoomTools.Methods.ZoomToObject(circle, doc, 1.5);
            AssertView(200, 0, 30);
        }
    }
}
