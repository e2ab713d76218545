using System;
using System.IO;
using System.Linq;
using Program.Tests.psCommon;
using Xunit;

namespace Program.Tests.dictionaryTools
{
    [Collection("AutoCAD host")]
    public class DictionaryToolsTests
    {
        [Fact]
        public void XrecordsXdataAndExtensionDictionaries_AreWrittenAndShown()
        {
            string dwg = Acad.Drawing(out string[] h, (Acad.Line(0, 0, 1, 1), "0"), (Acad.Line(5, 5, 6, 6), "0"));
            string output = Acad.Run(dwg, "NETLOAD", typeof(global::dictionaryTools.Methods).Assembly.Location,
                "setXrecordStringTest", "hello world", "getXrecordStringTest", "AppendSelXData", h[1],
                "AddSelXData", h[0], "AppendSelXData", h[0], "GetSelXData", h[0],
                "AddDictionaryToSel", h[1], "GetExtDictionarySel", h[1],
                "LinkParentChild", h[0], h[1]);
            Assert.Contains("hello world", output);
            Assert.Contains("1003: Roads", output);
            Assert.Contains("1000: Text2", output);
            Assert.Contains("AU2009_Store\n  AU2009_XRecord\n    1: cool\n    1: cool2", output);
            // Appended to a line with no XData yet, before the app is registered: the XData is started with it.
            Assert.Equal("Text2", global::dictionaryTools.Methods.GetXData(Acad.Get<Autodesk.AutoCAD.DatabaseServices.Line>(h[1]).ObjectId, "AppName").AsArray()[1].Value);
            Assert.Equal(h[1], global::dictionaryTools.Methods.GetXData(Acad.Get<Autodesk.AutoCAD.DatabaseServices.Line>(h[0]).ObjectId, "child").AsArray()[1].Value.ToString());
        }

        [Fact]
        public void FilesKeptInXdataAndExtensionDictionary_ComeBackWholeAndAreShown()
        {
            string dwg = Acad.Drawing(out string[] h, (Acad.Line(0, 0, 1, 1), "0"));
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "in")).FullName, "kept-" + Guid.NewGuid().ToString("N") + ".bin");
            byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(file, data);
            // The Show commands hand the file to xdg-open (a script on the PATH that notes its argument).
            string rec = Path.Combine(dir, "xdg-open.txt");
            Program.Tests.FakeXdgOpen.Run(Path.Combine(dir, "bin"), "echo \"$1\" >> \"" + rec + "\"",
                () => Acad.Run(dwg, "NETLOAD", typeof(global::dictionaryTools.Methods).Assembly.Location,
                    "AddFileToSelected", "file " + file, h[0], "SaveFileFromSelected", h[0], "file " + dir, "ShowFileFromSelected", h[0],
                    "AddExtDictionaryBinaryToSel", "file " + file, h[0], "ShowExtDictionaryFileSel", h[0]),
                () => File.Exists(rec) && File.ReadAllLines(rec).Length >= 2);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, Path.GetFileName(file))));
            string shown = Path.Combine(Path.GetTempPath(), Path.GetFileName(file));
            Assert.Equal(data, File.ReadAllBytes(shown));
            Assert.Equal(new[] { shown, shown }, File.ReadAllLines(rec));
        }
    }
}
