using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Mitavan.Lib.UI;
using System.Linq;
using System.Xml.Linq;
using System;
using StandardOptionsLibrary;
using EnterpriseManagerControl.v8.Properties;

namespace EnterpriseManagerControl.v8
{
    public partial class PartOptionsForm : DefaultForm
    {
        #region Process Incoming Options  
        /// <summary>
        /// Perform search for price based on the pricezone and supplied list price.
        /// Give user an opportunity to accept or modify the resulting option set, else
        /// the matching option prices will remain at 0.00.  In either case, we can proceed 
        /// from there.
        /// </summary>
        /// <param name="manufactureInformation">The unified part object with populated with the selected option codes from catalog.</param>
        private ManufactureInformation PartProcessIncomingOptions(bool pricefromCatalog, ManufactureInformation manufactureInformation)
        {
            var descriptionTextEvent = "";
            try
            {
                upchargelabel.Text = "0.00";
                Global.logger.Info("Processing incoming options for part. " + theApplication.mfgInfo.PartInformation.Name, false);
                // Set base part price
                basePricelabel.Text = string.Format("{0:N2}", theApplication.mfgInfo.PartInformation.ListPrice);
                // Set start price to base price
                totalPriceLabel.Text = Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), upchargelabel.Text);

                if(!processingFenvalor)
                    theApplication.OriginalOptionGroupList = theApplication.catalogs.GetPartOptionTables(theApplication.mfgInfo.PartInformation.Name, theApplication.mfgInfo.CatalogInfo.ID);
                
                if (pricefromCatalog)
                {
                    mfgInfo = manufactureInformation;
                    mfgInfo.PartInformation = theApplication.mfgInfo.PartInformation;
                    if (!processingFenvalor)
                    {
                        theApplication.OriginalOptionGroupList = theApplication.catalogs.GetPartOptionTables(mfgInfo.PartInformation.Name, mfgInfo.CatalogInfo.ID);
                        theApplication.LoadOptionsToProcessList();
                        if (theApplication.OriginalOptionGroupList.Count > 0)
                        {
                            theApplication.currentOptionGroup = theApplication.OptionGroupsToProcess.First();
                        }
                    }
                    else
                    {
                        //clear Catalog options
                        theApplication.OriginalOptionGroupList = new List<string>();
                    }
                }

                List<PartOptions> currentOptionGroupPriceList = new List<PartOptions>();
                int match = 0;
                bool found = false;
                PartOptions thisPartOption = new PartOptions();
                   string description = ""; 

                if(processingFenvalor)
                {
                    if(File.Exists(fenvalorResultsFromProcessFileName)) //not sure we're always going to have this.
                        {
                        mfgInfo.PartInformation.OptionsComplete = SetFenvalorProductCompleteStatus() ? 1 : 0;
                        var productOptions = GetFenvalorDefaultPartFeatures(theApplication.getFenvalorXMLDocment(fenvalorResultsFromProcessFileName),true);
                        if (mfgInfo.PartInformation.Note == CatalogReaderControl.FenvalorSmartTools) return mfgInfo;
                            if (productOptions != null && productOptions.Count > 0)
                        {
                            for(int k=0; k < productOptions.Count; k++)
                                    currentOptionGroupPriceList.AddRange(productOptions[k]);
                        } 
                    }
                        theApplication.OriginalOptionGroupList.Clear();
                        theApplication.OptionGroupsToProcess.Clear();
                }
                else
                {
                    currentOptionGroupPriceList = theApplication.catalogs.GetPartOptions(theApplication.currentOptionGroup, theApplication.mfgInfo.CatalogInfo.ID, theApplication.mfgInfo.PartInformation.PriceZone, theApplication.mfgInfo.PartInformation.ListPrice);
                    }
                
