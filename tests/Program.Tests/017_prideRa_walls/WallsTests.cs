using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa.WallsTests
{
    // prideRa's walls, typicals, zipped project files and developer commands, loaded into the stand-in host with
    // NETLOAD and run from scripts. The licence stand-in refuses the sign-in the plug-in asks for on loading.
    [Collection("AutoCAD host")]
    public class WallsTests
    {
        static readonly string Plugin = typeof(prideRa.Commands).Assembly.Location;

        // Loads the plug-in once (the shared helper lets the refused sign-in finish).
        static WallsTests() => prideRa.Tests.PrideRaHost.Load();

        static string Run(string drawing, params string[] script)
        {
            var output = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(output);
            try { ScriptHost.Run(drawing, new[] { "NETLOAD", Plugin }.Concat(script)); }
            finally { Console.SetOut(old); }
            return output.ToString();
        }

        // A drawing with a project symbol DESK (or the block named; a 60 x 30 outline, attributes PSPN, PSMC, PSEC) at (10,10)
        // and a plain block BOX (a 10 x 10 outline) at (100,0); handles out.
        static string Drawing(out string desk, out string box, string deskBlock = "DESK")
        {
            string path = Path.Combine(Path.GetTempPath(), "prideRa-" + Guid.NewGuid().ToString("N") + ".dwg");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    string Insert(string name, Point3d at, double w, double h, params string[] tagValues)
                    {
                        var btr = new BlockTableRecord { Name = name };
                        bt.Add(btr); tr.AddNewlyCreatedDBObject(btr, true);
                        var outline = new Polyline();
                        foreach (var p in new[] { new Point2d(0, 0), new Point2d(w, 0), new Point2d(w, h), new Point2d(0, h) }) outline.AddVertexAt(outline.NumberOfVertices, p, 0, 0, 0);
                        outline.Closed = true;
                        btr.AppendEntity(outline); tr.AddNewlyCreatedDBObject(outline, true);
                        var br = new BlockReference(at, btr.ObjectId);
                        ms.AppendEntity(br); tr.AddNewlyCreatedDBObject(br, true);
                        for (int i = 0; i < tagValues.Length; i += 2)
                        {
                            var ad = new AttributeDefinition { Tag = tagValues[i], TextString = tagValues[i + 1], Invisible = true };
                            btr.AppendEntity(ad); tr.AddNewlyCreatedDBObject(ad, true);
                            var ar = new AttributeReference();
                            ar.SetAttributeFromBlock(ad, br.BlockTransform);
                            ar.TextString = tagValues[i + 1];
                            br.AttributeCollection.AppendAttribute(ar); tr.AddNewlyCreatedDBObject(ar, true);
                        }
                        return br.Handle.ToString();
                    }
                    desk = Insert(deskBlock, new Point3d(10, 10, 0), 60, 30, "PSPN", "DESK-1", "PSMC", "HMI1", "PSEC", "HMI");
                    box = Insert("BOX", new Point3d(100, 0, 0), 10, 10);
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            return path;
        }

        static List<Entity> Entities()
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                var list = ms.Cast<ObjectId>().Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
                tr.Commit();
                return list;
            }
        }

        static T Get<T>(string handle) where T : DBObject
        {
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return (T)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0), OpenMode.ForRead);
        }

        static string Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "prideRa-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // ps2dTo3d on an L of walls 108 high (drawn with dordeLin's psDrawWalls), a door 80 high in one and a window (head 84,
        // sill 36) in the other: each header stands on its opening's head and reaches the wall's top, so the flat faces of
        // the solids lie only at the floor, the sill, the two heads and the top.
        [Fact]
        public void Ps2dTo3dRaisesTheHeadersFromTheHeadToTheWallTop()
        {
            string dwg = Path.Combine(Folder(), "walls.dwg");
            Run(null, "NETLOAD " + typeof(dordeLin.Methods).Assembly.Location, "psDrawWalls", "set cmbbxWidth 4.5", "set cmbbxHeight 108", "click btnApply", "0,0", "200,0", "200,200", "", "SAVEAS", dwg);
            string Wall(double x) => Entities().OfType<Line>().Single(l => l.StartPoint == new Point3d(x, 0, 0) && l.EndPoint.X == 200).Handle.ToString();
            Run(dwg, "psDrawDoors", "set cmbbxWidth 36", "set cmbbxHeight 80", "click btnApply", Wall(0), "100,0",
                "psDrawWindows", "set cmbbxWidth 36", "set cmbbxHeader 84", "set cmbbxHeight 48", "click btnApply", Wall(200), "200,100", "ps2dTo3d");
            var faces = new DBObjectCollection();
            foreach (Solid3d s in Entities().OfType<Solid3d>()) s.Explode(faces);
            var levels = faces.Cast<Entity>().Select(f => f.GeometricExtents).Where(e => e.MaxPoint.Z - e.MinPoint.Z < 1e-9).Select(e => Math.Round(e.MinPoint.Z, 6));
            Assert.Equal(new[] { 0.0, 36, 80, 84, 108 }, levels.Distinct().OrderBy(z => z));
        }

        [Fact]
        public void DemountableWallLaysPanelsAlongTheRun()
        {
            Run(null, "psDemountableWall", "0,0", "100,0", "");
            // 100 long: two 36-inch panels with the 28 left over split into a 14-inch piece at each end, all 3 deep.
            var panels = Entities().OfType<Polyline>().ToList();
            Assert.Equal(4, panels.Count);
            Assert.All(panels, p => Assert.True(DemountableWall.isDemountablePanel(p.ObjectId)));
            Assert.Equal(new[] { 14.0, 14.0, 36.0, 36.0 }, panels.Select(p => Math.Round(p.GetPoint2dAt(0).GetDistanceTo(p.GetPoint2dAt(1)), 6)).OrderBy(d => d));
            Assert.All(panels, p => Assert.Equal(3, p.GetPoint2dAt(1).GetDistanceTo(p.GetPoint2dAt(2)), 6));
        }

        [Fact]
        public void DemountableWallUndoErasesTheLastSegmentsPanels()
        {
            Run(null, "psDemountableWall", "0,0", "100,0", "Undo", "0,50", "");
            // Only the 50-long run from 0,0 up stays: one 36-inch panel and a 7-inch piece at each end.
            Assert.Equal(new[] { 7.0, 7.0, 36.0 }, Entities().OfType<Polyline>().Select(p => Math.Round(p.GetPoint2dAt(0).GetDistanceTo(p.GetPoint2dAt(1)), 6)).OrderBy(d => d));
        }

        [Fact]
        public void MoveRotateMovesTheSymbolThenTurnsItTowardsThePick()
        {
            string dwg = Drawing(out string desk, out _);
            Run(dwg, "psMoveRotate", desk, "50,50", "60,60");
            var br = Get<BlockReference>(desk);
            Assert.Equal(new Point3d(50, 50, 0), br.Position);
            Assert.Equal(Math.PI / 4, br.Rotation, 6);
        }

        [Fact]
        public void ChangeZLiftsTheBlock()
        {
            string dwg = Drawing(out _, out string box);
            Run(dwg, "CHANGEZ", box, "12");
            Assert.Equal(new Point3d(100, 0, 12), Get<BlockReference>(box).Position);
        }

        [Fact]
        public void CursorInfoShowsThePartUnderTheCursorUntilTurnedOff()
        {
            string dwg = Drawing(out _, out _);
            string on = Run(dwg, "psCursorInfoOn", "psDemountableWall", "20,20", "");
            string off = Run(dwg, "psCursorInfoOff", "psDemountableWall", "20,20", "");
            Assert.Contains("[tooltip] DESK-1", on);
            Assert.DoesNotContain("[tooltip]", off);
            Assert.Equal("0", Common.Methods.readLast(psCursorPartInfo.regFolder, "isItOn"));
        }

        // The typicals palette (shown once, kept between runs) and the text of its top node, the typicals folder.
        static string TypicalsNode()
        {
            Run(null, "psMakeTypical");
            return makeTypical.diBraviTecTypicals.Name;
        }

        [Fact]
        public void MakeTypicalWritesTheSelectionIntoANewDrawing()
        {
            string dwg = Drawing(out string desk, out _);
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Run(dwg, "psMakeTypical", "set trVwTypicals " + TypicalsNode(), "click btnMakeTypical", "click btnSelect", desk, "click btnInsertionPoint", "10,10", "set txtbxNewTypicalName " + name, "click btnApply");
            string file = Path.Combine(makeTypical.diBraviTecTypicals.FullName, name + ".dwg");
            Assert.True(File.Exists(file));
            using (var db = new Database(false, true))
            {
                db.ReadDwgFile(file, FileOpenMode.OpenForReadAndAllShare, true, "");
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                    Assert.Single(ms.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>(), b => b.Name == "DESK");
                }
                Assert.Equal(new Point3d(10, 10, 0), db.Insbase);
            }
            File.Delete(file);
        }

        [Fact]
        public void ZipFilesPacksTheDrawingAndItsProjectFiles()
        {
            string dir = Folder();
            string dwg = Path.Combine(dir, "job.dwg");
            File.Copy(Drawing(out _, out _), dwg);
            File.WriteAllText(Path.Combine(dir, "job.sif"), "PN=DESK-1");
            Directory.CreateDirectory(Path.Combine(dir, "proj"));
            File.WriteAllText(Path.Combine(dir, "proj", "notes.txt"), "n");
            // Its folder is opened in the file browser (explorer.exe, here a script of that name on the PATH noting its argument).
            string bin = Folder(), path = Environment.GetEnvironmentVariable("PATH");
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$1\" > \"" + Path.Combine(bin, "opened") + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "explorer.exe") + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try { Run(dwg, "psZipFiles", "click btnOK"); }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            string pws = Path.Combine(psAcCommon.Methods.sBraviTecZipFilesPath, "job.pws");
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(bin, "opened")); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(psAcCommon.Methods.sBraviTecZipFilesPath.Replace('\\', '/').TrimEnd('/'), File.ReadAllText(Path.Combine(bin, "opened")).Trim().TrimEnd('/'));
            var names = new SevenZip.SevenZipExtractor(pws).ArchiveFileNames;
            Assert.Contains("job.dwg", names);
            Assert.Contains("job.sif", names);
            Assert.Contains(Path.Combine("proj", "notes.txt"), names);
            Assert.Contains("origins.txt", names);   // the files' origins (sOriginsFilePath)
        }

        [Fact]
        public void DwgToDxfAndDeleteDxfs()
        {
            string dir = Folder();
            string dwg = Path.Combine(dir, "a.dwg");
            File.Copy(Drawing(out _, out _), dwg);
            string stray = Path.Combine(Path.GetTempPath(), "stray-" + Guid.NewGuid().ToString("N") + ".dxf");
            File.WriteAllText(stray, "0\nEOF\n");
            Run(null, "psmDxf", dwg, "deleteDxfs");
            Assert.True(File.Exists(Path.Combine(dir, "a.dxf")));
            Assert.False(File.Exists(stray));
        }

        [Fact]
        public void MergeAndCombineBlocks()
        {
            string dwg = Drawing(out string desk, out string box);
            Run(dwg, "MB", "DESK", "BOX", "BOTH", "CombineBlocks", desk, box, "0,0", "5,5", "COMB");
            var refs = Entities().OfType<BlockReference>().ToList();
            var comb = Assert.Single(refs);
            Assert.Equal("COMB", comb.Name);
            Assert.Equal(new Point3d(5, 5, 0), comb.Position);
            Database db = comb.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                Assert.Equal(5, ((BlockTableRecord)tr.GetObject(bt["BOTH"], OpenMode.ForRead)).Cast<ObjectId>().Count());
            }
        }

        [Fact]
        public void TestTGinsertInsertsADrawingAsABlock()
        {
            string typical = Drawing(out _, out _);
            Run(null, "testTGinsert", typical, "7,7");
            var br = Assert.Single(Entities().OfType<BlockReference>());
            Assert.Equal(Path.GetFileNameWithoutExtension(typical), br.Name);
            Assert.Equal(new Point3d(7, 7, 0), br.Position);
        }

        [Fact]
        public void OverruleCommandsTurnTheirOverrulesOnAndOff()
        {
            bool goo = GripVectorOverrule.overruling, soo = TestSubentityOverrule.overruling, ooo = TestObjectOverrule.overruling;
            string output = Run(null, "GOO", "SOO", "OOO");
            Assert.Equal(!goo, GripVectorOverrule.overruling);
            Assert.Equal(!soo, TestSubentityOverrule.overruling);
            Assert.Equal(!ooo, TestObjectOverrule.overruling);
            Run(null, "GOO", "SOO", "OOO");
            Assert.Equal(goo, GripVectorOverrule.overruling);
            Assert.False(Autodesk.AutoCAD.Runtime.Overrule.Overruling);
        }

        [Fact]
        public void QuitAcadEndsTheSession()
        {
            string output = Run(null, "testGetDxf", "quitACAD", "psCursorInfoOn");
            Assert.DoesNotContain("Unhandled exception", output);
            Assert.DoesNotContain("Command: psCursorInfoOn", output);
        }
        // The copy's turn takes the user's ORTHOMODE (1 here) and leaves it so.
        [Fact]
        public void CopyRotatePlacesTurnedCopiesOfTheSymbol()
        {
            string dwg = Drawing(out string desk, out _);
            string placement = psCommon.registry.psPlacementOptionGet();
            psCommon.registry.psPlacementOptionSet("2D");
            object ortho;
            try { Run(dwg, "ORTHOMODE", "1", "psCopyRotate", desk, "50,50", "50,60", ""); }
            finally { psCommon.registry.psPlacementOptionSet(placement); ortho = CoreApp.GetSystemVariable("ORTHOMODE"); CoreApp.SetSystemVariable("ORTHOMODE", (short)0); }
            Assert.Equal((short)1, ortho);
            var copy = Entities().OfType<BlockReference>().Single(b => b.Name == "DESK" && b.Handle.ToString() != desk);
            Assert.Equal(new Point3d(50, 50, 0), copy.Position);
            Assert.Equal(Math.PI / 2, copy.Rotation, 6);
            Assert.Equal("DESK-1", psAcCommon.getPsSymbolMethods.getPsSymbol(copy.ObjectId, copy.Database).partNumber);
        }

        // A 3D symbol (its block named as 2DTO3D names the part's 3D one) is copied as its own block.
        [Fact]
        public void CopyRotateCopiesA3DSymbol()
        {
            string dwg = Drawing(out string desk, out _, "DESK-1_3D-3");
            string placement = psCommon.registry.psPlacementOptionGet();
            psCommon.registry.psPlacementOptionSet("3D");
            try { Run(dwg, "psCopyRotate", desk, "50,50", "50,60", ""); }
            finally { psCommon.registry.psPlacementOptionSet(placement); }
            var copy = Entities().OfType<BlockReference>().Single(b => b.Name == "DESK-1_3D-3" && b.Handle.ToString() != desk);
            Assert.Equal((new Point3d(50, 50, 0), Math.Round(Math.PI / 2, 6)), (copy.Position, Math.Round(copy.Rotation, 6)));
        }

        // A project symbol without its catalog code is not copied, and the command ends.
        [Fact]
        public void CopyRotateEndsOnASymbolWithoutItsCatalogCode()
        {
            string dwg = Drawing(out string desk, out _);
            File.WriteAllText(dwg, File.ReadAllText(dwg).Replace(">HMI1<", "><"));
            Run(dwg, "psCopyRotate", desk);
            Assert.Single(Entities().OfType<BlockReference>().Where(b => b.Name == "DESK"));
        }

        [Fact]
        public void UnZipFilesPutsTheArchivedFilesWhereChosen()
        {
            string dir = Folder(), dest = Folder();
            string dwg = Path.Combine(dir, "job.dwg");
            File.Copy(Drawing(out _, out _), dwg);
            File.WriteAllText(Path.Combine(dir, "job.sif"), "PN=DESK-1");
            Directory.CreateDirectory(Path.Combine(dir, "proj"));
            File.WriteAllText(Path.Combine(dir, "proj", "notes.txt"), "n");
            Run(dwg, "psZipFiles", "click btnOK");
            File.Delete(Path.Combine(dir, "proj", "notes.txt"));
            string pws = Path.Combine(psAcCommon.Methods.sBraviTecZipFilesPath, "job.pws");
            // The drawing and the SIF file go to the chosen folder; the project folder back where it came from.
            Run(null, "psUnZipFiles", "file " + pws, "click btnDwgDestinationFolder", "file " + dest,
                "click btnSifDestinationFolder", "file " + dest, "click grphbtnApply");
            Assert.True(File.Exists(Path.Combine(dest, "job.dwg")));
            Assert.Equal("PN=DESK-1", File.ReadAllText(Path.Combine(dest, "job.sif")));
            Assert.True(File.Exists(Path.Combine(dir, "proj", "notes.txt")));
        }

        [Fact]
        public void ZipFilesMailsTheArchive()
        {
            string dir = Folder(), mail = Folder();
            string dwg = Path.Combine(dir, "mailed.dwg");
            File.Copy(Drawing(out _, out _), dwg);
            string old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", mail);
            try { Run(dwg, "psZipFiles", "click rdbtnEmail", "click btnOK"); }
            finally { Environment.SetEnvironmentVariable("XDG_DATA_HOME", old); }
            string message = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(mail, "acadstub", "outbox"))));
            Assert.Contains("Subject: mailed", message);
            Assert.Contains("X-Attachment: " + Path.Combine(psAcCommon.Methods.sBraviTecZipFilesPath, "mailed.pws").Replace('\\', '/'), message.Replace('\\', '/'));
        }

        [Fact]
        public void TypicalIsPlacedFromThePaletteTree()
        {
            string dwg = Drawing(out string desk, out _);
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Run(dwg, "psMakeTypical", "set trVwTypicals " + TypicalsNode(), "click btnMakeTypical", "click btnSelect", desk, "click btnInsertionPoint", "10,10", "set txtbxNewTypicalName " + name, "click btnApply");
            string file = Path.Combine(makeTypical.diBraviTecTypicals.FullName, name + ".dwg");
            Run(null, "psMakeTypical", "set trVwTypicals " + makeTypical.diBraviTecTypicals.Name + "/" + name + ".dwg", "dclick trVwTypicals", "50,50", "60,50");
            File.Delete(file);
            // The typical picked shows its drawing's preview (the host's is a blank placeholder).
            Assert.NotNull(((System.Windows.Forms.PictureBox)makeTypical.psPalette.Controls.Find("pictureBox", true)[0]).Image);
            var br = Assert.Single(Entities().OfType<BlockReference>());
            Assert.Equal(name, br.Name);
            Assert.Equal(new Point3d(60, 60, 0), br.Position);   // the pick plus the typical's base point (10,10), the jig's first anchor
        }

        [Fact]
        public void SpecialIsMadeInTheSpecialsFolder()
        {
            string dwg = Drawing(out string desk, out _);
            string name = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Run(dwg, "Special");
            Run(dwg, "Special", "set trVwTypicals " + makeTypical.diBraviTecSpecials.Name, "click btnMakeSpecials", "click btnSelect", desk, "click btnInsertionPoint", "10,10", "set txtbxNewTypicalName " + name, "click btnApply");
            string file = Path.Combine(makeTypical.diBraviTecSpecials.FullName, name + ".dwg");
            Assert.True(File.Exists(file));
            File.Delete(file);
            // A typicals base folder chosen before (kept in the registry) leaves the specials in their own folder.
            string specials = makeTypical.diBraviTecSpecials.FullName;
            Common.Methods.saveLast(makeTypical.regFolder, "baseFolder", makeTypical.diBraviTecTypicals.FullName);
            try { Run(dwg, "Special"); }
            finally { Common.Methods.deleteRegistryKey(makeTypical.regFolder, "baseFolder"); }
            Assert.Equal(specials, makeTypical.diBraviTecSpecials.FullName);
        }

        [Fact]
        public void TestLinesWithinTellsWhetherAWallLineLiesAlongsideTheOther()
        {
            string path = Path.Combine(Path.GetTempPath(), "prideRa-" + Guid.NewGuid().ToString("N") + ".dwg");
            var handles = new List<string>();
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite);
                    var app = new RegAppTableRecord { Name = dordeLin.Commands.psDrawWallsSoftwareName };
                    rat.Add(app); tr.AddNewlyCreatedDBObject(app, true);
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    // Two pairs of wall lines, each naming the other of its pair: one inside its partner's ends, one beyond.
                    var lines = new[] { new Line(new Point3d(0, 0, 0), new Point3d(100, 0, 0)), new Line(new Point3d(10, 5, 0), new Point3d(90, 5, 0)),
                                        new Line(new Point3d(0, 50, 0), new Point3d(100, 50, 0)), new Line(new Point3d(200, 55, 0), new Point3d(300, 55, 0)) };
                    foreach (Line l in lines) { ms.AppendEntity(l); tr.AddNewlyCreatedDBObject(l, true); handles.Add(l.Handle.ToString()); }
                    for (int i = 0; i < 4; i++)
                        lines[i].XData = new ResultBuffer(new TypedValue(1001, app.Name), new TypedValue(1000, "wall"), new TypedValue(1005, handles[i ^ 1]));
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            string output = Run(path, "testLinesWithin", handles[0], "testLinesWithin", handles[2]);
            int first = output.IndexOf("Command: testLinesWithin"), second = output.LastIndexOf("Command: testLinesWithin");
            Assert.Matches("(?m)^True\\s*$", output.Substring(first, second - first));
            Assert.Matches("(?m)^False\\s*$", output.Substring(second));
        }

        [Fact]
        public void DispIdAndComingSoonShowTheirMessages()
        {
            string dwg = Drawing(out string desk, out _);
            string output = Run(dwg, "DispID", desk, "close", "comingsoon", "close");
            Assert.Contains("[message] Instance ID is:" + Convert.ToInt64(desk, 16), output);
            Assert.Contains("[message] This Command is temporary unavailable", output);
        }

        [Fact]
        public void InsertBlockBringsInTheCombinedBlockOfTheTestingDrawing()
        {
            string desktop = Folder();
            Directory.CreateDirectory(Path.Combine(desktop, "_Testing Drawing"));
            Run(Drawing(out string desk, out string box), "CombineBlocks", desk, box, "0,0", "5,5", "CombinedBlock", "SAVEAS", Path.Combine(desktop, "_Testing Drawing", "block test.dwg"));
            string old = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);   // the Desktop folder as Mono finds it
            try { Run(null, "InsertBlock"); }
            finally { Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", old); }
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                Assert.True(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead)).Has("CombinedBlock"));
        }

        // The typicals palette shown again by Special opens on the specials folder.
        [Fact]
        public void SpecialAfterMakeTypicalOpensTheSpecials()
        {
            Run(null, "psMakeTypical", "set trVwTypicals " + TypicalsNode(), "Special");
            var tree = (System.Windows.Forms.TreeView)makeTypical.psPalette.Controls.Find("trVwTypicals", true)[0];
            Assert.Equal(makeTypical.diBraviTecSpecials.Name, tree.SelectedNode.Text);
        }

        // A drawing and SIF file unzipped where they came from, a folder since removed, are put back there.
        [Fact]
        public void UnZipFilesPutsTheFilesBackIntoARemovedFolder()
        {
            string dir = Folder();
            string dwg = Path.Combine(dir, "gone.dwg");
            File.Copy(Drawing(out _, out _), dwg);
            File.WriteAllText(Path.Combine(dir, "gone.sif"), "PN=DESK-1");
            Run(dwg, "psZipFiles", "click btnOK");
            Directory.Delete(dir, true);
            Run(null, "psUnZipFiles", "file " + Path.Combine(psAcCommon.Methods.sBraviTecZipFilesPath, "gone.pws"), "click grphbtnApply");
            Assert.True(File.Exists(dwg));
            Assert.Equal("PN=DESK-1", File.ReadAllText(Path.Combine(dir, "gone.sif")));
        }
    }
}
