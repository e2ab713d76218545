using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace dordeLin.Tests
{
    // dordeLin loaded into the stand-in host with NETLOAD and run from scripts, on new drawings or on drawings
    // made for the run with wall line pairs tagged as psDrawWalls tags them.
    [Collection("AutoCAD host")]
    public class DordeLinTests
    {
        static readonly string Plugin = typeof(dordeLin.Methods).Assembly.Location;

        // Each wall: two lines (a→b and the same moved by offset), tagged wallSegment, each naming the other, height 96.
        static string Drawing(out List<string> handles, params (Point3d a, Point3d b, Vector3d offset)[] walls) => Drawing(new Entity[0], out handles, walls);

        // The same, with other entities drawn after the walls.
        static string Drawing(Entity[] others, out List<string> handles, params (Point3d a, Point3d b, Vector3d offset)[] walls)
        {
            handles = new List<string>();
            string path = Path.Combine(Path.GetTempPath(), "dordeLin-" + Guid.NewGuid().ToString("N") + ".dwg");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite);
                    var app = new RegAppTableRecord { Name = Commands.psDrawWallsSoftwareName };
                    rat.Add(app);
                    tr.AddNewlyCreatedDBObject(app, true);
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    foreach (var w in walls)
                    {
                        var l1 = new Line(w.a, w.b);
                        var l2 = new Line(w.a + w.offset, w.b + w.offset);
                        ms.AppendEntity(l1); tr.AddNewlyCreatedDBObject(l1, true);
                        ms.AppendEntity(l2); tr.AddNewlyCreatedDBObject(l2, true);
                        l1.XData = Tag(l2.Handle);
                        l2.XData = Tag(l1.Handle);
                        handles.Add(l1.Handle.ToString());
                        handles.Add(l2.Handle.ToString());
                    }
                    foreach (Entity e in others) { ms.AppendEntity(e); tr.AddNewlyCreatedDBObject(e, true); }
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            return path;
        }

        static ResultBuffer Tag(Handle other) => new ResultBuffer(
            new TypedValue(1001, Commands.psDrawWallsSoftwareName), new TypedValue(1000, Wall.xDataWallSeg),
            new TypedValue(1005, other.ToString()), new TypedValue(1040, 96.0));

        static string Run(string drawing, params string[] script)
        {
            var output = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(output);
            try { ScriptHost.Run(drawing, new[] { "NETLOAD", Plugin }.Concat(script)); }
            finally { Console.SetOut(old); }
            return output.ToString();
        }

        // The lines of model space with their xdata tag (psDrawWall/psDrawDoor/psDrawWindow second item), by handle.
        static List<(string handle, Entity e, string tag)> Entities()
        {
            var list = new List<(string, Entity, string)>();
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in ms)
                {
                    var e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    TypedValue[] xd = e.XData?.AsArray();
                    list.Add((e.Handle.ToString(), e, xd != null && xd.Length > 1 ? xd[1].Value.ToString() : null));
                }
                tr.Commit();
            }
            return list;
        }

        static Line LineAt(double x1, double y1, double x2, double y2) => Entities().Select(t => t.e).OfType<Line>().Single(l =>
            (l.StartPoint.DistanceTo(new Point3d(x1, y1, 0)) < 1e-6 && l.EndPoint.DistanceTo(new Point3d(x2, y2, 0)) < 1e-6) ||
            (l.EndPoint.DistanceTo(new Point3d(x1, y1, 0)) < 1e-6 && l.StartPoint.DistanceTo(new Point3d(x2, y2, 0)) < 1e-6));

        static (Point3d, Point3d, Vector3d) W(double x1, double y1, double x2, double y2, double dx, double dy) =>
            (new Point3d(x1, y1, 0), new Point3d(x2, y2, 0), new Vector3d(dx, dy, 0));

        static ObjectId Id(string handle) => CoreApp.DocumentManager.MdiActiveDocument.Database.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0);

        [Fact]
        public void DrawWallsUndoesAPointAndClosesTheLoop()
        {
            Run(null, "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "0,0", "100,0", "100,50", "U", "100,100", "0,100", "C");
            var walls = Entities();
            Assert.Equal(8, walls.Count);
            Assert.All(walls, w => Assert.Equal(Wall.xDataWallSeg, w.tag));
            Line inner = LineAt(0, 0, 100, 0), outer = LineAt(-4.5, -4.5, 104.5, -4.5);
            LineAt(100, 0, 100, 100);
            LineAt(0, 100, 0, 0);
            Assert.Equal(inner.Handle.ToString(), Methods.getOtherWallLineHandle(outer.ObjectId));
            Assert.Equal(4.5, Methods.getWallWidth(inner, outer), 6);
        }

        // The outer corner of this wall lies on the origin and is trimmed as any other.
        [Fact]
        public void DrawWallsTrimsACornerAtTheOrigin()
        {
            Run(null, "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "4.5,100", "4.5,4.5", "100,4.5", "");
            LineAt(0, 100, 0, 0);
            LineAt(0, 0, 100, 0);
        }

        // A wall whose end is picked at its start point has no length: the command ends with nothing drawn.
        [Fact]
        public void DrawWallsEndsWithoutDrawingAZeroLengthWall()
        {
            string output = Run(null, "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "0,0", "0,0", "");
            Assert.DoesNotContain("Exception", output);
            Assert.Empty(Entities());
        }

        // The start point prompt cancelled: the distance input goes back to its distance-only form.
        [Fact]
        public void DrawWallsCancelledAtTheStartPointResetsTheDistanceInput()
        {
            Run(null, "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "(command)");
            Assert.False(nordeTix.DistanceInput.bDistanceInputForm);
        }

        // The wall layer saved by Set Layers names a linetype that neither the drawing nor acad.lin holds: psDrawWalls says
        // so, asks for a linetype file in AutoCAD's open-file dialog (answered with "file PATH") and draws the walls on that
        // layer with the linetype loaded from the file.
        [Fact]
        public void DrawWallsLoadsTheWallLinetypeFromTheChosenFile()
        {
            string lin = Path.Combine(Path.GetTempPath(), "dordeLin-" + Guid.NewGuid().ToString("N") + ".lin");
            File.WriteAllText(lin, "*WALLDASH,Wall dashes __ __ __\nA,.5,-.25\n");
            foreach (var (name, value) in new[] { ("LayerName", "ArWall"), ("ColorMethod", "ByAci"), ("ColorIndex", "3"), ("LayerColorR", "0"), ("LayerColorG", "255"), ("LayerColorB", "0"), ("LinetypeName", "WALLDASH") })
                Common.Methods.saveLast(LayersSetArchForm.regFolder, "WallLines" + name, value);
            try { Run(null, "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "click OK", "file " + lin, "0,0", "100,0", ""); }
            finally { Methods.clearRegistryPsSetLayers(); }
            Line wall = LineAt(0, 0, 100, 0);
            Assert.Equal("ArWall", wall.Layer);
            Database db = wall.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var layer = (LayerTableRecord)tr.GetObject(((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead))["ArWall"], OpenMode.ForRead);
                Assert.Equal("WALLDASH", ((LinetypeTableRecord)tr.GetObject(layer.LinetypeObjectId, OpenMode.ForRead)).Name);
            }
        }

        // psSetLayers makes ArWall and ArDoor: the wall lines, the opening lines, the door and its jambs go on them, not on 0.
        [Fact]
        public void WallsAndDoorsGoOnTheLayersSetLayersMade()
        {
            string dwg = Path.Combine(Path.GetTempPath(), "dordeLin-" + Guid.NewGuid().ToString("N") + ".dwg");
            try
            {
                Run(null, "psSetLayers", "click btnApply", "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "0,0", "200,0", "", "SAVEAS", dwg);
                Run(dwg, "psDrawDoors", "set cmbbxWidth 36", "set cmbbxHeight 80", "click btnApply", LineAt(0, 0, 200, 0).Handle.ToString(), "100,0");
            }
            finally { Methods.clearRegistryPsSetLayers(); }
            var all = Entities();
            Assert.Equal(9, all.Count);
            Assert.All(all, e => Assert.Equal(e.e is Line ? "ArWall" : "ArDoor", e.e.Layer));
        }

        // A circle touches the broken wall at the start point.
        [Fact]
        public void DrawWallsLeavesTheBrokenWallItsOwnHeight()
        {
            string dwg = Drawing(new Entity[] { new Circle(new Point3d(100, 10, 0), Vector3d.ZAxis, 10) }, out _, W(0, 0, 200, 0, 0, -4.5));
            string output = Run(dwg, "psDrawWalls", "set cmbbxWidth 4.5", "set cmbbxHeight 132", "set chkbxBreak true", "click btnApply", "100,0", "100,100", "");
            Assert.DoesNotContain("Exception", output);
            Assert.Equal(132, Methods.getWallHeight(LineAt(104.5, 0, 104.5, 100).ObjectId), 6);
            Assert.Equal(96, Methods.getWallHeight(LineAt(104.5, 0, 200, 0).ObjectId), 6);
        }

        // psDrawWalls' own offsets leave the lines of a wall drawn upwards starting a hair off y=0.
        [Fact]
        public void DrawDoorGoesOnAWallDrawnUpwards()
        {
            string dwg = Path.Combine(Path.GetTempPath(), "dordeLin-" + Guid.NewGuid().ToString("N") + ".dwg");
            Run(null, "psDrawWalls", "set cmbbxWidth 4.5", "click btnApply", "0,0", "0,100", "", "SAVEAS", dwg);
            string output = Run(dwg, "psDrawDoors", "set cmbbxWidth 36", "set cmbbxHeight 80", "click btnApply", LineAt(0, 0, 0, 100).Handle.ToString(), "0,50");
            Assert.DoesNotContain("cannot be inserted", output);
            Assert.True(Methods.isWallOpeningJamb(LineAt(4.5, 50, 0, 50).ObjectId));
            LineAt(0, 88, 0, 100);
        }

        [Fact]
        public void DrawDoorSplitsTheWallAndLeavesTheDoor()
        {
            string dwg = Drawing(out var h, W(0, 0, 200, 0, 0, -4.5));
            Run(dwg, "psDrawDoors", "set cmbbxWidth 36", "set cmbbxHeight 80", "click btnApply", h[0], "100,0");
            var all = Entities();
            Assert.Single(all, e => e.e is Polyline2d && e.tag.StartsWith("Door"));
            Line left = LineAt(0, 0, 62, 0), right = LineAt(100, 0, 200, 0);
            Assert.Equal(LineAt(0, -4.5, 62, -4.5).Handle.ToString(), Methods.getOtherWallLineHandle(left.ObjectId));
            Assert.Equal(LineAt(100, -4.5, 200, -4.5).Handle.ToString(), Methods.getOtherWallLineHandle(right.ObjectId));
            Line jamb = LineAt(62, -4.5, 62, 0), otherJamb = LineAt(100, -4.5, 100, 0);
            Assert.True(Methods.isWallOpeningJamb(jamb.ObjectId));
            Assert.Equal(otherJamb.ObjectId, Methods.getOtherWallLineObjectId(jamb.ObjectId));
            Assert.Equal(jamb.ObjectId, Methods.getOtherWallLineObjectId(otherJamb.ObjectId));
            // prideRa's 3D walls read the door height from the opening jamb.
            Assert.Equal(80, Methods.getDoorHeightFromWallOpeningLine(jamb.ObjectId), 6);
        }

        // A door made with the four-argument constructor before any door got its layers (as at a session's start): its four
        // leaves and two opening lines go on 0.
        [Fact]
        public void DoorMadeWithoutLayersGoesOnLayerZero()
        {
            Run(null);
            foreach (string name in new[] { "doorLayer", "doorJambLayer", "wallLayer" })
                typeof(DoorClass).GetProperty(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var door = new DoorClass(96, true, 80, 36);
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                var btr = (BlockTableRecord)tr.GetObject(bt[door.getBlockName2d()], OpenMode.ForRead);
                var layers = btr.Cast<ObjectId>().Select(id => ((Entity)tr.GetObject(id, OpenMode.ForRead)).Layer).ToList();
                Assert.Equal(6, layers.Count);
                Assert.All(layers, l => Assert.Equal("0", l));
            }
        }

        [Fact]
        public void DrawWindowTagsItsJambsWithHeadAndSillHeights()
        {
            string dwg = Drawing(out var h, W(0, 0, 200, 0, 0, -4.5));
            Run(dwg, "psDrawWindows", "set cmbbxWidth 36", "set cmbbxHeader 84", "set cmbbxHeight 48", "click btnApply", h[0], "100,0");
            var all = Entities();
            Assert.Equal(2, all.Count(e => e.tag == WindowClass.xDataWindowJamb && e.e is Polyline));
            Assert.Equal(3, all.Count(e => e.tag == WindowClass.xDataWindowLine || e.tag == WindowClass.xDataWindowGlass));
            Line jamb = LineAt(64, -4.5, 64, 0), otherJamb = LineAt(100, -4.5, 100, 0);
            Assert.True(Methods.isWallWindowJamb(jamb.ObjectId));
            Assert.Equal(otherJamb.ObjectId, Methods.getOtherWallLineObjectId(jamb.ObjectId));
            Assert.Equal(jamb.ObjectId, Methods.getOtherWallLineObjectId(otherJamb.ObjectId));
            Assert.False(Methods.isWallOpeningJamb(jamb.ObjectId));
            Assert.Equal(84, Methods.getWindowHeadHeightFromWallOpeningLine(jamb.ObjectId), 6);
            Assert.Equal(36, Methods.getWindowSillHeightFromWallOpeningLine(jamb.ObjectId), 6);
            LineAt(100, 0, 200, 0);
        }

        [Fact]
        public void WallDataCommandsChangeAndReportHeightAndWidth()
        {
            // psGetWallWidth cancelled, then on a line that is no wall, ends without an exception.
            var line = new Line(new Point3d(0, 50, 0), new Point3d(100, 50, 0));
            string dwg = Drawing(new Entity[] { line }, out var h, W(0, 0, 100, 0, 0, -6.5));
            string output = Run(dwg, "OSMODE", "33", "psChangeWallHeight", h[0], "set cmbbxHeight 120", "click btnApply",
                "psGetWallWidth", "(command)", "psGetWallWidth", line.Handle.ToString(),
                "psGetWallWidth", h[1], "psListWallHeights", "psFindOtherWallLine", h[0], "0,0");
            Assert.DoesNotContain("Exception", output);
            Assert.Equal(120, Methods.getWallHeight(Id(h[0])), 6);
            Assert.Equal(120, Methods.getWallHeight(Id(h[1])), 6);
            Assert.Contains("Wall width: 6.5", output);
            Assert.Contains("120.0000", output.Substring(output.IndexOf("Wall heights set")));
            Assert.Equal(33, Convert.ToInt32(CoreApp.GetSystemVariable("OSMODE")));
        }

        [Fact]
        public void WallTrimXBreaksBothCrossingWalls()
        {
            string dwg = Drawing(out _, W(-50, 0, 50, 0, 0, -4.5), W(0, -50, 0, 50, 4.5, 0));
            Run(dwg, "psWallTrimX", "all");
            Assert.Equal(8, Entities().Count);
            LineAt(-50, 0, 0, 0);
            LineAt(4.5, 0, 50, 0);
            LineAt(0, -50, 0, -4.5);
            LineAt(4.5, 0, 4.5, 50);
            // The pieces beyond the crossing pair with each other, not with the pieces before it.
            Assert.Equal(LineAt(4.5, -4.5, 50, -4.5).Handle.ToString(), Methods.getOtherWallLineHandle(LineAt(4.5, 0, 50, 0).ObjectId));
            Assert.Equal(LineAt(4.5, 0, 50, 0).Handle.ToString(), Methods.getOtherWallLineHandle(LineAt(4.5, -4.5, 50, -4.5).ObjectId));
            Assert.Equal(LineAt(4.5, 0, 4.5, 50).Handle.ToString(), Methods.getOtherWallLineHandle(LineAt(0, 0, 0, 50).ObjectId));
            Assert.Equal(LineAt(0, 0, 0, 50).Handle.ToString(), Methods.getOtherWallLineHandle(LineAt(4.5, 0, 4.5, 50).ObjectId));
        }

        [Fact]
        public void WallTrimYJoinsTheThirdWallToTheCorner()
        {
            string dwg = Drawing(out _, W(0, -50, 0, 100, 4.5, 0), W(-10, 0, 120, 0, 0, -4.5), W(-80, -80, 5, 5, 4.5 / Math.Sqrt(2), -4.5 / Math.Sqrt(2)));
            Run(dwg, "psWallTrimY", "all", "50,50");
            LineAt(0, 0, 0, 100);
            LineAt(4.5, 0, 120, 0);
            LineAt(-80, -80, 0, 0);
            Assert.Single(Entities(), e => e.e is Line l && l.StartPoint.Y == -4.5 && l.EndPoint.X == 120 && Math.Abs(l.StartPoint.X - 1.864) < 1e-3);
        }

        // A side wall at a slant, drawn towards the wall it meets or away from it: each of its lines runs on to the wall line.
        [Theory]
        [InlineData(40, -50, 65, -5)]
        [InlineData(65, -5, 40, -50)]
        public void WallTrimOpenTRunsEachSideLineOnToTheWall(double x1, double y1, double x2, double y2)
        {
            string dwg = Drawing(out var h, W(0, 0, 100, 0, 0, 4.5), W(x1, y1, x2, y2, 5, 0));
            Run(dwg, "psWallTrimOpenT", h[0] + " " + h[2] + " " + h[3]);
            Assert.Equal(5, Entities().Count);
            foreach (Line l in Entities().Where(t => t.handle == h[2] || t.handle == h[3]).Select(t => (Line)t.e))
            {
                Assert.Equal(0, l.Delta.CrossProduct(new Vector3d(25, 45, 0)).Length, 6);
                Assert.Contains(new[] { l.StartPoint, l.EndPoint }, p => Math.Abs(p.Y) < 1e-6);
            }
        }

        // The inside point prompt cancelled: the walls stay as they were, whatever point an earlier trim left.
        [Theory]
        [InlineData("psWallTrimClosedL")]
        [InlineData("psWallTrimY")]
        public void WallTrimCancelledAtTheInsidePointLeavesTheWalls(string command)
        {
            string dwg = Drawing(out _, W(0, 0, 100, 0, 0, -4.5), W(10, 100, 10, 10, -4.5, 0), W(60, 100, 60, 10, -4.5, 0));
            WallTrim.insidePoint = new Point3d(50, 50, 0);
            string output = Run(dwg, command, "all", "(command)");
            Assert.DoesNotContain("Exception", output);
            LineAt(0, 0, 100, 0);
            LineAt(5.5, 100, 5.5, 10);
            LineAt(60, 100, 60, 10);
        }

        [Fact]
        public void QueriesAnswerForTheirKindOnly()
        {
            string dwg = Drawing(out var h, W(0, 0, 200, 0, 0, -4.5));
            string saved = dwg + ".door.dwg";
            Run(dwg, "psDrawDoors", "set cmbbxWidth 36", "click btnApply", h[0], "100,0", "SAVEAS", saved);
            var leaf = Entities().Single(e => e.e is Polyline2d);
            string other = new[] { "DoorLL", "DoorUR" }.First(t => t != leaf.tag);
            string output = Run(saved, "psIsDoor" + leaf.tag.Substring(4), leaf.handle, "psIsDoor" + other.Substring(4), leaf.handle,
                "psIsWallSegment", h[0], "psIsWallEndCap", h[0]);
            Assert.Equal(new[] { "Yes", "No", "Yes", "No" },
                output.Split('\n').Where(l => l.Contains("[alert]")).Select(l => l.Substring(l.IndexOf("]") + 2, l.IndexOf(',') - l.IndexOf("]") - 2)));
        }

        // The layer form shows ArWall's colour 7 as white on the host's black model space (nordeTix Options).
        [Fact]
        public void SetLayersOpensOnANewDrawingWithArWallsColour()
        {
            Assert.Contains("[LayersSetArchForm] close", Run(null, "psSetLayers", "close"));
            Assert.Equal("Color: White", LayersSetArchForm.allUCs[0].btnColor.Text);
            Assert.Equal(System.Drawing.Color.White, LayersSetArchForm.allUCs[0].btnColor.BackColor);
        }

        [Fact]
        public void SelPtAnswersThePointPicked()
        {
            Assert.Contains("Point selected: (10,20,0)", Run(null, "SELPT", "10,20"));
        }

        // The layer form (psSetLayers) on drawings that already hold its layers: ArWall in the colour and linetype given,
        // the others in the colours a new drawing gives them, Continuous.
        static string LayersDrawing(short wallColor, string wallLinetype)
        {
            string path = Path.Combine(Path.GetTempPath(), "dordeLin-" + Guid.NewGuid().ToString("N") + ".dwg");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var ltt = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForWrite);
                    if (!ltt.Has(wallLinetype))
                    {
                        var ltr = new LinetypeTableRecord { Name = wallLinetype };
                        ltt.Add(ltr);
                        tr.AddNewlyCreatedDBObject(ltr, true);
                    }
                    var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                    foreach (var (name, color) in new[] { ("ArWall", wallColor), ("ArDoor", (short)50), ("ArWindow", (short)3), ("ArWindowGlass", (short)4), ("ArWindowSill", (short)8) })
                    {
                        var layer = new LayerTableRecord { Name = name, Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, color),
                            LinetypeObjectId = ltt[name == "ArWall" ? wallLinetype : "Continuous"] };
                        lt.Add(layer);
                        tr.AddNewlyCreatedDBObject(layer, true);
                    }
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            return path;
        }

        static short[] RowColours() => LayersSetArchForm.allUCs.Select(u => u.clr.ColorIndex).ToArray();

        // The saved standard is ArWall's 7 and Continuous (a new drawing saves them); the drawing's ArWall is 1 and FENCE,
        // and the drawing's colour and linetype are chosen. FENCE, saved, is cleared after: the wall commands would ask for it.
        [Fact]
        public void SetLayersKeepsTheDrawingsColourAndLinetypeWhenChosen()
        {
            Run(null, "psSetLayers", "close");
            try
            {
                Run(LayersDrawing(1, "FENCE"), "psSetLayers", "click btnDrawing", "click btnDrawing", "click btnApply");
                Assert.Equal(1, layerTools.Methods.getLayer("ArWall").Color.ColorIndex);
                Assert.Equal("FENCE", LayersSetArchForm.allUCs[0].ltr.Name);
            }
            finally { Run(null, "psSetLayersClearRegistry"); }
        }

        // ArWall is second in the layer table but third in the sorted layer list.
        [Fact]
        public void SetLayersCopiesTheChosenRowsColourToAll()
        {
            Run(null, "psSetLayers", "click btnCopyToAll", "set lstBxTypes Wall Lines", "click btnApply", "click btnApply");
            Assert.All(RowColours(), c => Assert.Equal(7, c));
        }

        // With nothing saved each row takes its layer's colour and linetype; a saved linetype the next drawing
        // cannot load gives Continuous (the message's Cancel).
        [Fact]
        public void SetLayersAfterClearRegistryTakesTheLayersAndSubstitutesAnUnloadableLinetype()
        {
            string output = Run(LayersDrawing(7, "FENCE"), "psSetLayersClearRegistry", "psSetLayers", "click btnApply");
            Assert.Equal(new short[] { 7, 50, 50, 3, 3, 4, 8 }, RowColours());
            Assert.Equal("FENCE", LayersSetArchForm.allUCs[0].ltr.Name);
            output += Run(LayersDrawing(7, "Continuous"), "psSetLayers", "close", "click btnApply");
            Assert.Contains("[message] The linetype FENCE could not be found", output);
            Assert.Equal("Continuous", LayersSetArchForm.allUCs[0].ltr.Name);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
