/*
 * testTGinsert: developer test of inserting a typical drawing. Asks for the DWG and the insertion
 * point, reads the drawing into a block named after the file and inserts it at the point.
 */
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace prideRa
{
    public class TestTGinsert
    {
        public static void testTGinsertMethod()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            PromptResult file = ed.GetString("\nTypical drawing to insert: ");
            if (file.Status != PromptStatus.OK || !File.Exists(file.StringResult)) { ed.WriteMessage("\nNo such drawing."); return; }
            PromptPointResult at = ed.GetPoint("\nInsertion point: ");
            if (at.Status != PromptStatus.OK) return;

            Database db = doc.Database;
            using (Database typical = new Database(false, true))
            {
                typical.ReadDwgFile(file.StringResult, FileOpenMode.OpenForReadAndAllShare, true, "");
                ObjectId btrId = db.Insert(Path.GetFileNameWithoutExtension(file.StringResult), typical, true);
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    BlockReference br = new BlockReference(at.Value, btrId);
                    space.AppendEntity(br);
                    tr.AddNewlyCreatedDBObject(br, true);
                    tr.Commit();
                }
            }
        }
    }
}
