/*
 * Runs the tag-by-selection command. If the drawing holds any symbols, it gathers the existing
 * values of tag slots 1 to 5 from them and shows the form modally. It then reads back the ticks
 * and chosen values that the form leaves in this class's static fields. If any slot is ticked, the
 * user picks symbols, and each picked reference that has attributes gets the ticked values written
 * inside one transaction that commits once after all of them. With no symbols in the drawing, it
 * shows an exit message instead.
 */
using System;


using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.ApplicationServices;

namespace prideRa
{
    public class TagBySelection
    {
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        public static string title = "Symbols Tag by Selection";

        /// <summary>
        /// Slot ticks are set by the form on Apply and reset to false on Cancel or on closing
        /// without Apply; the command writes nothing unless at least one is true. Being static,
        /// they outlive a single run of the command.
        /// </summary>
        public static bool chkbxValue1 = false;
        public static bool chkbxValue2 = false;
        public static bool chkbxValue3 = false;
        public static bool chkbxValue4 = false;
        public static bool chkbxValue5 = false;

        /// <summary>
        /// Holds the text of each slot's combo box as left by the form on Apply. These are not
        /// reset on Cancel, but they go unused then because all ticks are false.
        /// </summary>
        public static string cmbbxValue1 = null;
        public static string cmbbxValue2 = null;
        public static string cmbbxValue3 = null;
        public static string cmbbxValue4 = null;
        public static string cmbbxValue5 = null;

        public static void tagBySelectionMethod()
        {
            // Check if the drawing file has intial data
            ObjectIdCollection psInsOIDs = psAcCommon.Selection.ssGetAllPsInserts();
            if (psInsOIDs != null && psInsOIDs.Count > 0)
            {
                psAcCommon.psSymbol[] psSyms = psAcCommon.getPsSymbolMethods.getAllPsBlockReferencesInModelSpace_Lite(false);
                string[] attTagValues1 = psAcCommon.Methods.getAllTagNumberValues(psSyms, 1);
                string[] attTagValues2 = psAcCommon.Methods.getAllTagNumberValues(psSyms, 2);
                string[] attTagValues3 = psAcCommon.Methods.getAllTagNumberValues(psSyms, 3);
                string[] attTagValues4 = psAcCommon.Methods.getAllTagNumberValues(psSyms, 4);
                string[] attTagValues5 = psAcCommon.Methods.getAllTagNumberValues(psSyms, 5);

                tagBySelectionForm form = new tagBySelectionForm(attTagValues1, attTagValues2, attTagValues3, attTagValues4, attTagValues5);
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // Blocks until the form closes, so the static fields read next already hold the
                // form's result.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle, form, true);

                // Check if user wants to proceed with selection for Data Entry
                if (chkbxValue1 || chkbxValue2 || chkbxValue3 || chkbxValue4 || chkbxValue5)
                {
                    // Ask user to select Symbols
                    ObjectIdCollection ids = psAcCommon.Selection.ssGetPsInserts("Select Symbols to apply the new Tag values to: ");
                    if (ids.Count > 0)
                    {
                        Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                        Editor ed = doc.Editor;
                        Database acDb = doc.Database;

                        using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                        {
                            BlockTable bt = (BlockTable)acTrans.GetObject(acDb.BlockTableId, OpenMode.ForRead);

                            // Both arrays are in slot order, so index 0 pairs tick 1 with value 1,
                            // and so on up to index 4 for slot 5.
                            bool[] attTagTicks = new bool[]
                                { chkbxValue1, chkbxValue2, chkbxValue3, chkbxValue4, chkbxValue5 };
                            string[] attTagValues = new string[]
                                { cmbbxValue1, cmbbxValue2, cmbbxValue3, cmbbxValue4, cmbbxValue5 };

                            foreach (ObjectId id in ids)
                            {
                                // Block Reference
                                BlockReference acBlkRef = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                                // References without attributes are passed over untouched.
                                if (acBlkRef != null && acBlkRef.AttributeCollection.Count > 0)
                                {
                                    // Set Block Attributes for Type 1
                                    psAcCommon.Methods.setTagAttributeValues(acTrans, acBlkRef, attTagTicks, attTagValues);
                                }
                            }
                            // One commit after the loop; if anything throws first, disposing the
                            // uncommitted transaction drops all the writes.
                            acTrans.Commit();
                        }
                    }
                }
                return;
            }
            psAcCommon.Methods.noPsExitMessageBox("LanleVel Ps User Text");
        }
    }
}
