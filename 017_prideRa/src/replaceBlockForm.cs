/*
 * Lets the user choose a block in model space to be replaced and a block to replace it with. The
 * replacement comes from the catalog reader, either by browsing or by searching a typed part
 * number, or from blocks already in the current drawing, either by picking one or by choosing from
 * a list. Each source keeps its own candidate psSymbol. didAnythingChange and updateSelection move
 * the candidate for the current tab and radio button into psReplaceWith. updateApplyButton and
 * updatePanels then enable controls from psSelected, psReplaceWith and the static
 * blnReplaceBlocksWasClicked flag. The apply buttons go through saveLast, which hands both symbols
 * to ReplaceBlock statics, writes the remembered tab and methods to the registry, and closes with
 * OK.
 */
using prideRa.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.ApplicationServices.Core;
using psAcCommon;
using psCommon;

namespace prideRa
{
    public partial class replaceBlockForm : Form
    {     
        /// <summary>
        /// Filled once in Load from model space. It is the source both for the part-number list and
        /// for the lookup by part number when a list entry is chosen, so blocks added to the
        /// drawing later are not in it.
        /// </summary>
        psSymbol[] thisAllBraviTec = null;
        psSymbol[] differentAllBraviTec = null;
        /// <summary>
        /// The block to be replaced; it stays null in the One to Many flow, and
        /// shouldApplyBeEnabled treats that case separately.
        /// </summary>
        psSymbol psSelected = null;
        /// <summary>
        /// The current replacement; it always points at one of the four per-source candidates
        /// below, so switching tabs can restore an earlier choice without selecting again.
        /// </summary>
        psSymbol psReplaceWith = null;
        psSymbol psThisSelected = null;
        psSymbol psThisListbox = null;
        psSymbol psDifferent = null;   
        psSymbol psCatalogReader = null;
        /// <summary>
        /// Part numbers from thisAllBraviTec, minus the selected block's part number and minus
        /// empty ones; built in btnSelect_Click and reloaded into lstbxThis by updateSelection in
        /// pick mode.
        /// </summary>
        string[] thisAllBlockReferencesNames;
        /// <summary>
        /// Set by btnReplaceBlocks_Click. While true, updateApplyButton keeps Apply to All
        /// disabled, and updatePanels opens the replace-with panel even with no selected block.
        /// Load does not reset it.
        /// </summary>
        public static bool blnReplaceBlocksWasClicked;
        private string step1 = Settings.Default.sReplacBlockStep1;
        private string step2 = Settings.Default.sReplaceBockStep2;
        /// <summary>
        /// Holds "catalogReader", "this" or "different". It is compared with the selected tab in
        /// didAnythingChange and written to the registry by saveLast.
        /// </summary>
        private string lastTabUsed = null;
        /// <summary>
        /// Holds "reader" or "enter"; the pick and list field below holds "pick" or "list", and the
        /// index is kept as a string because it goes straight to the registry.
        /// </summary>
        private string lastCRSelectionMethod = null;
        private string lastThisSelectionMethod = null;
        private string lastThisListboxSelectionIndex = null;
        /// <summary>
        /// One tooltip shared by every labelReplaceWith call, so a new description replaces the old
        /// tooltip text instead of stacking another ToolTip component.
        /// </summary>
        private ToolTip replaceWithToolTip = new ToolTip();
        /// <summary>
        /// These four arrays hold nulls until Load fills them, so updatePanels, which calls Show or
        /// Hide on each element, must not run before Load.
        /// </summary>
        Label[] selectLabels = new Label[4];
        Label[] selectLabelsValues = new Label[4];
        Label[] withLabels = new Label[4];
        Label[] withLabelsValues = new Label[4];
        public static bool runReplaceBlock;
        
        /// <summary>
        /// Id returned by the hidden catalog insertion; ObjectId.Null after clearStartUp. The
        /// catalog handlers use IsNull on it to decide whether runCatalogTab may run.
        /// </summary>
        ObjectId replaceWithId;

        public replaceBlockForm()
        {
            InitializeComponent();
        }
        private void replaceBlockForm_Load(object sender, EventArgs e)
        {
            //read saved registries
            lastTabUsed = Common.Methods.readLast(ReplaceBlock.regFolder, "lastTabUsed");
            lastCRSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "crSelectionMethod");
            lastThisSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "thisSelectionMethod");
            lastThisListboxSelectionIndex = Common.Methods.readLast(ReplaceBlock.regFolder, "thisListboxSelectionIndex");

            // Taken before clearStartUp, so a second run of Load, as after a block without part
            // number, rebuilds this array from the drawing as it is then.
            thisAllBraviTec = getPsSymbolMethods.getOneOfEachPsInModelSpace_2();

