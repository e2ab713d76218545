using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using Mitavan.Lib;
using Mitavan.Lib.UI;
using C1.Win.Command;
using PartPreview;

namespace EnterpriseManagerControl.v8
{
    /// <summary>
    /// Form for Co-Designer
    /// </summary>
    public partial class PartOptionsForm : DefaultForm
    {
        private System.Windows.Forms.Label optionPromptlabel;
        private System.Windows.Forms.Label totalPriceLabel;
        private System.Windows.Forms.Label upchargelabel;
        private System.Windows.Forms.DataGridView availableOptiondataGridView;
        private System.Windows.Forms.DataGridView selectedOptiondataGridView;
        private System.Windows.Forms.Button backupbutton;
        private System.Windows.Forms.PictureBox swatchPictureBox;
        private System.Windows.Forms.Label swatchLabelName;
        private System.Windows.Forms.Label optionCountLabel;
        private System.Windows.Forms.Label multiStdOptionsLabel;
        private System.Windows.Forms.DataGridViewImageColumn Swatch;
        private System.Windows.Forms.DataGridViewTextBoxColumn OptionCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ListPrice;
        private System.Windows.Forms.Button skipButton;

        public PartPreview.PartPreviewControl optionsPartPreviewControl;
        public bool CollectUniqueOptionData { get; set; }

        private bool m_requestOptionGroupInformation;
        private bool m_shouldReplayIncomingOptionsInPreview;
        private int m_singleOptionIndex;
        private bool ProcessingSingleOption { get; set; }
        private bool BackingUp { get; set; }
        public string fenvalorSelectedFeaturesXMLFile { get; set; }
        public XmlDocument fenvalorXmlDocument { get; set; }
        public string fenvalorResultsFromProcessFileName { get; set; }
        public bool processingFenvalor { get; set; }
        public bool PreviewLoadedPart { get; set; }

        bool acceptButtonClicked = false;
        MultiGraphicInformation globalFirstTimeKnollMultiGraphics = null;
        private CatalogReaderControl theApplication;
        ManufactureInformation mfgInfo = null;
        AvailableOptionCollection m_availableOptionCollection = null;

