using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa.Tests
{
    // prideRa loaded into the stand-in host with NETLOAD and run from scripts; the licence stand-in refuses every sign-in,
    // so the gated commands stop at the check and their work is reached through the method each calls past it.
    [Collection("AutoCAD host")]
    public class PrideRaTests
    {
        [Fact]
        public void LoadingSignsInRefusedAndListsTheCommands()
        {
            PrideRaHost.Load();
            Assert.False(psCommon.Methods.isValidAccessCode);
            Assert.False(MyPlugin.isAuthorized);
            Assert.Contains("Login Failed", PrideRaHost.LoadOutput);
            Assert.Contains("\tPSLOGOUT", PrideRaHost.LoadOutput);   // the print-commands class lists the command methods
            Assert.Contains("\tpsPreferences", PrideRaHost.LoadOutput);
        }

        // psPreferences keeps the placement option and the options-form flag;
        // turnOnDevComments/turnOffDevComments switch the debug messages;
        // PSLOGOUT, signed out, leaves the licence off.
        [Fact]
        public void PreferencesDevCommentsAndLogout()
        {
            string placement = psCommon.registry.psPlacementOptionGet();
            PrideRaHost.Load();
            try
            {
                PrideRaHost.Run(null, "psPreferences", "set rdBtn3d True", "set chkDisplayOptionsForm True", "click btnApply",
                    "turnOnDevComments", "PSLOGOUT");
                Assert.Equal("3D", psCommon.registry.psPlacementOptionGet());
                Assert.Equal("true", psCommon.registry.psDisplayOptionsFormGet());
                Assert.True(psCommon.registry.pmDebugMessagesValueGet());
                PrideRaHost.Run(null, "turnOffDevComments");
                Assert.False(psCommon.registry.pmDebugMessagesValueGet());
                Assert.False(psCommon.Methods.isValidAccessCode);
            }
            finally { psCommon.registry.psPlacementOptionSet(placement); }
        }

        // psPreferences' second tab resets the saved dialog positions: the AutoCAD profile's Dialogs bounds and the roaming PSPlaceA.ini's.
        [Fact]
        public void PreferencesResetsTheDialogPositions()
        {
            PrideRaHost.Load();
            string key = @"Software\Autodesk\AutoCAD\R" + nordeTix.Methods.acadVersion() + @".0\ACAD-1001:409\Profiles\<<Unnamed Profile>>\Dialogs\prideRa.SifToDWG";
            using (var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key)) k.SetValue("Bounds", "10, 20, 300, 400");
            var ini = new Common.IniFile(psCommon.Methods.psPlaceAPathFilename);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ini.path)));
            ini.WriteInteger("Sif Dialog", "Left", 10);
            PrideRaHost.Run(null, "psPreferences", "click tabPage2", "click btnResetAllDialogPos", "close");
            using (var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key)) Assert.Equal("0, 0, 0, 0", k.GetValue("Bounds"));
            Assert.Equal(0, ini.GetInteger("Sif Dialog", "Left", -1));
        }

        // Two project symbols DESK (part DESK-1, catalogue HMI1, option FIN, tag A) and a plain block BOX; handles out.
        static string Drawing(out string[] handles)
        {
            string path = Path.Combine(Path.GetTempPath(), "prideRaJobs-" + Guid.NewGuid().ToString("N") + ".dwg");
            var list = new System.Collections.Generic.List<string>();
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    foreach (var (name, tags) in new[] { ("DESK", new[] { "PSPN", "DESK-1", "PSMC", "HMI1", "PSEC", "HMI", "PSON", "\\FIN", "TAG1", "A" }), ("BOX", new string[0]) })
                    {
                        var btr = new BlockTableRecord { Name = name };
                        bt.Add(btr); tr.AddNewlyCreatedDBObject(btr, true);
                        var edge = new Line(Point3d.Origin, new Point3d(10, 0, 0));
                        btr.AppendEntity(edge); tr.AddNewlyCreatedDBObject(edge, true);
                        for (int i = 0; i < tags.Length; i += 2)
                        {
                            var ad = new AttributeDefinition { Tag = tags[i], TextString = tags[i + 1], Height = 1 };
                            btr.AppendEntity(ad); tr.AddNewlyCreatedDBObject(ad, true);
                        }
                        for (int k = 0; k < (tags.Length > 0 ? 2 : 1); k++)
                        {
                            var br = new BlockReference(new Point3d(20 * list.Count, 0, 0), btr.ObjectId);
                            ms.AppendEntity(br); tr.AddNewlyCreatedDBObject(br, true);
                            for (int i = 0; i < tags.Length; i += 2)
                            {
                                var ar = new AttributeReference();
                                ar.SetAttributeFromBlock(new AttributeDefinition { Tag = tags[i], TextString = tags[i + 1], Height = 1 }, br.BlockTransform);
                                ar.TextString = tags[i + 1];
                                br.AttributeCollection.AppendAttribute(ar); tr.AddNewlyCreatedDBObject(ar, true);
                            }
                            list.Add(br.Handle.ToString());
                        }
                    }
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            handles = list.ToArray();
            return path;
        }

        // SifOut takes the selected project symbols off to a .sif file: one entry per part with its count; BOX is no part.
        [Fact]
        public void SifOutWritesTheSelectedSymbolsToASifFile()
        {
            string sif = Path.Combine(Path.GetTempPath(), "prideRa-" + Guid.NewGuid().ToString("N") + ".sif");
            string dwg = Drawing(out string[] h);
            PrideRaHost.Run(dwg, "SifOut", string.Join(" ", h), "set txtFileName " + sif, "click btnOK", "close");
            Assert.Equal(new[] { "PN=DESK-1", "PD=", "MC=HMI1", "QT=2", "TG=A", "ON=FIN" }, File.ReadAllLines(sif));
        }

        // PPN inserts an existing symbol definition at the picked point and turn, with its part attributes.
        [Fact]
        public void PpnInsertsAnExistingSymbolDefinition()
        {
            string placement = psCommon.registry.psPlacementOptionGet();
            psCommon.registry.psPlacementOptionSet("2D");
            try
            {
                string dwg = Drawing(out string[] h);
                string list = PrideRaHost.Run(dwg, "PPN", "DESK", "No", "50,60", "0", "", "LIST", "last");
                Assert.Contains("Block Name: \"DESK\"", list);
                Assert.Contains("at point, X=50.0000  Y=60.0000", list);
                Assert.Contains("Tag: PSPN   Value: DESK-1", list);
                Assert.Contains("Tag: PSMC   Value: HMI1", list);   // the catalogue code, not the enterprise code
            }
            finally { psCommon.registry.psPlacementOptionSet(placement); }
        }
    }
}