                for (int i = 0; i < mfgInfo.PartInformation.PartOptions.Count; i++)
                {
                    if (processingFenvalor)
                    {
                        description = mfgInfo.PartInformation.PartOptions[i].Prompt; //37698 - Option would not show in Options processing
                    }
                    else
                    {
                        description = theApplication.catalogs.GetOptionPrompt(theApplication.mfgInfo.CatalogInfo.ID, theApplication.currentOptionGroup);
                    }
                    found = false;
                    //are the incoming options unknown?
                    if (mfgInfo.PartInformation.PartOptions[i].Code == "?" && !theApplication.StandardOptioning)
                    {
                        Global.logger.Info($"Process incoming options: No match because of '?' Unselected option code: {mfgInfo.PartInformation.PartOptions[i].Code}", false);
                        //We have an entry from the source file that was unidentified.
                        //hit 36464 "swatch": {}
                        thisPartOption = currentOptionGroupPriceList.Count > 0 ? new PartOptions(currentOptionGroupPriceList[0]) : new PartOptions();
                        thisPartOption.Code = mfgInfo.PartInformation.PartOptions[i].Code;
                        thisPartOption.Description = mfgInfo.PartInformation.PartOptions[i].Description;
                        var editedImage = mfgInfo.PartInformation.PartOptions[i].SwatchData;

                        bool hasCustomImage = editedImage != null
                            && !string.IsNullOrWhiteSpace(editedImage.ImageName)
                            && editedImage.ImageName != "NO_SWATCH"
                            && (string.IsNullOrWhiteSpace(editedImage.FilePath) || !File.Exists(editedImage.FilePath));

                        if (hasCustomImage)
                            thisPartOption.SwatchData = editedImage;
                        else
                        {
                            thisPartOption.SwatchData = new ImageData();
                            thisPartOption.SwatchData.ImageName = "";
                        }
                        thisPartOption.Price = "0.00";
                        thisPartOption.Material = "";
                        thisPartOption.Layer = "";
                        thisPartOption.MaterialRotation = "0";
                        mfgInfo.PartInformation.PartOptions[i].OptionID = thisPartOption.OptionID;
                        mfgInfo.PartInformation.PartOptions[i].OptionGroup = thisPartOption.OptionGroup;
                        mfgInfo.PartInformation.PartOptions[i].SubOption = thisPartOption.SubOption;
                        mfgInfo.PartInformation.PartOptions[i].Prompt = description;
                        mfgInfo.PartInformation.PartOptions[i].Price = thisPartOption.Price;
                        mfgInfo.PartInformation.PartOptions[i].CatId = thisPartOption.CatId;
                        mfgInfo.PartInformation.PartOptions[i].SwatchData = thisPartOption.SwatchData;
                        mfgInfo.PartInformation.PartOptions[i].Layer = thisPartOption.Layer;
                        mfgInfo.PartInformation.PartOptions[i].Material = thisPartOption.Material;
                        int foundIndex = TransferOptionsToSelectedGrid(thisPartOption);
                        found = true;
                    }
                    else
                    { 
                        #region Find Matching Option
                    for (int j = 0; j < currentOptionGroupPriceList.Count; j++)
                        {
                        PartOptions priceoption = currentOptionGroupPriceList[j];
                        if (processingFenvalor)
                        {
                            if (mfgInfo.PartInformation.PartOptions[i].Code.ToUpper() == priceoption.Code.ToUpper() && mfgInfo.PartInformation.PartOptions[i].OptionGroup == priceoption.OptionGroup)
                            {
                                theApplication.OriginalOptionGroupList.Add(mfgInfo.PartInformation.PartOptions[i].OptionGroup);
                                found = true;
                            }

                        }
                        else
                        {
                            if (mfgInfo.PartInformation.PartOptions[i].Code.ToUpper() == priceoption.Code.ToUpper())
                                found = true;

                        }
                        if (found) //options swatch support.
                            {
                            match++;
                            thisPartOption = priceoption;
                            var editedImage = mfgInfo.PartInformation.PartOptions[i].SwatchData;

                            bool hasCustomImage = editedImage != null
                                && !string.IsNullOrWhiteSpace(editedImage.ImageName)
                                && editedImage.ImageName != "NO_SWATCH"
                                && (string.IsNullOrWhiteSpace(editedImage.FilePath) || !File.Exists(editedImage.FilePath));

                            mfgInfo.PartInformation.PartOptions[i].Code = thisPartOption.Code;
                            mfgInfo.PartInformation.PartOptions[i].Description = thisPartOption.Description;
                            mfgInfo.PartInformation.PartOptions[i].OptionID = thisPartOption.OptionID;
                            mfgInfo.PartInformation.PartOptions[i].OptionGroup = thisPartOption.OptionGroup;
                            mfgInfo.PartInformation.PartOptions[i].SubOption = thisPartOption.SubOption;
                            mfgInfo.PartInformation.PartOptions[i].Prompt = description;
                            mfgInfo.PartInformation.PartOptions[i].Price = thisPartOption.Price;
                            mfgInfo.PartInformation.PartOptions[i].CatId = thisPartOption.CatId;
                            if (hasCustomImage)
                            {
                                thisPartOption.SwatchData = editedImage;
                            }
                            mfgInfo.PartInformation.PartOptions[i].Layer = thisPartOption.Layer;
                            mfgInfo.PartInformation.PartOptions[i].Material = thisPartOption.Material;
                            mfgInfo.PartInformation.PartOptions[i].MGV = thisPartOption.MGV;
                            mfgInfo.PartInformation.PartOptions[i].MGT = thisPartOption.MGT;

                            if (!hasCustomImage)
                            {
                                var localimage = GetSwatchFor(ref thisPartOption);
                                if (localimage != null && thisPartOption.SwatchData != null)
                                {
                                    using (Bitmap bitmap = new Bitmap(localimage))
                                        thisPartOption.SwatchData.ThumbNailImage = bitmap.GetThumbnailImage(24, 24, null, default);
                                }
                            }

                            else if (thisPartOption.SwatchData == null || thisPartOption.SwatchData.ThumbNailImage == null)
                            {
                                var localimage = GetSwatchFor(ref thisPartOption);
                                if (localimage != null && thisPartOption.SwatchData != null)
                                {
                                    using (Bitmap bitmap = new Bitmap(localimage))
                                        thisPartOption.SwatchData.ThumbNailImage = bitmap.GetThumbnailImage(24, 24, null, default);
                                }
                            }

                            int foundIndex = TransferOptionsToSelectedGrid(thisPartOption);
                            if (theApplication.CallingApplication == CatalogReaderControl.CallingApplicationEnum.Configura
                                && theApplication.mfgInfo.PartInformation.PriceLine == 1)
                            {
                                ApplyMaterialForOption(foundIndex);
                                DownloadMultiGraphicsForOption(thisPartOption);
                            }
                            mfgInfo.PartInformation.PartOptions[i] = thisPartOption;
                            Global.logger.Info($"Process incoming options: Found match: {mfgInfo.PartInformation.PartOptions[i].Code}", false);
                                break;
                            }
                        }
                        #endregion
                    }
                    //options found...what do we do with them?
                    //find option prompt for next group...would want to toss out check because prompt is ultimatly pulled from SubOption.
                    if (found)
                    {
                        if (!processingFenvalor)
                        {
                        if (thisPartOption.SubOption != "")
                        {
                            if (theApplication.OptionGroupsToProcess.Count > 0)
                            {
                                if (theApplication.currentOptionGroup == theApplication.OptionGroupsToProcess.First())
                                    theApplication.OptionGroupsToProcess.RemoveFirst();
                            } 
                            theApplication.currentOptionGroup = thisPartOption.SubOption;
                            thisPartOption = null;
                                currentOptionGroupPriceList = theApplication.catalogs.GetPartOptions(theApplication.currentOptionGroup, theApplication.mfgInfo.CatalogInfo.ID, theApplication.mfgInfo.PartInformation.PriceZone, theApplication.mfgInfo.PartInformation.ListPrice);
                        }
                            else //no suboption
                        {
                                    if (theApplication.OptionGroupsToProcess.Count > 0)
                                    {
                                        if (theApplication.currentOptionGroup == theApplication.OptionGroupsToProcess.First())
                                        {
                                            theApplication.OptionGroupsToProcess.RemoveFirst();
                                            //Check if we are done, i.e. count 0 
                                        } 
                                        if (theApplication.OptionGroupsToProcess.Count > 0)
                                        {
                                            theApplication.currentOptionGroup = theApplication.OptionGroupsToProcess.First();
                                            currentOptionGroupPriceList = theApplication.catalogs.GetPartOptions(theApplication.currentOptionGroup, theApplication.mfgInfo.CatalogInfo.ID, theApplication.mfgInfo.PartInformation.PriceZone, theApplication.mfgInfo.PartInformation.ListPrice);
                                        }
                                        else
                                        {
                                            theApplication.currentOptionGroup = "XXXXXXXXXX";
                                        }
                                    }
                                    else
                                    {
                                        ProcessedOption theProcessedOption = theApplication.OptionsProcessed.Peek();
                                        if (theApplication.currentOptionGroup == theProcessedOption.Group)
                                        {
                                            //User may have selected 'Options'
                                            mfgInfo.PartInformation.OptionGroups = theApplication.OptionsProcessed.Count.ToString();
                                            mfgInfo.PartInformation.OptionsComplete = 1;
                                            theApplication.currentOptionGroup = "XXXXXXXXXX";
                                            break; //The end
                                        }

                            }
                        }
                    }
                }
                else if (mfgInfo.PartInformation.PartOptions[i].Code == "??") //we have extra unknown incoming options
                {
                    Global.logger.Info($"Process incoming options: No match because of '??' code: {mfgInfo.PartInformation.PartOptions[i].Code}", false);
                }
                else //found not found.. On 1st line item. found not found and equal XXXXXXXXXXX, exit so that the 1st item shows.
                {
                    descriptionTextEvent += $" Code: {mfgInfo.PartInformation.PartOptions[i].Code + " : " + "Prompt: " + description} : ";
                    Global.logger.Info($"Process incoming options: processing an error because of code: {mfgInfo.PartInformation.PartOptions[i].Code}", false);
                    break; //The end
                }
            }