        private int TransferOptionsToSelectedGrid (PartOptions in_partOpts)
        {
            try
            {
                int iRow = -1;
                PartOptions nextOpt = in_partOpts;

                if (in_partOpts == null && availableOptiondataGridView.SelectedRows.Count == 0)
                {
                    Global.logger.Warn("TransferOptionsToSelectedGrid: no row selected in available options grid. Skipping transfer.");
                    return -1;
                }

                // -----------------------------------------------------------------------
                // Pre-process: if we're stepping through single options one at a time,
                // find or create a correctly positioned row instead of always appending.
                // A row is inserted when the option group at that position differs
                // from the one being added.
                // -----------------------------------------------------------------------
                if (ProcessingSingleOption)
                {
                    // When in_partOpts is null the caller intends to transfer whatever is
                    // currently selected in the available grid. Extract the PartOptions
                    // from that row so we can use it to drive the group placement logic.
                    if (nextOpt == null && availableOptiondataGridView.SelectedRows.Count > 0)
                    {
                        nextOpt = availableOptiondataGridView.SelectedRows[0].Tag as PartOptions;
                    }
                    if (m_singleOptionIndex < 0)
                    {
                        Global.logger.Warn($"TransferOptionsToSelectedGrid: m_singleOptionIndex ({m_singleOptionIndex}) is invalid. Skipping transfer.");
                        return -1;
                    }

                    if (m_singleOptionIndex < selectedOptiondataGridView.Rows.Count)
                    {
                        // Only wiggle rows when the new option belongs to a different
                        // group than whatever currently sits at this index.
                        PartOptions currentRowOpt = selectedOptiondataGridView.Rows[m_singleOptionIndex].Tag as PartOptions;
                        if (nextOpt != null && currentRowOpt != null
                            && !string.Equals(currentRowOpt.OptionGroup, nextOpt.OptionGroup, StringComparison.OrdinalIgnoreCase))
                        {
                            // Different group at this position - push all rows down one
                            selectedOptiondataGridView.Rows.Insert(m_singleOptionIndex, 1);
                        }
                        // Same group (or no current option): overlay the existing row.
                        // No Insert needed - Rows[m_singleOptionIndex] remains valid.
                        iRow = m_singleOptionIndex;
                    }
                    else if (m_singleOptionIndex == selectedOptiondataGridView.Rows.Count)
                    {
                        // Index is at the end of the list - append a new row
                        iRow = selectedOptiondataGridView.Rows.Add();
                    }
                    else
                    {
                        Global.logger.Warn($"TransferOptionsToSelectedGrid: m_singleOptionIndex ({m_singleOptionIndex}) is out of range (row count: {selectedOptiondataGridView.Rows.Count}). Skipping transfer.");
                        return -1;
                    }

                    m_singleOptionIndex++;
                }
                else
                {
                    iRow = selectedOptiondataGridView.Rows.Add();
                }

                // -----------------------------------------------------------------------
                // Populate the row (iRow is guaranteed valid from here - see early returns above)
                // -----------------------------------------------------------------------

                if (in_partOpts == null)
                {
                    selectedOptiondataGridView.Rows[iRow].Cells[0].Value = availableOptiondataGridView.SelectedRows[0].Cells[0].Value;
                    selectedOptiondataGridView.Rows[iRow].Cells[1].Value = optionPromptlabel.Text;
                    selectedOptiondataGridView.Rows[iRow].Cells[2].Value = availableOptiondataGridView.SelectedRows[0].Cells[1].Value;
                    selectedOptiondataGridView.Rows[iRow].Cells[3].Value = availableOptiondataGridView.SelectedRows[0].Cells[2].Value;
                    selectedOptiondataGridView.Rows[iRow].Cells[4].Value = string.Format("{0:N2}", availableOptiondataGridView.SelectedRows[0].Cells[3].Value);
                    selectedOptiondataGridView.Rows[iRow].Cells[5].Value = availableOptiondataGridView.SelectedRows[0].Cells[4].Value;
                    selectedOptiondataGridView.Rows[iRow].Cells[6].Value = availableOptiondataGridView.SelectedRows[0].Cells[5].Value;

                    selectedOptiondataGridView.Rows[iRow].Tag = availableOptiondataGridView.SelectedRows[0].Tag;
                    PartOptions partOptions = (PartOptions)availableOptiondataGridView.SelectedRows[0].Tag;
                    Global.logger.Info($"Option selected: {partOptions.OptionGroup} : {partOptions.Code} : {partOptions.Description} : {partOptions.Price}");
                    ProcessedOption po = new ProcessedOption();
                    po.Option = (PartOptions)availableOptiondataGridView.SelectedRows[0].Tag;
                    po.Group = theApplication.currentOptionGroup;
                    theApplication.OptionsProcessed.Push(po);

                }
                else
                {
                    selectedOptiondataGridView.Rows[iRow].Cells[0].Value = in_partOpts.SwatchData.ThumbNailImage;
                    selectedOptiondataGridView.Rows[iRow].Cells[1].Value = in_partOpts.Prompt;
                    selectedOptiondataGridView.Rows[iRow].Cells[2].Value = in_partOpts.Code;
                    selectedOptiondataGridView.Rows[iRow].Cells[3].Value = in_partOpts.Description;
                    selectedOptiondataGridView.Rows[iRow].Cells[4].Value = in_partOpts.Price;
                    selectedOptiondataGridView.Rows[iRow].Cells[5].Value = in_partOpts.OptionGroup;
                    selectedOptiondataGridView.Rows[iRow].Cells[6].Value = in_partOpts.SubOption;

                    selectedOptiondataGridView.Rows[iRow].Tag = in_partOpts;

                    Global.logger.Info($"Option selected: {in_partOpts.OptionGroup} : {in_partOpts.Code} : {in_partOpts.Description} : {in_partOpts.Price}");
                    ProcessedOption po = new ProcessedOption();
                    po.Option = in_partOpts;
                    po.Group = theApplication.currentOptionGroup;
                    theApplication.OptionsProcessed.Push(po);
                }

                PartOptions opts = (PartOptions)selectedOptiondataGridView.Rows[iRow].Tag;
                upchargelabel.Text = Utilities.GetSubTotal(upchargelabel.Text, opts.Price);
                totalPriceLabel.Text = Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), upchargelabel.Text);
                return iRow;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems transferring options to selected list. " + ex.ToString());
                return -1;
            }
        }

        private void ResetSwatchInformation()
        {
            swatchPictureBox.Image = null;
            swatchLabelName.Text = "";
        }

        static private void ReportOptionLayersAndMaterials(List<string> optionLayers, List<string> optionMaterials)
        {
            try
            {
                Global.logger.Info("Setting material on part based on selected option. ");
                string layers = "";
                foreach(string layer in optionLayers)
                {
                    layers = layers + "|" + layer;
                }
                string materials = "";

                foreach (string material in optionMaterials)
                {
                    materials = materials + "|" + material;
                }
                Global.logger.Info("Option Layers:    "+layers);
                Global.logger.Info("Option Materials: " + materials);
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems reporting operation layers and material information. " + ex.ToString());
            }
        }

        private void ReportDXFLayers()
        { 
            try
            {
                string layerNamesString = "";
                ArrayList layerNames = new ArrayList();

                if (optionsPartPreviewControl != null)
                {
                    layerNames = optionsPartPreviewControl.GetLayerNames();

                    foreach (string layerName in layerNames)
                    {
                        layerNamesString = layerNamesString + "|" + layerName;
                    }


                    Global.logger.Info("Graphic Layers: " + layerNamesString);
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems reporting graphic layer information." + ex.ToString());
            }
        }

        private void redobutton_Click(object sender, EventArgs e)
        {
            try
            {
                selectedOptiondataGridView.Rows.Clear();
                availableOptiondataGridView.Rows.Clear();

                buttonClearFilter_Click(null, null);

                theApplication.LoadOptionsToProcessList();

                if (theApplication.OptionGroupsToProcess.Count > 0)
                    theApplication.currentOptionGroup = theApplication.OptionGroupsToProcess.First();
                else
                    theApplication.currentOptionGroup = "XXXXXXXXXX";


                mfgInfo.PartInformation.ClearOptions();
                globalFirstTimeKnollMultiGraphics = null;

                backupbutton.Enabled = false;
                skipButton.Enabled = false;
                optionPromptlabel.ForeColor = new Color();

                ProcessingSingleOption = false;
                upchargelabel.Text = "0.00";
                totalPriceLabel.Text = theApplication.mfgInfo.PartInformation.ListPrice.ToString();

                theApplication.mfgInfo.PartInformation.ListPrice = Convert.ToDouble(totalPriceLabel.Text);
              
                if (!theApplication.disablePartPreviewer && mfgInfo.PartInformation.PriceLine == 0)
                {
                    Global.logger.Info("Starting load of: " + mfgInfo.PartInformation.DXFFile);
                    
                    if (mfgInfo.PartInformation.DXFFile != "")
                    {
                        string thumbNailFile = mfgInfo.PartInformation.DXFFile.Replace(".dxf", ".png");

                        optionsPartPreviewControl.OpenDXF(mfgInfo.Name, mfgInfo.PartInformation.Name, mfgInfo.CatalogInfo.Code, mfgInfo.PartInformation.DXFFile, true, thumbNailFile);


                        Global.logger.Info("Finished loading: " + mfgInfo.PartInformation.DXFFile);
                    }
                    else
                    {
                        Global.logger.Info("No DXF file to load into previewer. ");
                    }
                   
                    
                }
                if (processingFenvalor)
                {
                    theApplication.OriginalOptionGroupList.Clear();
                    theApplication.OptionGroupsToProcess.Clear();
                    theApplication.OptionsProcessed.Clear();
                    theApplication.currentOptionGroup = "";


                    theApplication.CreateInputProcessFile(mfgInfo, fenvalorSelectedFeaturesXMLFile, false);
                    List<List<PartOptions>> fenvalorOptionsList = GetFenvalorDefaultPartFeatures(fenvalorXmlDocument, true);

                    if (fenvalorOptionsList != null && fenvalorOptionsList.Count > 0)
                        DisplayOptions(fenvalorOptionsList[0]);
                    else
                        DisplayOptions(null);
                }
                else
                    DisplayOptions(null);

            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with preforming redo operation. " + ex.ToString());
            }
        }

        void PopulateWithNextOption(PartOptions in_partOpt, List<PartOptions> in_listPartOpt = null)
        {
            try
            {
                if ((theApplication.AutoOption || theApplication.StandardOptioning) && !ProcessingSingleOption && !BackingUp)
                {
                    //used to clear subOption when it matches the current group in auto option mode (except for one group options)
                    if (in_partOpt.SubOption == theApplication.currentOptionGroup)
                    {
                        in_partOpt.SubOption = "";
                    }
                }

                if (in_partOpt.SubOption != "")
                {
                    //Process part options data for new group
                    if(theApplication.OptionGroupsToProcess.Count>0)
                    {
                        if (theApplication.currentOptionGroup == theApplication.OptionGroupsToProcess.First())
                            theApplication.OptionGroupsToProcess.Remove(theApplication.currentOptionGroup);
                    }

                    theApplication.currentOptionGroup = in_partOpt.SubOption;
                    in_partOpt = null;
                    backupbutton.Enabled = true;

                    DisplayOptions(in_listPartOpt);

                  
                }
                else
                {
                    //Process part options data for new group or if all options have been fully processed
                    if (theApplication.OptionGroupsToProcess.Count != 0)
                    {
                        if (theApplication.currentOptionGroup == theApplication.OptionGroupsToProcess.First())
                        {
                            theApplication.OptionGroupsToProcess.RemoveFirst();
                            if (theApplication.OptionGroupsToProcess.Count > 0)
                            {
                                theApplication.currentOptionGroup = theApplication.OptionGroupsToProcess.First();
                            }
                            else
                            {
                                theApplication.currentOptionGroup = "XXXXXXXXXX";
                            }
                        }
                        else
                        {
                            ProcessedOption pt = theApplication.OptionsProcessed.Peek();
                            if (theApplication.currentOptionGroup == pt.Group)
                            {
                                theApplication.currentOptionGroup = theApplication.OptionGroupsToProcess.First();
                            }
                        }
                        backupbutton.Enabled = true;

                        DisplayOptions(in_listPartOpt);
                    }
                    else
                    {
                        //no more groups to display show full part cost and completion status

                        mfgInfo.PartInformation.OptionGroups = theApplication.OptionsProcessed.Count.ToString();

                        mfgInfo.PartInformation.OptionsComplete = 1;

                        theApplication.currentOptionGroup = "XXXXXXXXXX";

                        OptioningComplete();

                        ProcessHaworthDynamicPricing(ref theApplication.mfgInfo);

                        ProcessAcceptButton();
                    }
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with processing next option group. " + ex.ToString());
            }
        }

        void OptioningComplete()
        {
            availableOptiondataGridView.Select();
            availableOptiondataGridView.Rows.Clear();
            if (mfgInfo.PartInformation.Note == CatalogReaderControl.FenvalorSmartTools)
            {
                optionPromptlabel.Text = "This product can only be specified via SmartTools";
                optionPromptlabel.ForeColor = Color.Red;
            }
            else
            {
                optionPromptlabel.Text = "No further options. ";
                optionPromptlabel.ForeColor = Color.Blue;
            }
            optionCountLabel.Text = "";
            multiStdOptionsLabel.Visible = false;
            skipButton.Enabled = false;

        }

        /// <summary>
        /// Looks up the swatch image for the given enterprise and swatch name.
        /// </summary>
        /// <param name="in_enterpriseID">enterprise id currently loaded in enterprise manager</param>
        /// <param name="swatchName">name of the swatch to look up</param>
        public Pair<string,Image> GetSwatch(ulong in_enterpriseID, string swatchName)
        {

            Image myThumbNail = null;

            Pair<string,Image> thePathAndImage = new Pair<string, Image>();

            try
            {
                string swatchPath = PMPointer.GetSwatchesPath(in_enterpriseID.ToString());

                if (Directory.Exists(swatchPath))
                {
                    string swatchFile = "";
                    string searchPattern = swatchName + ".png";

                    string[] fileEntries = Directory.GetFiles(swatchPath,searchPattern);

                    if (fileEntries.Count() == 1)
                    {
                        myThumbNail = Utilities.GetImageFromFileNonLocking(fileEntries[0]);
                        swatchFile = fileEntries[0];

                        thePathAndImage.First = swatchFile;
                        thePathAndImage.Second = myThumbNail;
                    }
                    else
                    {
                        string info = $"No matching swatch for enterprise: {in_enterpriseID} : Swatch Name: {swatchName}  :  Swatch FileName: {searchPattern}";
                        Global.logger.Warn(info);
                    }

                }
                else
                {
                    thePathAndImage.First = "";
                    thePathAndImage.Second = myThumbNail;
                }
                return thePathAndImage;
            }
            catch (SystemException e)
            {
                Global.logger.Error("Get Swatch exception: " + e.ToString());
                return thePathAndImage;
            }
        }

        /// <summary>
        /// Method to set status of product to complete (0 or 1)
        /// </summary>
        /// <returns></returns>
        bool SetFenvalorProductCompleteStatus()
        {
            bool isSelectionComplete = false;
            try
            {
                XmlDocument resultsFromProcessDocument = new XmlDocument();

                if (File.Exists(fenvalorResultsFromProcessFileName))
                {
                    resultsFromProcessDocument.Load(fenvalorResultsFromProcessFileName);
                    isSelectionComplete = Fenvalor.Utilities.isSelectionComplete(resultsFromProcessDocument);

                }
                else
                {
                    if (availableOptiondataGridView.Rows.Count == 0)
                        isSelectionComplete = true;
                    else
                        isSelectionComplete = false;
                }
            }
            catch (Exception)
            {
                isSelectionComplete = false;
            }

            return isSelectionComplete;

        }

        /// <summary>
        /// Main button click method to close form and begin processing all data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                acceptButtonClicked = true;
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                Cursor.Current = Cursors.WaitCursor;
                //Make sure that all the rows that were filtered out
                //are readded to the datagridview
                //then move the matching rows into the available list.
                this.buttonClearFilter_Click(null, null);

                Global.logger.Info("Processing selected options ...");


                if (mfgInfo.PartInformation.Note != CatalogReaderControl.FenvalorSmartTools)
                {
                    CollectSelectedOptions(); 
                }

                //Re-calculate the product list price during the final part of the accept operation
                theApplication.mfgInfo.PartInformation.ListPrice = GetTotalListPrice();
              
                //Generate image name from the image stored in mfgInfo.PartInformation.FileImage
                string imageName = Utilities.GenerateUniqueFileName(mfgInfo.PartInformation.ImageInformation.ImageName);

                bool partImageExists = mfgInfo.PartInformation.ImageInformation.ImageName != Utilities.NoPartImageExist &&
                                       mfgInfo.PartInformation.ImageInformation.ImageName != "";

                //Wait for the part previewer to finish loading the part BEFORE resetting the image cache during the accept operation.
                if (mfgInfo.PartInformation.PriceLine == 0 || mfgInfo.PartInformation.RegenerateImage == 1)
                {
                    if (partImageExists)
                    {
                        while (!PreviewLoadedPart)
                        {
                            Application.DoEvents();
                            Thread.Sleep(10);
                        }
                        Global.logger.Info("Waited for previewer to completely load part in order to generation image. ");
                    }
                }

                if (m_shouldReplayIncomingOptionsInPreview && mfgInfo.PartInformation.Reoption == 1)
                {
                    WaitForPreviewSnapshotReadinessForOptionAll();
                }

                //Determine if the part requires optioning
                if(mfgInfo.PartInformation.PriceLine == 0)
                {
                    if (partImageExists)
                    {
                        //Save the image before any resets occur
                        optionsPartPreviewControl.GetImageFile(imageName);
                    }

                    if (theApplication.OptionGroupsToProcess.Count > 0)
                    {
                        PartOptions partOpts = new PartOptions();

                        mfgInfo.PartInformation.PartOptions.Add(partOpts);
                        mfgInfo.PartInformation.OptionsComplete = 0;

                        mfgInfo.ClearErrorInformation();

                        Global.logger.Info("Part marked as incomplete because there are remaining options to process. ");
                    }
                    else if (theApplication.OptionGroupsToProcess.Count == 0)
                    {
                        if (!processingFenvalor)
                        {
                            bool optionsHasMissingInfo = Utilities.optionsContainsMissingInformation(mfgInfo.PartInformation.PartOptions);
                            if (!optionsHasMissingInfo)
                                mfgInfo.PartInformation.OptionsComplete = 1;
                            else
                                mfgInfo.PartInformation.OptionsComplete = 0;
                        }
                        else
                        {
                            mfgInfo.PartInformation.OptionsComplete = SetFenvalorProductCompleteStatus() ? 1 : 0;
                        }

                        mfgInfo.ClearErrorInformation();
                    }

                }
                else //part does not require any additional optioning.
                {
                    if (mfgInfo.ErrorInformation.Code != "" || mfgInfo.PartInformation.OptionsComplete == 0)
                    {
                        mfgInfo.PartInformation.OptionsComplete = 0;

                        Global.logger.Info("Incomplete options during non-interactive part optioning. ");
                    }
                    else
                    {
                        //set the options complete.
                        if (!processingFenvalor)
                        {
                            bool optionsHasMissingInfo = Utilities.optionsContainsMissingInformation(mfgInfo.PartInformation.PartOptions);
                            if (!optionsHasMissingInfo)
                                mfgInfo.PartInformation.OptionsComplete = 1;
                            else
                                mfgInfo.PartInformation.OptionsComplete = 0;
                        }
                        else
                        {
                            mfgInfo.PartInformation.OptionsComplete = SetFenvalorProductCompleteStatus() ? 1 : 0;
                        }
                        mfgInfo.ClearErrorInformation();

                        Global.logger.Info("Optioning complete for part. ");
                    }
                }
                
                XMLGenerator aXMLGenerator = new XMLGenerator("","");
                
                if(theApplication.CallingApplication == CatalogReaderControl.CallingApplicationEnum.Configura)
                {
                    string discountedPrice = Utilities.to2DecialPlaces(GetBasePrice());
                    
                    aXMLGenerator.Export(mfgInfo, discountedPrice);

                    double result;
                    double.TryParse(discountedPrice, out result);
                    
                    mfgInfo.PartInformation.BasePrice = result;
                    
                    theApplication.mfgInfo = theApplication.MakeCopyOf(mfgInfo);
                }
                else
                {
                    aXMLGenerator.Export(mfgInfo,"");
                }

                Global.logger.Info("Generated export file: " + aXMLGenerator.OutputFile);

                if (m_requestOptionGroupInformation)
                {
                    aXMLGenerator.ExportOptionGroupCollectionInformation(m_availableOptionCollection);
                    Global.logger.Info("Generated available options for part export file: " + aXMLGenerator.OutputFile);
                }
                
                if (CollectUniqueOptionData)
                {
                    CollectStandardOptionData();
                }
                
                if(mfgInfo.PartInformation.PriceLine == 0)
                {
                    Global.logger.Info("Refreshing the part viewer ...");
                    //refresh the preview pane
                    optionsPartPreviewControl.ClearViewport("");
                    optionsPartPreviewControl.Refresh();
                    //Let pane to get refreshed then proceed
                    ResetList();
                }

                ManufactureInformation copyMFCInformation = new ManufactureInformation();
                copyMFCInformation = theApplication.MakeCopyOf(mfgInfo);

                Global.logger.Info("Sending notification of export to calling application. ");

                int iRecord = 0;
                
                if (e != null)
                {
                    if(e.GetType() == typeof(CatalogReaderControl.RecordProcessArgs))
                    {
                        iRecord = ((CatalogReaderControl.RecordProcessArgs)e).record;      
                    }
                }

                CatalogReaderControl.MfcInformationDataChangedEventArgs piea = new CatalogReaderControl.MfcInformationDataChangedEventArgs();
                piea.Count = 1;
                piea.mfgInformation = copyMFCInformation;
                piea.Record = iRecord;

                theApplication.OnMfcInformationDataChanged(piea);


                Cursor.Current = Cursors.Default;

                Global.logger.Info("Notification to caller complete. ");

                ClearCacheInformationAndReset();

                if (processingFenvalor)
                {
                    Utilities.PurgeFenvalorTemporaryFiles();
                }

                stopWatch.Stop();
                // Get the elapsed time as a TimeSpan value.
                TimeSpan ts = stopWatch.Elapsed;

                // Format and display the TimeSpan value.
                string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                    ts.Hours, ts.Minutes, ts.Seconds,
                    ts.Milliseconds / 10);

                Global.logger.Info("Acceptance Data collection time: " + elapsedTime);
                this.Close();
            }
            catch (SystemException ex)
            {
                Global.logger.Error("Problems processing collected part options data. " + ex.ToString());
            }
            finally
            {
                acceptButtonClicked = false;
            }
        }

        void ClearCacheInformationAndReset()
        {
            //Ensure replay state is always reset after acceptance is fully handled.
            ResetReplayIncomingOptionsState(false);

            if(theApplication.CallingApplication == CatalogReaderControl.CallingApplicationEnum.Configura)
                return;

            //clear the part options collection
            mfgInfo.PartInformation.PartOptions.Clear();
            mfgInfo.PartInformation.OptionGroups = "";
            mfgInfo.PartInformation.OptionsComplete = 0;
            mfgInfo.ClearErrorInformation();

            if (mfgInfo.LayerandMaterialInformation != null)
            {
                mfgInfo.LayerandMaterialInformation.Layers.Clear();
                mfgInfo.LayerandMaterialInformation.Materials.Clear();
            }

            ResetImageList();

            //Reset various internal process and data structures for the Co-Designer form
            //so on the next read from the process file that no packets from the previous part
            //are read inappropriately.
            theApplication.ResetOptionDataInformation();
            globalFirstTimeKnollMultiGraphics = null;

            //clear the refresh and clean-up resources for the part preview control.
            optionsPartPreviewControl.Dispose();


            //purge memory
            GC.Collect();

            Global.logger.Info("Acceptance completed. ");
        }

        void MarkIncomplete(string in_OptionPrompt = "")
        {
            PartOptions opts = new PartOptions();
            opts.Prompt = in_OptionPrompt;
            int iRow = TransferOptionsToSelectedGrid(opts);
            mfgInfo.PartInformation.OptionsComplete = 0;
        }

        void CollectSelectedOptions()
        {
            try
            {
                mfgInfo.PartInformation.PartOptions.Clear();

                for (int i = 0; i < selectedOptiondataGridView.Rows.Count; ++i)
                {

                    DataGridViewRow aRow = selectedOptiondataGridView.Rows[i];
                    PartOptions opt = new PartOptions();

                    //get option info
                    opt = (PartOptions)selectedOptiondataGridView.Rows[i].Tag;

                    if (opt != null)
                    {
                        if (processingFenvalor)
                        {
                            if (opt.Price == "TBD")
                                opt.Price = "0.00";
                        }
                        mfgInfo.PartInformation.PartOptions.Add(opt);
                    }

                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems processing selected options. " + ex.ToString());
            }
        }

        void CollectStandardOptionData()
        {
            Dictionary<string, StandardOptionData> aListCollection = new Dictionary<string, StandardOptionData>();
            try
            {

                string myAppData = Utilities.GetUserApplicationDataFolder();
                myAppData = myAppData + "\\StandardOptionData.xml";


                for (int i = 0; i < mfgInfo.PartInformation.PartOptions.Count; ++i)
                {

                    PartOptions partOpt = new PartOptions();
                    //get option info
                    partOpt = mfgInfo.PartInformation.PartOptions[i];

                    if (partOpt != null)
                    {
                        StandardOptionData data = new StandardOptionData();
                        data.PartNumber = mfgInfo.PartInformation.Name;
                        data.ManufacturerCode = mfgInfo.Code;
                        data.OptionCode = partOpt.Code;
                        data.PartOption = partOpt;

                        string aKey = partOpt.Code;

                        if (!aListCollection.ContainsKey(aKey))
                        {
                            aListCollection.Add(aKey, data);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems processing selected options. " + ex.ToString());
            }
        }

        void GenerateRecentOptionData()
        {
            try
            {
                //Set up datatable collection for serializing data.
                System.Data.DataTable aDistinctData = new System.Data.DataTable();

                //The final target distinct option data table
                System.Data.DataTable theOptionData = new System.Data.DataTable();

                //catalogid, prompt, code, description, list, group, subgroup
                string catId = "CatalogId";
                string prompt = "Prompt";
                string code = "Code";
                string description = "Description";
                string list = "List";
                string group = "Group";
                string subGroup = "SubGroup";

                theOptionData.Columns.Add(catId);
                theOptionData.Columns.Add(prompt);
                theOptionData.Columns.Add(code);
                theOptionData.Columns.Add(description);
                theOptionData.Columns.Add(list);
                theOptionData.Columns.Add(group);
                theOptionData.Columns.Add(subGroup);

                string myAppData = Utilities.GetUserApplicationDataFolder();
                myAppData = myAppData + "\\DistinctOptionCodes.xml";


                for (int i = 0; i < mfgInfo.PartInformation.PartOptions.Count; ++i)
                {
                    PartOptions partOpt = new PartOptions();

                    //get option info
                    partOpt = mfgInfo.PartInformation.PartOptions[i];

                    if (partOpt != null)
                    {
                        theOptionData.Rows.Add(
                            partOpt.CatId,
                            partOpt.Prompt,
                            partOpt.Code,
                            partOpt.Description,
                            partOpt.Price,
                            partOpt.OptionGroup,
                            partOpt.SubOption);
                    }
                }
                aDistinctData = theOptionData.DefaultView.ToTable(true);
                aDistinctData.TableName = "DistinctOptionCodes";
                aDistinctData.WriteXml(myAppData, XmlWriteMode.WriteSchema);

            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems processing recent options data file. " + ex.ToString());
            }
        }

        /// <summary>
        /// Called whenever the form is closed from the Accept or the Cancel Buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PartOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            try
            {
                Global.logger.Info("Closing Part Options form. ");
                StoreWindowPosition();


                //Re-set preview image based on orginal preview image before any options
                //were selected.
                if (theApplication.CallingApplication != CatalogReaderControl.CallingApplicationEnum.Configura) //Enterprise Manager
                {
                    if (theApplication.partPreview != null)
                    {
                        Global.logger.Info("Refreshing the Preview ... ");
                        theApplication.partPreview.Show();
                        theApplication.partPreview.Refresh();
                    }
                }
                else //Configura
                {
                    if (acceptButtonClicked == false && e.CloseReason == CloseReason.UserClosing)
                    {
                        XMLGenerator aXMLGenerator = new XMLGenerator("", "");

                        string discountedPrice = Utilities.to2DecialPlaces(GetBasePrice());

                        aXMLGenerator.Export(mfgInfo, discountedPrice);
                    }
                        
                }

                ClearCacheInformationAndReset();

                if (processingFenvalor)
                {
                    Utilities.PurgeFenvalorTemporaryFiles();
                }
                Global.logger.Info("Sending notification of part options form was cancelled. ");

                CatalogReaderControl.MfcInformationDataChangedEventArgs piea = new CatalogReaderControl.MfcInformationDataChangedEventArgs();
                piea.Count = 1;
                piea.mfgInformation = null;
                piea.Record = 0;

                theApplication.OnMfcInformationDataChanged(piea);

                Global.logger.Info("Part Options form cancelled. ");
            }
            catch(Exception ex)
            {
                Global.logger.Info("Closing Part Options exception information: " + ex.ToString());
            }
            
        }

        private void availableOptiondataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView senderGrid = sender as DataGridView;
           
            if (e.ColumnIndex == -1) //paint the header
            {
                e.PaintBackground(e.CellBounds, true);
                e.Handled = true;

                DataGridViewCellStyle rowCellStyle;
                bool parentRow = true;
                if (e.RowIndex >= 0)
                {
                    // Change the backcolor to highlight the cell.
                    rowCellStyle = senderGrid.Rows[e.RowIndex].HeaderCell.Style;
                    rowCellStyle.BackColor = Color.Wheat;
                    senderGrid.Rows[e.RowIndex].HeaderCell.Style = rowCellStyle;
                }

                // Paint a line at the bottom of the cell to separate the groups.
                using (Brush gridBrush = new SolidBrush(Color.Wheat), backColorBrush = new SolidBrush(e.CellStyle.BackColor))
                {
                    using (Pen gridLinePen = new Pen(gridBrush))
                    {
                        // Erase the cell.
                        e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
                        // Draw the bottom boarder of the cell.
                        e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1,
                            e.CellBounds.Right, e.CellBounds.Bottom - 1);

                        if (parentRow)
                        {
                            // Paint the cell's content.
                            e.PaintContent(e.ClipBounds);
                            e.Handled = true;
                        }
                    }
                }

            }
        }
    }
}
