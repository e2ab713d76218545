/*
 * Replaces block references in the working AutoCAD drawing with another block chosen in a modal
 * form. Each new reference copies the old one's position, rotation and display properties, and
 * then the old reference is erased. replaceBlockMethod shows the form and reads its results. It
 * either hands off to replaceBlockOneToMany or does the replacement itself, matching references by
 * part number across every layout or within a user selection. When no part number is given, it
 * falls back to the name-based variants. All shared state lives in public static fields, which
 * must be set before the methods that read them run.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using blockTools;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

namespace prideRa
{
    public class ReplaceBlock
    {
        public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;
        public static string softwareName = "psReplaceBlock";
        /// <summary>
        /// Handed to getNameOfBlockWithoutAttributes, but the name comparisons use that method's
        /// return value rather than this field.
        /// </summary>
        public static string nameBlock = null;
        public static psAcCommon.psSymbol psSelected = null;
        /// <summary>
        /// Symbol of the replacement block. Its blockName names the definition that is inserted,
        /// its id is opened for the catalog and this-drawing tabs, and replaceBlockWork reads
        /// attribute values from it. It must be set before the OK path of replaceBlockMethod runs.
        /// </summary>
        public static psAcCommon.psSymbol psReplaceWith = null;
        /// <summary>
        /// Path of the drawing that is read on the different-drawing tab. It is also passed to
        /// insertBlockTable when the definition is not yet in the current block table.
        /// </summary>
        public static string differentDwg = null;
        /// <summary>
        /// Assigned in replaceBlockMethod; the insertions in this class go by
        /// psReplaceWith.blockName instead of this reference.
        /// </summary>
        public static BlockReference brReplaceWith = null;
        /// <summary>
        /// Starts as an empty array, not null, so the Length checks below never dereference null
        /// unless outside code assigns null. replaceBlockMethod resets it at the start of each run.
        /// </summary>
        public static ObjectId[] idsToEraseWhenDone = new ObjectId[] { };
        /// <summary>
        /// When true, the OK path scans every layout's block table record; when false, it prompts
        /// the user for a selection.
        /// </summary>
        public static bool selectAll = true;

        /// <summary>
        /// Checked after each run. When true, the insert flags are reset and the catalog palette is
        /// rebuilt, and then the flag is cleared. Nothing in this class sets it to true.
        /// </summary>
        public static bool replacedBlock = false;

        /// <summary>
        /// Erases every not-yet-erased reference in idsToEraseWhenDone in its own transaction. It
        /// returns true in every case, including a null or empty list and any exception. An
        /// exception is swallowed, so the transaction is disposed without commit and every erase
        /// done in that call is rolled back. The list is not cleared afterward; a later call skips
        /// the ids already erased through the IsErased check.
        /// </summary>
        public static bool removeCatalogInsertedIds()
        {
            if ((idsToEraseWhenDone == null || idsToEraseWhenDone.Length == 0)) return true;

            try
            {
                Database db = HostApplicationServices.WorkingDatabase;

                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    if (idsToEraseWhenDone.Length != 0)
                    {
                        for (int x = 0; x < idsToEraseWhenDone.Length; x++)
                        {
                            if (!idsToEraseWhenDone[x].IsErased)
                            {
                                // An id that is not a BlockReference makes this cast throw, which
                                // the empty catch absorbs, discarding all erasures made so far in
                                // this call.
                                BlockReference br = (BlockReference)trans.GetObject(idsToEraseWhenDone[x], OpenMode.ForRead);
                                if (br != null)
                                {
                                    // The object was opened ForRead and Erase needs write access,
                                    // so it is upgraded first.
                                    br.UpgradeOpen();
                                    br.Erase();
                                }
                            }
                        }
                        trans.Commit();
                    }
                }
            }
            catch { }

            return true;
        }

        public static void replaceBlockMethod()
        {
            // Cleared before the dialog opens so that references listed by an earlier run are not
            // erased again by the passes near the end.
            idsToEraseWhenDone = new ObjectId[] { };
            replaceBlockForm frmReplace = new replaceBlockForm();
            frmReplace.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // Blocks until the form closes. The form reports back through its DialogResult, its
            // controls and the static blnReplaceBlocksWasClicked flag, which are all read
            // afterward.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, frmReplace, false);
            
            // When this flag is set, replaceBlockOneToMany does the work, including its own erase
            // pass and palette rebuild. The whole else branch, including the replacedBlock
            // handling, is skipped.
            if(replaceBlockForm.blnReplaceBlocksWasClicked)
            {
                replaceBlockOneToMany(frmReplace); 
            }
            else
            {
                // Any close other than OK leaves the drawing untouched.
                if (frmReplace.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Value of Selected Part Number to be Replaced.
                    string selectedPartNumber = frmReplace.lblSelectedPartNumberValue.Text.ToString();

                    Database db = HostApplicationServices.WorkingDatabase;

                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                        
                        //This is the block being replaced with.
                        if (frmReplace.tbCntrl.SelectedTab.Name == "tabCatalogReader" || frmReplace.tbCntrl.SelectedTab.Name == "tabFromThisDwg") brReplaceWith = (BlockReference)trans.GetObject(psReplaceWith.id, OpenMode.ForRead);
                        //This is where you get the block reference from a different dwg file.
                        else if (frmReplace.tbCntrl.SelectedTab.Name == "tabDifferentDwg")
                        {
                            // Any failure opening or reading the file is swallowed by the empty
                            // catch. brReplaceWith then keeps its previous value, and the code
                            // goes on to look up or import the definition by name.
                            try
                            // Convert a File into a Database.
                            {
                                // A side database with no default drawing and no document
                                // attached, so the file's contents can be read without opening it
                                // in the editor.
                                using (Database fileDB = new Database(false, true))
                                {
                                    // Opens the file with read sharing, allows code-page
                                    // conversion and uses no password.
                                    fileDB.ReadDwgFile(ReplaceBlock.differentDwg, System.IO.FileShare.Read, true, null);

                                    using (Transaction fileTrans = fileDB.TransactionManager.StartTransaction())
                                    {
                                        // Open the Layout dictionary for read.
                                        DBDictionary layoutDic = (DBDictionary)fileTrans.GetObject(fileDB.LayoutDictionaryId, OpenMode.ForRead);

                                        // Step through each Layout/Block.
                                        foreach (DBDictionaryEntry item in layoutDic)
                                        {
                                            // Open as a Layout object.
                                            Layout lo = (Layout)fileTrans.GetObject(item.Value, OpenMode.ForRead);
                                            // Get the block table record the layout references.
                                            BlockTableRecord btr = (BlockTableRecord)fileTrans.GetObject(lo.BlockTableRecordId, OpenMode.ForRead, false);

                                            // The break leaves only this inner loop, so the
                                            // remaining layouts are still searched. If a later
                                            // layout also holds a matching reference, it
                                            // overwrites brReplaceWith, meaning the last match in
                                            // layout-dictionary order wins.
                                            foreach (ObjectId id in btr)
                                            {
                                                BlockReference blkRef = fileTrans.GetObject(id, OpenMode.ForRead) as BlockReference;

                                                if (blkRef != null && blkRef.Name == ReplaceBlock.psReplaceWith.blockName)
                                                {
                                                    brReplaceWith = blkRef;
                                                    break;
                                                }
                                            }
                                        }
                                        // Commits a transaction that only read objects, ending it
                                        // normally before the side database is disposed.
                                        fileTrans.Commit();
                                    }
                                    fileDB.Dispose();
                                }
                            }
                            catch { }
                        }
                        // Reuses an existing non-erased definition with the replacement name. If
                        // there is none, the next line imports it from differentDwg.
                        ObjectId idInserted = blockTools.Methods.getNonErasedTableRecordId(bt.Id, ReplaceBlock.psReplaceWith.blockName);
                        if (idInserted.IsNull) idInserted = blockTools.Methods.insertBlockTable(db, ReplaceBlock.differentDwg, ReplaceBlock.psReplaceWith.blockName);

                        // If the definition can neither be found nor imported, nothing is
                        // replaced. The erase pass and SortPartNumbers still run, and the
                        // transaction still commits.
                        if (!idInserted.IsNull)
                        {
                            if (selectAll)
                            {
                                // Open the Layout table for read.
                                DBDictionary layoutDic = (DBDictionary)trans.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);

                                // Step through each Layout/Block.
                                foreach (DBDictionaryEntry item in layoutDic)
                                {
                                    // Open as a Layout object.
                                    Layout lo = (Layout)trans.GetObject(item.Value, OpenMode.ForRead);
                                    // Get the block table record the layout references.
                                    BlockTableRecord layoutBlockTableRecord = (BlockTableRecord)trans.GetObject(lo.BlockTableRecordId, OpenMode.ForRead);

                                    foreach (ObjectId entityId in layoutBlockTableRecord)
                                    {
                                        // The part number is tested once per entity. When it is
                                        // empty, replaceBlockWithoutAttributesApplyToAll runs once
                                        // for every entity of every layout, and each call opens
                                        // its own nested transaction and scans the whole drawing.
                                        if (!String.IsNullOrEmpty(selectedPartNumber))
                                        {
                                            psAcCommon.psSymbol psEntity = psAcCommon.getPsSymbolMethods.getPsSymbol_Lite(entityId, db, trans);
                                            // Requires a symbol with a real id and a valid block
                                            // name before the entity is opened as a block
                                            // reference.
                                            if (psEntity != null && psEntity.id != ObjectId.Null && Common.valid.str(psEntity.blockName))
                                            {
                                                BlockReference br = (BlockReference)trans.GetObject(entityId, OpenMode.ForRead);
                                                // Matches either exactly or by the prefix before a
                                                // '*', ignoring case; see isPartNumberMatched.
                                                if (br != null && psEntity != null && isPartNumberMatched(selectedPartNumber, psEntity.partNumber))
                                                {
                                                    // The new reference is inserted first so that the
                                                    // old reference's position, rotation and properties
                                                    // can still be read. Only afterward is the old
                                                    // reference opened for write and erased.
                                                    replaceBlockWork(db, trans, lo, psReplaceWith.blockName, br, psEntity);
                                                    br.UpgradeOpen();
                                                    br.Erase();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            replaceBlockWithoutAttributesApplyToAll();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(selectedPartNumber))
                                {
                                    // The user selects symbols using the pSelectToReplace setting.
                                    // A null or empty result means nothing is replaced on this
                                    // path.
                                    psAcCommon.psSymbol[] selectedBlocks = psAcCommon.getPsSymbolMethods.selectPsSymbols_Lite(prideRa.Properties.Settings.Default.pSelectToReplace);
                                    if (selectedBlocks != null && selectedBlocks.Length != 0)
                                    {
                                        for (int x = 0; x < selectedBlocks.Length; x++)
                                        {
                                            BlockReference br = (BlockReference)trans.GetObject(selectedBlocks[x].id, OpenMode.ForRead);
                                            if (br != null && isPartNumberMatched(selectedPartNumber, selectedBlocks[x].partNumber))
                                            {
                                                // Entity.BlockName is the name of the block record
                                                // that owns the reference, such as a layout's space.
                                                // getLayout maps it back to a layout, and references
                                                // whose layout cannot be resolved are skipped.
                                                ObjectId layoutId = blockTools.Methods.getLayout(db, br.BlockName);
                                                Layout lo = null;
                                                if (!layoutId.IsNull)
                                                {
                                                    lo = (Layout)trans.GetObject(layoutId, OpenMode.ForRead);
                                                    if (lo != null)
                                                    {
                                                        replaceBlockWork(db, trans, lo, psReplaceWith.blockName, br, selectedBlocks[x]);
                                                        br.UpgradeOpen();
                                                        br.Erase();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else replaceBlockWithoutAttributes();
                            }
                        }
                        // Same erase logic as removeCatalogInsertedIds, but done inside this
                        // transaction so the erasures commit together with the replacements.
                        if (idsToEraseWhenDone.Length != 0)
                        {
                            for (int x = 0; x < idsToEraseWhenDone.Length; x++)
                            {
                                if (!idsToEraseWhenDone[x].IsErased)
                                {
                                    BlockReference br = (BlockReference)trans.GetObject(idsToEraseWhenDone[x], OpenMode.ForRead);
                                    if (br != null)
                                    {
                                        br.UpgradeOpen();
                                        br.Erase();
                                    }
                                }
                            }
                        }

                        // Runs before the commit but does not touch the transaction; it only
                        // reorders the stored part-number history.
                        SortPartNumbers();
                        trans.Commit();
                    }
                }
                //Section of Code Repeats the routine to insert block since originally it worked.
                if (replacedBlock)
                {
                    // These flags are changed only when replacedBlock was set elsewhere. Clearing
                    // replacedBlock afterward means the next run starts from false.
                    insertPn.skipInserting = false;
                    insertPn.repeat = true;
                    replacedBlock = false;
                    // The palette set is hidden before its reference is dropped, so the old
                    // palette does not stay on screen while CreateCatalogPalette builds a new one.
                    CatalogPalette.psPaletteSet.Visible = false;
                    CatalogPalette.psPaletteSet = null;
                    CatalogPalette.CreateCatalogPalette();
                }
            }
        }

        /// <summary>
        /// Moves the part number currently shown in the palette to the front of the stored history
        /// and drops one later copy of it. Example: stored history B, A, C with current part number
        /// A gives A, then B is added; A matches, so the index skips to C, giving A, B, C. If the
        /// current part number is null, the stored history is copied unchanged. If both are empty,
        /// nothing is saved.
        /// </summary>
        public static void SortPartNumbers()
        {
            string[] last50PartNumbers = Common.Methods.readLast50(OemPn.regFolder, "lstPartNumber");

            List<string> last50PartNumbersSorted = new List<string>();
            if (CatalogPaletteControl.PartNumber != null) 
            { 
            last50PartNumbersSorted.Add(CatalogPaletteControl.PartNumber.ToString()); 
            }
            for (int x = 0, y = 1; x < last50PartNumbers.Length; x++, y++)
            {
                // Compares only against the first entry, which is the current part number when one
                // exists. The comparison is case-sensitive, and only the one matching element at
                // this position is skipped.
                if (last50PartNumbersSorted.Count > 0 && last50PartNumbersSorted[0] == last50PartNumbers[x])
                {
                    x = x + 1;
                }

                // The bounds guard matters when the skipped duplicate was the last stored entry,
                // because the increment above moved x past the end.
                if (x < last50PartNumbers.Length) last50PartNumbersSorted.Add(last50PartNumbers[x]);
            }

            // The first entry is passed separately as the current value, together with the full
            // reordered list.
            if (last50PartNumbersSorted.Count > 0) Common.Methods.saveLast50(OemPn.regFolder, "lstPartNumber", last50PartNumbersSorted[0], last50PartNumbersSorted.ToArray());
        }

        /// <summary>
        /// Ignores the incoming argument and returns the name of the reference whose id is first in
        /// psAcCommon.getPsSymbolMethods.blockName. It is called from inside other open
        /// transactions, so its StartTransaction nests within theirs. An empty id array makes the
        /// index below throw.
        /// </summary>
        public static string getNameOfBlockWithoutAttributes(string nameBlock)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ObjectId[] blockName = psAcCommon.getPsSymbolMethods.blockName;
                BlockReference br = (BlockReference)trans.GetObject(blockName[0], OpenMode.ForRead);
                nameBlock = br.Name;

                trans.Commit();
            }

            return nameBlock;
        }

        /// <summary>
        /// Selects every INSERT entity in the drawing and replaces those whose name equals
        /// getNameOfBlockWithoutAttributes, using the overload that takes no symbol. Only AutoCAD
        /// runtime exceptions are caught and reported. Such an error leaves the transaction
        /// uncommitted, and the finally block disposes it, undoing every replacement made in this
        /// call. Other exceptions propagate after the finally block runs.
        /// </summary>
        public static void replaceBlockWithoutAttributesApplyToAll()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = HostApplicationServices.WorkingDatabase;
            Transaction trans = db.TransactionManager.StartTransaction();

            try
            {
                TypedValue[] Value = new TypedValue[1];
                // DxfCode.Start with the value INSERT restricts the selection to block references.
                Value.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 0);
                SelectionFilter Filter = new SelectionFilter(Value);

                PromptSelectionResult res = ed.SelectAll(Filter);

                SelectionSet selectionAll = res.Value;
                ObjectId[] ids = selectionAll.GetObjectIds();

                foreach (ObjectId id in ids)
                {
                    BlockReference br = (BlockReference)trans.GetObject(id, OpenMode.ForRead);
                    // getNameOfBlockWithoutAttributes is evaluated again for every candidate, each
                    // time in its own nested transaction.
                    if (br != null && br.Name == getNameOfBlockWithoutAttributes(nameBlock))
                    {
                        ObjectId layoutId = blockTools.Methods.getLayout(db, br.BlockName);
                        Layout lo = null;
                        if (!layoutId.IsNull)
                        {
                            lo = (Layout)trans.GetObject(layoutId, OpenMode.ForRead);
                            if (lo != null)
                            {
                                // Uses the five-argument overload, which fills attributes from
                                // psReplaceWith whenever the new reference has any.
                                replaceBlockWork(db, trans, lo, ReplaceBlock.psReplaceWith.blockName, br);
                                br.UpgradeOpen();
                                br.Erase();
                            }
                        }
                    }
                }
                trans.Commit();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("Exception: " + ex.Message);
            }
            finally
            {
                trans.Dispose();
            }
        }

        /// <summary>
        /// Same as replaceBlockWithoutAttributesApplyToAll, except the user picks the references,
        /// and only those with the matching name are replaced.
        /// </summary>
        public static void replaceBlockWithoutAttributes()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = HostApplicationServices.WorkingDatabase;
            Transaction trans = db.TransactionManager.StartTransaction();

            try
            {
                TypedValue[] Value = new TypedValue[1];
                Value.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 0);
                SelectionFilter Filter = new SelectionFilter(Value);

                PromptSelectionOptions Opts = new PromptSelectionOptions();
                Opts.MessageForAdding = "Select block references: ";

                PromptSelectionResult res = ed.GetSelection(Opts, Filter);

                PromptSelectionResult resAll = ed.SelectAll(Filter);

                // On cancel or an empty pick the method returns inside try, and the finally block
                // still disposes the uncommitted transaction.
                if (res.Status != PromptStatus.OK) return;

                SelectionSet selection = res.Value;
                ObjectId[] ids = selection.GetObjectIds();

                foreach (ObjectId id in ids)
                {
                    BlockReference br = (BlockReference)trans.GetObject(id, OpenMode.ForRead);
                    if (br != null && br.Name == getNameOfBlockWithoutAttributes(nameBlock))
                    {
                        ObjectId layoutId = blockTools.Methods.getLayout(db, br.BlockName);
                        Layout lo = null;
                        if (!layoutId.IsNull)
                        {
                            lo = (Layout)trans.GetObject(layoutId, OpenMode.ForRead);
                            if (lo != null)
                            {
                                replaceBlockWork(db, trans, lo, ReplaceBlock.psReplaceWith.blockName, br);
                                br.UpgradeOpen();
                                br.Erase();
                            }
                        }
                    }
                }
                trans.Commit();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("Exception: " + ex.Message);
            }
            finally
            {
                trans.Dispose();
            }
        }

        /// <summary>
        /// Replaces every reference the user picks, whatever its name, with the block named by
        /// psReplaceWith.
        /// </summary>
        public static void replaceBlockWithoutAttributesOneToMany()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = HostApplicationServices.WorkingDatabase;
            Transaction trans = db.TransactionManager.StartTransaction();

            try
            {
                TypedValue[] Value = new TypedValue[1];
                Value.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 0);
                SelectionFilter Filter = new SelectionFilter(Value);

                PromptSelectionOptions Opts = new PromptSelectionOptions();
                Opts.MessageForAdding = "Select block references: ";

                PromptSelectionResult res = ed.GetSelection(Opts, Filter);

                if (res.Status != PromptStatus.OK) return;

                SelectionSet selection = res.Value;
                ObjectId[] ids = selection.GetObjectIds();

                foreach (ObjectId id in ids)
                {
                    BlockReference br = (BlockReference)trans.GetObject(id, OpenMode.ForRead);
                    if (br != null)
                    {
                        ObjectId layoutId = blockTools.Methods.getLayout(db, br.BlockName);
                        Layout lo = null;
                        if (!layoutId.IsNull)
                        {
                            lo = (Layout)trans.GetObject(layoutId, OpenMode.ForRead);
                            if (lo != null)
                            {
                                replaceBlockWork(db, trans, lo, ReplaceBlock.psReplaceWith.blockName, br);
                                br.UpgradeOpen();
                                br.Erase();
                            }
                        }
                    }
                }
                trans.Commit();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("Exception: " + ex.Message);
            }
            finally
            {
                trans.Dispose();
            }
        }

        /// <summary>
        /// Handles the case where the form's replace-blocks button was used. The text box only
        /// decides between the symbol path and the name-free path. On the symbol path, each
        /// selected symbol whose part number does not match insertPn.fPartNum is replaced. The
        /// method then resets the form flag, erases the listed ids, commits, and rebuilds the
        /// palette if replacedBlock is set.
        /// </summary>
        public static void replaceBlockOneToMany(replaceBlockForm frmReplaceBlock)
        {

            string selectedPartNumber = frmReplaceBlock.txtbxSelectedPartNumberValue.Text;


            Database db = HostApplicationServices.WorkingDatabase;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

                if (!String.IsNullOrEmpty(selectedPartNumber))
                {
                    // The user selects symbols using the pSelectToReplace setting; nothing happens
                    // if the selection is null or empty.
                    psAcCommon.psSymbol[] selectedBlocks = psAcCommon.getPsSymbolMethods.selectPsSymbols_Lite(prideRa.Properties.Settings.Default.pSelectToReplace);
                    if (selectedBlocks != null && selectedBlocks.Length != 0)
                    {
                        for (int x = 0; x < selectedBlocks.Length; x++)
                        {
                            BlockReference br = (BlockReference)trans.GetObject(selectedBlocks[x].id, OpenMode.ForRead);
                            // Still true here, because the flag is cleared only after this loop.
                            if (replaceBlockForm.blnReplaceBlocksWasClicked)
                            {
                                // Inverted test: references already carrying insertPn.fPartNum are
                                // left alone, and every other selected reference is replaced.
                                if (br != null && !isPartNumberMatched(insertPn.fPartNum, selectedBlocks[x].partNumber))
                                {
                                    ObjectId layoutId = blockTools.Methods.getLayout(db, br.BlockName);
                                    Layout lo = null;
                                    if (!layoutId.IsNull)
                                    {
                                        lo = (Layout)trans.GetObject(layoutId, OpenMode.ForRead);
                                        if (lo != null)
                                        {
                                            replaceBlockWork(db, trans, lo, ReplaceBlock.psReplaceWith.blockName, br, selectedBlocks[x]);
                                            br.UpgradeOpen();
                                            br.Erase();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else replaceBlockWithoutAttributesOneToMany();

                // Cleared so that the next dialog run takes the normal path unless the button is
                // clicked again.
                replaceBlockForm.blnReplaceBlocksWasClicked = false;

                if (idsToEraseWhenDone.Length != 0)
                {
                    for (int x = 0; x < idsToEraseWhenDone.Length; x++)
                    {
                        if (!idsToEraseWhenDone[x].IsErased)
                        {
                            BlockReference br = (BlockReference)trans.GetObject(idsToEraseWhenDone[x], OpenMode.ForRead);
                            if (br != null)
                            {
                                br.UpgradeOpen();
                                br.Erase();
                            }
                        }
                    }
                }
                trans.Commit();
            }

            //Section of Code Repeats the routine to insert block since originally it worked.
            if (replacedBlock)
            {
                insertPn.skipInserting = false;
                insertPn.repeat = true;
                replacedBlock = false;
                CatalogPalette.psPaletteSet.Visible = false;
                CatalogPalette.psPaletteSet = null;
                CatalogPalette.CreateCatalogPalette();
            }
        }

        /// <summary>
        /// Returns true on a case-insensitive exact match. If the selected value contains '*', it
        /// instead compares only the text before the first '*' as a prefix. Examples: "ABC*"
        /// matches "abc-12" because "abc" equals "ABC"; "ABC*" does not match "AB" because it is
        /// shorter than the prefix; "*X" never matches because its prefix is empty. A null compared
        /// value returns false on both paths.
        /// </summary>
        private static bool isPartNumberMatched(string selectedPartNumber, string partNumberBeingComparedTo)
        {
            string keep = "*";
            if (selectedPartNumber.Contains(keep))
            {
                string selected = selectedPartNumber.Substring(0, selectedPartNumber.IndexOf(keep));
                if (selected.Length > 0 && partNumberBeingComparedTo != null && partNumberBeingComparedTo.Length >= selected.Length)
                {
                    if (string.Compare(partNumberBeingComparedTo.Substring(0, selected.Length), selected, true) == 0) return true;
                }
            }
            else if (string.Compare(selectedPartNumber, partNumberBeingComparedTo, true) == 0) return true;
            return false;
        }

        /// <summary>
        /// Inserts the named block into the layout at the old reference's position and rotation,
        /// then copies its color, layer, linetype, linetype scale, lineweight, material, scale
        /// factors, transparency and visibility. ps only decides whether attributes are filled; the
        /// attribute values come from ReplaceBlock.psReplaceWith. If insertion returns a null id,
        /// nothing is added, yet the callers still erase the original.
        /// </summary>
        public static void replaceBlockWork(Database acCurDb, Transaction acTrans, Autodesk.AutoCAD.DatabaseServices.Layout layout, string blockNameToReplaceWith, BlockReference br, psAcCommon.psSymbol ps)
        {
            // Only the layout name, block name, position and rotation are passed; the other
            // properties are copied onto the new reference below.
            ObjectId id = blockTools.Methods.insertBlock(acCurDb, layout.LayoutName, blockNameToReplaceWith, br.Position, br.Rotation);
            if (id != ObjectId.Null)
            {
                // Opened for write because every property assignment below modifies the new
                // reference.
                BlockReference brNew = (BlockReference)acTrans.GetObject(id, OpenMode.ForWrite);
                if (brNew != null)
                {
                    brNew.Color = br.Color;
                    brNew.Layer = br.Layer;
                    brNew.Linetype = br.Linetype;
                    brNew.LinetypeScale = br.LinetypeScale;
                    brNew.LineWeight = br.LineWeight;
                    brNew.Material = br.Material;
                    brNew.ScaleFactors = br.ScaleFactors;
                    brNew.Transparency = br.Transparency;
                    brNew.Visible = br.Visible;

                    try
                    {
                        // An attribute failure is reported in the editor, but the new reference
                        // and the properties already copied stay in place.
                        if (ps != null && brNew != null && brNew.AttributeCollection.Count > 0)
                        {
                            for (int i = 0; i < brNew.AttributeCollection.Count; i++)
                            {
                                ObjectId objId = brNew.AttributeCollection[i];
                                AttributeReference ar = (AttributeReference)acTrans.GetObject(objId, OpenMode.ForWrite);
                                // Looks up a value by attribute tag; a null result keeps the text
                                // the attribute received on insertion.
                                string val = psAcCommon.Methods.getAttributeValue(ar.Tag, ReplaceBlock.psReplaceWith);
                                if (val != null) ar.TextString = val;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nUnable to update attributes: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the overload above, except there is no symbol to gate on, so attributes are
        /// filled whenever the new reference has any.
        /// </summary>
        public static void replaceBlockWork(Database acCurDb, Transaction acTrans, Autodesk.AutoCAD.DatabaseServices.Layout layout, string blockNameToReplaceWith, BlockReference br)
        {
            ObjectId id = blockTools.Methods.insertBlock(acCurDb, layout.LayoutName, blockNameToReplaceWith, br.Position, br.Rotation);
            if (id != ObjectId.Null)
            {
                BlockReference brNew = (BlockReference)acTrans.GetObject(id, OpenMode.ForWrite);
                if (brNew != null)
                {
                    brNew.Color = br.Color;
                    brNew.Layer = br.Layer;
                    brNew.Linetype = br.Linetype;
                    brNew.LinetypeScale = br.LinetypeScale;
                    brNew.LineWeight = br.LineWeight;
                    brNew.Material = br.Material;
                    brNew.ScaleFactors = br.ScaleFactors;
                    brNew.Transparency = br.Transparency;
                    brNew.Visible = br.Visible;

                    try
                    {
                        if (brNew != null && brNew.AttributeCollection.Count > 0)
                        {
                            for (int i = 0; i < brNew.AttributeCollection.Count; i++)
                            {
                                ObjectId objId = brNew.AttributeCollection[i];
                                AttributeReference ar = (AttributeReference)acTrans.GetObject(objId, OpenMode.ForWrite);
                                // Values come from ReplaceBlock.psReplaceWith, so this overload
                                // also depends on that field being set, even though no symbol is
                                // passed in.
                                string val = psAcCommon.Methods.getAttributeValue(ar.Tag, ReplaceBlock.psReplaceWith);
                                if (val != null) ar.TextString = val;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nUnable to update attributes: " + ex.Message);
                    }
                }
            }
        }

    }
}
