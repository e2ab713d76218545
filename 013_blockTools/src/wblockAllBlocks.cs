using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace blockTools {
    public class wblockAllBlocks {
        /// <summary>
        /// Writes each named block of the drawing (not layouts, anonymous or xref blocks) to its own
        /// drawing file, "&lt;folder&gt;\&lt;block name&gt;.dwg", in the folder asked for (the
        /// drawing's own folder by default).
        /// </summary>
        public static void wblockAllBlocksMethod() {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            Database acCurDb = acDoc.Database;

            PromptStringOptions pso = new PromptStringOptions("\nFolder to write the blocks to: ");
            pso.AllowSpaces = true;
            pso.DefaultValue = Common.valid.str(acCurDb.Filename) ? Path.GetDirectoryName(acCurDb.Filename) : null;
            pso.UseDefaultValue = Common.valid.str(pso.DefaultValue);
            PromptResult pr = acDocEd.GetString(pso);
            if (pr.Status != PromptStatus.OK || !Common.valid.folder(pr.StringResult)) {
                acDocEd.WriteMessage("\nNo such folder.");
                return;
            }

            int count = 0;
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                foreach (BlockTableRecord btr in Methods.allBlockTableRecords(acCurDb)) {
                    if (btr.IsLayout || btr.IsAnonymous || btr.IsFromExternalReference || btr.IsDependent)
                        continue;
                    string fileName = Path.Combine(pr.StringResult, btr.Name + ".dwg");
                    using (Database wdb = acCurDb.Wblock(btr.ObjectId)) {
                        wdb.SaveAs(fileName, DwgVersion.Current);
                    }
                    acDocEd.WriteMessage("\n" + fileName);
                    count++;
                }
                tr.Commit();
            }
            acDocEd.WriteMessage("\n{0} block(s) written.\n", count);
        }
    }
}
