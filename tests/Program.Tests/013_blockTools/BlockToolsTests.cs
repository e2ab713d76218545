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
            {
                AddBlocks(db, ("A", BlockTableRecord.ModelSpace), ("B", BlockTableRecord.ModelSpace));
                Assert.Equal(new[] { "B" }, global::blockTools.Methods.getAllBlockReferenceNames(db, true, false, "B"));
            }
        }

        // Asked for model space only, the references in a paper space layout are left out.
        [Fact]
        public void GetAllBlockReferenceNames_OnlyModelSpace_LeavesOutPaperSpace()
        {
            using (var db = new Database(true, true))
            {
                AddBlocks(db, ("A", BlockTableRecord.ModelSpace), ("P", BlockTableRecord.PaperSpace));
                Assert.Equal(new[] { "A" }, global::blockTools.Methods.getAllBlockReferenceNames(db, true, false, null));
            }
        }

        // A block of the database given is renamed there, to a name that database does not hold yet.
        [Fact]
        public void RenameBlockTableRecord_RenamesInTheDatabaseGiven()
        {
            using (var db = new Database(true, true))
            {
                AddBlocks(db, ("A", null), ("A-ToBeDeleted0", null));
                global::blockTools.Methods.renameBlockTableRecord("A", null, db);
                Assert.Equal(new[] { "A-ToBeDeleted0", "A-ToBeDeleted1" }, global::blockTools.Methods.allBlocks(true, true, db));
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

        // Block definitions of the names given, each with a reference in the space named beside it (none for null).
        static void AddBlocks(Database db, params (string name, string space)[] blocks)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                foreach (var (name, space) in blocks)
                {
                    var btr = new BlockTableRecord { Name = name };
                    bt.Add(btr); tr.AddNewlyCreatedDBObject(btr, true);
                    if (space == null) continue;
                    var br = new BlockReference(Point3d.Origin, btr.ObjectId);
                    ((BlockTableRecord)tr.GetObject(bt[space], OpenMode.ForWrite)).AppendEntity(br);
                    tr.AddNewlyCreatedDBObject(br, true);
                }
                tr.Commit();
            }
        }
    }
}
