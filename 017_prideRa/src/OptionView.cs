/*
 * Runs an interactive edit session on one symbol block reference in the active drawing.
 * optionViewMethod makes sure the catalog palette exists, gets a symbol from the user, and builds
 * a ManufactureInformation request from the block's part number, catalog code and options
 * attribute. It sends that request to the palette's catalog reader and keeps the returned data in
 * returnedMfg. It then loops around a modal optionViewForm. The loop and the form share state
 * through public static fields: update flags, new values, optionViewCaseSwitch and keepGoing. The
 * loop reads these to write tag, IText, option, scale and rotation changes, or to branch into
 * move, copy or tag-by-selection.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using EnterpriseManagerControl.v8;
using registry = psCommon.registry;
using Common;
using psAcCommon;

using blockTools;
using layerTools;
using scaleTools;
using Methods = blockTools.Methods;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    public class OptionView
    {
        /// <summary>
        /// Read once from the registry when the type initializes; when true, the move branch shows
        /// debug message boxes before and after the drag.
        /// </summary>
        public static bool dev = registry.pmDebugMessagesValueGet();
        public static string title = "OptionView";
        public static string version = "Version 1.95";

        /// <summary>
        /// Sized for five tag values and six IText values; optionViewMethod replaces both arrays
        /// with empty ones at the start of each run so values from an earlier run are not seen.
        /// </summary>
        public static string[] currentTagValues = new string[5];
        public static string[] currentITextValues = new string[6];
        public static string currentRotation = null;
        public static string currentScale = null;
        /// <summary>
        /// Flags that tell the loop which attribute groups to write after the dialog closes with
        /// OK; updateTags and updateIText are cleared at the start of each run.
        /// </summary>
        public static bool updateTags = false;
        public static bool updateIText = false;
        public static bool updateOptions = false;
        /// <summary>
        /// After a rotation is applied newRotation goes back to 0, and after a rescale newScale
        /// goes back to 1, so the next dialog pass starts from these defaults.
        /// </summary>
        public static double newRotation = 0;
        public static double newScale = 1;
        public static string[] newTagValues = new string[5];
        public static string[] newITextValues = new string[6];
        public static List<string> newOptionsValues = new List<string>();

        /// <summary>
        /// The symbol being edited; replaced with a fresh psSymbol at the start of each run and
        /// re-read from the drawing before each dialog pass.
        /// </summary>
        public static psSymbol ps = new psSymbol();
        public static string varies = "Varies";

        private Point3d BasePt;
        private Matrix3d ucs = new Matrix3d();
        /// <summary>
        /// Filled from CatalogPaletteControl.mfgInfoReturned right after the PriceLine call.
        /// </summary>
        public static ManufactureInformation returnedMfg;
        public static ObjectId[] objectIds;

        /// <summary>
        /// Loop control for the session: keepGoing ends the do-while when false, and
        /// optionViewCaseSwitch picks the branch on each pass (1 move, 2 copy, 3 tag by selection,
        /// anything else shows the dialog).
        /// </summary>
        public static bool keepGoing = true;
        public static int optionViewCaseSwitch = 0;

        /// <summary>
        /// True from the start of the pricing step until the method returns; it is only set when at
        /// least one symbol insert exists in the drawing.
        /// </summary>
        public static bool runOptionView = false;

        /// <summary>
        /// Entry point for the session; cursor part info is switched off at the start and back on
        /// at the end, and all data passes between the dialog and this method through the static
        /// fields above.
        /// </summary>
        public static void optionViewMethod()
        {
            psCursorPartInfo.psCursorInfoOff();
            // Reset per-run values so the dialog does not start from a previous session's tags,
            // IText, rotation or scale.
            currentTagValues = new string[5];
            currentITextValues = new string[6];

            currentRotation = null;
            currentScale = null;
            updateTags = false;
            updateIText = false;

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor acCurEd = acDoc.Editor;
            Database acCurDb = acDoc.Database;

            //CatalogPalette must be created first.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                // Creating the palette is what makes catalogReaderControl1 available for the
                // PriceLine call below; it is hidden at once so only the dialog appears.
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }

            //Clear variable psSymbol ps.
            ps = new psSymbol();

            //OptionView
            ObjectIdCollection objIDs = psAcCommon.Selection.ssGetAllPsInserts();
            // The collection is used only to check that the drawing has any symbol inserts; with
            // none, the user gets the no-symbol message instead of a prompt.
            if (objIDs != null && objIDs.Count > 0)
            {
                // Prompts for a symbol whenever ps lacks an object id, block name, part number,
                // enterprise code or catalog code.
                if (ps == null || ps.id.IsNull || !valid.str(ps.blockName) || !valid.str(ps.partNumber) || !valid.str(ps.enterpriseCode) || !valid.str(ps.catalogCode))
                {
                    ps = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select Symbols: ");
                }

                try
                {
                    runOptionView = true;

                    // Pricing needs both a part number and a catalog code; without either, this
                    // step is skipped but the session below can still run.
                    if (!String.IsNullOrEmpty(ps.partNumber) && !String.IsNullOrEmpty(ps.catalogCode))
                    {
                        using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                        {
                            BlockReference blk = (BlockReference)tr.GetObject(ps.id, OpenMode.ForRead);

                            // Removing the handler before adding it keeps exactly one
                            // subscription, no matter how many times the command has run.
                            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= CatalogPaletteControl.MfcInformationDataChanged;
                            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += new EventHandler<CatalogReaderControl.MfcInformationDataChangedEventArgs>(CatalogPaletteControl.MfcInformationDataChanged);

                            // The request carries only the enterprise code, catalog code and part
                            // name; the other fields are set to empty, zero or "0.00".
                            ManufactureInformation mfc = new ManufactureInformation();

                            mfc.Code = ps.enterpriseCode;
                            mfc.CatalogInfo.Code = ps.catalogCode;
                            mfc.CatalogInfo.Name = "";
                            mfc.CatalogInfo.Version = "";
                            mfc.PartInformation.ID = 0;
                            mfc.PartInformation.Name = ps.partNumber;
                            mfc.PartInformation.Description = "";

                            var tagInfo = blockTools.Methods.getAllAttributeTagsAndValues(blk, acCurDb);
                            string strOptions = psAcCommon.Methods.getOptionsAttributeValue(tagInfo, false);

                            // Skips option values that are empty or only a separator ("\,", "," or
                            // "."), so no empty option list is built from them.
                            if (!String.IsNullOrEmpty(strOptions) && strOptions != "\\," && strOptions != "," && strOptions != ".")
                            {
                                // Example: an attribute value of "  A1\B2\," becomes "A1\B2\,"
                                // after TrimStart, splits into "A1", "B2" and ",", and yields two
                                // PartOptions with codes A1 and B2.
                                string trimmedOptions = strOptions.ToString().TrimStart();
                                string[] arrayOptions = trimmedOptions.Split('\\');

                                mfc.PartInformation.PartOptions = new List<PartOptions>();
                                for (int i = 0; i < arrayOptions.Count(); i++)
                                {
                                    if (arrayOptions[i].ToString() != "" && arrayOptions[i].ToString() != ",")
                                    {
                                        PartOptions po = new PartOptions();

                                        po.OptionGroup = "";
                                        po.SubOption = "";
                                        po.OptionID = 0;
                                        po.Code = arrayOptions[i];
                                        po.Description = "";
                                        po.Prompt = "";
                                        po.Price = "0.00";
                                        po.Layer = "";
                                        po.Material = "";
                                        mfc.PartInformation.PartOptions.Add(po);
                                    }
                                }
                            }

                            // The result is read back from the palette's static mfgInfoReturned
                            // right after this call.
                            CatalogPaletteControl.catalogReaderControl1.PriceLine(mfc, true, false);

                            returnedMfg = CatalogPaletteControl.mfgInfoReturned;

                            // Reloads the XML file and rebuilds the palette's block
                            // cross-reference from it.
                            CatalogPaletteControl.ReadXMLFile();
                            CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);

                            tr.Commit();
                        }
                    }
                }
                catch (System.Exception) { acCurEd.WriteMessage("No selected block"); }

                // The session needs a symbol with an object id and a block name; if the enterprise
                // code was not set, only a message about the catalog code is printed.
                if (ps != null && ps.id != ObjectId.Null && valid.str(ps.blockName))
                {
                    if (ps.enterpriseCodeSet)
                    {
                        // Each session begins with the dialog (the default case) and keeps looping
                        // until a branch or Cancel clears keepGoing.
                        optionViewCaseSwitch = 0;

                        keepGoing = true;
                        do
                        {
                            switch (optionViewCaseSwitch)
                            {
                                case 1:
                                    if (dev) MessageBox.Show($"Move option.", $"{title} {Properties.Settings.Default.sDevComment}: ");
                                    // Returning to 0 makes the next pass reopen the dialog after
                                    // the move.
                                    optionViewCaseSwitch = 0;

                                    using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                                    {
                                        BlockTable blockTbl = (BlockTable)tr.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite);
                                        BlockTableRecord blockTblRecord = (BlockTableRecord)tr.GetObject(blockTbl[ps.blockName], OpenMode.ForRead);

                                        BlockReference blk = (BlockReference)tr.GetObject(ps.id, OpenMode.ForWrite);

                                        //Setup the data for the Jig while the Transaction is open.
                                        Dictionary<ObjectId, AttInfo> dict = new Dictionary<ObjectId, AttInfo>();
                                        // For each attribute, records its original position, its
                                        // anchor point and the offset from that anchor to the
                                        // block position. The anchor is AlignmentPoint for
                                        // justified text and Position for BaseLeft. Example: a
                                        // block at (10,5,0) with an anchor at (12,6,0) gives ecsPt
                                        // (-2,-1,0).
                                        if (blk.AttributeCollection.Count > 0)
                                        {
                                            foreach (ObjectId id in blk.AttributeCollection)
                                            {
                                                AttributeReference ar = (AttributeReference)tr.GetObject(id, OpenMode.ForRead);

                                                Point3d alignPt;
                                                Point3d ecsPt;
                                                if (ar.Justify != AttachmentPoint.BaseLeft)
                                                {
                                                    alignPt = ar.AlignmentPoint;
                                                    ecsPt = blk.Position.Subtract(new Vector3d(ar.AlignmentPoint.X, ar.AlignmentPoint.Y, ar.AlignmentPoint.Z));
                                                }
                                                else
                                                {
                                                    alignPt = ar.Position;
                                                    ecsPt = blk.Position.Subtract(new Vector3d(ar.Position.X, ar.Position.Y, ar.Position.Z));
                                                }

                                                AttInfo at = new AttInfo(ar.Position, alignPt, ar.Justify != AttachmentPoint.BaseLeft);
                                                at.ecsPt = ecsPt;
                                                dict.Add(ar.ObjectId, at);
                                            }
                                        }

                                        // The jig drags the block and its attributes using the
                                        // data gathered above; the transaction is committed
                                        // whatever the drag returns.
                                        BlockMoveJig jig = new BlockMoveJig(tr, blk, blk.Position, dict);

                                        PromptResult pr = acCurEd.Drag(jig);

                                        tr.Commit();
                                    }

                                    if (dev) MessageBox.Show($"Move option completed.", $"{title} {Properties.Settings.Default.sDevComment}: ");

                                    break;

                                case 2:
                                    // Copy and tag-by-selection each hand over to another command
                                    // and end the session.
                                    OptionCopy.optionCopyMethod(ps);
                                    keepGoing = false;
                                    break;

                                case 3:
                                    TagBySelection.tagBySelectionMethod();
                                    keepGoing = false;
                                    break;

                                default:
                                    //Update rotation and scale in ps
                                    ps = psAcCommon.getPsSymbolMethods.getPsSymbol(ps.id, acCurDb);

                                    optionViewForm frmOpt = new optionViewForm();
                                    frmOpt.StartPosition = FormStartPosition.CenterParent;
                                    // The modal dialog is parented to the AutoCAD main window.
                                    // After OK the loop repeats, so the dialog reopens unless the
                                    // switch value changed. Cancel ends the loop, and any other
                                    // result reopens the dialog.
                                    Application.ShowModalDialog(Application.MainWindow.Handle, frmOpt, false);

                                    if (frmOpt.DialogResult == DialogResult.OK)
                                    {
                                        // Each kind of change is written in its own transaction,
                                        // in this order: tags, IText, options, scale, rotation.
                                        if (updateTags == true)
                                        {
                                            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                                            {
                                                BlockReference blk = (BlockReference)tr.GetObject(ps.id, OpenMode.ForWrite);
                                                if (blk != null && blk.AttributeCollection.Count > 0)
                                                    psAcCommon.Methods.setTagAttributeValues(tr, blk, newTagValues);
                                                tr.Commit();
                                            }
                                        }

                                        if (updateIText == true)
                                        {
                                            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                                            {
                                                BlockReference blk = (BlockReference)tr.GetObject(ps.id, OpenMode.ForWrite);
                                                if (blk != null && blk.AttributeCollection.Count > 0)
                                                    psAcCommon.Methods.setITextAttributeValues(tr, blk, newITextValues);
                                                tr.Commit();
                                            }
                                        }

                                        if (updateOptions == true)
                                        {
                                            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                                            {
                                                BlockReference blk = (BlockReference)tr.GetObject(ps.id, OpenMode.ForWrite);
                                                if (blk != null && blk.AttributeCollection.Count > 0)
                                                {
                                                    psAcCommon.Methods.setOptionAttributeValues(tr, blk, optionViewForm.updatedOptionsValues);
                                                }

                                                tr.Commit();
                                                // Clearing the shared options string stops the next
                                                // OK from writing the same options again.
                                                optionViewForm.updatedOptionsValues = "";
                                            }
                                        }

                                        // A zero scale is never applied. The factor passed is the
                                        // ratio of the new scale to the block's current X scale;
                                        // for example, current 2 and new 3 pass 1.5.
                                        if (newScale != 0 && newScale != ps.scale.X)
                                        {
                                            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                                            {
                                                BlockReference blk = (BlockReference)tr.GetObject(ps.id, OpenMode.ForWrite);
                                                scaleTools.Methods.scaleBlock(acCurDb, ps.id, newScale / blk.ScaleFactors.X);
                                                newScale = 1;
                                                tr.Commit();
                                            }
                                        }

                                        // Rotates by the difference between the requested angle
                                        // and the block's current angle, about the current UCS Z
                                        // axis through the insertion point. For example, 0.5 to
                                        // 1.5 radians rotates by 1.0.
                                        if (!nordeTix.Comparer.Equals(newRotation, ps.rotation))
                                        {
                                            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                                            {
                                                // The block table and block record are opened here
                                                // only to check they exist before the reference is
                                                // transformed.
                                                BlockTable blockTable = (BlockTable)tr.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite);
                                                if (blockTable != null)
                                                {
                                                    BlockTableRecord blockTableRecord = (BlockTableRecord)tr.GetObject(blockTable[ps.blockName], OpenMode.ForRead);
                                                    if (blockTableRecord != null)
                                                    {
                                                        BlockReference blk = ((BlockReference)tr.GetObject(ps.id, OpenMode.ForWrite));
                                                        if (blk != null)
                                                        {
                                                            Matrix3d rotationMat = Matrix3d.Rotation(newRotation - blk.Rotation, acCurEd.CurrentUserCoordinateSystem.CoordinateSystem3d.Zaxis, blk.Position);
                                                            blk.TransformBy(rotationMat);

                                                            newRotation = 0;
                                                        }
                                                    }
                                                }
                                                tr.Commit();
                                            }
                                        }
                                    }
                                    else if (frmOpt.DialogResult == DialogResult.Cancel)
                                        keepGoing = false;
                                    // A new form is created on every pass, so each one is disposed
                                    // once its result has been handled.
                                    frmOpt.Dispose();
                                    break;
                            }
                        } while (keepGoing == true);
                    }
                    else if (valid.str(ps.catalogCode)) nordeTix.Methods.pln($"The catalog code attribute value {ps.catalogCode} could not be converted into a enterprise name.\n Possibly the catalog is not installed.");
                }
            }
            else psAcCommon.Methods.noPsExitMessageBox(title);
            // Reached whether or not a symbol was edited; it clears the running flag and restores
            // the cursor part info.
            runOptionView = false;
            psCursorPartInfo.psCursorInfoOn();
        }

        /// <summary>
        /// Returns a displacement from BasePt to the cursor point after transforming it by ucs, and
        /// reports OK for every sample.
        /// </summary>
        public SamplerStatus FollowCursor(Point3d currentPoint, ref Matrix3d transMat)
        {
            transMat = Matrix3d.Displacement(BasePt.GetVectorTo(currentPoint.TransformBy(ucs)));
            return SamplerStatus.OK;
        }
    }
}