            clearStartUp();
            // setButtonTooltip puts the same text both in the button tooltip and in the borderless
            // step text box.
            setButtonTooltip(btnSelect, txtbxStep1, step1);
            // The step 2 text is passed through Common.Strings.replaceNth with a space, 12 and a
            // newline before it fills the multiline box and the tooltip.
            setButtonTooltip(btnThisSelect, txtbxStep2, Common.Strings.replaceNth(step2,' ',12,'\n'));
            // All four arrays keep the same order (enterprise, description, catalog name, part
            // number), so the same index points to matching captions and values.
            selectLabels = fillLabels(lblSelectedEnterprise, lblSelectedDescription, lblSelectedcatalogName, lblSelectedPartNumber);
            selectLabelsValues = fillLabels(lblSelectedEnterpriseValue, lblSelectedDescriptionValue, lblSelectedcatalogNameValue, lblSelectedPartNumberValue);
            withLabels = fillLabels(lblReplaceWithEnterprise,lblReplaceWithDescription, lblReplaceWithcatalogName, lblReplaceWithPartNumber);
            withLabelsValues = fillLabels(lblReplaceWithEnterpriseValue, lblReplaceWithDescriptionValue, lblReplaceWithCatalogNameValue, lblReplaceWithPartNumberValue);
            lblBlockName.Hide(); // temporary label for non attribute blocks       
            Methods.loadPartNumbers(cmboxPartNumber);
            // With psSelected null and the flag false, updatePanels hides the selected preview,
            // the labels and the whole replace-with group until a block is picked.
            clearSelected();
            updatePanels();
        }
        /// <summary>
        /// Shows the catalog form modally, then reads the static
        /// CatalogPaletteControl.mfgInfoReturned that it leaves behind. Only a part with both a 2D
        /// and a 3D drawing is inserted. Every other outcome clears the replacement labels and
        /// preview, but it leaves psCatalogReader and psReplaceWith as they were.
        /// </summary>
        private void btnCatalogReader_Click(object sender, EventArgs e)
        {
            CPATForm cpatForm = new CPATForm();

            cpatForm.StartPosition = FormStartPosition.CenterParent;

            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, cpatForm, false);
            if (CatalogPaletteControl.mfgInfoReturned != null)
            {
                if (!string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.PartInformation.Drawing2D) && !string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.PartInformation.Drawing3D))
                {
                    // insertReturnedPartHidden leaves insertPn.hideBlock set to true, so each path
                    // out of this method sets it back to false; otherwise later insertPn calls
                    // would insert hidden blocks too.
                    insertReturnedPartHidden();
                    if (!replaceWithId.IsNull)
                    {
                        // runCatalogTab calls updateApplyButton only when it accepts the inserted
                        // block, so it is called again here to cover the case where it does not.
                        runCatalogTab();
                        insertPn.hideBlock = false;
                        updateApplyButton();
                        return;
                    }
                }
            }

            clearReplaceWith();
            pctBxReplaceWithPreview.Image = null;
            insertPn.hideBlock = false;
            updateApplyButton();
            return;
        }
        /// <summary>
        /// Opens the catalog form modeless and hides it at once. The static
        /// CPATForm.catalogReaderControl1 then searches by name only, using the combo box text, and
        /// the form is closed right after the search.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            CPATForm cpatForm = new CPATForm();

            cpatForm.StartPosition = FormStartPosition.CenterParent;
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, cpatForm, false);
            cpatForm.Visible = false;
            EnterpriseManagerControl.v8.ManufactureInformation mfg = new EnterpriseManagerControl.v8.ManufactureInformation();
            // Empty enterprise and catalog codes leave the part name as the only search key.
            mfg.Code = "";
            mfg.CatalogInfo.Code = "";
            mfg.PartInformation.Name = cmboxPartNumber.Text.ToString();

            var found = CPATForm.catalogReaderControl1.SearchForParts(mfg, true);
            cpatForm.Close();
            if (!found)
            {
                MessageBox.Show("Part is not found");
            }
            else
            {
                // A successful search only counts if the catalog has left a part in
                // mfgInfoReturned and the hidden insertion gives a non-null id; otherwise the
                // labels and preview are cleared as in btnCatalogReader_Click.
                if (CatalogPaletteControl.mfgInfoReturned != null)
                {
                    insertReturnedPartHidden();
                    if (!replaceWithId.IsNull)
                    {
                        runCatalogTab();
                        insertPn.hideBlock = false;
                        // The combo box is reloaded only on a successful search.
                        Methods.loadPartNumbers(cmboxPartNumber);
                        return;
                    }
                }
                clearReplaceWith();
                pctBxReplaceWithPreview.Image = null;
                insertPn.hideBlock = false;
                updateApplyButton();
            }

        }
        // inserts the part the catalog returned (CatalogPaletteControl.blockData) as a hidden block, unplaced and unrotated; its id is left in replaceWithId
        private void insertReturnedPartHidden()
        {
            // blockData entries 1, 4, 5 and 0 go to the part number, catalog code, options and
            // enterprise catalog fields of insertPn.
            insertPn.fPartNum = CatalogPaletteControl.blockData[1];
            insertPn.fCatalogCode = CatalogPaletteControl.blockData[4];
            insertPn.fOptions = CatalogPaletteControl.blockData[5];
            insertPn.fEnterpriseCatalog = CatalogPaletteControl.blockData[0];
            // These static settings are all read by insertPnMethod, so they must be set before the
            // call. Rotation angle 0, with repeat off, gives one upright copy.
            insertPn.skipInserting = true;
            insertPn.skipRotating = true;
            insertPn.rotationAngle = 0.0;
            insertPn.repeat = false;
            insertPn.crossRefValues = null;
            insertPn.hideBlock = true;
            replaceWithId = insertPn.insertPnMethod(false);
        }
        /// <summary>
        /// Hides the form during the on-screen pick. A pick counts only with a non-null symbol, a
        /// non-null id and a valid block name.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            this.Hide();
            psSymbol ps = getPsSymbolMethods.selectPsSymbol("Select block to replace: ");
            if (ps != null && ps.id != ObjectId.Null && Common.valid.str(ps.blockName))
            {
                psSelected = ps;
                // Example: for part numbers "A", "B" and "" with "A" selected, the array gets
                // length 3 and holds only "B", and Array.Resize then cuts it to length 1.
                thisAllBlockReferencesNames = new string[thisAllBraviTec.Count()];
                int j = 0;
                for (int i = 0; i < thisAllBraviTec.Count(); i++)
                    if (psSelected.partNumber != thisAllBraviTec[i].partNumber)
                    {
                        if (!String.IsNullOrEmpty(thisAllBraviTec[i].partNumber))
                        {
                            thisAllBlockReferencesNames[j] = thisAllBraviTec[i].partNumber;
                            j++;
                        }
                    }
                Array.Resize(ref thisAllBlockReferencesNames, j); // block references without partnumber are not added
                lstbxThis.Items.Clear();
                lstbxThis.Items.AddRange(thisAllBlockReferencesNames);
                // Passing db makes updatePictureBox read the block table record from this database
                // when the symbol carries no preview icon.
                updatePictureBox(db, pctBxSelectedPreview, ps);          
                if (Common.valid.str(ps.partNumber))
                {
                    // lookUpPart leaves the answer in mfgInfoReturned. Empty fields keep the
                    // label's earlier text rather than blanking it, and the description also
                    // becomes its tooltip.
                    lookUpPart(ps);
                    if (!string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.Name.ToString())) lblSelectedEnterpriseValue.Text = CatalogPaletteControl.mfgInfoReturned.Name;
                    if (!string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.PartInformation.Description.ToString())) lblSelectedDescriptionValue.Text = CatalogPaletteControl.mfgInfoReturned.PartInformation.Description;
                    ToolTip tp = new ToolTip();
                    tp.SetToolTip(lblSelectedDescriptionValue, lblSelectedDescriptionValue.Text);
                    if (!string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.CatalogInfo.Name.ToString())) lblSelectedcatalogNameValue.Text = CatalogPaletteControl.mfgInfoReturned.CatalogInfo.Name;
                    lblSelectedPartNumberValue.Text = ps.partNumber; 
                }
                else clearSelected();
                // Restores the tab last saved to the registry. An empty or unknown value leaves
                // the tab as it is.
                if (Common.valid.str(lastTabUsed) && lastTabUsed == "catalogReader") tbCntrl.SelectedIndex = 0;
                else if (Common.valid.str(lastTabUsed) && lastTabUsed == "this") tbCntrl.SelectedIndex = 1;
                else if (Common.valid.str(lastTabUsed) && lastTabUsed == "different") tbCntrl.SelectedIndex = 2;
                // Setting the radio buttons here fires their CheckedChanged handlers;
                // updateSelection then applies the restored tab and method once more.
                loadPreviousSavedValues();
                updateSelection();
            }
            else
            {
                // Reached for every failed pick, including a null result. On OK, Load runs again
                // and resets all selection state; updatePanelForBlockWithuoutAttr then shows the
                // form itself, so this path returns early.
                DialogResult result = MessageBox.Show("No part number information found on block. Do you want to continue with the replace using the block name ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                    replaceBlockForm_Load(sender, e);
                    updatePanelForBlockWithuoutAttr();
                    return;
                }
            }

            // btnSelect is re-enabled after updateApplyButton, which disables it whenever both
            // apply buttons become enabled.
            this.Show();
            updatePanels();
            updateApplyButton();
            lblBlockName.Hide();
            lblBlockNameWithOutAttr.Hide();
            btnReplaceBlocks.Enabled = false;
            btnSelect.Enabled = true;

        }
        /// <summary>
        /// The pick is stored both as the pick-mode candidate and as psReplaceWith. A failed pick
        /// restores the step 2 text and clears the labels, but it leaves both symbols unchanged.
        /// </summary>
        private void btnThisSelect_Click(object sender, EventArgs e)
        {
            // updateSelection enables this button only in pick mode, so this is normally "pick".
            if (rdBtnThisSelect.Checked) lastThisSelectionMethod = "pick";
            else lastThisSelectionMethod = "list";
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            this.Hide();
            psSymbol thisPs = getPsSymbolMethods.selectPsSymbol("Select block to replace: ");
            if (thisPs != null && thisPs.id != ObjectId.Null && Common.valid.str(thisPs.blockName))
            {
                psThisSelected = thisPs;
                psReplaceWith = psThisSelected;
                txtbxStep2.Hide();
                lblThisBlockName.Show();
                // The block-name label is given the part number, not the block name.
                lblThisBlockName.Text = psThisSelected.partNumber;
                updatePictureBox(null, pctBxReplaceWithPreview, psThisSelected);
                labelReplaceWith(psThisSelected);
            }      
            else
            {
                lblThisBlockName.Hide();
                txtbxStep2.Show();
                clearReplaceWith();
                pctBxReplaceWithPreview.Image = null;
            }
            this.Show();
            updateApplyButton();
        }
        /// <summary>
        /// Finds the first symbol whose part number equals the list text, so duplicate part numbers
        /// resolve to the first one. updateSelection also triggers this handler when it sets
        /// SelectedIndex, which fills psThisListbox before updateSelection reads it.
        /// </summary>
        private void lstbxThis_SelectedIndexChanged(object sender, EventArgs e)
        {
            psSymbol ps = null;
            for (int i = 0; i < thisAllBraviTec.Count(); i++) if (thisAllBraviTec[i].partNumber == lstbxThis.Text)
                {
                    ps = thisAllBraviTec[i];
                    break;
                }
            if (ps != null && ps.id != ObjectId.Null && Common.valid.str(ps.blockName))
            {
                psThisListbox = ps;
                psReplaceWith = psThisListbox;
                updatePictureBox(null, pctBxReplaceWithPreview, psThisListbox);
                labelReplaceWith(psThisListbox);
                // The index is saved only for a valid match, so a failed match keeps the last good
                // index for the registry.
                lastThisListboxSelectionIndex = lstbxThis.SelectedIndex.ToString();
            }
            else 
            {
                clearReplaceWith();
                pctBxReplaceWithPreview.Image = null;
            }
            updateApplyButton();
        }
        /// <summary>
        /// CheckedChanged fires for both the radio button being cleared and the one being set;
        /// didAnythingChange keeps a change of radio button that already matches the saved method
        /// from running updateSelection again.
        /// </summary>
        private void rdBtnCR_CheckedChanged(object sender, EventArgs e)
        {
            if (didAnythingChange()) updateSelection();
        }   
        private void rdBtnCREnter_CheckedChanged(object sender, EventArgs e)
        {
            if (didAnythingChange()) updateSelection();
        }
        private void rdBtnThisBlockList_CheckedChanged(object sender, EventArgs e)
        {
            if (didAnythingChange()) updateSelection();
        }
        private void rdBtnThisSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (didAnythingChange()) updateSelection();
        }
        private void tbCntrl_Selected(object sender, TabControlEventArgs e)
        {
            // Runs before lastTabUsed is updated, so didAnythingChange compares the old tab with
            // the new one and returns true for a real tab change.
            if (didAnythingChange()) updateSelection();
            if (e.TabPage.Name == "tabCatalogReader") lastTabUsed = "catalogReader";
            else if (e.TabPage.Name == "tabFromThisDwg") lastTabUsed = "this";
            else if (e.TabPage.Name == "tabDifferentDwg") lastTabUsed = "different";
            updateApplyButton();
        }
        /// <summary>
        /// Also clears ReplaceBlock.differentDwg, which shouldApplyBeEnabled checks for the
        /// tabDifferentDwg case.
        /// </summary>
        private void clearStartUp()
        {
            psSelected = null;
            psReplaceWith = null;
            psThisSelected = null;
            psThisListbox = null;
            psDifferent = null;
            psCatalogReader = null;
            replaceWithId = ObjectId.Null;
            ReplaceBlock.differentDwg = null;
        }
        /// <summary>
        /// Clears only the four value labels; callers blank the preview themselves, and
        /// psReplaceWith is left unchanged.
        /// </summary>
        private void clearReplaceWith()
        {
            lblReplaceWithEnterpriseValue.Text = "";
            lblReplaceWithDescriptionValue.Text = "";
            lblReplaceWithCatalogNameValue.Text = "";
            lblReplaceWithPartNumberValue.Text = "";

        }
        private void clearSelected()
        {
            pctBxSelectedPreview.Image = null;
            lblSelectedEnterpriseValue.Text = "";
            lblSelectedDescriptionValue.Text = "";
            lblSelectedcatalogNameValue.Text = "";
            lblSelectedPartNumberValue.Text = "";
            // The part-number text box is also hidden, so it only shows after code sets it visible
            // again.
            txtbxSelectedPartNumberValue.Text = "";
            txtbxSelectedPartNumberValue.Hide();
        }
        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, this reads as (this tab and its saved method) or
        /// (different tab) or (catalog tab and its saved method). Example: lastTabUsed "this",
        /// method "pick", This Drawing tab shown and rdBtnThisSelect checked gives false. A null
        /// lastTabUsed always gives true.
        /// </summary>
        private bool didAnythingChange()
        {
            if ((lastTabUsed == "this" && tbCntrl.SelectedTab.Name == "tabFromThisDwg") && ((lastThisSelectionMethod == "pick" && rdBtnThisSelect.Checked) || (lastThisSelectionMethod == "list" && rdBtnThisBlockList.Checked))
                || (lastTabUsed == "different" && tbCntrl.SelectedTab.Name == "tabDifferentDwg")
                || (lastTabUsed == "catalogReader" && tbCntrl.SelectedTab.Name == "tabCatalogReader")
                && ((lastCRSelectionMethod == "reader" && rdBtnCR.Checked) || (lastCRSelectionMethod == "enter" && rdBtnCREnter.Checked))) 
            {          
                return false;
            }
            return true;
        }
        /// <summary>
        /// Packs the four labels in the order given, which the callers keep the same across arrays.
        /// </summary>
        private Label[] fillLabels(Label lbl1, Label lbl2, Label lbl3, Label lbl4)
        { 
            Label[] lblArray = { lbl1, lbl2, lbl3, lbl4 };
            return lblArray;
        }
        // the catalog reader looks up the part of ps; the answer is left in CatalogPaletteControl.mfgInfoReturned
        private static void lookUpPart(psSymbol ps)
        {
            // The palette is created on first use so that catalogReaderControl1 exists before the
            // lookup below.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false; // hide palette to avoid crash when alt+tabbing
            }
            // True only for the length of the GetPartInformation call.
            runReplaceBlock = true;
            EnterpriseManagerControl.v8.ManufactureInformation manufactureInformationRequest = new EnterpriseManagerControl.v8.ManufactureInformation();
            // The request carries only the symbol's catalog code and part number; every other
            // field is blank or zero.
            manufactureInformationRequest.Code = "";
            manufactureInformationRequest.CatalogInfo.Code = ps.catalogCode;
            manufactureInformationRequest.CatalogInfo.Name = "";
            manufactureInformationRequest.CatalogInfo.Version = "";
            manufactureInformationRequest.PartInformation.ID = 0;
            manufactureInformationRequest.PartInformation.Name = ps.partNumber;
            manufactureInformationRequest.PartInformation.Description = "";
            CatalogPaletteControl.catalogReaderControl1.GetPartInformation(manufactureInformationRequest);
            runReplaceBlock = false;
        }
        /// <summary>
        /// For the catalog candidate no lookup is done, because mfgInfoReturned still holds what
        /// the catalog returned. Empty fields keep the label's previous text, and the part number
        /// is written only when it is valid.
        /// </summary>
        private void labelReplaceWith(psSymbol ps)
        {
            if (ps != null)
            {
                // a block of a drawing: its part is looked up, as the selected block's is, for the labels below
                if (ps != psCatalogReader && Common.valid.str(ps.partNumber)) lookUpPart(ps);
                if (!string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.Name)) lblReplaceWithEnterpriseValue.Text = CatalogPaletteControl.mfgInfoReturned.Name;
                if (!string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.PartInformation.Description)) lblReplaceWithDescriptionValue.Text = CatalogPaletteControl.mfgInfoReturned.PartInformation.Description;
                replaceWithToolTip.SetToolTip(lblReplaceWithDescriptionValue, lblReplaceWithDescriptionValue.Text);
                if (!string.IsNullOrEmpty(CatalogPaletteControl.mfgInfoReturned.CatalogInfo.Name)) lblReplaceWithCatalogNameValue.Text = CatalogPaletteControl.mfgInfoReturned.CatalogInfo.Name;
                if (Common.valid.str(ps.partNumber)) lblReplaceWithPartNumberValue.Text = ps.partNumber;
            }
            else clearReplaceWith();   
        }
        /// <summary>
        /// Rereads the registry, so in-memory choices made since Load are replaced by the saved
        /// ones. Missing values default to pick mode and reader mode.
        /// </summary>
        private void loadPreviousSavedValues()
        {
            lastThisSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "thisSelectionMethod");
            if (Common.valid.str(lastThisSelectionMethod) && lastThisSelectionMethod == "list") rdBtnThisBlockList.Checked = true;
            else rdBtnThisSelect.Checked = true;
            lastCRSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "crSelectionMethod");
            if (Common.valid.str(lastCRSelectionMethod) && lastCRSelectionMethod == "enter") rdBtnCREnter.Checked = true;
            else rdBtnCR.Checked = true;
        }
        private void setButtonTooltip(Button btn, TextBox txtbx, string value)
        {
            // A new ToolTip is made on every call.
            ToolTip tp = new ToolTip();
            tp.SetToolTip(btn, value);
            txtbx.Text = value;
        }
        /// <summary>
        /// Accepts the hidden catalog block only when its symbol has a valid id and block name, and
        /// then makes it the catalog candidate and psReplaceWith.
        /// </summary>
        private void runCatalogTab()
        {
            psSymbol ps = getPsSymbolMethods.getPsSymbol(replaceWithId, null);
            if (ps != null && ps.id != ObjectId.Null && Common.valid.str(ps.blockName))
            {
                psCatalogReader = ps;
                psReplaceWith = psCatalogReader;
                // add psCatalogReader.id to streateble id too be removed later
                ReplaceBlock.idsToEraseWhenDone = (ObjectId[])Common.Methods.ResizeArray(ReplaceBlock.idsToEraseWhenDone, ReplaceBlock.idsToEraseWhenDone.Length + 1);
                ReplaceBlock.idsToEraseWhenDone[ReplaceBlock.idsToEraseWhenDone.Length - 1] = psCatalogReader.id;
                updatePictureBox(null, pctBxReplaceWithPreview, psCatalogReader);
                labelReplaceWith(psCatalogReader);
                updateApplyButton();
            }
        }      
        /// <summary>
        /// Values that are empty are not written, so the older registry entry survives. The form is
        /// closed here, so the callers' later static assignments run after Close has returned.
        /// </summary>
        private void saveLast()
        {          
            ReplaceBlock.psSelected = psSelected;
            ReplaceBlock.psReplaceWith = psReplaceWith;
            if (Common.valid.str(lastTabUsed)) Common.Methods.saveLast(ReplaceBlock.regFolder, "lastTabUsed", lastTabUsed);
            if (Common.valid.str(lastCRSelectionMethod)) Common.Methods.saveLast(ReplaceBlock.regFolder, "crSelectionMethod", lastCRSelectionMethod);
            if (Common.valid.str(lastThisSelectionMethod)) Common.Methods.saveLast(ReplaceBlock.regFolder, "thisSelectionMethod", lastThisSelectionMethod);
            if (Common.valid.str(lastThisListboxSelectionIndex)) Common.Methods.saveLast(ReplaceBlock.regFolder, "thisListboxSelectionIndex", lastThisListboxSelectionIndex);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void btnApplyAll_Click(object sender, EventArgs e)
        {
            ReplaceBlock.selectAll = true;
            saveLast();
            ReplaceBlock.replacedBlock = true;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button's DialogResult closes the form; this only calls
            // ReplaceBlock.removeCatalogInsertedIds.
            ReplaceBlock.removeCatalogInsertedIds();
        }
        private void btnApplySelected_Click(object sender, EventArgs e)
        {
            ReplaceBlock.selectAll = false;
            saveLast();
            ReplaceBlock.replacedBlock = true;
        }
        private void btnSetEnterprise_Click(object sender, EventArgs e)
        {
            psAcCommon.CatalogReader.setEnterprise();
        }
        /// <summary>
        /// The first case needs both symbols with non-null ids and a suitable tab. Within it,
        /// &amp;&amp; binds tighter than ||, so the different-drawing tab also needs
        /// ReplaceBlock.differentDwg. The second case covers One to Many: no selected block but a
        /// replacement exists.
        /// </summary>
        private bool shouldApplyBeEnabled()
        {
            if (psSelected != null && psReplaceWith != null && !(psSelected.id == ObjectId.Null) && !(psReplaceWith.id == ObjectId.Null) && ((tbCntrl.SelectedTab.Name == "tabFromThisDwg" || tbCntrl.SelectedTab.Name == "tabDifferentDwg" && ReplaceBlock.differentDwg != null) || tbCntrl.SelectedTab.Name == "tabCatalogReader"))
                return true;
            else if (psSelected == null && psReplaceWith != null) return true;
            return false;
        }
        private bool shouldReplaceWithPanelBeEnabled()
        {
            if (psSelected != null && !psSelected.id.IsNull)
                return true;
            return false;
        }
		/// <summary>
		/// With the flag set, only Apply to Selected is enabled. Otherwise, when a pair is ready,
		/// both apply buttons are enabled and both selection-start buttons are disabled.
		/// </summary>
		private void updateApplyButton()
        {
            if (blnReplaceBlocksWasClicked)
            {
                btnApplyAll.Enabled = false;
                btnApplySelected.Enabled = true;
            }
            else if (shouldApplyBeEnabled())
            {
                btnApplyAll.Enabled = true;
                btnApplySelected.Enabled = true;
                btnReplaceBlocks.Enabled = false;
                btnSelect.Enabled = false;
            }
            else
            {
                btnApplyAll.Enabled = false;
                btnApplySelected.Enabled = false;
            }
        }
        /// <summary>
        /// Either the One to Many flag or a selected block with a non-null id leads to the same
        /// steps. Setting a radio button here can fire its CheckedChanged handler.
        /// </summary>
        private void updatePanels()
        {
            if (blnReplaceBlocksWasClicked)
            {
                pctBxSelectedPreview.Show();
                for (int i = 0; i < selectLabels.Count(); i++) selectLabels[i].Show();
                for (int i = 0; i < selectLabelsValues.Count(); i++) selectLabelsValues[i].Show();

                txtbxStep1.Hide();
                grpBxReplaceWith.Show();
                // The label shows the part number of the picked block, or is blank when no block
                // with a valid name was picked.
                if (psThisSelected == null || !Common.valid.str(psThisSelected.blockName)) lblThisBlockName.Text = "";
                else lblThisBlockName.Text = psThisSelected.partNumber;

                if (Common.valid.str(lastThisSelectionMethod) && lastThisSelectionMethod == "list") rdBtnThisBlockList.Checked = true;
                else rdBtnThisSelect.Checked = true;

                grpBxReplaceWith.Enabled = true;
                tbCntrl.Enabled = true;
                pnlThis.Enabled = true;
            }
            else if (shouldReplaceWithPanelBeEnabled())
            {
                pctBxSelectedPreview.Show();
                for (int i = 0; i < selectLabels.Count(); i++) selectLabels[i].Show();
                for (int i = 0; i < selectLabelsValues.Count(); i++) selectLabelsValues[i].Show();

                txtbxStep1.Hide();
                grpBxReplaceWith.Show();
                if (psThisSelected == null || !Common.valid.str(psThisSelected.blockName)) lblThisBlockName.Text = "";
                else lblThisBlockName.Text = psThisSelected.partNumber;

                if (Common.valid.str(lastThisSelectionMethod) && lastThisSelectionMethod == "list") rdBtnThisBlockList.Checked = true;
                else rdBtnThisSelect.Checked = true;

                grpBxReplaceWith.Enabled = true;
                tbCntrl.Enabled = true;
                pnlThis.Enabled = true;
            }
            else
            {
                pctBxSelectedPreview.Hide();
                for (int i = 0; i < selectLabels.Count(); i++) selectLabels[i].Hide();
                for (int i = 0; i < selectLabelsValues.Count(); i++) selectLabelsValues[i].Hide();

                grpBxReplaceWith.Hide();
                grpBxReplaceWith.Enabled = false;
                tbCntrl.Enabled = false;
                pnlThis.Enabled = false;
            }
        }
        /// <summary>
        /// The symbol's own previewIcon is used when present. Otherwise the block-icon command is
        /// run for the block name and the icon is read from its BlockTableRecord; when that record
        /// has no icon, the picture box keeps its old image. ps.id must belong to thisDb.
        /// </summary>
        private Bitmap updatePictureBox(Database db, PictureBox pctbx, psSymbol ps)
        {
            Database thisDb;
            if (db == null) thisDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            else thisDb = db;

            Bitmap bmp = ps.previewIcon;
            if (bmp == null && thisDb != null && ps.blockName != null)
            {
                nordeTix.Methods.runBlockIconCommand(ps.blockName);

                using (Transaction tr = thisDb.TransactionManager.StartTransaction())
                {
                    BlockReference br = (BlockReference)tr.GetObject(ps.id, OpenMode.ForRead);
                    if (br != null)
                    {
                        ObjectId blkID = blockTools.Methods.getBlockTableRecordId(ps.blockName, thisDb);
                        if (blkID != ObjectId.Null)
                        {
                            BlockTableRecord blkRec = (BlockTableRecord)tr.GetObject(blkID, OpenMode.ForRead);
                            if (blkRec != null)
                            {
                                if (blkRec.HasPreviewIcon)
                                {
                                    bmp = blkRec.PreviewIcon; // after runBlockIconCommmand method is completed (image is not black&white)
                                    pctbx.Image = bmp;
                                }
                            }
                        }

                    }
                    tr.Commit();
                }
            }
            else pctbx.Image = bmp;

            return bmp;
        }
        private void updatePanelForBlockWithuoutAttr() // runs after selecting a block that doesnt have attributes, workaround
        {
            // An empty string is passed and the result becomes the block-name label.
            string s = "";
            this.Show();
            lblBlockName.Show();
            lblBlockNameWithOutAttr.Show();
            lblBlockNameWithOutAttr.Text = ReplaceBlock.getNameOfBlockWithoutAttributes(s);          
            grpBxReplaceWith.Show();
            // Load has just cleared psSelected, so a later replacement choice meets the psSelected
            // == null case of shouldApplyBeEnabled. Unless blnReplaceBlocksWasClicked is set, that
            // enables both apply buttons.
            grpBxReplaceWith.Enabled = true;
            tbCntrl.Enabled = true;
            pnlThis.Enabled = true;
            btnApplyAll.Enabled = false;
            btnApplySelected.Enabled = false;
            rdBtnCR.Checked = true;
            btnReplaceBlocks.Enabled = false;
            btnSelect.Enabled = true;
            txtbxStep1.Show();
        }
        /// <summary>
        /// Records the selection method for the current tab, enables that method's controls, and
        /// moves the tab's candidate into psReplaceWith. When the candidate is null, only the
        /// labels and preview are cleared, and psReplaceWith keeps its previous value.
        /// </summary>
        private void updateSelection()
        {
            if (tbCntrl.SelectedTab.Name == "tabCatalogReader")
            {
                if (rdBtnCR.Checked)
                {
                    lastCRSelectionMethod = "reader";
                    btnCatalogReader.Enabled = true;
                    cmboxPartNumber.Enabled = false;
                    btnSearch.Enabled = false;
                }
                else
                {
                    lastCRSelectionMethod = "enter";
                    btnCatalogReader.Enabled = false;
                    cmboxPartNumber.Enabled = true;
                    btnSearch.Enabled = true;
                }

                if (psCatalogReader != null)
                {
                    psReplaceWith = psCatalogReader;
                    updatePictureBox(null, pctBxReplaceWithPreview, psCatalogReader);
                    labelReplaceWith(psCatalogReader);
                }
                else
                {
                    clearReplaceWith();
                    pctBxReplaceWithPreview.Image = null;
                }
            }
            else if (tbCntrl.SelectedTab.Name == "tabFromThisDwg")
            {
                if (rdBtnThisSelect.Checked)
                {
                    lastThisSelectionMethod = "pick";
                    lstbxThis.Enabled = false;
                    btnThisSelect.Enabled = true;
                    lblThisBlockName.Enabled = true;

                    // Pick mode refills the list from the names built at selection, so switching
                    // back to list mode shows them again.
                    lstbxThis.Items.Clear();
                    if (thisAllBlockReferencesNames != null) lstbxThis.Items.AddRange(thisAllBlockReferencesNames);
                    if (psThisSelected != null)
                    {
                        psReplaceWith = psThisSelected;
                        updatePictureBox(null, pctBxReplaceWithPreview, psReplaceWith);
                        labelReplaceWith(psReplaceWith);
                    }
                    else
                    {
                        clearReplaceWith();
                        pctBxReplaceWithPreview.Image = null;
                    }

                }
                else if (rdBtnThisBlockList.Checked)
                {
                    lastThisSelectionMethod = "list";
                    lstbxThis.Enabled = true;
                    // The saved index is used only while it is below the item count. Example: a
                    // saved "3" with two items falls back to index 0, and an empty list selects
                    // nothing.
                    if (Common.valid.str(lastThisListboxSelectionIndex) && Convert.ToInt16(lastThisListboxSelectionIndex) < lstbxThis.Items.Count) lstbxThis.SelectedIndex = Convert.ToInt16(lastThisListboxSelectionIndex);
                    else if (lstbxThis.Items.Count != 0)
                    {
                        lstbxThis.SelectedIndex = 0;
                    }
                    lblThisBlockName.Enabled = false;
                    btnThisSelect.Enabled = false;
                    if (psThisListbox != null)
                    {
                        psReplaceWith = psThisListbox;
                        updatePictureBox(null, pctBxReplaceWithPreview, psReplaceWith);
                        labelReplaceWith(psReplaceWith);
                    }
                    else
                    {
                        clearReplaceWith();
                        pctBxReplaceWithPreview.Image = null;
                    }

                }
                else clearReplaceWith();
            }
            else if (tbCntrl.SelectedTab.Name == "tabDifferentDwg")
            {
                if (psDifferent != null)
                {
                    psReplaceWith = psDifferent;
                    updatePictureBox(null, pctBxReplaceWithPreview, psReplaceWith);
                    labelReplaceWith(psReplaceWith);
                }
                else
                {
                    clearReplaceWith();
                    pctBxReplaceWithPreview.Image = null;
                }
            }
        }
        /// <summary>
        /// Starts the One to Many flow without picking a block to replace. The tab and radio
        /// buttons are restored first, and then the flag is set so that updatePanels opens the
        /// replace-with panel.
        /// </summary>
        public void btnReplaceBlocks_Click(object sender, EventArgs e)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            this.Hide();
            if (Common.valid.str(lastTabUsed) && lastTabUsed == "catalogReader") tbCntrl.SelectedIndex = 0;
            else if (Common.valid.str(lastTabUsed) && lastTabUsed == "this") tbCntrl.SelectedIndex = 1;
            else if (Common.valid.str(lastTabUsed) && lastTabUsed == "different") tbCntrl.SelectedIndex = 2;

            loadPreviousSavedValues();
            updateSelection();
            blnReplaceBlocksWasClicked = true;
            this.Show();
            updatePanels();
            updateApplyButton();
            btnReplaceBlocks.Enabled = false;
            btnSelect.Enabled = false;
            // updateApplyButton has just enabled Apply to Selected because the flag is set; it is
            // disabled again here until a replacement choice calls updateApplyButton once more.
            btnApplySelected.Enabled = false;
        }
    }
}
