using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace prideRa
{
    public class ChangeTextSize
    {
        public static void All()
        {
            // Get the current document and database
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            Database acCurDb = acDoc.Database;

            // Ask the user for the new text size
            PromptDoubleOptions opts = new PromptDoubleOptions("\nEnter new text size: ");
            opts.AllowNegative = false;
            opts.AllowZero = false;
            PromptDoubleResult res = acDocEd.GetDouble(opts);

            // Exit if the user presses ESC or cancels the command
            if (res.Status != PromptStatus.OK) return;

            double newSize = res.Value;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Get the block table
                BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                // Open the Model space record as read
                BlockTableRecord acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

                // Loop through all objects in the block table record, the model space
                foreach (ObjectId objId in acBlkTblRec)
                {
                    // Open the object
                    DBObject obj = acTrans.GetObject(objId, OpenMode.ForRead);

                    // Check if the object is a MText or DbText and set the new text size
                    if (obj is DBText)
                    {
                        DBText acText = obj as DBText;
                        acText.UpgradeOpen();
                        acText.Height = newSize;
                    }
                    else if (obj is MText)
                    {
                        MText acMText = obj as MText;
                        acMText.UpgradeOpen();
                        acMText.TextHeight = newSize;
                    }
                }

                acTrans.Commit();
            }

            acDocEd.WriteMessage("\nAll text sizes have been changed to: " + newSize.ToString());
        }
    }
}
