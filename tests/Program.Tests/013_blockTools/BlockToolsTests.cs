using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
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

        // Asked for one block's name, only the references of that block are named.
        [Fact]
        public void GetAllBlockReferenceNames_KeepsToTheNamedBlock()
        {
            using (var db = new Database(true, true))
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                foreach (string name in new[] { "A", "B" })
                {
                    var btr = new BlockTableRecord { Name = name };
                    bt.Add(btr); tr.AddNewlyCreatedDBObject(btr, true);
                    var br = new BlockReference(Point3d.Origin, btr.ObjectId);
                    ms.AppendEntity(br); tr.AddNewlyCreatedDBObject(br, true);
                }
                tr.Commit();
                Assert.Equal(new[] { "B" }, global::blockTools.Methods.getAllBlockReferenceNames(db, true, false, "B"));
            }
        }

        // A drawing file without the block asked for gives no block, and no exception.
        [Fact]
        public void InsertBlockTable_FromADrawingWithoutTheBlock_GivesNullId()
        {
            string dwg = Acad.Drawing(out _, (Acad.Line(0, 0, 1, 1), "0"));
            using (var db = new Database(true, true))
                Assert.True(global::blockTools.Methods.insertBlockTable(db, dwg, "Missing").IsNull);
        }
    }
}
