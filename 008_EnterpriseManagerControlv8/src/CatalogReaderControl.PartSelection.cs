/*
 * Turns a part picked in the catalog views into a priced, fully described part and runs it through
 * option selection, exports it, or hands it to drag and drop; it also keeps search history,
 * rearranges the docking tabs and opens a catalog manager. A double-click or drag feeds
 * ProcessSelectedPart or generic_ItemDrag, which fill in price zone, list price and catalog path,
 * detect Fenvalor or Haworth catalogs, and then call DisplayPartOptionInformation to drive the
 * PartOptionsForm. The shared mfgInfo and the three option-group collections carry state between
 * these steps and are emptied after each option pass. Catalog Manager 2 runs as a separate process
 * that reports back through a named pipe read on a background task, with the in-process legacy
 * manager used when it cannot be started.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using System.Runtime.InteropServices;
using C1.Win.Command;

using NLog;
using StandardOptionsLibrary;
using Fenvalor;
using System.Configuration;

using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms.VisualStyles;


namespace EnterpriseManagerControl.v8
{
    //=============================================================================
    public partial class CatalogReaderControl : UserControl
    {
        /// <summary>
        /// Builds the option group list for the part held in mfgInfo, shows the PartOptionsForm in
        /// one of three modes, then empties the option collections for the next part. When
        /// in_optionsAreProvided is false the part's existing options are dropped first, so a part
        /// that arrives with options keeps them. Fenvalor parts get their group list from generated
        /// XML files instead of the catalog's option tables. Every SystemException is logged and
        /// swallowed, so callers see no failure.
        /// </summary>
        private void DisplayPartOptionInformation(bool in_optionsAreProvided = false, bool in_displayPartOptionForm = true, bool processingFenvalor = false, bool processingHaworth = false)
        {
            try
            {

                string strCurrentFenvalorFileName = "";
                string strSelectedFeaturesFileName = "";
                string strPartFabricationProcessesFile = "";

                if (!in_optionsAreProvided)
                {
                    mfgInfo.PartInformation.ClearOptions();
                }

                Global.logger.Info("Processing option information for: " + this.mfgInfo.CatalogInfo.Code + " : " + this.mfgInfo.PartInformation.Name);
                if (processingFenvalor)
                {
                    // The three names come from Utilities.GenerateOutputFileName using mfgInfo,
                    // and all three are handed to the form, so it works with the same part
                    // specification, selected features and process results files named here.
                    strCurrentFenvalorFileName = Utilities.GenerateOutputFileName(this.mfgInfo, "CreatePartSpecification.xml");
                    strSelectedFeaturesFileName = Utilities.GenerateOutputFileName(this.mfgInfo, "SelectedFeatures.xml");
                    strPartFabricationProcessesFile = Utilities.GenerateOutputFileName(this.mfgInfo, "ResultsFromProcessEndPoint.xml");

                    // Part data is fetched from Fenvalor only when Reoption is 0; with any other
                    // Reoption value the fetch is skipped and the specification file name is still
                    // passed on as it stands.
                    if (this.mfgInfo.PartInformation.Reoption == 0)
                    {
                        Fenvalor.ProductData productInfo = GenerateProductInformation(ref this.mfgInfo);
                        GetFenvalorPartInformation(strCurrentFenvalorFileName, productInfo);
                    }

                    if (this.mfgInfo.PartInformation.PriceLine == 1)
                    {
                        // Priceline runs set a wait cursor, since the option form shown later in
                        // this mode is invisible.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    }

                    //Check for error info from the retrieve part operation
                    //-------------------------
                    if (this.mfgInfo.ErrorInformation != null && this.mfgInfo.ErrorInformation.Message != "")
                    {
                        // An error message recorded during the retrieval ends the method here,
                        // before any form is created, so on this path the option collections are
                        // not cleared and the previewer is not refreshed.
                        Global.logger.Info("Error in getting fenvalor part information: " + this.mfgInfo.ErrorInformation.Message);
                        return;
                    }

                    //----------------------------------------------------------------------------------
                    //Collect the option group names from the SQLite database based on the Fenvalor XML file
                    //----------------------------------------------------------------------------------
                    m_fenvalorXmlDoc = getFenvalorXMLDocment(strCurrentFenvalorFileName);
                    this.OriginalOptionGroupList = new List<string>();
                    // The Fenvalor path starts with an empty original group list;
                    // CreateInputProcessFile is given the selected features file name, the same
                    // name later passed to the form as fenvalorSelectedFeaturesXMLFile.
                    CreateInputProcessFile(this.mfgInfo, strSelectedFeaturesFileName, true);
                }
                else
                {
                    //Standard option list used for all other option processing by option name
                    this.OriginalOptionGroupList = catalogs.GetPartOptionTables(this.mfgInfo.PartInformation.Name, this.mfgInfo.CatalogInfo.ID);
                    // The group list returned for this part name and catalog ID is copied into
                    // OptionGroupsToProcess in the same order.
                    LoadOptionsToProcessList();

                }

                Global.logger.Info("Collected option group listing. " + this.mfgInfo.PartInformation.Name + ":" + this.mfgInfo.CatalogInfo.ID.ToString());

                if (OptionGroupsToProcess.Count > 0)
                {
                    // currentOptionGroup becomes the head of the queue; with an empty queue it
                    // keeps whatever value it already had.
                    this.currentOptionGroup = OptionGroupsToProcess.Cast<string>().First();
                }

                PartOptionsForm partOptionsForm = null;
                if (in_displayPartOptionForm)
                {
                    //Only display the form if option information is allowed to be set by the UI

                    bool windowIsOpen = false;
                    // Application.OpenForms is scanned for any PartOptionsForm; when one is
                    // already open no second form is created, so only one option dialog exists at
                    // a time.
                    foreach (Form template in Application.OpenForms)
                    {
                        if (template.GetType() == typeof(PartOptionsForm))
                        {
                            windowIsOpen = true;
                            break;
                        }
                    }

                    if (windowIsOpen == false)
                    {
                        partOptionsForm = new PartOptionsForm();
                        partOptionsForm.OptionsProvided = in_optionsAreProvided;
                        partOptionsForm.processingFenvalor = processingFenvalor;
                        partOptionsForm.processingHaworth = processingHaworth;
                        partOptionsForm.fenvalorPartXMLFile = strCurrentFenvalorFileName;
                        partOptionsForm.fenvalorXmlDocument = m_fenvalorXmlDoc;
                        partOptionsForm.fenvalorSelectedFeaturesXMLFile = strSelectedFeaturesFileName;
                        partOptionsForm.fenvalorResultsFromProcessFileName = strPartFabricationProcessesFile;
                        // The Fenvalor file names and XML document are passed for every part; for
                        // non-Fenvalor parts the names are empty strings and the document is
                        // whatever m_fenvalorXmlDoc already holds.
                        partOptionsForm.optionsPartPreviewControl.SetTheme((ThemeColor));

                    }
                    

                    // Interactive mode is PriceLine 0 and Reoption 0. Example: with no open form
                    // the dialog is shown, and if it returns OK, XmlFileGenerated is raised with
                    // Generated set to true. If a form was already open, res stays at its default
                    // of None and no event is raised.
                    if (this.mfgInfo.PartInformation.PriceLine == 0 && this.mfgInfo.PartInformation.Reoption == 0)
                    {
                        DialogResult res = default(DialogResult);
                        if (!windowIsOpen) res = partOptionsForm.ShowDialog();

                        Global.logger.Info("Returned from processing part option information. ");
                        if (res == System.Windows.Forms.DialogResult.OK)
                        {
                            Global.logger.Info("Sending notification that the XML file was generated for reading by calling application. ");
                            XmlGeneratedEventArgs eventInformation = new XmlGeneratedEventArgs();
                            eventInformation.Generated = true;
                            this.OnXmlFileGenerated(eventInformation);
                        }
                    }
                    else
                    {
                        // Any other PriceLine or Reoption combination runs the form modally
                        // without raising XmlFileGenerated. PriceLine 1 makes it fully
                        // transparent, borderless and absent from the taskbar before ShowDialog,
                        // so this method blocks until the form closes itself; other cases, such as
                        // Reoption 1 with PriceLine 0, show it normally.
                        if (!windowIsOpen)
                        {
                            if (this.mfgInfo.PartInformation.PriceLine == 1)
                            {
                                partOptionsForm.Opacity = 0;
                                partOptionsForm.Hide();
                                partOptionsForm.Visible = false;
                                partOptionsForm.ShowInTaskbar = false;
                                partOptionsForm.FormBorderStyle = FormBorderStyle.None;
                                partOptionsForm.ShowDialog();
                                Global.logger.Info("Setting up for priceline operation.");
                            }
                            else
                            { 
                                partOptionsForm.ShowDialog();
                                Global.logger.Info("Setting up for option all processing.");
                            }


                        }
                    }

                }

                // The form is null when one was already open or when display was not requested, so
                // only a form created in this call is disposed.
                if (partOptionsForm != null)
                {
                    partOptionsForm.Dispose();
                }

                //------------------------------------------
                //Reset for new catalog lookup
                this.OriginalOptionGroupList.Clear();
                // These two collections are cleared in place rather than replaced, so any other
                // holder of the same instances also sees them empty.
                this.OptionsProcessed.Clear();
                this.OptionGroupsToProcess.Clear();

                // The previewer is re-shown and repainted unless disablePartPreviewer is set.
                if (!disablePartPreviewer)
                {
                    this.partPreviewControl1.Show();
                    this.partPreviewControl1.Refresh();
                }


                Global.logger.Info("Display part option information complete.");
            }
            catch (System.SystemException ex)
            {
                Global.logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Refills OptionGroupsToProcess from OriginalOptionGroupList in the same order; AddLast
        /// keeps the first table name at the head, which DisplayPartOptionInformation reads as
        /// currentOptionGroup. Exceptions are logged and not rethrown.
        /// </summary>
        public void LoadOptionsToProcessList()
        {
            try
            {
                if (OptionGroupsToProcess == null) Global.logger.Error("Option Groups to process is null");
                // Clearing first means a second call does not duplicate entries; afterwards the
                // queue mirrors the original list exactly.
                OptionGroupsToProcess.Clear();

                //Loop thru the collection from the original list of options and the part.
                foreach (string item in this.OriginalOptionGroupList)
                {
                    OptionGroupsToProcess.AddLast(item);
                }
            }
            catch (System.SystemException ex)
            {
                Global.logger.Error("Problems with loading options to group list." + ex.ToString());
            }

        }

        /// <summary>
        /// Owner-draw handler: the standard background is drawn, then covered by a GreenYellow fill
        /// over the header bounds, and the text is drawn last so it stays on top of the fill.
        /// </summary>
        private void listView2_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();
            e.Graphics.FillRectangle(Brushes.GreenYellow, e.Bounds);
            e.DrawText();
        }

        /// <summary>
        /// Header drawing for the available-option list uses the same GreenYellow brush and header
        /// bounds, followed by the standard background and text.
        /// </summary>
        private void availableOptionListView_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.GreenYellow, e.Bounds);
            e.DrawBackground();
            e.DrawText();
        }

        /// <summary>
        /// Processes the first selected part in the list and records the search in history. The
        /// item's Tag must be a ManufactureInformation; another tag type throws an
        /// InvalidCastException, which is logged. The MouseEventArgs are never read, which lets
        /// generic_ItemDrag call this with null.
        /// </summary>
        private void partlistView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                ListView.SelectedListViewItemCollection selectedItems = ((ListView)sender).SelectedItems;
                // A double-click with no selected row does nothing.
                if (selectedItems.Count <= 0)
                {
                    return;
                }

                ManufactureInformation selectedPartInfo = (ManufactureInformation)selectedItems[0].Tag;
                ProcessSelectedPart(selectedPartInfo);

                string strAddedItemText = selectedPartInfo.PartInformation.Name;
                // comboBox1 index 1 selects description history. Example: searching "oak desk" by
                // description and opening part "D-100" stores "D-100" in the name history and "oak
                // desk" in the description history; with any other index only the part name goes
                // into the name history.
                if (this.comboBox1.SelectedIndex == 1)
                {
                    AddParttoSearchHistory(strAddedItemText, 0); //If selected history is desc, save the part name regardless
                    strAddedItemText = this.partSearchBox.Text; //and save it to history so it doesn't inherit from old memory and cause problems in clearing the textbox
                }
                AddParttoSearchHistory(strAddedItemText, this.comboBox1.SelectedIndex);
                // The combo box is then refilled from whichever history list matches the current
                // selection, with the placeholder left unchanged.
                UpatePartSearchComboBoxWithHistory("", this.comboBox1.SelectedIndex);
            }
            catch (System.Exception ex)
            {
                Global.logger.Error("Problems processing list view double click operations. " + ex.ToString());
            }

        }

        /// <summary>
        /// Replaces the search box's items with the saved history: the description list when
        /// SelectedDesc is 1, otherwise the part-name list. A null setting is treated as an empty
        /// list, so the box is just cleared.
        /// </summary>
        private void UpatePartSearchComboBoxWithHistory(string placeholder = "", int SelectedDesc = 0)
        {
            try
            {
                this.partSearchBox.Items.Clear();
                StringCollection histList = EnterpriseManagerControl.v8.Properties.Settings.Default.SearchHistoryList;
                if (SelectedDesc == 1)
                {
                    histList = EnterpriseManagerControl.v8.Properties.Settings.Default.SearchDescHistoryList;
                }
                //If setting is null, create empty collection
                if (histList == null)
                {
                    histList = new StringCollection();
                }

                foreach (string searchval in histList)
                {
                    this.partSearchBox.Items.Add(searchval);
                }

                //Add placeholder text based on selection
                if (placeholder != "")
                {
                    // A non-empty placeholder is sent as the Win32 combo box cue banner, the grey
                    // hint text shown while the box is empty; an empty string leaves the current
                    // banner as it is.
                    SendMessage(partSearchBox.Handle, CB_SETCUEBANNER, System.IntPtr.Zero, placeholder);
                }

            }
            catch (System.Exception ex)
            {
                Global.logger.Error("Problems with adding history to part search box. " + ex.ToString());
            }
        }

        /// <summary>
        /// Keeps a most-recent-first history of at most 10 entries in the user settings and saves
        /// the settings on every change. SelectedDesc 1 writes the description list; any other
        /// value writes the part-name list. Exceptions are logged and not rethrown.
        /// </summary>
        private static void AddParttoSearchHistory(string SearchText, int SelectedDesc = 0)
        {
            try
            {
                StringCollection histList = EnterpriseManagerControl.v8.Properties.Settings.Default.SearchHistoryList;
                if (SelectedDesc == 1)
                {
                    histList = EnterpriseManagerControl.v8.Properties.Settings.Default.SearchDescHistoryList;
                }
                //If setting is null, create empty collection
                if (histList == null)
                {
                    histList = new StringCollection();
                }

                // Contains is an exact, case-sensitive match, and an entry already present is left
                // where it is rather than moved to the front.
                if (histList.Contains(SearchText)) //Don't add duplicates
                {
                    return;
                }
                else
                {
                    // Removing the oldest entry before inserting keeps the size at 10. Example:
                    // with entries a to j, adding k drops j and gives k, a, b, and so on up to i.
                    if (histList.Count >= 10) //keep 10 history items
                    {
                        histList.RemoveAt(histList.Count - 1);
                    }

                    histList.Insert(0, SearchText);

                    // Assigning the list back matters when the setting started null, since the new
                    // collection exists only locally until stored in the setting.
                    if (SelectedDesc == 1)
                    {
                        EnterpriseManagerControl.v8.Properties.Settings.Default.SearchDescHistoryList = histList;
                    }
                    else
                    {
                        EnterpriseManagerControl.v8.Properties.Settings.Default.SearchHistoryList = histList;
                    }
                    //save
                    EnterpriseManagerControl.v8.Properties.Settings.Default.Save();
                }

            }
            catch (System.Exception ex)
            {
                Global.logger.Error("Problems adding part name to search history.  " + ex.ToString());
            }


        }

        /// <summary>
        /// Loads a part chosen by the user or passed in by a caller into mfgInfo and CurrentPart,
        /// fills in its price zone, list price and catalog path, and then either notifies the
        /// calling application or runs option display. A null argument does nothing, and exceptions
        /// are logged only.
        /// </summary>
        private void ProcessSelectedPart(ManufactureInformation in_selectedPartInfo, bool processPartOptions = true)
        {
            try
            {
                if (in_selectedPartInfo != null)
                {
                    //When the partinformation is sent from the calling program sometimes these default
                    //data items are not set, so we need to extract them.               
                    PartInformation tempPartInfo = CheckForFunctionalOptionsOnPart(in_selectedPartInfo);
                    
                    this.mfgInfo = MakeCopyOf(in_selectedPartInfo);
                    // Quantity, options, PriceLine and RegenerateImage are taken from the incoming
                    // part, so the caller's values win over whatever
                    // CheckForFunctionalOptionsOnPart returned for those fields.
                    tempPartInfo.Quantity = in_selectedPartInfo.PartInformation.Quantity;
                    tempPartInfo.PartOptions = CollectOptionsFromPart(in_selectedPartInfo);
                    tempPartInfo.PriceLine = in_selectedPartInfo.PartInformation.PriceLine;
                    tempPartInfo.RegenerateImage = in_selectedPartInfo.PartInformation.RegenerateImage;

                    // The price zone, list price and catalog path below are set on mfgInfo, not on
                    // CurrentPart.
                    this.mfgInfo.PartInformation = new PartInformation(tempPartInfo);
                    this.CurrentPart = tempPartInfo;

                    //Some catalogs have multiple pricezones we need the default one for this catalog
                    int defaultPriceZone = GetCatalogDefaultPriceZone(this.mfgInfo.PartInformation.CatalogId);
                    // The catalog's default zone replaces any price zone the caller sent, and the
                    // list price is then read for that zone.
                    this.mfgInfo.PartInformation.PriceZone = defaultPriceZone;

                    //price zone information for the part if requested
                    this.mfgInfo.PartInformation.ListPrice = this.catalogs.GetPartPrice(this.mfgInfo.PartInformation.ID,
                                                                                        this.mfgInfo.PartInformation.CatalogId,
                                                                                        this.mfgInfo.PartInformation.PriceZone);
                                        
                    this.mfgInfo.CatalogInfo.TOCPath = catalogs.GetPartCatalogPath(this.mfgInfo);

                    //----------------------------------------------------------------------------------------
                    //if processPartOptions == false
                    //Just load the part into the ManufactureInformation structure for work by an external application.
                    //----------------------------------------------------------------------------------------
                    if (processPartOptions == false)
                    {
                        // With processPartOptions false the part is only handed to the calling
                        // application; previewer clearing, Fenvalor and Haworth setup and option
                        // display are all skipped.
                        NotifyCallingApplicationOfPartInformation(this.mfgInfo);
                        return;
                    }
                    //----------------------------------------------------------------------------------------
                    //Process the part options for processing by the PartOptionsForm process
                    //----------------------------------------------------------------------------------------
                    this.partPreviewControl1.ClearViewport("");

                    bool fenvalorProcessing = false;
                    //Check for Fenvalor
                    fenvalorProcessing = SetupForFenvalorCatalogs(ref this.mfgInfo, this.mfgInfo.CatalogInfo.ID);

                    bool haworthProcessing = false;
                    //Check for Haworth
                    haworthProcessing = SetupForHaworthDynamicPricing(ref this.mfgInfo, this.mfgInfo.CatalogInfo.ID);

                    //Get pricing when not in line mode. Line mode provides pricing in Xml files
                    if (fenvalorProcessing == true)
                    {
                        // Only Fenvalor catalogs fetch a price list at this point.
                        GetFenvalorPriceList(ref this.mfgInfo);
                    }

                    // Passing PartOptions.Count > 0 as in_optionsAreProvided keeps options
                    // supplied with the part instead of clearing them. Example: a part arriving
                    // with 3 options reaches the form with those 3 kept; one with none starts from
                    // an empty option set.
                    DisplayPartOptionInformation((mfgInfo.PartInformation.PartOptions.Count > 0), //Display options?
                                                                            true,                 //Show Form?
                                                                            fenvalorProcessing, //Fenvalor part?
                                                                            haworthProcessing); //Haworth part?

                    this.partPreviewControl1.Refresh();
                }
            }
            catch (System.SystemException ex)
            {
                Global.logger.Error(ex.ToString());
            }
        }


        //Drag and Drop operation implementation using the ListView Control
        //------------------------------------------------------------------
        //  DragOver
        //------------------------------------------------------------------
        private void generic_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Allow Copy operations 
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Starts a drag from the part list or the enterprise tree. Before DoDragDrop it fills in
        /// the part's price zone, price and catalog path, calls XMLGenerator.Export on it and
        /// stores it in DraggedItem, so the export runs at drag start whatever the drop target
        /// does. When OptionPartOnDragOperation is set the drag acts as a double-click instead and
        /// no drag starts.
        /// </summary>
        private void generic_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            try
            {
                ManufactureInformation partInformation = null;


                //Is this the ListView selected item or TreeView selected item?
                this.itemBeingDragged = e.Item;
                if (this.itemBeingDragged.GetType() == typeof(ListViewItem))
                {
                    ListViewItem selectedItem = (ListViewItem)this.itemBeingDragged;
                    // Rows tagged with a string are not dragged; only rows tagged with a
                    // ManufactureInformation continue.
                    if (selectedItem.Tag.GetType() == typeof(string))
                    {
                        return;
                    }
                    if (EnterpriseManagerControl.v8.Properties.Settings.Default.OptionPartOnDragOperation)
                    {
                        //emulate a doubleclick on the listbox item to process the part
                        this.partlistView_MouseDoubleClick(sender, null);
                        return;
                    }
                    partInformation = (ManufactureInformation)selectedItem.Tag;
                    int defaultPriceZone = GetCatalogDefaultPriceZone(partInformation.PartInformation.CatalogId);
                    double listPrice = this.catalogs.GetPartPrice(partInformation.PartInformation.ID,
                                                                    partInformation.PartInformation.CatalogId,
                                                                    defaultPriceZone);


                    // Detailed part data is reloaded from the catalog and replaces the tag's
                    // PartInformation, and the price zone, description and price are then set on
                    // that new object; the ManufactureInformation in the Tag is changed in place.
                    PartInformation pInfo = this.catalogs.GetPartDetailInformation(1, partInformation.PartInformation.Name, partInformation.PartInformation.ID, partInformation.CatalogInfo.ID);
                    partInformation.PartInformation = new PartInformation(pInfo);
                    partInformation.PartInformation.PriceZone = defaultPriceZone;
                    var priceZoneDescription = this.catalogs.GetPriceZoneDescription(partInformation.CatalogInfo.ID, defaultPriceZone);
                    partInformation.PartInformation.PriceZoneDescription = priceZoneDescription;
                    partInformation.PartInformation.ListPrice = listPrice;
                    partInformation.CatalogInfo.TOCPath = this.catalogs.GetPartCatalogPath(partInformation);

                    XMLGenerator xripper = new XMLGenerator("", "");
                    xripper.Export(partInformation, "");
                    string strAddedItemText = partInformation.PartInformation.Name;
                    // The same history rule as a double-click applies: index 1 stores the part
                    // name in name history and the search text in description history.
                    if (this.comboBox1.SelectedIndex == 1)
                    {
                        AddParttoSearchHistory(strAddedItemText, 0); //If selected history is desc, save the part name regardless
                        strAddedItemText = this.partSearchBox.Text; //and save it to history so it doesn't inherit from old memory and cause problems in clearing the textbox
                    }
                    AddParttoSearchHistory(strAddedItemText, this.comboBox1.SelectedIndex);
                    UpatePartSearchComboBoxWithHistory("", this.comboBox1.SelectedIndex);
                }

                if (this.itemBeingDragged.GetType() == typeof(TreeNode))
                {
                    TreeNode selectedItem = (TreeNode)this.itemBeingDragged;
                    if (selectedItem.Tag.GetType() == typeof(string))
                    {
                        return;
                    }

                    if (EnterpriseManagerControl.v8.Properties.Settings.Default.OptionPartOnDragOperation)
                    {
                        // The dragged node is made the selected node so the selection matches it
                        // when the tree double-click handler runs.
                        EnterpriseTreeView.SelectedNode = selectedItem;
                        //emulate a doubleclick on the listbox item to process the part
                        this.EnterpriseTreeView_DoubleClick(sender, e);
                        return;
                    }

                    partInformation = (ManufactureInformation)selectedItem.Tag;
                    // A node whose TOCPath is "NO PATH" and whose part ID is 0 is not dragged.
                    if (partInformation.CatalogInfo.TOCPath == "NO PATH" && partInformation.PartInformation.ID == 0)
                    {
                        return;
                    }

                    TreeNode branchNode = null;
                    //Move up one level to get the catalog information
                    branchNode = selectedItem.Parent;

                    XMLGenerator xripper;
                    // When the parent node's text contains ".pmx" in any letter case, the price
                    // lookups are skipped and the part is exported with the price data it already
                    // has. Example: a parent named "Desks.PMX" skips pricing, while "Desks" gets
                    // the default zone, its description and the list price.
                    if (branchNode.Text.ToLower().Contains(".pmx") == false)
                    {
                        int defaultPriceZone = GetCatalogDefaultPriceZone(partInformation.PartInformation.CatalogId);
                        partInformation.PartInformation.PriceZone = defaultPriceZone;
                        var priceZoneDescription = this.catalogs.GetPriceZoneDescription(partInformation.CatalogInfo.ID, defaultPriceZone);
                        partInformation.PartInformation.PriceZoneDescription = priceZoneDescription;
                        double listPrice = this.catalogs.GetPartPrice(partInformation.PartInformation.ID,
                                                                        partInformation.PartInformation.CatalogId,
                                                                        partInformation.PartInformation.PriceZone);
                        partInformation.PartInformation.ListPrice = listPrice;
                    }

                    xripper = new XMLGenerator("", "");
                    xripper.Export(partInformation, "");

                }

                bool fenvalorProcessing = false;
                // As in ProcessSelectedPart, both setups receive the part by ref and can replace
                // it before it is stored in DraggedItem.
                fenvalorProcessing = SetupForFenvalorCatalogs(ref partInformation, partInformation.CatalogInfo.ID);

                bool haworthProcessing = false;
                haworthProcessing = SetupForHaworthDynamicPricing(ref partInformation, partInformation.CatalogInfo.ID);

                //Get pricing when not in line mode. Line mode provides pricing in Xml files
                if (fenvalorProcessing == true)
                {
                    GetFenvalorPriceList(ref partInformation);
                }
                // DraggedItem holds the prepared part, while DoDragDrop below carries the
                // ListViewItem or TreeNode itself, whose type generic_DragDrop checks. DoDragDrop
                // blocks until the drop finishes or is cancelled.
                this.DraggedItem = partInformation;
                
                //Setup this tree node as dragable content
                DoDragDrop(e.Item, DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy);
            }
            catch (System.SystemException ex)
            {
                Global.logger.Error("Problem dragging an item from the tree. Most likely not a part. " + ex.ToString());
            }
        }

        //------------------------------------------------------------------
        //  DragEnter
        //------------------------------------------------------------------
        private void generic_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // DragEnter reports Move, but generic_DragOver reports Copy on each later movement, so
            // the effect shown becomes Copy once the pointer moves.
            e.Effect = DragDropEffects.Move;
        }


        //------------------------------------------------------------------
        //  DragDrop
        //------------------------------------------------------------------
        private void generic_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // cloneNode starts as an unattached node and is replaced by the dragged node in the
            // tree-drop branch.
            TreeNode cloneNode = new TreeNode();

            //If the item being dragged from the tree is a TREE NODE from .NET framework, then perform
            //the drop action into the list or into a tree.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false) == true)
            {
                //The CategoryList Drop
                //---------------------
                if (((Control)sender) == ((Control)this.partlistView))
                {
                    // Dropping a tree node on the part list adds only its text, with no Tag, so
                    // the new row carries no part data.
                    TreeNode selectedNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                    this.partlistView.Items.Add(selectedNode.Text);
                }

                //The TreeView was the target destination. g
                //------------ The Tree Drop -------------
                //In this case if the same tree, then move.  
                //If different trees, then clone and leave.
                //----------------------------------------
                else
                {
                    // Screen coordinates from the event are converted to the tree's client space
                    // before GetNodeAt finds the node under the pointer; a drop on empty space
                    // gives null and nothing happens.
                    Point pt = ((TreeView)(Control)sender).PointToClient(new Point(e.X, e.Y)); //Get the mouse coordinates on tree view.
                    TreeNode targetNode = ((TreeView)(Control)sender).GetNodeAt(pt);
                    cloneNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                    // Only a drop onto a different tree acts: a clone is added under the target
                    // node, the target is expanded, and the original is removed from its tree. A
                    // drop within the same tree changes nothing.
                    if (targetNode != null && ((Control)targetNode.TreeView) != ((Control)cloneNode.TreeView))
                    {
                        //Clone the node
                        targetNode.Nodes.Add((TreeNode)cloneNode.Clone());
                        targetNode.Expand();
                        cloneNode.Remove(); //Track node to remove
                    }
                }
            }


            //If the item being dragged from the tree is a LIST ITEM from either the Option List, or Selected List
            //then perform the drop action into the tree.
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem") == true)
            {
                // A dragged list row is only reported, not moved: its seven columns are joined
                // with " : " and shown in a message box, and a row with any other column count is
                // ignored. Example: columns A to G give "Data is: A : B : C : D : E : F : G".
                ListViewItem cloneItem = (ListViewItem)e.Data.GetData("System.Windows.Forms.ListViewItem");
                int numberOfItemsInList = cloneItem.SubItems.Count;
                if (numberOfItemsInList == 7) //7 columns of data are expected in the list
                {
                    string itemName = cloneItem.SubItems[0].Text;
                    itemName = itemName + " : " + cloneItem.SubItems[1].Text;
                    itemName = itemName + " : " + cloneItem.SubItems[2].Text;
                    itemName = itemName + " : " + cloneItem.SubItems[3].Text;
                    itemName = itemName + " : " + cloneItem.SubItems[4].Text;
                    itemName = itemName + " : " + cloneItem.SubItems[5].Text;
                    itemName = itemName + " : " + cloneItem.SubItems[6].Text;
                    System.Windows.Forms.MessageBox.Show("Data is: " + itemName);    }
            }
        }


        //=================================================================================
        //Reset the form
        //=================================================================================
        private void ResetViews()
        {
            // Clears the search box items, status text and part preview; the history saved in the
            // settings is untouched.
            this.partSearchBox.Items.Clear();
            this.toolStripStatusLabel1.Text = "";
            this.partPreviewControl1.ClearViewport("");
            this.partPreviewControl1.Refresh();
        }
        /// <summary>
        /// Puts option state back to its starting values. The group list and queue are replaced
        /// with new empty instances, unlike DisplayPartOptionInformation, which clears them in
        /// place; OptionsProcessed is cleared in place. Exceptions are logged only.
        /// </summary>
        public void ResetOptionDataInformation()
        {
            try
            {
                this.currentOptionGroup = "";         
                this.CurrentPart = "";
                this.currentOptionGroup = "";
                this.OriginalOptionGroupList = new List<string>();
                this.OptionGroupsToProcess = new LinkedList<string>();
                this.OptionsProcessed.Clear(); 
            }
            catch (System.Exception ex)
            {
                Global.logger.Error("Problems with reseting global information. " + ex.ToString());
            }
        }

        private void RestoreOptionsTab()
        {
            try
            {
                // Removing both pages and adding them back puts Search first and Browse second,
                // and the resulting layout is written straight to the layout file.
                SearchBrowseDockingTab.TabPages.Remove(this.SearchTabPage);
                SearchBrowseDockingTab.TabPages.Remove(this.BrowseTabPage);
                SearchBrowseDockingTab.TabPages.Add(this.SearchTabPage);
                SearchBrowseDockingTab.TabPages.Add(this.BrowseTabPage);
                SaveDockingLayout();
            }
            catch (System.SystemException ex)
            {
                Global.logger.Error("Exception with restoring tabs: " + ex.ToString());
            }
        }
        /// <summary>
        /// this gives the entire layout of the application, not what goes with specific user
        /// </summary>
        private void SaveDockingLayout()
        {
            // The layout goes to CatalogViewerLayoutDefault.xml in the user application data
            // folder and covers the whole parent form. Exceptions are not caught here;
            // RestoreOptionsTab's handler logs them.
            string myPath = Utilities.GetUserApplicationDataFolder();
            myPath = myPath + "\\" + "CatalogViewerLayoutDefault.xml";
            C1DockingTab.SaveLayout(this.ParentForm, myPath);
            Global.logger.Info("Saved layout information to: " + myPath);

        }

        private void SearchBrowseDockingTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting the search tab moves focus into the search box so typing goes straight
            // into it.
            if (((C1DockingTab)sender).SelectedTab == SearchTabPage)
            {
                this.partSearchBox.Focus();
            }
        }

        private void toolStripMenuItemCatFilters_Click(object sender, EventArgs e)
        {
            //Prefer CM2; on launch failure, degrade to legacy manager.
            if (!LaunchCatalogManager2("CIL"))
            {
                LaunchCatalogManager();
            }
        }

        /// <summary>
        /// Starts Catalog Manager 2 as a separate process and opens a named-pipe listener it can
        /// report back to. Returns false when the executable is not found or launching throws, and
        /// true once Process.Start returns; it does not wait for the manager to exit.
        /// </summary>
        public bool LaunchCatalogManager2(string callerName)
        {
            try
            {
                string catalogManager2Dir;
                string catalogManager2Exe;
                if (!TryResolveCatalogManager2Path(out catalogManager2Dir, out catalogManager2Exe))
                {
                    Global.logger.Warn("Catalog Manager 2 executable not found.");
                    return false;
                }

                string sessionId = Guid.NewGuid().ToString("N");
                // The name joins the sanitized caller, this process ID and a 32-character hex
                // GUID, so each launch gets its own pipe. Example: caller "CIL" in process 4120
                // gives "CILCatalogManagerHost.CIL.4120." followed by the GUID.
                string pipeName = "CILCatalogManagerHost." + SanitizePipeName(callerName) + "." + Process.GetCurrentProcess().Id.ToString() + "." + sessionId;
                // The listener is started before the process so the pipe server can already be
                // waiting when the manager connects; starting it also cancels any earlier session.
                StartCatalogManager2HostSession(pipeName);
                Global.logger.Info("Launching Catalog Manager 2 with host refresh session. caller=" + callerName + " pipe=" + pipeName);

                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = catalogManager2Exe;
                // The pipe name reaches the manager as the argument after --cm2-host-pipe; it
                // holds only letters, digits, dots, underscores and hyphens, so
                // QuoteCommandLineArg returns it unquoted.
                startInfo.Arguments = "show --cm2-host-pipe " + QuoteCommandLineArg(pipeName);
                startInfo.WorkingDirectory = catalogManager2Dir;
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
                return true;
            }
            catch (System.Exception ex)
            {
                Global.logger.Error("Problems launching Catalog Manager 2 host session. " + ex.ToString());
                // A failed launch also stops the listener, which resets the wait flag and the
                // refresh indicator.
                StopCatalogManager2HostSession();
                return false;
            }
        }

        /// <summary>
        /// Replaces any running session with a new one: the old token is cancelled, the wait flag
        /// reset and a fresh CancellationTokenSource created. The listener loop runs on the thread
        /// pool and stops when this token is cancelled.
        /// </summary>
        private void StartCatalogManager2HostSession(string pipeName)
        {
            StopCatalogManager2HostSession();
            m_Cm2HostRefreshWaitActive = false;
            m_Cm2HostSessionCancellation = new CancellationTokenSource();
            CancellationToken token = m_Cm2HostSessionCancellation.Token;
            Task.Run(() => ListenForCatalogManager2HostEventsAsync(pipeName, token), token);
        }

        private void StopCatalogManager2HostSession()
        {
            try
            {
                if (m_Cm2HostSessionCancellation != null)
                {
                    // Cancel ends a pending WaitForConnectionAsync or Task.Delay in the listener;
                    // the source is then disposed and nulled, so a second call runs only the
                    // finally block.
                    m_Cm2HostSessionCancellation.Cancel();
                    m_Cm2HostSessionCancellation.Dispose();
                    m_Cm2HostSessionCancellation = null;
                }
            }
            catch (System.Exception ex)
            {
                Global.logger.Warn("Problems stopping Catalog Manager 2 host session. " + ex.ToString());
            }
            finally
            {
                // The finally block resets the wait flag and refreshes the indicator even when
                // Cancel throws, and also on a call made when no session exists.
                m_Cm2HostRefreshWaitActive = false;
                UpdateActiveCatalogRefreshIndicator();
            }
        }

        /// <summary>
        /// Serves one message per connection: a single-instance inbound pipe server waits for a
        /// client, reads everything until the client closes, and deserializes the text as a
        /// Cm2HostEvent; a new server is created for the next message until the token is cancelled.
        /// </summary>
        private async Task ListenForCatalogManager2HostEventsAsync(string pipeName, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    using (NamedPipeServerStream hostPipeServer = new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
                    {
                        await hostPipeServer.WaitForConnectionAsync(token).ConfigureAwait(false);

                        using (StreamReader reader = new StreamReader(hostPipeServer, Encoding.UTF8))
                        {
                            // ReadToEndAsync completes only when the client closes its end, so
                            // each connection carries one JSON message; blank text is skipped and
                            // the loop waits for the next client.
                            string json = await reader.ReadToEndAsync().ConfigureAwait(false);
                            if (string.IsNullOrWhiteSpace(json))
                            {
                                continue;
                            }

                            // Default JsonSerializer options match property names
                            // case-sensitively, so the JSON must use the same casing as
                            // Cm2HostEvent's properties; invalid JSON throws and falls into the
                            // general handler below.
                            Cm2HostEvent hostEvent = JsonSerializer.Deserialize<Cm2HostEvent>(json);
                            if (hostEvent != null)
                            {
                                // The event is marshalled to the UI thread with BeginInvoke,
                                // because the handler changes control state and the refresh
                                // indicator; the loop does not wait for it to run.
                                BeginInvoke(new Action(() => HandleCatalogManager2HostEvent(hostEvent)));
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation and disposal end the loop without logging, which is the normal
                    // shutdown through StopCatalogManager2HostSession.
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (System.Exception ex)
                {
                    // Any other failure, including one from BeginInvoke, is logged and the loop
                    // waits 500 ms before creating a new server, so a repeating error does not
                    // spin; cancellation during that wait also ends the loop.
                    Global.logger.Warn("Problems reading Catalog Manager 2 host event. " + ex.ToString());
                    try
                    {
                        await Task.Delay(500, token).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread and acts on the State text, compared without regard to case:
        /// "wait" sets the wait flag, "finished" clears it and refreshes the active catalog when
        /// ChangesMade is true, and "failed" clears it. Any other state, including a null one,
        /// leaves everything unchanged.
        /// </summary>
        private void HandleCatalogManager2HostEvent(Cm2HostEvent hostEvent)
        {
            if (hostEvent == null)
            {
                return;
            }

            string state = hostEvent.State ?? string.Empty;
            if (string.Equals(state, "wait", StringComparison.OrdinalIgnoreCase))
            {
                m_Cm2HostRefreshWaitActive = true;
                UpdateActiveCatalogRefreshIndicator();
                return;
            }

            if (string.Equals(state, "finished", StringComparison.OrdinalIgnoreCase))
            {
                m_Cm2HostRefreshWaitActive = false;
                if (hostEvent.ChangesMade)
                {
                    // With changes, the refresh is queued and then applied in the same call, both
                    // tagged with the same reason text.
                    QueueActiveCatalogRefresh("Catalog Manager 2 host finished");
                    ApplyPendingActiveCatalogRefresh("Catalog Manager 2 host finished");
                }
                else
                {
                    UpdateActiveCatalogRefreshIndicator();
                }
                return;
            }

            if (string.Equals(state, "failed", StringComparison.OrdinalIgnoreCase))
            {
                m_Cm2HostRefreshWaitActive = false;
                UpdateActiveCatalogRefreshIndicator();
            }
        }

        /// <summary>
        /// Wraps a command-line value in double quotes only when it is empty or holds a space, tab
        /// or quote. Examples: null or empty gives a pair of quotes, abc stays abc, a b becomes "a
        /// b", and a"b becomes "a\"b".
        /// </summary>
        private static string QuoteCommandLineArg(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "\"\"";
            }

            if (value.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
            {
                return value;
            }

            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Replaces every character other than ASCII letters, digits, underscore, dot and hyphen
        /// with an underscore, and turns a blank value into "Host". Example: "My Caller!" becomes
        /// "My_Caller_".
        /// </summary>
        private static string SanitizePipeName(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "Host";
            }

            return Regex.Replace(value, "[^A-Za-z0-9_.-]", "_");
        }

        /// <summary>
        /// Looks for CM2\CatalogManager2.v8.exe under up to three roots in order: the application
        /// startup path, the app base directory, and the folder of the assembly holding this
        /// control. The first root where the file exists wins; with none found both outputs stay
        /// empty and false is returned.
        /// </summary>
        private static bool TryResolveCatalogManager2Path(out string catalogManager2Dir, out string catalogManager2Path)
        {
            catalogManager2Dir = string.Empty;
            catalogManager2Path = string.Empty;

            List<string> probeRoots = new List<string>();
            AddCatalogManager2ProbeRoot(probeRoots, Application.StartupPath);
            AddCatalogManager2ProbeRoot(probeRoots, AppContext.BaseDirectory);
            // Assembly.Location can be empty, for example for an assembly loaded from bytes, so
            // that root is added only when a path is present.
            string controlAssemblyLocation = typeof(CatalogReaderControl).Assembly.Location;
            if (!string.IsNullOrWhiteSpace(controlAssemblyLocation))
            {
                AddCatalogManager2ProbeRoot(probeRoots, Path.GetDirectoryName(controlAssemblyLocation));
            }

            foreach (string root in probeRoots)
            {
                string candidateDirectory = Path.Combine(root, "CM2");
                string candidatePath = Path.Combine(candidateDirectory, "CatalogManager2.v8.exe");
                if (File.Exists(candidatePath))
                {
                    catalogManager2Dir = candidateDirectory;
                    catalogManager2Path = candidatePath;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a root once: blank values and paths that Path.GetFullPath rejects are skipped, and
        /// a full path already present in any letter case is not added again. Example:
        /// "C:\App\..\App" and "c:\app" both resolve to the same path ignoring case, so only the
        /// first is kept.
        /// </summary>
        private static void AddCatalogManager2ProbeRoot(List<string> roots, string root)
        {
            if (string.IsNullOrWhiteSpace(root))
            {
                return;
            }

            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(root);
            }
            catch
            {
                return;
            }

            if (roots.Any(existing => string.Equals(existing, fullPath, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            roots.Add(fullPath);
        }

        /// <summary>
        /// Tries Catalog Manager 2 first and, when it cannot be launched, runs the legacy manager
        /// in this process and returns its result.
        /// </summary>
        public bool LaunchCatalogManager()
        {
            if (LaunchCatalogManager2("CIL"))
            {
                Global.logger.Info("Catalog Manager 2 launched successfully.");
                return false;
            }

            return LaunchCatalogManagerLegacy();
        }

        /// <summary>
        /// Opens the in-process catalog manager with the master, enterprise, option and part
        /// description tables. When Open returns true the active catalog information and the
        /// enterprise browse data are reloaded; otherwise they are left alone. Any exception is
        /// logged and reported as false.
        /// </summary>
        private bool LaunchCatalogManagerLegacy()
        {
            bool bOpenResult = false;

            try
            {
                DataTable masterCatalog = null;
                DataTable enterpriseCatalog = null;
                DataTable optionsTable = null;
                DataTable partDescriptionsTable = null;


                // If the tables cannot be collected the user gets a warning box and false is
                // returned before the wait cursor is set.
                bool bResultInformationCollected = CollectCatalogInformation(out masterCatalog, out enterpriseCatalog, out partDescriptionsTable, out optionsTable);
                if (!bResultInformationCollected)
                {
                    string warningMessage = "Catalog information could not be retrieved. This may be due to missing or uninstalled master catalog or related catalog files.";
                    Global.logger.Warn(warningMessage);
                    System.Windows.Forms.MessageBox.Show(warningMessage, "Catalog Manager");
                    return bOpenResult;
                }


                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


                LanleVel.CatalogManager.CatManager catalogManagementPage = new LanleVel.CatalogManager.CatManager();
                // Used for automatic testing only.
                if (m_testingApplication == true)
                {
                    // Testing mode builds a one-row table with the columns Id, UserId and
                    // EnterpriseId and passes it as the third Open argument; outside testing the
                    // field's current value is passed as it is.
                    m_catalogTestingDataTable = new System.Data.DataTable("tst");
                    m_catalogTestingDataTable.Columns.Add("Id", typeof(System.Int32));
                    m_catalogTestingDataTable.Columns.Add("UserId", typeof(System.String));
                    m_catalogTestingDataTable.Columns.Add("EnterpriseId", typeof(System.Int32));
                    m_catalogTestingDataTable.Rows.Add(new object[] { 1, "", 0 });
                }

                bOpenResult = catalogManagementPage.Open(masterCatalog, enterpriseCatalog, this.m_catalogTestingDataTable, optionsTable, partDescriptionsTable, true);
                if (bOpenResult)
                {
                    Global.logger.Info("Collecting active catalog information ...");          
                    CollectActiveMfgInformation();

                    Global.logger.Info("Reloading Enterprise information for browsing. ");
                    LoadEnterpriseInformation();
                }
                else
                {
                    Global.logger.Info("Catalog Manager operation cancelled by user. No refresh operation will happen.");
                }


                // The cursor is put back to the default on the confirmed, cancelled and exception
                // paths alike.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                return bOpenResult;
            }
            catch (System.Exception ex)
            {
                Global.logger.Error("Problems with launching Catalog Manager." + ex.ToString());
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }
        }


        /// <summary>
        /// Copies the standard option table from m_standardOptionsDataForm into
        /// m_standardOptionsDataTable; with no form set, the previous table is kept. Errors are
        /// logged only.
        /// </summary>
        public void LoadStandardOptionTableData()
        {
            try
            {
                if (this.m_standardOptionsDataForm == null) return;

                this.m_standardOptionsDataTable = this.m_standardOptionsDataForm.GetStandardOptionTable();
                Global.logger.Info("Loaded standard option data table ..." + this.m_standardOptionsDataForm.GetCurrentStandardOptionTableName());
            }
            catch (System.Exception ex)
            {
                Global.logger.Error("Problems with loading standard option data table." + ex.ToString());
            }
        }
    }
}
