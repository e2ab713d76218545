using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Program.Tests.psCommon;
using Xunit;

namespace Program.Tests.blockTools
{
    [Collection("AutoCAD host")]
    public class BlockToolsTests
    {
        [Fact]
        public void MakeDetailCut_DrawsTheCutWithArrowsAndCallout_AndWblockWritesEachBlock()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string output = Acad.Run(null, "NETLOAD", typeof(global::blockTools.Methods).Assembly.Location,
                "makeDetailCut", "0,0", "10,0", "5,5", "3", "A-101", "LIST", "all", "", "wblockAllBlocks", folder, "listAllBlockNames");
            Assert.Contains("Block Name: \"callout\"", output);
            Assert.Contains("Tag: drawing   Value: A-101", output);
            Assert.Equal(2, output.Split(new[] { "Block Name: \"detailCutArrow\"" }, System.StringSplitOptions.None).Length - 1);
            Assert.Contains("rotation angle 90.0000", output);
            foreach (string name in new[] { "callout", "detailCutArrow" })
                Assert.True(File.Exists(Path.Combine(folder, name + ".dwg")), name);
        }
    }
}
