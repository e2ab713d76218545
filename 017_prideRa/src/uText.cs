/*
 * Copies chosen attribute values of selected symbol inserts into their three user text attributes.
 * uTextMethod first checks that the drawing holds any inserts. It then shows a modal uTextForm,
 * whose choices end up in the static uTextAttTag1-3 fields. Only when all three hold an index of 0
 * or more does it ask the user to pick inserts and rewrite their user text inside one transaction.
 * Each field is an index into attTags, so the order of that array and the switch cases here must
 * agree.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using psAcCommon;

namespace prideRa
{
    /// <summary>
    /// Shared state between the user text dialog and the update pass. Every member is static, so
    /// the chosen indexes outlive one run of uTextMethod unless something resets them.
    /// </summary>
    public class UText
    {
        /// <summary>
        /// Read once from the registry debug-message setting, when the class is first touched;
        /// changing the setting afterwards does not update this field in the running process.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        /// <summary>
        /// Caption passed to the message box shown when the drawing has no inserts.
        /// </summary>
        public static string title = "LanleVel Ps User Text";
        public static string version = "Version 1.90";
        /// <summary>
        /// Choices for each user text slot, in index order. Positions 0 through 8 match cases 0
        /// through 8 of the switches below. Position 9, "&lt; Blank &gt;", has no case, so it
        /// reaches default and clears the attribute. Reordering this array changes which source
        /// each index pulls from.
        /// </summary>
        public static string[] attTags = { "Part Number", "Enterprise Code", "Catalog Code", "Option String", "Tag 1", "Tag 2", "Tag 3", "Tag 4", "Tag 5", "< Blank >" };
        /// <summary>
        /// Selected attTags index for user text slot 1; -1 means no choice, and any slot still at
        /// -1 makes uTextMethod skip the whole update.
        /// </summary>
        public static int uTextAttTag1 = -1;
        public static int uTextAttTag2 = -1;
        public static int uTextAttTag3 = -1;

        /// <summary>
        /// Runs the command in order: scan for inserts, ask for the mapping, ask for targets, then
        /// write. It returns without changes when a slot is unset or the target selection is null
        /// or empty.
        /// </summary>
        public static void uTextMethod()
        {
            // Whole-drawing scan used only as a gate: with no inserts there is nothing the dialog
            // could apply to.
            ObjectIdCollection ssPsAll = Selection.ssGetAllPsInserts();

            if (ssPsAll != null && ssPsAll.Count > 0)
            {
                uTextForm uTextFrm = new uTextForm();
                uTextFrm.StartPosition = FormStartPosition.CenterParent;
                // Shown modal to the AutoCAD main window, so execution waits here until the form
                // closes; its choices are read from the static fields afterwards.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, uTextFrm, false);
                // A form shown modally is not disposed when it closes, so it is released
                // explicitly.
                uTextFrm.Dispose();

                // All three slots must be chosen. For example, tags 0, 9, 4 pass, but 0, -1, 4
                // ends the command with nothing written.
                if (uTextAttTag1 > -1 && uTextAttTag2 > -1 && uTextAttTag3 > -1)
                {
                    // Second selection by the user; only the inserts picked here are changed.
                    ObjectIdCollection ssPsMods = Selection.ssGetPsInserts("Select Symbols to apply the new User Text values to: ");

                    if (ssPsMods != null && ssPsMods.Count > 0)
                    {
                        Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                        Editor ed = doc.Editor;
                        Database db = doc.Database;

                        //start transaction
                        using (Transaction tr = doc.TransactionManager.StartTransaction())
                        {
                            BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                            // Every picked insert is handled in the same transaction, so all
                            // writes take effect together at Commit.
                            foreach (ObjectId b in ssPsMods)
                            {
                                // Opened read-only first. The insert is upgraded only after it is
                                // known to carry attributes and a user text attribute; inserts
                                // lacking them are passed over with no write access taken.
                                BlockReference br = (BlockReference)tr.GetObject(b, OpenMode.ForRead);

                                //set user text 1
                                if (br != null && br.AttributeCollection.Count > 0 && psAcCommon.Methods.hasUserTextAttribute(tr, br))
                                {
                                    br.UpgradeOpen();
                                    // Slot 1 target. If this insert has no first user text
                                    // attribute, slot 1 is skipped while slots 2 and 3 are still
                                    // tried.
                                    AttributeReference attRef = psAcCommon.Methods.getUserTextAttribute1(tr, br);

                                    if (attRef != null)
                                    {
                                        // Write mode is needed before TextString is assigned,
                                        // since an object opened for read rejects changes.
                                        attRef.UpgradeOpen();
                                        // Copies the text of the source attribute picked for slot
                                        // 1. Index 9 (< Blank >), or any value outside 0-8, falls
                                        // to default and empties the attribute. Example:
                                        // uTextAttTag1 = 2 copies the catalog code text.
                                        switch (uTextAttTag1)
                                        {
                                            case 0:
                                                attRef.TextString = psAcCommon.Methods.getPartNumAttribute(tr, br).TextString;
                                                break;
                                            case 1:
                                                attRef.TextString = psAcCommon.Methods.getEnterpriseCodeAttribute(tr, br).TextString;
                                                break;
                                            case 2:
                                                attRef.TextString = psAcCommon.Methods.getCatalogCodeAttribute(tr, br).TextString;
                                                break;
                                            case 3:
                                                attRef.TextString = psAcCommon.Methods.getOptionsAttribute(tr, br).TextString;
                                                break;
                                            case 4:
                                                attRef.TextString = psAcCommon.Methods.getTag1Attribute(tr, br).TextString;
                                                break;
                                            case 5:
                                                attRef.TextString = psAcCommon.Methods.getTag2Attribute(tr, br).TextString;
                                                break;
                                            case 6:
                                                attRef.TextString = psAcCommon.Methods.getTag3Attribute(tr, br).TextString;
                                                break;
                                            case 7:
                                                attRef.TextString = psAcCommon.Methods.getTag4Attribute(tr, br).TextString;
                                                break;
                                            case 8:
                                                attRef.TextString = psAcCommon.Methods.getTag5Attribute(tr, br).TextString;
                                                break;
                                            default:
                                                attRef.TextString = "";
                                                break;
                                        }
                                    }

                                    // Slot 2 repeats slot 1, driven by uTextAttTag2. The slots are
                                    // independent, so the same source may fill more than one of
                                    // them.
                                    AttributeReference attRef2 = psAcCommon.Methods.getUserTextAttribute2(tr, br);
                                    if (attRef2 != null)
                                    {
                                        attRef2.UpgradeOpen();
                                        switch (uTextAttTag2)
                                        {
                                            case 0:
                                                attRef2.TextString = psAcCommon.Methods.getPartNumAttribute(tr, br).TextString;
                                                break;
                                            case 1:
                                                attRef2.TextString = psAcCommon.Methods.getEnterpriseCodeAttribute(tr, br).TextString;
                                                break;
                                            case 2:
                                                attRef2.TextString = psAcCommon.Methods.getCatalogCodeAttribute(tr, br).TextString;
                                                break;
                                            case 3:
                                                attRef2.TextString = psAcCommon.Methods.getOptionsAttribute(tr, br).TextString;
                                                break;
                                            case 4:
                                                attRef2.TextString = psAcCommon.Methods.getTag1Attribute(tr, br).TextString;
                                                break;
                                            case 5:
                                                attRef2.TextString = psAcCommon.Methods.getTag2Attribute(tr, br).TextString;
                                                break;
                                            case 6:
                                                attRef2.TextString = psAcCommon.Methods.getTag3Attribute(tr, br).TextString;
                                                break;
                                            case 7:
                                                attRef2.TextString = psAcCommon.Methods.getTag4Attribute(tr, br).TextString;
                                                break;
                                            case 8:
                                                attRef2.TextString = psAcCommon.Methods.getTag5Attribute(tr, br).TextString;
                                                break;
                                            default:
                                                attRef2.TextString = "";
                                                break;
                                        }
                                    }

                                    // Slot 3, driven by uTextAttTag3, with the same
                                    // index-to-source mapping.
                                    AttributeReference attRef3 = psAcCommon.Methods.getUserTextAttribute3(tr, br);
                                    if (attRef3 != null)
                                    {
                                        attRef3.UpgradeOpen();
                                        switch (uTextAttTag3)
                                        {
                                            case 0:
                                                attRef3.TextString = psAcCommon.Methods.getPartNumAttribute(tr, br).TextString;
                                                break;
                                            case 1:
                                                attRef3.TextString = psAcCommon.Methods.getEnterpriseCodeAttribute(tr, br).TextString;
                                                break;
                                            case 2:
                                                attRef3.TextString = psAcCommon.Methods.getCatalogCodeAttribute(tr, br).TextString;
                                                break;
                                            case 3:
                                                attRef3.TextString = psAcCommon.Methods.getOptionsAttribute(tr, br).TextString;
                                                break;
                                            case 4:
                                                attRef3.TextString = psAcCommon.Methods.getTag1Attribute(tr, br).TextString;
                                                break;
                                            case 5:
                                                attRef3.TextString = psAcCommon.Methods.getTag2Attribute(tr, br).TextString;
                                                break;
                                            case 6:
                                                attRef3.TextString = psAcCommon.Methods.getTag3Attribute(tr, br).TextString;
                                                break;
                                            case 7:
                                                attRef3.TextString = psAcCommon.Methods.getTag4Attribute(tr, br).TextString;
                                                break;
                                            case 8:
                                                attRef3.TextString = psAcCommon.Methods.getTag5Attribute(tr, br).TextString;
                                                break;
                                            default:
                                                attRef3.TextString = "";
                                                break;
                                        }
                                    }
                                }
                            }

                            // Without Commit the transaction is aborted when the using block
                            // disposes it, and every change made in the loop is discarded.
                            tr.Commit();
                        }

                    }//select PS
                }
            }
            else
            {
                // Reached only when the drawing scan finds no inserts.
                psAcCommon.Methods.noPsExitMessageBox(prideRa.UText.title);
            }
        }
    }
}
