using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace psAcCommon.Tests
{
    // psAcCommon loaded into the stand-in host with NETLOAD and run from scripts; the project-symbol API on the drawing left open.
    [Collection("AutoCAD host")]
    public class PsAcCommonTests
    {
        static readonly string Plugin = typeof(psAcCommon.Methods).Assembly.Location;

        // A drawing with a project symbol DESK (attributes PSPN, PSMC, PSEC, TAG1) and a plain block PLAIN (attribute FOO).
        static string Drawing(out string desk, out string plain)
        {
            string path = Path.Combine(Path.GetTempPath(), "psAcCommon-" + Guid.NewGuid().ToString("N") + ".dwg");
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    string Insert(string name, params string[] tagValues)
                    {
                        var btr = new BlockTableRecord { Name = name };
                        bt.Add(btr); tr.AddNewlyCreatedDBObject(btr, true);
                        var br = new BlockReference(Point3d.Origin, btr.ObjectId);
                        ms.AppendEntity(br); tr.AddNewlyCreatedDBObject(br, true);
                        for (int i = 0; i < tagValues.Length; i += 2)
                        {
                            var ad = new AttributeDefinition { Tag = tagValues[i], TextString = tagValues[i + 1] };
                            btr.AppendEntity(ad); tr.AddNewlyCreatedDBObject(ad, true);
                            var ar = new AttributeReference();
                            ar.SetAttributeFromBlock(ad, br.BlockTransform);
                            ar.TextString = tagValues[i + 1];
                            br.AttributeCollection.AppendAttribute(ar); tr.AddNewlyCreatedDBObject(ar, true);
                        }
                        return br.Handle.ToString();
                    }
                    desk = Insert("DESK", "PSPN", "DESK-1", "PSMC", "HMI1", "PSEC", "HMI", "TAG1", "A", "PSON", "\\,\\FIN\\");
                    plain = Insert("PLAIN", "FOO", "x");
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

        static string Run(string drawing, params string[] script)
        {
            var was = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { ScriptHost.Run(drawing, new[] { "NETLOAD", Plugin }.Concat(script)); }
            finally { Console.SetOut(was); }
            return sw.ToString();
        }

        // Job 1: each launcher starts its program (here a script of that name on the PATH that leaves a mark).
        [Fact]
        public void LaunchersStartTheirPrograms()
        {
            string dir = Path.Combine(Path.GetTempPath(), "psLaunch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string[] programs = { "cleanmgr.exe", "cmd.exe", "dfrgui.exe", "msinfo32.exe", "explorer.exe" };
            foreach (string p in programs)
            {
                File.WriteAllText(Path.Combine(dir, p), "#!/bin/sh\ntouch \"" + Path.Combine(dir, p + ".ran") + "\"\n");
                System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(dir, p) + "\"").WaitForExit();
            }
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try { Run(null, "cleanmgr", "cmd", "dfrgui", "msinfo32", "mycomputer"); }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            for (int i = 0; i < 50 && !programs.All(p => File.Exists(Path.Combine(dir, p + ".ran"))); i++) System.Threading.Thread.Sleep(100);
            Assert.All(programs, p => Assert.True(File.Exists(Path.Combine(dir, p + ".ran")), p));
        }

        // Job 2: ps2D/ps3D layers are created in their colours, frozen and thawed.
        [Fact]
        public void PsLayersAreCreatedFrozenAndThawed()
        {
            Run(null, "createPs2dLayer", "createPs3dLayer", "freezePs2dLayer", "freezePs3dLayer", "thawPs3dLayer");
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                var l2 = (LayerTableRecord)tr.GetObject(lt["ps2D"], OpenMode.ForRead);
                var l3 = (LayerTableRecord)tr.GetObject(lt["ps3D"], OpenMode.ForRead);
                Assert.Equal(2, l2.Color.ColorIndex);
                Assert.Equal(3, l3.Color.ColorIndex);
                Assert.True(l2.IsFrozen);
                Assert.False(l3.IsFrozen);
            }
        }

        // Job 3: the Typicals folder is made under My Documents (without MONO_IOMAP the trailing backslash stays in its name).
        [Fact]
        public void MakeTypicalsFolderCreatesTheFolder()
        {
            string folder = psAcCommon.Methods.sBraviTecTypicalsPath;
            string[] names = { folder, folder + "\\" };
            foreach (string n in names.Where(n => Directory.Exists(n) && !Directory.EnumerateFileSystemEntries(n).Any())) Directory.Delete(n);
            Run(null, "makeTypicalsFolder");
            Assert.True(names.Any(Directory.Exists));
        }

        // Job 4: the PartNum tags from att.ini are listed; the project-symbol selection keeps only blocks with a PartNum attribute.
        [Fact]
        public void AttDefsAndPsSelection()
        {
            string output = Run(Drawing(out string desk, out string plain), "testAttDefsPartNum", "testSsGetPsInserts", "all", "");
            Assert.Contains("\nPSPN\n", output.Replace("\r", ""));
            Assert.Contains("CAPPN", output);
            Assert.DoesNotContain("Unhandled exception", output);
            var ids = Selection.ssGetAllPsInserts().Cast<ObjectId>().Select(i => i.Handle.ToString()).ToArray();
            Assert.Equal(new[] { desk }, ids);
        }

        // Job 5: a symbol read by role with its price line from the catalogue reader, its attributes set, and its DXF taken
        // out of the .psm archive into the drawing as a block.
        [Fact]
        public void ProjectSymbolApi()
        {
            string data = Path.Combine(Path.GetTempPath(), "catalog-" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(data, "[HMI1:DESK-1]\nPD=Work desk\nPL=1200.00\nWT=40\nVO=2\nCG=DSK\nEC=HMI\nO.FIN=Finish|Colour|50.00\n");
            Environment.SetEnvironmentVariable("PS_CATALOG_DATA", data);
            Run(Drawing(out string desk, out string plain));
            Database db = CoreApp.DocumentManager.MdiActiveDocument.Database;
            ObjectId id = Open<BlockReference>(desk).ObjectId;
            Assert.True(psAcCommon.Methods.isThisAProjectSymbol(id));
            Assert.False(psAcCommon.Methods.isThisAProjectSymbol(Open<BlockReference>(plain).ObjectId));
            var line = new Line(Point3d.Origin, new Point3d(1, 1, 0));   // not a block reference: not a symbol
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(line);
                tr.AddNewlyCreatedDBObject(line, true);
                tr.Commit();
            }
            Assert.False(psAcCommon.Methods.isThisAProjectSymbol(line.ObjectId));

            psSymbol ps = getPsSymbolMethods.getPsSymbol(id, db, false);
            Assert.Equal("DESK-1", ps.partNumber);
            Assert.Equal("HMI1", ps.catalogCode);
            Assert.Equal("Work desk", ps.partDescription);
            Assert.Equal("1200.00", ps.listPrice);
            Assert.Equal(new[] { "FIN", "Finish", "Colour", "50.00" }, ps.detailedOptions);
            Assert.Equal("DESK-1-3", psAcCommon.Methods.makeUniqueSymbol3d(ps.partNumber));

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var br = (BlockReference)tr.GetObject(id, OpenMode.ForRead);
                psAcCommon.Methods.setTagAttributeValues(tr, br, new[] { "B", null, null, null, null });
                tr.Commit();
            }
            Assert.Equal("B", getPsSymbolMethods.getPsSymbol(id, db, false).tag1);

            string symbols = Path.Combine(Path.GetTempPath(), "psm-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(symbols);
            File.WriteAllBytes(symbols + "DHMI12.psm", Convert.FromBase64String(
                "N3q8ryccAAM0WDwtRwAAAAAAAABIAAAAAAAAAMgI4WEAGAKG5bkYjZBmpGyuKU9/NMx2fKjLUppUChMt1gjy7c3wSI+w5q0hw6dF/nWNkucF5J33mPUfKZGdyiaT1Ii2BP//vwsAAAEEBgABCUcABwsBAAEjAwEBBV0AAIAADE8ACAoBxvCAcQAABQERFwBEAEUAUwBLADIARAAuAGQAeABmAAAAFQYBACCApIEAAA=="));
            try { dxfFiles64.getDxfFiles("2D", db, "HMI", "HMI1", symbols, "DESK2D", null, null, false); }
            catch (DllNotFoundException) { }   // the block icon goes through acedCmd, which needs the host's native library
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                Assert.True(bt.Has("DESK2D"));
                var btr = (BlockTableRecord)tr.GetObject(bt["DESK2D"], OpenMode.ForRead);
                Assert.Single(btr.Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<Line>());
            }
        }
    }
}