                if(descriptionTextEvent != "")
                {
                   descriptionTextEvent = $"ERROR: {descriptionTextEvent} does not match any existing option(s).";
                   mfgInfo.ErrorInformation = new ErrorInformation(descriptionTextEvent, "");
                }
               
                if (theApplication.currentOptionGroup != "XXXXXXXXXX" && theApplication.currentOptionGroup != "" && mfgInfo.PartInformation.PriceLine == 1)
                {
                    PartOptions pOptions = new PartOptions();
                    int foundIndex = TransferOptionsToSelectedGrid(pOptions);
                    mfgInfo.PartInformation.OptionsComplete = 0;
                }
                else
                {
                    if (theApplication.currentOptionGroup != "XXXXXXXXXX" && theApplication.currentOptionGroup != "")
                    {
                        mfgInfo.PartInformation.OptionsComplete = 0;
                    }
                    else
                    {
                        if(!processingFenvalor)
                        {
                        //42071 - Disable optioning modal when default / preset options have missing option group information.
                        //Edge case where catalog change can potentially result in less specific option group e.g. 34234 upchill table to 38345.
                        //This will leave processedoptions option group of parent which has suboptions which may not be in available option list
                        //causing the need for user to change them.            
                        bool missingOptionInfo = Utilities.optionsContainsMissingInformation(mfgInfo.PartInformation.PartOptions);
                        if (!missingOptionInfo)
                            mfgInfo.PartInformation.OptionsComplete = 1;
                        else
                            mfgInfo.PartInformation.OptionsComplete = 0;
                            }
                    }
                }
                if (processingFenvalor)
                {
                    if (mfgInfo.PartInformation.OptionsComplete == 1)
                        if (pricefromCatalog || mfgInfo.PartInformation.PriceLine == 1)
                            UpdateUpcharges();
                }

