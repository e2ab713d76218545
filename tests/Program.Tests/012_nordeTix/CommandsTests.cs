// nordeTix's commands run through the stand-in host from a script.
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Program.Tests.nordeTix
{
    public class CommandsTests
    {
        static string Load => "NETLOAD " + Host.Bin("nordeTix.dll");

        // A drawing holding one line; answers the line's handle.
        static string DrawingWithLine(string path)
        {
            using (var db = new Database(true, true))
            {
                string handle;
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    var line = new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0));
                    ms.AppendEntity(line);
                    tr.AddNewlyCreatedDBObject(line, true);
                    handle = line.Handle.ToString();
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
                return handle;
            }
        }

        [Fact]
        public void CreateHLink_PutsTheHyperlinkOnThePickedEntity()
        {
            string dwg = Path.GetTempFileName(), saved = Path.GetTempFileName();
            string handle = DrawingWithLine(dwg);
            Host.Run("OPEN", dwg, Load, "createHLink", handle, "SAVEAS", saved, "QUIT");
            using (var db = new Database(false, true))
            {
                db.ReadDwgFile(saved, FileOpenMode.OpenForReadAndAllShare, true, "");
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    ObjectId id = db.GetObjectId(false, new Handle(System.Convert.ToInt64(handle, 16)), 0);
                    var ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    Assert.Single(ent.Hyperlinks);
                    Assert.Equal("http://adndevblog.typepad.com/autocad/", ent.Hyperlinks[0].SubLocation);
                }
            }
        }

        [Fact]
        public void EntityType_ShowsThePickedEntitysType()
        {
            string dwg = Path.GetTempFileName();
            string handle = DrawingWithLine(dwg);
            string output = Host.Run("OPEN", dwg, Load, "entityType", handle, "QUIT");
            Assert.Contains("Entity type: Line (LINE)", output);
        }

        [Fact]
        public void ViewCorners_ReportTheCurrentViewAndVirtualScreen()
        {
            string output = Host.Run(Load, "getCurrentViewMin", "getCurrentViewMax", "getVsMin", "getVsMax", "QUIT");
            // The new drawing's view: 10 units high around the origin on a 16:10 screen.
            Assert.Contains("lower-left corner:\n\t-8,-5,0", output);
            Assert.Contains("upper-right corner:\n\t8.0000, 5.0000, 0.0000", output);
            Assert.Contains("virtual screen lower-left corner", output);
            Assert.Contains("virtual screen upper-right corner", output);
        }

        [Fact]
        public void DistanceInput_ReturnsTheKeyedTextAndKeepsItUntilCleared()
        {
            Host.Run(Load, "distanceInputClearRegistry", "QUIT");
            string output = Host.Run(Load, "(c:DistanceInput)", "click btn01", "click btn02", "click grphbtnApply", "QUIT");
            Assert.Contains("((5005,12))", output);
            Assert.Equal("12", global::Common.Methods.readLast(@"Software\nordeTix\DistanceInput", "savedDistanceValues"));

            // With the most entries kept (25) already saved, a new one goes first and the last saved one drops out.
            global::Common.Methods.saveLast(@"Software\nordeTix\DistanceInput", "savedDistanceValues", string.Join(";", System.Linq.Enumerable.Range(31, 25)));
            Assert.Contains("((5005,12))", Host.Run(Load, "(c:DistanceInput)", "click btn01", "click btn02", "click grphbtnApply", "QUIT"));
            Assert.Equal("12;" + string.Join(";", System.Linq.Enumerable.Range(31, 24)), global::Common.Methods.readLast(@"Software\nordeTix\DistanceInput", "savedDistanceValues"));

            Host.Run(Load, "distanceInputClearRegistry", "QUIT");
            Assert.Null(global::Common.Methods.readLast(@"Software\nordeTix\DistanceInput", "savedDistanceValues"));
        }

        // Options attaches to the host by the ProgID that CurVer names and reads its preferences, also for a user who can't
        // write Mono's machine store (here one below a plain file, which no user can create).
        [Fact]
        public void Options_AnswerTheHostsDisplayColoursAndSupportPath()
        {
            var machineStore = new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = Path.Combine(Path.GetTempFileName(), "registry") };
            string output = Host.Run(machineStore, Load, "getBackgroundColorModelSpace", "getBackgroundColorPaperSpace",
                "isBackgroundColorModelSpaceBlack", "isBackgroundColorModelSpaceWhite", "getSupportPaths", "QUIT");
            Assert.Contains("Model Space Background Color: 0", output);
            Assert.Contains("Layout (Paper Space) Background Color: 16777215", output);
            Assert.Contains("Black? Yes", output);
            Assert.Contains("White? No", output);
            Assert.Contains("Support Paths:\n\t" + Path.Combine(Host.Root, "stubs/AutoCAD/bin"), output);
        }

        // At load the main CUIX (MENUNAME) gets Distance Input as the first button of the third mouse-button group, is saved
        // and reloaded; a later load finds it there and leaves the file alone.
        [Fact]
        public void Load_PutsDistanceInputOnTheMainCuixsMouseButtons()
        {
            string menu = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "acad");
            File.WriteAllText(menu + ".cuix", "");
            Assert.Contains("Command: cuiload", Host.Run("MENUNAME", menu, Load, "QUIT"));
            var item = new CustomizationSection(menu + ".cuix").MenuGroup.MouseButtons[2].ButtonItems[0];
            Assert.Equal("'distanceInput", item.MenuMacroReference.macro.Command);
            Assert.DoesNotContain("Command: cuiload", Host.Run("MENUNAME", menu, Load, "QUIT"));
        }
    }
}
