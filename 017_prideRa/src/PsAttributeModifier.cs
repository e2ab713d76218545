/*
 * Collects every model-space reference of one project symbol's part number into the public static
 * field pss. The symbol comes from the objects already selected or, if there are none, from a
 * prompt. If anything is found, an undo mark is set and a modal form is shown. Cancelling the form
 * undoes back to that mark. The collection stays in pss after the method returns, where code
 * outside it can read it.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using BlockTable = Autodesk.AutoCAD.DatabaseServices.BlockTable;
using BlockTableRecord = Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;

using nordeTix;

using Common;

using psCommon;
using psAcCommon;
using blockTools;

namespace prideRa
{
    public class PsAttributeModifier
    {
        /// <summary>
        /// Reset to null at the start of every run, so a failed lookup never reuses the previous
        /// result.
        /// </summary>
        public static psAcCommon.psSymbolHITCollection pss;
        public static void psAttributeModifierMethod()
        {
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = myDoc.Database;
            Editor ed = myDoc.Editor;
            pss = null;
            // Picks up the objects the user selected before starting the command.
            PromptSelectionResult psrx = myDoc.Editor.SelectImplied();
            if (psrx.Status == PromptStatus.OK)
            {
                SelectionSet ss = psrx.Value;
                ObjectId[] idArray = ss.GetObjectIds(); 
                using (Transaction myT = myDoc.TransactionManager.StartTransaction())
                {
                    // Each project symbol in the selection overwrites pss, so only the last one
                    // found decides the collection. Selected objects that are not block references
                    // throw on the cast and are skipped by the empty catch.
                    for (int blockIndex = 0; blockIndex < Enumerable.Count(idArray); blockIndex++)
                    {
                        try
                        {
                            BlockReference myBlockReference = (BlockReference)myT.GetObject(idArray[blockIndex], OpenMode.ForRead);
                            if (myBlockReference != null)
                            {
                                if (psAcCommon.Methods.isThisAProjectSymbol(myBlockReference.Id))
                                {
                                    psAcCommon.psSymbol myPs = psAcCommon.getPsSymbolMethods.getPsSymbol(myBlockReference.Id, null);
                                    pss = psAcCommon.getpsSymbolHITMethods.getAllSpecificPsBlockReferencesInModelSpaceCollection(myPs.partNumber);
                                }
                            }
                        }
                        catch { }
                    }
                    myT.Commit();
                }
            }
            else
            {
                // Used only when nothing was preselected: the user is prompted to pick a single
                // project symbol.
                psAcCommon.psSymbol myPs = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select ProjectSymbol to modify");
                pss = psAcCommon.getpsSymbolHITMethods.getAllSpecificPsBlockReferencesInModelSpaceCollection(myPs.partNumber);
            }

            // A null or empty collection ends the command without setting an undo mark or showing
            // the form.
            if (pss != null && pss.Count > 0)
            {
                // The mark is set before the form opens, so the Undo on Cancel rolls back every
                // change made while the form was open.
                nordeTix.CommandLine.UndoMark();
                psAttributeModifierForm addForm = new psAttributeModifierForm();
                addForm.StartPosition = FormStartPosition.Manual;
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle, addForm, false);
                if (addForm.DialogResult == DialogResult.Cancel)
                {
                    nordeTix.CommandLine.Undo();
                }
                addForm.Dispose();
            }
        }
    }
}