                if (processingHaworth)
                {
                    if (mfgInfo.PartInformation.OptionsComplete == 1)
                    {
                        ProcessHaworthDynamicPricing(ref mfgInfo);
                    }
                }

                backupbutton.Enabled = true;
                Global.logger.Info($"Finished processing incoming options for part. ", false);
                Global.logger.Info("Status for part is: " + mfgInfo.PartInformation.OptionsComplete.ToString(), false);
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Incoming option processing error: " + exc.ToString());
                if (mfgInfo?.PartInformation != null)
                    mfgInfo.PartInformation.OptionsComplete = 0;
            }
            return mfgInfo;
        }
        public List<PartOptions> ProcessIncomingOptionsInformation(ManufactureInformation mfg)
        {
            List<PartOptions> optionList = null;
            try
            {
                mfg = PartProcessIncomingOptions(true, mfg);
                optionList = mfg.PartInformation.PartOptions;
                
                return optionList;
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Incoming option processing error: " + exc.ToString());
                return mfgInfo.PartInformation.PartOptions;
            }
        }
        #endregion


        #region Get Methods
        /// <summary>
        /// Find the current total list price.
        /// </summary>
        /// <returns></returns>
        public double GetTotalListPrice()
        {
            double listPrice = 0.0;
            try
            {
                listPrice = Convert.ToDouble(totalPriceLabel.Text);
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problem acquiring total list price. " + exc.ToString());
            }

            return listPrice;

        }
        /// <summary>
        /// Find the current base price.
        /// </summary>
        /// <returns></returns>
        public double GetBasePrice()
        {
            double basePrice = 0.0;
            try
            {
                basePrice = Convert.ToDouble(basePricelabel.Text);
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problem acquiring base price. " + exc.ToString());
            }

            return basePrice;

        }

        #endregion

        #region Change Single Option
        private void changeSingleOptionButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (selectedOptiondataGridView.SelectedRows.Count > 0)
                {
                    DataGridViewCell cell = selectedOptiondataGridView.CurrentCell;
                    if (cell != null)
                    {
                        ProcessingSingleOption = true;
                        int rowIndex = cell.RowIndex;
                        m_singleOptionIndex = rowIndex;
                        ProcessedOption theProcessedOption = new ProcessedOption();
                        theProcessedOption.Option = (PartOptions)selectedOptiondataGridView.SelectedRows[0].Tag;
                        theProcessedOption.Group = theProcessedOption.Option.OptionGroup;
                        theApplication.currentOptionGroup = theProcessedOption.Option.OptionGroup;
                        Global.logger.Info("Performing a change single option operation.", false);
                        availableOptiondataGridView.Rows.Clear();

                        if (theApplication.OriginalOptionGroupList.Contains(theApplication.currentOptionGroup))
                        {
                           theApplication.OptionGroupsToProcess.AddFirst(theApplication.currentOptionGroup);
                        }

                        Global.logger.Info("Reprocessing option group: " + theApplication.currentOptionGroup, false);

                        upchargelabel.Text = Utilities.SubtractFromTotal(upchargelabel.Text, theProcessedOption.Option.Price);
                        totalPriceLabel.Text = Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), upchargelabel.Text);
                        theApplication.mfgInfo.PartInformation.ListPrice = Convert.ToDouble(basePricelabel.Text);
                        if (theApplication.currentOptionGroup == theApplication.OriginalOptionGroupList[0])
                        {
                            backupbutton.Enabled = false;
                        }
                        optionPromptlabel.ForeColor = new Color();
                        skipButton.Enabled = true;
                        DisplayOptions(null);
                    }
                }  
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with change single option operation. " + exc.ToString());
            }
        }
        #endregion

        #region Find selected option

        private bool FindSelectedMatchingOption(PartOptions in_theOption)
        {
            bool found = false;
            if (selectedOptiondataGridView.Rows.Count > 0)
            {
                for (int rowindex = 0; rowindex < selectedOptiondataGridView.Rows.Count; rowindex++)
                {
                    PartOptions theOption = (PartOptions)selectedOptiondataGridView.Rows[rowindex].Tag;
                    if (theOption.Code == in_theOption.Code && theOption.Description == in_theOption.Description)
                    { found = true; break; }
                }
            }
            return found;
        }

        private PartOptions PreviousPartOption()
        {
            PartOptions thePartOption = null;
            if (theApplication.OptionsProcessed.Count > 0)
            {
                ProcessedOption po = null;
                po = theApplication.OptionsProcessed.Peek();

                thePartOption = po.Option;
            }
            return thePartOption;
        }
        #endregion
        #region ToggleAutoOption
        private void toolStripButtonAutoOption_Click(object sender, EventArgs e)
        {
            try
            {
                if (Settings.Default.AutoOption)
                {
                    toolStripButtonAutoOption.Checked = false;
                    toolStripButtonAutoOption.Image = null;
                }
                else
                {
                    toolStripButtonAutoOption.Checked = true;
                    toolStripButtonAutoOption.Image = Properties.Resources.AutoRepeat;
                }
                CatalogReaderControl.AutoOptionEventArgs args = new CatalogReaderControl.AutoOptionEventArgs();
                args.AutoOptionValue = toolStripButtonAutoOption.Checked;
                theApplication.OnAutoOptionChanged(args);
                theApplication.ToggleAutoOption();
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with auto options activation. " + exc.ToString());
            }
        }
        #endregion
        #region ToggleStandardOptions
        private void toolStripButtonStandardOptions_Click(object sender, EventArgs e)
        {
            try
            {
                bool isStandardOptioning = Settings.Default.StandardOptioning;
                if (isStandardOptioning)
                {
                    StandardOptionButtonOff();
                }
                if (!isStandardOptioning)
                {
                    StandardOptionButtonOn();
                }
                Settings.Default.Save();
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with Standard Options activation. " + exc.ToString());
            }
        }

        private void StandardOptionButtonOn()
        {
            try
            {
                toolStripButtonStandardOptions.Checked = true;
                toolStripButtonStandardOptions.Image = Properties.Resources.StandardOption_24;
                Settings.Default.StandardOptioning = true;
                Global.logger.Info("Standard optioning turned on. ", false) ;
                CatalogReaderControl.StandardOptioningEventArgs args = new CatalogReaderControl.StandardOptioningEventArgs();
                args.StandardOptionValue = toolStripButtonStandardOptions.Checked;
                theApplication.OnStandardOptionChanged(args);
                var standardOptionsLibrary = new StandardOptionsLibrary.Form1();
                var currentStandardOptionTableName = standardOptionsLibrary.GetCurrentStandardOptionTableName();
                toolStripButtonStandardOptions.ToolTipText = currentStandardOptionTableName;
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with turning Standard optioning on. " + exc.ToString());
            }
        }

        private void StandardOptionButtonOff()
        {
            try
            {
                Global.logger.Info("Standard optioning turned off. ", false) ;
                toolStripButtonStandardOptions.Checked = false;
                toolStripButtonStandardOptions.Image = null;
                toolStripButtonStandardOptions.ToolTipText = "";
                Settings.Default.StandardOptioning = false;
                multiStdOptionsLabel.Visible = false;
                theApplication.StandardOptioning = Settings.Default.StandardOptioning;
                CatalogReaderControl.StandardOptioningEventArgs args = new CatalogReaderControl.StandardOptioningEventArgs();
                args.StandardOptionValue = toolStripButtonStandardOptions.Checked;
                theApplication.OnStandardOptionChanged(args);
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with turning Standard optioning off. " + exc.ToString());
            }
        }
        #endregion
        #region Get Standard Options
        private List<StandardOptionsLibrary.StandardOptionSet> GetStandardOptions(string in_SearchString, StandardOptionsLibrary.SearchCriteria in_type)
        {
            List<StandardOptionsLibrary.StandardOptionSet> listOfStandardOptions = null;
            try
            {
                var standardOptionsLibrary = new StandardOptionsLibrary.Form1();
                listOfStandardOptions = standardOptionsLibrary.LookupByCriteriaList(in_SearchString.ToUpper(), in_type, theApplication.StandardOptionsDataTable);
                return listOfStandardOptions;
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with Catalog Filtering. " + exc.ToString());
                return listOfStandardOptions;
            }
        }
        #endregion 
        #region Go to Standard Options       
        enum GridType
        {
            Row, Selection, Majority
        }

        private void ProcessAllOptionsFromGrid(GridType in_GridType, bool includePartNumber = false)
        {
            try
            {
                Dictionary<string, StandardOptionsLibrary.StandardOptionSet> uniqueOptionSet = new Dictionary<string, StandardOptionsLibrary.StandardOptionSet>();
                int numberOfRows = 0;
                if (in_GridType == GridType.Row)
                {
                    numberOfRows = selectedOptiondataGridView.Rows.Count;
                }
                else if (in_GridType == GridType.Selection)
                {
                    numberOfRows = selectedOptiondataGridView.SelectedRows.Count;
                }
                if (numberOfRows == 0) return; //Zero Grid Rows or No Selected Rows
                for (int i = 0; i < numberOfRows; i++)
                {
                    PartOptions rowPartOption = new PartOptions();
                    if (in_GridType == GridType.Row)
                    {
                        rowPartOption = (PartOptions)selectedOptiondataGridView.Rows[i].Tag;
                    }
                    else if (in_GridType == GridType.Selection)
                    {
                        rowPartOption = (PartOptions)selectedOptiondataGridView.SelectedRows[i].Tag;
                    }
                    if (rowPartOption != null)
                    {
                        if (!uniqueOptionSet.ContainsKey(rowPartOption.Code + rowPartOption.Description))
                        {
                            StandardOptionsLibrary.StandardOptionSet thisStandardOption = new StandardOptionsLibrary.StandardOptionSet();
                            thisStandardOption.Code = rowPartOption.Code;
                            thisStandardOption.Description = rowPartOption.Description;
                            string keyString = thisStandardOption.Code + thisStandardOption.Description;
                            uniqueOptionSet.Add(keyString, thisStandardOption);
                        }
                    }
                }
                List<StandardOptionsLibrary.StandardOptionSet> listOfOptions = new List<StandardOptionsLibrary.StandardOptionSet>();
                foreach (KeyValuePair<string, StandardOptionsLibrary.StandardOptionSet> kvp in uniqueOptionSet)
                {
                    listOfOptions.Add(kvp.Value);
                }
                AddInformationToStandardOptions(listOfOptions);
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with transferring options to standard options table. " + exc.ToString());
            }
        }

        /// <summary>
        /// Collect the meta information along with the options such as cat model code, 
        /// part number, prompt and default option for standard option table. 
        /// </summary>
        /// <param name="uniqueOptionSet">Option information that need to be saved in the standard option table</param>
        private void AddInformationToStandardOptions(List<StandardOptionsLibrary.StandardOptionSet> uniqueOptionSet)
        {
            try
            {
                var theCriteriaForm = new StandardOptionsLibrary.CriteriaForm();
                StandardOptionsLibrary.StandardOptionData theStandardOptionData = new StandardOptionsLibrary.StandardOptionData();
                //Now for the associated criteria object data
                theStandardOptionData.EnterpriseCode = mfgInfo.Code;
                theStandardOptionData.CatalogCode = mfgInfo.CatalogInfo.Code;
                theStandardOptionData.PartNumber = partNumberLabel.Text;
                theStandardOptionData.Tag1 = mfgInfo.TagInformation.Tag1;
                theStandardOptionData.Tag2 = mfgInfo.TagInformation.Tag2;
                theStandardOptionData.Tag3 = mfgInfo.TagInformation.Tag3;
                theStandardOptionData.Tag4 = mfgInfo.TagInformation.Tag4;
                theStandardOptionData.Tag5 = mfgInfo.TagInformation.Tag5;


                StandardOptionsLibrary.StandardOptionSet defaultStandardOptions = new StandardOptionsLibrary.StandardOptionSet();
                theStandardOptionData.OptionsToAdd = uniqueOptionSet;
                theCriteriaForm.StandardOptInformation = theStandardOptionData;
                DialogResult result = theCriteriaForm.ShowDialog(); //TopMost form
                theCriteriaForm.Dispose();
                if (result == DialogResult.OK)
                {
                    SuperToolTip("Standard Options", "Option information was added to standard options table.");
                    theApplication.LoadStandardOptionTableData();
                }
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with adding information to standard options table. " + exc.ToString());
            }
        }

        private ToolTip m_messageToolTip;

        private void ShowToolTip(object sender, string message)
        {
            (m_messageToolTip ?? (m_messageToolTip = new ToolTip())).Show(message, this, Cursor.Position.X - Location.X, Cursor.Position.Y - Location.Y, 2000);
        }

        /// <summary>
        /// Shows a tooltip with messages using the SuperTooltip control.
        /// </summary>
        /// <param name="in_title"></param>
        /// <param name="in_message"></param>
        private void SuperToolTip(string in_title, string in_message)
        {
            c1SuperTooltip1.Show("<b>Standard Options:</b> <hr>openToolStripItem</b><br>for 1 second, offset.", this,
                Cursor.Position.X - Location.X, Cursor.Position.Y - Location.Y, 2000);
            string m = string.Format("<b>{0}</b> <hr><br> {1} <br>", in_title, in_message);
            c1SuperTooltip1.Show(m, this, Cursor.Position.X - Location.X, Cursor.Position.Y - Location.Y, 1500);
            c1SuperTooltip1.Show(m, groupBoxStandardOptions, 1500);

        }

        private void buttonAddAll_Click(object sender, EventArgs e)
        {
            ProcessAllOptionsFromGrid(GridType.Row);
        }

        private void buttonAddSelected_Click(object sender, EventArgs e)
        {
            ProcessAllOptionsFromGrid(GridType.Selection);
        }

        private void editStandardOptionsButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (theApplication.CallingApplication == CatalogReaderControl.CallingApplicationEnum.Configura)
                {
                    this.TopMost = false;
                }

                var standardOptionsEditor = new StandardOptionsLibrary.Form1();
                standardOptionsEditor.ShowDialog(); //TopMost Form.
                standardOptionsEditor.Dispose();
                theApplication.LoadStandardOptionTableData();
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problem with processing standard options edit operation. " + exc.ToString());
            }
        }
        #endregion
        #region Skip option
        private void skipButton_Click(object sender, EventArgs e)
        {
            try
            {
                ProcessingSingleOption = false;
                buttonClearFilter_Click(null, null);
                PartOptions thePartOption = null;
                if (availableOptiondataGridView.Rows.Count > 0)
                {
                    PartOptions selectedRowObject = (PartOptions)availableOptiondataGridView.Rows[0].Tag;
                    thePartOption = new PartOptions(selectedRowObject);
                    thePartOption.Code = "?";
                    thePartOption.Description = UnselectedOptionDescription;
                    thePartOption.Price = "0.00"; //some options may have a price..
                    thePartOption.SwatchData = new ImageData(); thePartOption.Material = ""; thePartOption.Layer = ""; thePartOption.MaterialRotation = "0";
                    availableOptiondataGridView_DoubleClick(thePartOption, null);
                }
                
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problems with processing a Skip option action. " + exc.ToString());
            }
        }
        #endregion
        private void MRLWebsitebutton_Click(object sender, EventArgs e)
        {
            Utilities.OpenMediaResourceLibraryWebSite(mfgInfo.Code, mfgInfo.CatalogInfo.Code, mfgInfo.PartInformation.Name);
        }
        private void ShiftButtonsToRight()
        {
            try
            {
                List<System.Windows.Forms.Control> theControls = new List<Control>();
                theControls.Add(this.redoButton);
                theControls.Add(this.backupbutton);
                theControls.Add(this.skipButton);
                theControls.Add(this.changeSingleOptionButton);

                //Save the location of the next button
                int prevXCoord = nextRecordButton.Left;
                int prevYCoord = nextRecordButton.Top;

                //Shift them all to the right.
                foreach (var eachControl in theControls)
                {
                    int currentXCoord = eachControl.Left;
                    int currentYCoord = eachControl.Top;
                    eachControl.Left = prevXCoord;
                    eachControl.Top = prevYCoord;
                    prevXCoord = currentXCoord;
                    prevYCoord = currentYCoord;
                }
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problem with with shifting buttons left. " + exc.ToString());
            }
        }
        private void buttonFilterOptions_Click(object sender, EventArgs e)
        {
            try
            {
                string filter = textBoxFilter.Text.Trim().ToLower();
                if (filter == null) filter = "";
                if (filter.Length < 3 && filter != "") return;
                ProcessFilter(filter);
            }
            catch (System.Exception exc)
            {
                Global.logger.Error("Problem with filtering options. " + exc.ToString());
            }
        }
    }
}
