/*
 * Lets the user pick one or more layers of the active drawing and, on OK, passes them to
 * listEntsOnLyr, then optionally erases every entity on those layers and offers a purge. Control
 * states are restored from saved settings in Load and written back in saveSettingsToRegistry
 * before any drawing work. List items may carry Methods.countsSuffix plus counts, so every path
 * that needs a real layer name cuts the text at the last occurrence of that suffix. The loaded
 * flag, set only in Shown, stops the CheckedChanged handlers from acting while Load sets the
 * controls. A double-click or the merge button opens mergeLayerDialog and may rebuild the list
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.EditorInput;


using Common;
using System.Windows.Forms;

using static layerTools.ListEntitiesOnLayer;

using static layerTools.Methods;

using cm = global::Common.Methods;



namespace layerTools
{
    public partial class listEntitiesOnLayerForm : Form
    {
        /// <summary>
        /// Read afresh on every access, so these follow whichever document is active at that
        /// moment.
        /// </summary>
        private static Document acActiveDoc { get { return Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument; } }
        private static Editor acActiveDocEd { get { return acActiveDoc.Editor; } }
        private static Database acCurDb { get { return acActiveDoc.Database; } }

        /// <summary>
        /// Holds a comma list after saveSettingsToRegistry, but visibleLayers overwrites it with
        /// raw item text; closeAndComplete sets it again before listEntsOnLyr reads it.
        /// </summary>
        string layerSelected = null;
        bool purgeYesNo = false;
        bool xrefYesNo;
        bool entityYesNo;
        string listType = null;
        /// <summary>
        /// Stays false through Load, so the CheckedChanged handlers ignore the checkbox values Load
        /// assigns.
        /// </summary>
        bool loaded;
        /// <summary>
        /// A field initializer runs before the constructor, so the names are read once when the
        /// form is built and are never refreshed; the xref checkbox only changes what
        /// namesPlusCounts returns, not this array.
        /// </summary>
        string[] layerNames = allLayerNames(true, null);

        public listEntitiesOnLayerForm()
        {
            InitializeComponent();
        }

        private void listEntitiesOnLayerForm_Load(object sender, EventArgs e)
        {
            // Any other stored value, including none, falls through to rdBtnBoth.
            string check = global::Common.Methods.readLast(regFolder, "listType");
            if (check == "rdBtnList") rdBtnList.Checked = true;
            else if (check == "rdBtnSummary") rdBtnSummary.Checked = true;
            else rdBtnBoth.Checked = true;

            check = global::Common.Methods.readLast(regFolder, "chkBxXrefLayers");
            if (check != null && check == "1") xrefYesNo = true;
            else xrefYesNo=false;
            chkBxXrefLayers.Checked = xrefYesNo;
            // The stored xref state is applied even when the box is disabled.
            if (isXrefLayers(layerNames)) chkBxXrefLayers.Enabled = true;
            else chkBxXrefLayers.Enabled = false;

            check = global::Common.Methods.readLast(regFolder, "chkBxEntityCount");
            if (check != null && check == "1") entityYesNo = true;
            else entityYesNo = false;
            chkBxEntityCount.Checked = entityYesNo;

            check = global::Common.Methods.readLast(regFolder, "chkBxLayerOn");
            if (check != null && check == "1") chkBxLayerOn.Checked =true;

            check = global::Common.Methods.readLast(regFolder, "chkBxPurge");
            if (check != null && check == "1") { chkBxPurge.Checked = true; purgeYesNo = true; }

            // These three are read in order, so if several are stored as "1" the last one wins
            // (erase over highlight over nothing); if none is, no option in panel2 is checked.
            check = global::Common.Methods.readLast(regFolder, "rdBtnNothing");
            if (check != null && check == "1") { rdBtnErase.Checked = false;rdBtnHighlight.Checked = false;rdBtnNothing.Checked = true; }

            check = global::Common.Methods.readLast(regFolder, "rdBtnHighlight");
            if (check != null && check == "1") { rdBtnErase.Checked = false; rdBtnHighlight.Checked = true; rdBtnNothing.Checked = false; }

            check = global::Common.Methods.readLast(regFolder, "rdBtnErase");
            if (check != null && check == "1") { rdBtnErase.Checked = true; rdBtnHighlight.Checked = false; rdBtnNothing.Checked = false;  }

            // With counts on, items are decorated by namesPlusCounts and xrefYesNo is passed
            // there; otherwise the plain names are shown whatever the xref setting.
            if (entityYesNo)
            { foreach (string layerName in namesPlusCounts(layerNames, xrefYesNo)) lstBxLayers.Items.Add(layerName); }
            else { foreach (string layerName in layerNames) lstBxLayers.Items.Add(layerName); }

            // Needed here because chkBxLayerOn_CheckedChanged does nothing before Shown.
            if (chkBxLayerOn.Checked) layersAllDoIt(1,false, true);

            // When nothing is stored, "0" is used, which selects the drawing's layer 0 if it is in
            // layerNames; names no longer in layerNames are skipped.
            check = global::Common.Methods.readLast(regFolder, "previousSelected");
            if (check == null) check = "0";
            string[] prevSelected = commaStrToArray(check);
            if (prevSelected.Length!=0)
            {
                foreach(string EntName in prevSelected)
                {
                    if(layerNames.Contains(EntName)) 
                        { int i = entityYesNo ? lstBxLayers.FindString(EntName + "  (") : lstBxLayers.FindStringExact(EntName); if (i >= 0) lstBxLayers.SetSelected(i, true); }
                }
            }
        }

        private void lstBxLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (chkBxLayerOn.Checked) visibleLayers();
            setTooltip();
        }
        private void lstBxLayers_DoubleClick(object sender, EventArgs e)
        {
            mergeAction();
        }
        /// <summary>
        /// Rebuilding the list drops the current selection.
        /// </summary>
        private void chkBxXrefLayers_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                if (chkBxXrefLayers.Checked) xrefYesNo = true;
                else xrefYesNo = false;

                lstBxLayers.Items.Clear();
                if (chkBxEntityCount.Checked)
                { foreach (string layerName in namesPlusCounts(layerNames, chkBxXrefLayers.Checked)) lstBxLayers.Items.Add(layerName); }
                else { foreach (string layerName in layerNames) lstBxLayers.Items.Add(layerName); }
            }
        }
        
        private void chkBxEntityCount_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                lstBxLayers.Items.Clear();
                if (chkBxEntityCount.Checked)
                { foreach (string layerName in namesPlusCounts(layerNames, chkBxXrefLayers.Checked)) lstBxLayers.Items.Add(layerName); }
                else { foreach (string layerName in layerNames) lstBxLayers.Items.Add(layerName); }
            }
        }

        /// <summary>
        /// Unchecking makes the same layersAllDoIt(0, true, true) call that closeAndComplete makes
        /// on OK.
        /// </summary>
        private void chkBxLayerOn_CheckedChanged(object sender, EventArgs e)
        {
            if(loaded)
                { if (chkBxLayerOn.Checked) visibleLayers(); else layersAllDoIt(0,true, true); }
        }
        
        private void chkBxPurge_CheckedChanged(object sender, EventArgs e)
        {
            if(loaded)
                { if(chkBxPurge.Checked) purgeYesNo= true; else purgeYesNo = false; }
        }

        private void listEntitiesOnLayerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void listEntitiesOnLayer_Shown(object sender, EventArgs e)
        {
            loaded = true;
        }

        private void btnMerge_Click(object sender, EventArgs e)
        {
            mergeAction();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            closeAndComplete();
        }

        /// <summary>
        /// Settings are saved first because that step also builds layerSelected, which
        /// listEntsOnLyr needs; layer visibility is restored before listing, and erasing and
        /// purging run only after the listing.
        /// </summary>
        void closeAndComplete()
        {
            saveSettingsToRegistry();

            if (chkBxLayerOn.Checked) layersAllDoIt(0, true, true);

            listEntsOnLyr(
                layerSelected,
                listType,
                rdBtnHighlight.Checked
                );

            // Each selected layer gets its own selection and transaction, so a failure on one
            // layer is written to the command line and the loop moves on to the next.
            if (rdBtnErase.Checked)
            {
                foreach (string layerName in lstBxLayers.SelectedItems)
                {
                    string layerNameTrimmed;
                    // Cutting at the last suffix keeps any earlier copy of the suffix text that is
                    // part of the layer name.
                    if (layerName.Contains(Methods.countsSuffix)) layerNameTrimmed= layerName.Substring(0, layerName.LastIndexOf(Methods.countsSuffix));
                    else layerNameTrimmed = layerName;

                    try
                    {
                        TypedValue[] aTypedVals = new TypedValue[] { new TypedValue((int)DxfCode.LayerName, layerNameTrimmed) };
                        SelectionFilter aFilt = new SelectionFilter(aTypedVals);
                        PromptSelectionResult aResult = acActiveDocEd.SelectAll(aFilt);
                        // A status other than OK, such as when no entity is on the layer, skips
                        // the layer without a message.
                        if (aResult.Status == PromptStatus.OK)
                        {
                            ObjectId[] ids = aResult.Value.GetObjectIds();
                            ObjectIdCollection ObjIds = new ObjectIdCollection();
                            Transaction aT = acCurDb.TransactionManager.StartTransaction();
                            using (aT)
                            {
                                try
                                {
                                    foreach (ObjectId id in ids)
                                    {
                                        ObjIds.Add(id);
                                        Entity ent = (Entity)aT.GetObject(id, OpenMode.ForWrite);
                                        ent.Erase(true);
                                    }
                                    // If an exception comes before Commit, disposing the
                                    // transaction aborts it, so none of that layer's erasures
                                    // remain.
                                    aT.Commit();
                                }
                                catch (System.Exception exx)
                                {
                                    acActiveDocEd.WriteMessage(exx.Message);
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        acActiveDocEd.WriteMessage(ex.Message);
                    }
                }
            }
            if(purgeYesNo) nordeTix.CommandLine.Purge();
            Close();

        }
        void saveSettingsToRegistry()
        {
            // If no list radio button is checked, rdBtnBoth is stored.
            if (rdBtnList.Checked) listType = "rdBtnList"; else if (rdBtnSummary.Checked) listType = "rdBtnSummary"; else listType = "rdBtnBoth";
            global::Common.Methods.saveLast(regFolder, "listType", listType);
            global::Common.Methods.saveLast(regFolder, "chkBxXrefLayers", chkBxXrefLayers.Checked ? "1" : "0");
            global::Common.Methods.saveLast(regFolder, "chkBxEntityCount", chkBxEntityCount.Checked ? "1" : "0");
            global::Common.Methods.saveLast(regFolder, "chkBxLayerOn", chkBxLayerOn.Checked ? "1" : "0");
            global::Common.Methods.saveLast(regFolder, "chkBxPurge", chkBxPurge.Checked ? "1" : "0");
            // With no panel2 option checked, the final branch stores rdBtnErase as "1", so the
            // next Load checks Erase.
            if (rdBtnNothing.Checked) { global::Common.Methods.saveLast(regFolder, "rdBtnErase", "0"); global::Common.Methods.saveLast(regFolder, "rdBtnHighlight", "0"); global::Common.Methods.saveLast(regFolder, "rdBtnNothing", "1"); }
            else if (rdBtnHighlight.Checked) { global::Common.Methods.saveLast(regFolder, "rdBtnErase", "0"); global::Common.Methods.saveLast(regFolder, "rdBtnHighlight", "1"); global::Common.Methods.saveLast(regFolder, "rdBtnNothing", "0"); }
            else { global::Common.Methods.saveLast(regFolder, "rdBtnErase", "1"); global::Common.Methods.saveLast(regFolder, "rdBtnHighlight", "0"); global::Common.Methods.saveLast(regFolder, "rdBtnNothing", "0"); }

            // Selection is stored as names without counts, which is the form Load matches against
            // layerNames.
            layerSelected = getStringOfSelected();
            global::Common.Methods.saveLast(regFolder, "previousSelected", layerSelected);

        }
        /// <summary>
        /// Joins the selected layer names, counts stripped, into one string; an empty selection
        /// gives "".
        /// </summary>
        string getStringOfSelected()
        {
            string layersSelected = "";
            int i = 0;
            foreach (string layerName in lstBxLayers.SelectedItems)
            {
                string layerNameTrimmed;
                if (layerName.Contains(Methods.countsSuffix)) layerNameTrimmed = layerName.Substring(0, layerName.LastIndexOf(Methods.countsSuffix));
                else layerNameTrimmed=layerName;
                layersSelected += layerNameTrimmed;
                // Inside the loop i is always less than Count, so every name gets a trailing
                // comma: selecting A and B gives "A,B,".
                if (i < lstBxLayers.SelectedItems.Count) layersSelected += ",";
                i++;
            }
            return layersSelected;
        }

        void mergeAction()
        {

            // The dialog receives the full comma list, while the list refresh below uses only the
            // text of the list's current item.
            string lyrSelected = getStringOfSelected();

            mergeLayerDialog merge = new mergeLayerDialog(
                this.Size,
                this.Location,
                chkBxEntityCount.Checked,
                lyrSelected,
                xrefYesNo);

            string saveText = lstBxLayers.Text;

            string layerName = null;
            if (saveText.Contains(Methods.countsSuffix))
                layerName = saveText.Substring(0, saveText.LastIndexOf(Methods.countsSuffix));
            else layerName = saveText;

            merge.StartPosition = FormStartPosition.CenterParent;

            // The list is refreshed only when the dialog returns OK; the dialog is disposed either
            // way.
            var res = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(this, merge, false);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                if(chkBxEntityCount.Checked) mergeActionUpdateLyrList(namesPlusCounts(layerNames, xrefYesNo),layerName, saveText);
                else mergeActionUpdateLyrList(layerNames, layerName, saveText);
            }
            merge.Dispose();
           
        }
        /// <summary>
        /// Searches the new list for the first name that starts with layerName and is longer, and
        /// compares what follows with the old item's text after layerName. In count mode an entry
        /// with unchanged counts keeps the list; different counts rebuild it. In plain mode an
        /// exact "Wall" has equal length and is skipped, but a later "Wall2" matches, its remainder
        /// "2" differs from "", and the list is rebuilt. With no match the list is left alone.
        /// </summary>
        void mergeActionUpdateLyrList(string[] layerNames, string layerName, string lyrSelected)
        {
            bool mergeOnSelectedLayer = true;
            foreach(string nameStr in layerNames)
            {
                if(nameStr.Length > layerName.Length && nameStr.Substring(0, layerName.Length)== layerName)
                {
                    if (nameStr.Substring(layerName.Length) == lyrSelected.Substring(layerName.Length)) mergeOnSelectedLayer = true;
                    else mergeOnSelectedLayer = false;
                    break;
                }
            }
            if (!mergeOnSelectedLayer)
            {
                lstBxLayers.Items.Clear();
                foreach (string layerNameFromList in layerNames) lstBxLayers.Items.Add(layerNameFromList);
            }
        }
       

        /// <summary>
        /// Applies layersAllDoIt(1, false, false), turns the current layer off, then switches on
        /// each selected layer.
        /// </summary>
        void visibleLayers()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            layersAllDoIt(1,false,false);
            turnCurrentLayerOff();
            int count = 0;
            foreach (string LayerName in lstBxLayers.SelectedItems)
            {
                layerSelected = LayerName;
                string layerNameTrimmed;
                if (layerSelected.Contains(Methods.countsSuffix))
                {
                    layerNameTrimmed = layerSelected.Substring(0, layerSelected.LastIndexOf(Methods.countsSuffix));

                    // Parses the number between the suffix and the first comma; for an item ending
                    // in the suffix then "12,3", count becomes 12.
                    int indexStart = layerSelected.LastIndexOf(Methods.countsSuffix) + Methods.countsSuffix.Length;
                    int indexEnd = layerSelected.IndexOf(",");
                    string countStr = layerSelected.Substring(indexStart, indexEnd - indexStart);
                    count = System.Convert.ToInt32(countStr);
                }
                else layerNameTrimmed = layerSelected;
                layerOn(layerNameTrimmed);
            }
            // count comes from the last selected item with a suffix, so without counts shown it
            // stays 0 and the merge button is disabled, although a double-click still reaches
            // mergeAction.
            if (count > 0) btnMerge.Enabled = true; else btnMerge.Enabled = false;
            // Regen is skipped while Load is still running.
            if(this.loaded)doc.Editor.Regen();
        }
        /// <summary>
        /// Builds a new ToolTip on each call and clears its text first; a block list is shown only
        /// for items carrying the count suffix, since layerName stays null otherwise.
        /// </summary>
        void setTooltip()
        {
            ToolTip tt = new ToolTip();
            tt.SetToolTip(lstBxLayers, "");
            string[] blkNames = new string[0];
            string layerName = null;
            if (lstBxLayers.Text.Contains(Methods.countsSuffix))
            {
                string saveText = lstBxLayers.Text;
                layerName = saveText.Substring(0, saveText.LastIndexOf(Methods.countsSuffix));
                blkNames = listBlocksWithThisLayer(layerName);
            }
            else
            {
                blkNames = listBlocksWithThisLayer(lstBxLayers.Text);
            }
            if (layerName != null && blkNames!=null && blkNames.Length > 0)
            {
                string toolTipStr = string.Format("Blocks with layer {0}\n{1}", layerName, blkNames.First());
                if (blkNames.Length > 1)
                {
                    int i = 0;
                    string[] blkNamesExceptFirst = new string[blkNames.Length - 1];
                    // The index is read before i is incremented, so slot i receives blkNames[i +
                    // 1]; with three names, slots 0 and 1 get names 1 and 2, and the loop stops
                    // when i reaches 2.
                    do { blkNamesExceptFirst[i] = blkNames[i += 1]; } while (i < blkNames.Length - 1);

                    foreach (string name in blkNamesExceptFirst) toolTipStr += "\n" + name;
                }
                tt.SetToolTip(lstBxLayers, toolTipStr);
            }
        }
    }



}
