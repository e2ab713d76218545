namespace EnterpriseManagerControl.v8;
using Mitavan.Lib.UI;
using PartPreview;
using StandardOptionsLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

public partial class PartOptionsForm : DefaultForm
    {
        private void availableOptiondataGridView_DoubleClick(object sender, EventArgs e)
        {
            PartOptions specialOptions = null;

            try
            {
                BackingUp = false;

                if (sender != null)
                {
                    if (sender.GetType() == typeof(PartOptions))
                    {
                        specialOptions = (PartOptions)sender;
                    }
                }

                if (availableOptiondataGridView.Rows.Count == 0 && specialOptions == null)
                {
                    acceptButton.Select();
                    return;
                }
                int currentRow = -1;

                if (availableOptiondataGridView.SelectedRows.Count > 0)
                {
                    currentRow = availableOptiondataGridView.SelectedRows[0].Index;
                }

                // Transfer selected option from available grid to selected option grid ...
                if (Properties.Settings.Default.StandardOptioning && ProcessingSingleOption == false && BackingUp == false && mfgInfo.PartInformation.Reoption == 1)
                {
                    // Add to Standard Options app if user preference exists and if not found in Standard Options ...
                    if ((sender != null) && (e != null))
                    {
                        String fromView = (sender as DataGridView).Name;
                        if (fromView == "availableOptiondataGridView")
                        {
                            PartOptions thePartOption = (PartOptions)availableOptiondataGridView.SelectedRows[0].Tag;
                            if (LookupOptionInStandardOptionTable(mfgInfo, thePartOption) == false)
                            {
                                // Ask user if they want to add option to standard options table ...
                                DialogResult res = MessageBox.Show("Would you like to add the option to Standard Options table?", "Add to Standard Options", MessageBoxButtons.YesNo);
                                if (res == DialogResult.Yes)
                                {
                                    // Create list of standard option set ...
                                    List<StandardOptionSet> candidateStandardOptionSet = new List<StandardOptionSet>();
                                    StandardOptionSet option = new StandardOptionSet();
                                    option.Code = thePartOption.Code;
                                    option.Description = thePartOption.Description;
                                    candidateStandardOptionSet.Add(option);

                                    AddInformationToStandardOptions(candidateStandardOptionSet);
                                }
                            }
                        }
                    }
                }

                var selectedRowIndex = TransferOptionsToSelectedGrid(specialOptions);

                if (selectedRowIndex < 0)
                {
                    Global.logger.Warn("availableOptiondataGridView_DoubleClick: transfer returned invalid selected option index. Skipping option follow-up processing.");
                    return;
                }

                if (theApplication.disablePartPreviewer == false)
                {
                    Global.logger.Info("Applying material for option. ", false);
                    ApplyMaterialForOption(selectedRowIndex);
                }

                globalMultigraphicInfo = null;

                // Update part with multigraphic information ...
                PartOptions po = (PartOptions)selectedOptiondataGridView.Rows[selectedRowIndex].Tag;

                // Sequence thru and download dxf and bsp files for this part and all related parts ...
                // AsmblIsl uses this to update Mtgn so that AsmblIsl works
                po.DrawingInformation.MGTN = Mgtr2MtgnReference;
                globalMultigraphicInfo = GetMultiGraphicInfo(mfgInfo, po);

                if (globalMultigraphicInfo.MGTR != "")
                {
                    Mgtr2MtgnReference = globalMultigraphicInfo.MGTR;
                }
                else
                    Mgtr2MtgnReference = "";

                // Reset/realign the store ...
                if (Mgtr2MtgnReference == "")
                {
                    if (partsListForMultiGraphics3D != null)
                        partsListForMultiGraphics3D.Clear();
                    if (partsListForMultiGraphics2D != null)
                        partsListForMultiGraphics2D.Clear();
                }

                partsListForMultiGraphics3D = GetMultiGraphicPartsList3D(globalMultigraphicInfo);
                partsListForMultiGraphics2D = GetMultiGraphicPartsList2D(globalMultigraphicInfo);

                if (globalMultigraphicInfo.Drawing3D != "")
                    Global.logger.Info("Collected multigraphic information. " + globalMultigraphicInfo.PartNumber + ":" + globalMultigraphicInfo.Drawing3D, false);
                if (globalMultigraphicInfo.Drawing2D != "")
                    Global.logger.Info("Collected multigraphic information. " + globalMultigraphicInfo.PartNumber + ":" + globalMultigraphicInfo.Drawing2D, false);

                if (theApplication.disablePartPreviewer == false)
                {
                    DownloadMultiGraphicBlockInformation(partsListForMultiGraphics3D, true);
                    DownloadMultiGraphicBlockInformation(partsListForMultiGraphics2D, false);
                }

                // PARTORDER: Append any 3D build-up entries (TOP/BASE/SLEEVE) collected during the DownloadMultiGraphicBlockInformation call
                // so GetCompositeDrawings3DSelectedOptionNames can reference them as standalone paths.
                if (m_dxf3DBuildUpPartsListing.Count > 0)
                {
                    globalMultigraphicInfo.MultiGraphicPartsListing.AddRange(m_dxf3DBuildUpPartsListing);
                    m_dxf3DBuildUpPartsListing.Clear();
                }

                po.DrawingInformation = new MultiGraphicInformation(globalMultigraphicInfo);

                if (!Properties.Settings.Default.StandardOptioning && !Properties.Settings.Default.AutoOption)
                {
                    string choicesPrompt = "";
                    string globalOptionCode = "";
                    if (specialOptions == null)
                    {
                        choicesPrompt = ((PartOptions)availableOptiondataGridView.SelectedRows[0].Tag).UserEnteredText;
                        globalOptionCode = ((PartOptions)availableOptiondataGridView.SelectedRows[0].Tag).Code;
                    }
                    else
                    {
                        choicesPrompt = specialOptions.UserEnteredText;
                        globalOptionCode = specialOptions.Code;
                    }

                    if (choicesPrompt != "")
                    {
                        string optionText = "";
                        string optionValueText = "";

                        var specialInfoForm = new SpecialInformationForm();
                        specialInfoForm.PromptText = choicesPrompt;

                        DialogResult dialogresult = specialInfoForm.ShowDialog();
                        if (dialogresult == DialogResult.OK)
                        {
                            optionText = specialInfoForm.OptionCodeText;
                            optionValueText = specialInfoForm.OptionDescriptionText;
                            PartOptions userPartOption = new PartOptions();

                            string otext = "";
                            if (specialOptions == null)
                            {
                                otext = ((PartOptions)availableOptiondataGridView.SelectedRows[0].Tag).Prompt;
                                userPartOption.OptionGroup = ((PartOptions)availableOptiondataGridView.SelectedRows[0].Tag).OptionGroup;
                                userPartOption.SubOption = ((PartOptions)availableOptiondataGridView.SelectedRows[0].Tag).SubOption;
                            }
                            else
                            {
                                otext = specialOptions.Prompt;
                                userPartOption.OptionGroup = specialOptions.OptionGroup;
                                userPartOption.SubOption = specialOptions.SubOption;
                            }
                            userPartOption.Prompt = string.Format("{0}:{1}:{2}", theApplication.CustomIndicator(), otext, globalOptionCode);
                            userPartOption.Code = specialInfoForm.OptionCodeText;
                            userPartOption.Description = specialInfoForm.OptionDescriptionText;

                            selectedRowIndex = TransferOptionsToSelectedGrid(userPartOption);

                            selectedOptiondataGridView.Rows[selectedRowIndex].Cells[0].Value = Properties.Resources.Blue_C_16;
                            selectedOptiondataGridView.Rows[selectedRowIndex].Cells[0].Tag = choicesPrompt;
                        }
                    }

                    // Add support for Fenvalor parametric options ...
                    if (processingFenvalor)
                    {
                        PartOptions opa = (PartOptions)selectedOptiondataGridView.Rows[selectedRowIndex].Tag;
                        string min = "";
                        string max = "";
                        string incr = "";

                        if (Fenvalor.Utilities.isParametricFeature(globalOptionCode, ref min, ref max, ref incr))
                        {
                            var parametricDataForm = new ParametricDataForm();
                            parametricDataForm.StartPosition = FormStartPosition.CenterScreen;
                            parametricDataForm.PromptText = opa.Prompt;
                            decimal imin, imax, iincr;
                            iincr = new decimal(0);
                            if (!decimal.TryParse(min.ToString(), out imin))
                                imin = new decimal(0);
                            if (!decimal.TryParse(max.ToString(), out imax))
                                imax = new decimal(0);
                            if (!decimal.TryParse(incr.ToString(), out iincr))
                                iincr = new decimal(0.00001);
                            parametricDataForm.SetParameters(imin, imax, iincr);

                            DialogResult dialogresult = parametricDataForm.ShowDialog();
                            if (dialogresult == DialogResult.OK)
                            {
                                decimal result = parametricDataForm.Value;
                                opa.Code = result.ToString();
                                string prompt = opa.Prompt;
                                opa.Prompt = string.Format("{0}:{1}:{2}", theApplication.CustomIndicator(), prompt, globalOptionCode);
                                selectedOptiondataGridView.Rows[selectedRowIndex].Tag = opa;
                                selectedOptiondataGridView.Rows[selectedRowIndex].Cells[2].Value = opa.Code;
                                selectedOptiondataGridView.Rows[selectedRowIndex].Cells[0].Value = Properties.Resources.Blue_C_16;
                            }
                        }
                    }
                }

                selectedOptiondataGridView.ClearSelection();
                changeSingleOptionButton.Enabled = false;
                availableOptiondataGridView.Rows.Clear();
                optionPromptlabel.Text = "";

                if (processingFenvalor)
                {
                    DisplayFenvalorProcessingPrompt();
                }
                else
                {
                    optionCountLabel.Text = "";
                    optionPromptlabel.ForeColor = new Color();
                }

                ResetSwatchInformation();

                PartOptions po1 = (PartOptions)selectedOptiondataGridView.Rows[selectedRowIndex].Tag;
                List<PartOptions> nextOptionsSet = new List<PartOptions>();
                if (processingFenvalor)
                {
                    Fenvalor.XMLProcessor sxml = new();

                    string theStCode = po1.Code != "?" ? po1.Code : "";

                    sxml.AppendingSelectedFeature(fenvalorSelectedFeaturesXMLFile, po1.OptionGroup, theStCode);

                    theApplication.OriginalOptionGroupList.Add(po1.OptionGroup);

                    Utilities.TimerTools myTimer = new();

                    myTimer.Start();
                    Global.logger.Info("Connecting to Fenvalor end-point for part information ... ", false);
                    // Process next set of options ...
                    string response = ProcessEndPoint(fenvalorResultsFromProcessFileName, fenvalorSelectedFeaturesXMLFile);
                    Global.logger.Info("Finished collecting information from Fenvalor end-point. ", false);
                    myTimer.Stop();

                    Global.logger.Info("Time to process Fenvalor end-point for next available feature set. " + myTimer.ElaspedTime(), false);

                    nextOptionsSet = response != null ? CollectFenvalorNextOptionList(fenvalorResultsFromProcessFileName,
                        theApplication.OriginalOptionGroupList) : null;

                    if (nextOptionsSet == null)
                    {
                        optionPromptlabel.Text = "";
                        optionCountLabel.Text = "";
                    }
                }

                PopulateWithNextOption(po1, nextOptionsSet);
                buttonClearFilter_Click(null, null);
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems processing options. " + ex.ToString(), null, true, "Error");
            }
        }

        private void MapUpChargesToOptions()
        {
            try
            {
                Fenvalor.ProductData pd = new();

                XmlDocument doc = new XmlDocument();
                doc.Load(fenvalorResultsFromProcessFileName);

                Fenvalor.FeatureList fl = pd.GetFeatureList(doc);
                var charges = pd.GetUpchargeList(doc);

                if (fl != null)
                {
                    foreach (var fx in fl.Features)
                    {
                        bool charged = false;
                        foreach (var fv in fx.FeatureValues)
                        {
                            foreach (DataGridViewRow tr in selectedOptiondataGridView.Rows)
                            {
                                var o = (PartOptions)tr.Tag;
                                if (o.Code == fv.Code && o.Prompt == fx.Name)
                                {
                                    if (fv.ChargeData != null)
                                    {
                                        foreach (var c in charges)
                                        {
                                            // CCA, LDVC, etc.
                                            if (fv.ChargeData.Code == c.Code)
                                            {
                                                var theRowIndex = tr.Index;
                                                if (o.Code == fv.Code)
                                                {
                                                    o.Price = c.Total;
                                                    tr.Cells[4].Value = c.Total;
                                                    tr.Tag = o;
                                                    charged = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (!charged)
                                        {
                                            if (fv.ChargeData.Total == "TBD")
                                            {
                                                o.Price = "0.00";
                                                tr.Cells[4].Value = "0.00";
                                                tr.Tag = o;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems Mapping upcharges. " + ex.ToString(), null, true, "Error");
            }
        }

        private void UpdateUpcharges(int index = -1)
        {
            try
            {
                if (processingFenvalor)
                {
                    Fenvalor.ProductData pd = new();

                    decimal totalUpcharges = 0;

                    totalUpcharges = pd.GetTotalUpCharges(fenvalorResultsFromProcessFileName);

                    upchargelabel.Text = string.Format("{0:N2}", totalUpcharges);
                    totalPriceLabel.Text = Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), upchargelabel.Text);

                    MapUpChargesToOptions();
                }
                else
                    if (processingHaworth )
                {
                    upchargelabel.Text = Utilities.GetSubTotal("0", "0");
                    totalPriceLabel.Text = Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), "0");
                }
                else
                {
                    var o = (PartOptions)selectedOptiondataGridView.Rows[index].Tag;
                    upchargelabel.Text = Utilities.GetSubTotal(upchargelabel.Text, o.Price);
                    totalPriceLabel.Text = Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), upchargelabel.Text);
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems displaying price information. " + ex.ToString(), null, true, "Error");
            }
        }


        private void DisplayFenvalorProcessingPrompt()
        {
            optionPromptlabel.Text = "Collecting features from Fenvalor server ... ";
            optionPromptlabel.ForeColor = Color.Green;
            optionPromptlabel.Refresh();
        }

        /// <summary>
        ///  Fenvalor Only
        /// </summary>
        private string GetFenvalorOptionPrompt(List<PartOptions> in_Options)
        {
            if (in_Options == null)
                return null;
            try
            {
                foreach (var k in in_Options)
                {
                    return k.Prompt;
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems GetFenvalorOptionPrompt. " + ex.ToString(), null, true, "Error");
            }
            return null;
        }

        /// <history>
        /// v8 Changes to support the concept of custom featues, GetFeatureList with option
        /// to do check for valid results or not.
        /// </history>
        private List<List<PartOptions>> GetFenvalorDefaultPartFeatures(XmlDocument doc, bool checkIsValid = true)
        {
            try
            {
                List<List<PartOptions>> opl = new();
                Fenvalor.ProductData pd = new();

                var pdt = pd.GetProductDetails(doc);
                if (pdt != null)
                {
                    if (pdt.IsSmartToolsOnly == true)
                    {
                        if (checkIsValid)
                            mfgInfo.PartInformation.Note = CatalogReaderControl.FenvalorSmartTools;
                        return null;
                    }
                }

                Fenvalor.FeatureList fl = pd.GetFeatureList(doc, checkIsValid);
                if (fl == null)
                    return null;
                foreach (var fx in fl.Features)
                {
                    List<PartOptions> pol = new();

                    foreach (var fv in fx.FeatureValues)
                    {
                        PartOptions o = new();
                        o.Code = fv.Code;
                        o.Description = fv.Name;
                        o.SwatchData.ImageName = "";
                        if (fv.ChargeData != null)
                            o.Price = fv.ChargeData.Total;
                        o.OptionGroup = fx.Code;
                        o.Prompt = fx.Name;
                        pol.Add(o);
                    }

                    opl.Add(pol);
                }
                return opl;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems GetFenvalorDefaultPartFeatures. " + ex.ToString(), null, true, "Error");
                return null;
            }
        }

        /// <summary>
        ///  Fenvalor only ...
        /// </summary>
        private List<PartOptions> CollectFenvalorNextOptionList(String in_ProcessResultFile,
            List<String> lstOriginalOptionGroup)
        {
            try
            {
                XmlDocument doc2 = new XmlDocument();
                doc2.Load(in_ProcessResultFile);

                Fenvalor.ProductData pd = new();

                Fenvalor.FeatureList fl = pd.GetFeatureList(doc2);

                if (fl != null)
                {
                    foreach (var fx in fl.Features)
                    {
                        // Is the option already processed ?, if so skip and continue to seek next one
                        bool processed = false;
                        foreach (string myGroup in lstOriginalOptionGroup)
                        {
                            if (myGroup == fx.Code)
                            {
                                processed = true;
                                break;
                            }
                        }
                        if (processed)
                            continue;

                        List<PartOptions> returnList = new();

                        foreach (var fv in fx.FeatureValues)
                        {
                            PartOptions o = new();
                            o.Code = fv.Code;
                            o.Description = fv.Name;
                            o.SwatchData.ImageName = "";
                            if (fv.ChargeData != null)
                                o.Price = fv.ChargeData.Total;
                            o.OptionGroup = fx.Code;
                            o.Prompt = fx.Name;
                            returnList.Add(o);
                        }

                        return returnList;
                    }
                }

                // No more options - product completed, assume that no other option processed successfully
                mfgInfo.PartInformation.OptionsComplete = SetFenvalorProductCompleteStatus() ? 1 : 0;

                // Update pricing ...
                if (mfgInfo.PartInformation.OptionsComplete == 1)
                    UpdateUpcharges(-1);
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems collecting next option list. " + ex.ToString(), null, true, "Error");
            }
            return null;
        }

        public string ProcessEndPoint(string in_inputProcessFile, string in_outputResultFile)
        {
            try
            {
                UseWaitCursor = true;
                Cursor = Cursors.WaitCursor;
                string controlResult = Fenvalor.FenvalorCatalogServices.PostSpecProcess(Fenvalor.FenvalorCatalogServices.PCE, "/specification/process",
                    in_inputProcessFile, in_outputResultFile);
                Cursor = Cursors.Default;
                UseWaitCursor = false;
                return controlResult;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                UseWaitCursor = false;
                Global.logger.Error("Problems ProcessEndPoint. " + ex.ToString(), null, true, "Error");
                return null;
            }
        }

        public string ProcessValidateEndPoint(string in_inputProcessFile, string in_outputResultFile)
        {
            try
            {
                UseWaitCursor = true;
                Cursor = Cursors.WaitCursor;
                string controlResult = Fenvalor.FenvalorCatalogServices.PostSpecProcess(Fenvalor.FenvalorCatalogServices.PCE, "/specification/validate",
                    in_inputProcessFile, in_outputResultFile);
                Cursor = Cursors.Default;
                UseWaitCursor = false;
                return controlResult;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                Global.logger.Error("Problems ProcessEndPoint. " + ex.ToString(), null, true, "Error");
                return null;
            }
        }

        private bool LookupOptionInStandardOptionTable(ManufactureInformation in_mfgInformation, PartOptions in_partOption)
        {
            bool retVal = false;
            try
            {
                List<PartOptions> availPartOptions = new List<PartOptions>();
                availPartOptions.Add(in_partOption);
                List<PartOptions> retList = LookupOptionInStandardOptionTable(in_mfgInformation, availPartOptions);
                if (retList.Count > 0) retVal = true;
                return retVal;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems looking up option in standard options table. " + ex.ToString(), null, true, "Error");
                return retVal;
            }
        }

        private List<PartOptions> LookupOptionInStandardOptionTable(ManufactureInformation in_mfgInformation, List<PartOptions> availPartOptions)
        {
            List<PartOptions> selectedPartOptions = null;
            List<StandardOptionsTable> candidates = new List<StandardOptionsTable>();
            bool fdebugPrint = false;
            try
            {
                // Load up criteria list ...
                for (int i = 0; i < availPartOptions.Count; i++)
                {
                    StandardOptionsTable sot = new StandardOptionsTable();
                    sot.PartNumber = in_mfgInformation.PartInformation.Name;
                    sot.EnterpriseCode = in_mfgInformation.Code;
                    sot.Tag1 = in_mfgInformation.TagInformation.Tag1;
                    sot.Tag2 = in_mfgInformation.TagInformation.Tag2;
                    sot.Tag3 = in_mfgInformation.TagInformation.Tag3;
                    sot.Tag4 = in_mfgInformation.TagInformation.Tag4;
                    sot.Tag5 = in_mfgInformation.TagInformation.Tag5;
                    sot.CatalogCode = in_mfgInformation.CatalogInfo.Code;
                    sot.OptionCode = availPartOptions[i].Code;
                    sot.OptionDescription = availPartOptions[i].Description;
                    sot.ObjectData = availPartOptions[i];
                    candidates.Add(sot);
                }

                List<StandardOptionsTable> results = theApplication.m_standardOptionsDataForm.LookupByCriteria(candidates, theApplication.StandardOptionsDataTable, "");
                selectedPartOptions = new List<PartOptions>();

                if (results.Count == 1)
                {
                    selectedPartOptions.Add((PartOptions)results[0].ObjectData);
                }
                else
                {
                    for (int i = 0; i < results.Count; i++)
                    {
                        string debugPrintLine = "";

                        string l = string.Format("Code: {0}  Description: {1} ", results[i].OptionCode, results[i].OptionDescription);
                        debugPrintLine += l + " : ";
                        Global.logger.Info("Found more than one match for standard option. User selection required: " + debugPrintLine);
                        selectedPartOptions.Add((PartOptions)results[i].ObjectData);
                    }
                }
                return selectedPartOptions;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems looking up option in standard options table. " + ex.ToString(), null, true, "Error");
                return selectedPartOptions;
            }
        }

        private void ApplyMaterialForOption(int index)
        {
            if (index < 0 || index >= selectedOptiondataGridView.Rows.Count)
            {
                Global.logger.Warn($"ApplyMaterialForOption: index {index} is out of range (Rows.Count={selectedOptiondataGridView.Rows.Count}).");
                return;
            }
            if (selectedOptiondataGridView.Rows[index].Tag == null)
            {
                Global.logger.Warn($"ApplyMaterialForOption: Row[{index}].Tag is null. Cannot apply material.");
                return;
            }
            PartOptions po = (PartOptions)selectedOptiondataGridView.Rows[index].Tag;

            try
            {
                List<string> layers = new List<string>();
                layers.AddRange(po.Layer.Split('|'));

                List<string> stWorkMaterials = new List<string>();

                // L:Layer, M:Material
                //  Apply previously saved layer and material ...
                if (LayerAndMaterialStack.Count != 0)
                {
                    if ((po.Material != "") && (po.Layer == ""))
                    {
                        po.Layer = (string)LayerAndMaterialStack.Pop();
                        layers = new List<string>(po.Layer.Split('|'));
                    }
                }

                if ((po.Layer != "") && (po.Material != ""))
                {
                    string[] materials = Utilities.GetMaterials(mfgInfo.ID, po.Material);
                    if ((materials.Length > 0) && (layers.Count() > 0))
                    {
                        Global.logger.Info("Layer count:    " + layers.Count.ToString());
                        Global.logger.Info("Material count: " + stWorkMaterials.Count.ToString());

                        int currentMatIndex = 0;
                        foreach (var layer in layers)
                        {
                            if (materials.Length == 1)
                            {
                                stWorkMaterials.Add(materials[0]);
                            }
                            else
                            {
                                if (materials.Length > currentMatIndex)
                                {
                                    stWorkMaterials.Add(materials[currentMatIndex]);
                                }
                                else
                                {
                                    stWorkMaterials.Add(materials[materials.Length - 1]);
                                }
                                currentMatIndex++;
                            }
                        }

                        ReportOptionLayersAndMaterials(layers, stWorkMaterials);
                        if (Debugger.IsAttached)
                        {
                            ReportDXFLayers();
                        }

                        Cursor.Current = Cursors.WaitCursor;
                        Global.logger.Info("Applying option layer information ... ", false);

                        // Assign rotation values for each layer so the preview matches catalogue orientation.
                        // Build a layer->rotation map from the catalogue.
                        var dtRotations = theApplication.catalogs.GetMaterialRotationData(mfgInfo.PartInformation.CatalogId, mfgInfo.PartInformation.Drawing3D);
                        var rotLookup = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                        foreach (DataRow row in dtRotations.Rows)
                        {
                            string rLayer = row["LAYER"] != DBNull.Value ? row["LAYER"].ToString().Trim() : string.Empty;
                            int rRot = row["ROTATE"] != DBNull.Value ? Convert.ToInt32(row["ROTATE"]) : 0;
                            if (!string.IsNullOrEmpty(rLayer))
                                rotLookup[rLayer] = rRot;
                        }

                        // Align rotation values with layers index-for-index
                        List<string> rotationStrings = new List<string>();
                        foreach (string layerName in layers)
                        {
                            string cleanLayer = layerName?.Trim() ?? string.Empty;
                            int rotVal = 0;
                            if (!string.IsNullOrEmpty(cleanLayer) && rotLookup.TryGetValue(cleanLayer, out int r))
                                rotVal = r;
                            rotationStrings.Add(rotVal.ToString());
                        }
                        po.MaterialRotation = string.Join("|", rotationStrings);
                        selectedOptiondataGridView.Rows[index].Tag = po;

                        Global.logger.Info("Computed MaterialRotation string: " + po.MaterialRotation);

                        // One material entry per layer: materials[i] / layers[i] / rotations[i].
                        var materialsList = new List<PartPreviewMaterial>();
                        int pairCount = Math.Min(stWorkMaterials.Count, Math.Min(layers.Count, rotationStrings.Count));
                        for (int i = 0; i < pairCount; i++)
                        {
                            var m = new PartPreviewMaterial();
                            m.FilePath      = stWorkMaterials[i];
                            m.LayerName     = layers[i];
                            m.RotationAngle = (float)Convert.ToDouble(rotationStrings[i]);
                            if (m.RotationAngle != 0.0f)
                            {
                                Global.logger.Info("Rotation applied for layer: " + m.LayerName + " rotation angle: " + m.RotationAngle.ToString());
                            }
                            materialsList.Add(m);
                        }
                        optionsPartPreviewControl.SetMaterial(materialsList);
                        Global.logger.Info("Finished applying option material.");
                        Cursor.Current = Cursors.Default;
                    }
                    else
                    {
                        Global.logger.Warn("Option Level material/layer: ");
                        Global.logger.Warn("Missing material: " + po.Material + " : " + po.OptionGroup + " : " + po.SubOption + " : " + po.OptionID.ToString());
                    }
                }
                else
                {
                    // Place layer on stack and attempt to find a matching material afterwards
                    if ((po.Layer != "") && (po.Material == ""))
                    {
                        LayerAndMaterialStack.Push(po.Layer);
                    }
                    else
                    {
                        Global.logger.Info("Applying swatch instead if available.");
                        // Lastly - check for any swatch data, if available use accordingly
                        if (po.SwatchData.FilePath == "")
                            return;
                        stWorkMaterials.Add(po.SwatchData.FilePath);
                        optionsPartPreviewControl.SetMaterial(layers.ToArray(), stWorkMaterials.ToArray());
                        Global.logger.Info("Finished applying option swatch.");
                    }
                }
            }
            catch (Exception ex)
            {
                Global.logger.Warn("Problems applying material or swatch information to part previewer. " + ex.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
