using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


using C1.Win.Command;
using C1.Win.Ribbon;
using NLog;
using Fenvalor;
using static EnterpriseManagerControl.v8.Utilities;


namespace EnterpriseManagerControl.v8
{   public partial class CatalogReaderControl : UserControl
    {
        public void CreateInputProcessFile(ManufactureInformation in_mfgInfo, string outputxmlfile, bool writeFeatures = true)
        {          
            ProductData productData = new ProductData();

            // set in ProductData ...
            productData.ProductCode = in_mfgInfo.PartInformation.Name;
            productData.VendorCode = in_mfgInfo.Code;
            productData.CatalogType = "OCD";

            productData.CatalogCode = in_mfgInfo.CatalogInfo.Code;
            productData.CatalogVersion = in_mfgInfo.CatalogInfo.Version;

            productData.Currency = catalogs.GetCurrencyValue(in_mfgInfo.CatalogInfo.ID, in_mfgInfo.PartInformation.PriceZone);

            productData.Language = "en";
            productData.PriceList = (int)in_mfgInfo.PartInformation.PriceList;

            // set in ProductDetails ...
            ProductDetails productDetail = new ProductDetails();
            productDetail.ProductCode = in_mfgInfo.PartInformation.Name;
            productDetail.CatalogInfo.VendorCode = in_mfgInfo.Code;
            productDetail.CatalogInfo.Type = "OCD";

            productDetail.CatalogInfo.Code = in_mfgInfo.CatalogInfo.Code;
            productDetail.CatalogInfo.Version = in_mfgInfo.CatalogInfo.Version;

            HeaderData headerData = new HeaderData();
            headerData.Currency = productData.Currency;
            headerData.Language = productData.Language;
            headerData.PriceList = productData.PriceList;
            headerData.PriceDate = DateTime.Now.ToString("yyyy-MM-dd");

            XMLProcessor xmlProcessor = new XMLProcessor(outputxmlfile);
            xmlProcessor.WriteStartDocument("Specification");
            xmlProcessor.WriteHeaderData(headerData);
            xmlProcessor.WriteProductDetails(productDetail);

            // only push the features if requested and the product has features
            if (writeFeatures && in_mfgInfo.PartInformation.PartOptions.Count > 0)
            {
                xmlProcessor.WriteStartElement("FeatureList");

                for (int i = 0; i < in_mfgInfo.PartInformation.PartOptions.Count; i++)
                {
                    PartOptions part = in_mfgInfo.PartInformation.PartOptions[i];
                    xmlProcessor.WriteFeatureValue(part.OptionGroup, part.Code);
                }

                xmlProcessor.WriteEndElement();
            }

            xmlProcessor.WriteEndDocument();
            xmlProcessor.Close();
        }

        public Dictionary<String, String> GetPartFeatureGroups(XmlDocument doc)
        {
            try
            {
                Dictionary<String, String> prompts = new Dictionary<string, string>();

                ProductData productData = new ProductData();
                FeatureList resultFeatures = productData.GetFeatureList(doc, true);  // setting featureCodeOnly to true returns code of features

                foreach (var fmember in resultFeatures.Features)
                {
                    prompts.Add(fmember.Code, fmember.Name);
                }

                return prompts;
            }
            catch (Exception fex)
            {
                Global.logger.Error("Problems GetPartFeatureGroups. " + fex.ToString(), null);
                return null;
            }
        }

        public List<String> GetPartFeatureGroupsList(XmlDocument doc)
        {
            try
            {
                Dictionary<String, String> prompts = GetPartFeatureGroups(doc);

                List<String> groups = new List<String>();
                foreach (var group in prompts) 
                {
                    groups.Add( group.Value );
                }

                return groups;
            }
            catch (Exception fex)
            {
                Global.logger.Error("Problems GetPartFeatureGroups. " + fex.ToString(), null);
                return null;
            }
        }

        public XmlDocument getFenvalorXMLDocment(String in_fileName)
        {
            try
            {
                XmlDocument productFeatureFileDoc = new XmlDocument();
                if (!String.IsNullOrEmpty(in_fileName) && File.Exists(in_fileName))
                {
                    productFeatureFileDoc.Load(in_fileName);
                }

                return productFeatureFileDoc;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems getFenvalorXMLDocment. " + ex.ToString(), null);
                return null;
            }
        }

        public string GetFenvalorOptionPrompt( string currentFeatureGroup, List<PartOptions> in_Options)
        {
            if (in_Options == null) return null;

            try
            {
                foreach (PartOptions po in in_Options)
                {
                    if (po.Prompt == currentFeatureGroup)
                    {
                        return po.Prompt;
                    }
                }
            }
            catch (Exception fex)
            {
                Global.logger.Error("Problems GetFenvalorOptionPrompt. " + fex.ToString(), null);
            }

            return null;
        }

        public List<PartOptions> GetFenvalorPartFeatures(XmlDocument doc, string currentFeatureGroup)  
        {
            try
            {
                ProductData productData = new ProductData();
                FeatureList resultFeatures = productData.GetFeatureList(doc, true);  // setting featureCodeOnly to true returns code of features

                foreach (Feature f in resultFeatures.Features)
                {
                    if (currentFeatureGroup == f.Name)
                    {
                        List<PartOptions> partFeatures = new List<PartOptions>();
                        foreach (FeatureValue fv in f.FeatureValues)
                        {
                            PartOptions po = new PartOptions();
                            po.Code = fv.Code;
                            po.Description = fv.Name;
                            if (fv.ChargeData != null) po.Price = fv.ChargeData.Total;
                            po.OptionGroup = f.Code;
                            po.Prompt = f.Name;
                            partFeatures.Add(po);
                        }

                        return partFeatures;
                    }
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems GetPartOptions. " + ex.ToString(), null);
                return null;
            }

            return null;
        }

        PartInformation CheckForFunctionalOptionsOnPart(ManufactureInformation in_mfg)
        {
            PartInformation part = null;

            try
            {
                // lets test a database query for over-written function assisted pricing ... there is a bit more to this ...  6/7/2016 *** 
                List<PartInformation> parts = catalogs.GetPartDetailInformationList(1, in_mfg.PartInformation.Name, 
                        in_mfg.PartInformation.ID, in_mfg.PartInformation.CatalogId);

                part = new PartInformation(parts[0]);

                // continue if we have more that one record returned ...

                if (parts.Count > 1)
                {
                    FunctionOptionSelectionForm functionOptionSelectionForm = new FunctionOptionSelectionForm();

                    Dictionary<string, PartInformation> aFO = new Dictionary<string, PartInformation>();

                    for(int partCount = 0; partCount < parts.Count; partCount++)
                    {
                        if (!aFO.ContainsKey(parts[partCount].PON)) aFO.Add(parts[partCount].PON, parts[partCount]);
                    }

                    // if there is more than one record ... we prompt here with the funciton assisted alternate pricing ....
                    functionOptionSelectionForm.listBoxFunctionItems.DataSource = new System.Windows.Forms.BindingSource(aFO, null); ;
                    functionOptionSelectionForm.listBoxFunctionItems.ValueMember = "Value";
                    functionOptionSelectionForm.listBoxFunctionItems.DisplayMember = "Key";

                    DialogResult dr = functionOptionSelectionForm.ShowDialog();      // use as dialog ...
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        string pon = functionOptionSelectionForm.SelectedItem;
                        KeyValuePair<string, PartInformation> item = functionOptionSelectionForm.SelectedItemObject;
                        part = new PartInformation(item.Value);
                    }
                }

                return part;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems checking for functional options on part. " + ex.ToString(), null);
                return part;
            }
        }

        public int GetCatalogDefaultPriceZone(ulong in_CatalogId)
        {
            // default PriceZone is ONE ... 
            int priceZone = 1;
            try
            {
                if (ExtendedCatalogInfoDictionary.ContainsKey(in_CatalogId.ToString()))
                    priceZone = ExtendedCatalogInfoDictionary[in_CatalogId.ToString()].DefaultZone;

                return priceZone;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with getting default catalog price zone. " + ex.ToString(), null);
                return priceZone;
            }
        }

        private bool isZoneInRange(ulong in_CatalogId, int in_PriceZone)
        {
            bool inRange = false;
            int imaxZone = 1;

            try
            {
                if (ExtendedCatalogInfoDictionary.ContainsKey(in_CatalogId.ToString()))
                {
                    imaxZone = ExtendedCatalogInfoDictionary[in_CatalogId.ToString()].ValidZones;
                    inRange = Enumerable.Range(1, imaxZone).Contains(in_PriceZone);
                }

                return inRange;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with determining valid price zone. " + ex.ToString(), null);
                return inRange;
            }
        }

        private bool IsCatalogCurrent(ulong in_CatalogId)
        {
            bool current = false;
            try
            {
                if (ExtendedCatalogInfoDictionary.ContainsKey(in_CatalogId.ToString()))
                    current = ExtendedCatalogInfoDictionary[in_CatalogId.ToString()].IsCurrent;

                return current;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with getting default catalog price zone. " + ex.ToString(), null);
                return current;
            }
        }
       
        public ManufactureInformation MakeCopyOf(ManufactureInformation in_mfg)
        {
            ManufactureInformation mfg = new ManufactureInformation();
            try
            {
                mfg.ID = in_mfg.ID;
                mfg.Code = in_mfg.Code;
                mfg.ErrorInformation = new ErrorInformation(in_mfg.ErrorInformation.Code,in_mfg.ErrorInformation.Message);
                mfg.Name = in_mfg.Name;
                mfg.SwatchCollection = in_mfg.SwatchCollection;
                mfg.CatalogInfo = new CatalogInformation(in_mfg.CatalogInfo);
                mfg.PartInformation = new PartInformation(in_mfg.PartInformation);
                mfg.TagInformation = new TagInformation(in_mfg.TagInformation);

                List<PartOptions> options = CollectOptionsFromPart(in_mfg);
                mfg.PartInformation.PartOptions = options;

                mfg.PartInformation.PriceZone = in_mfg.PartInformation.PriceZone;
                mfg.PartInformation.PriceZoneDescription = in_mfg.PartInformation.PriceZoneDescription;

                //  if we call back to an application we need to know if the application accepts layer and material information or not
                if (CallingApplication == CallingApplicationEnum.Configura)
                    mfg.LayerandMaterialInformation = in_mfg.LayerandMaterialInformation;

                return mfg;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with generating a copy of MFG information. " + ex.ToString(), null);
                return mfg;
            }
        }

        private void CollectPartOptionAndPriceLineInfo(ManufactureInformation from_MfgInformation, ref ManufactureInformation to_MfgInformation)
        {
            try
            {            
                to_MfgInformation.PartInformation.PartOptions = CollectOptionsFromPart(from_MfgInformation);
                to_MfgInformation.PartInformation.PriceLine = from_MfgInformation.PartInformation.PriceLine;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with collecting additional part information. " + ex.ToString(), null);
            }
        }

        private List<PartOptions> CollectOptionsFromPart(ManufactureInformation in_mfg)
        {
            List<PartOptions> options = new List<PartOptions>();
            for (int count = 0; count < in_mfg.PartInformation.PartOptions.Count; count++)
            {
                PartOptions po = in_mfg.PartInformation.PartOptions[count];

                PartOptions optionCopy = null;
                if (CallingApplication == CallingApplicationEnum.Configura)
                {
                    optionCopy = new PartOptions(po);
                }
                else
                {
                    optionCopy = new PartOptions();
                    optionCopy.CatId = po.CatId;
                    optionCopy.Code = po.Code;
                    optionCopy.Description = po.Description;
                    optionCopy.Layer = po.Layer;
                    optionCopy.Material = po.Material;
                    optionCopy.OptionGroup = po.OptionGroup;
                    optionCopy.OptionID = po.OptionID;
                    optionCopy.Price = po.Price;
                    optionCopy.Prompt = po.Prompt;
                    optionCopy.SubOption = po.SubOption;
                    optionCopy.SwatchData = po.SwatchData;
                    optionCopy.UserEnteredText = po.UserEnteredText;
                }

                options.Add(optionCopy);
            }

            return options;
        }

        private void MapEnterpriseInformation(ref ManufactureInformation in_mfgInfo, Enterprise in_EntClass)
        {
            if (in_mfgInfo == null || in_EntClass == null) return;

            in_mfgInfo.Code = in_EntClass.Code;
            in_mfgInfo.ID = in_EntClass.ID;
            in_mfgInfo.Name = in_EntClass.Name;
        }

        private void MapEnterpriseInformation(ref ManufactureInformation in_mfgInfo, bool initialize = true)
        {
            in_mfgInfo.Code = "";
            in_mfgInfo.ID = 0;
            in_mfgInfo.Name = "";
        }

        private void MapCatalogInformation(ref ManufactureInformation in_mfgInfo, Catalog in_catInfo)
        {
            if (in_mfgInfo == null || in_catInfo == null) return;

            // places catalog info into structure for processing later ....
            in_mfgInfo.CatalogInfo.ID = in_catInfo.ID;
            in_mfgInfo.CatalogInfo.Code = in_catInfo.Code;
            in_mfgInfo.CatalogInfo.Description = in_catInfo.CatDesc_Description;
            in_mfgInfo.CatalogInfo.Name = in_catInfo.Name;
            in_mfgInfo.CatalogInfo.Manufacturer = in_mfgInfo.Name;
            in_mfgInfo.CatalogInfo.StartDate = in_catInfo.StartDate;
            in_mfgInfo.CatalogInfo.EndDate = in_catInfo.EndDate;
            in_mfgInfo.CatalogInfo.Version = in_catInfo.Version;
            in_mfgInfo.CatalogInfo.Notes = in_catInfo.Notes;
        }

        private ManufactureInformation CopyToManufactureInformation(Enterprise in_EntClass)
        {
            ManufactureInformation mfgInfo = new ManufactureInformation();
            MapEnterpriseInformation(ref mfgInfo, in_EntClass);
            return mfgInfo;
        }

        private ManufactureInformation CopyToCatalogInformation(ManufactureInformation in_mfgInfo, Catalog in_CatClass)
        {
            ManufactureInformation mfgInfo = new ManufactureInformation();

            mfgInfo.ID = in_mfgInfo.ID;
            mfgInfo.Code = in_mfgInfo.Code;
            mfgInfo.Name = in_mfgInfo.Name;

            mfgInfo.CatalogInfo.CatType = in_mfgInfo.CatalogInfo.CatType;
                         
            // this is for setup for catalogs ...
            MapCatalogInformation(ref mfgInfo, in_CatClass);
            return mfgInfo;
        }

        private static int Get2D3DStatus(PartInformation partInformation)
        {
            int status2D3D = 1;  // NoImages = 1, TwoDNoThreeD = 3, ThreeDNoTwoD = 4, TwoDAndThreeD = 5
            if (partInformation.Drawing2D != "" && partInformation.Drawing2D != "NOGRA" &&
                partInformation.Drawing3D != "" && partInformation.Drawing3D != "NOGRA")
            {
                status2D3D = 5;
                return status2D3D;
            }
            else if (partInformation.Drawing2D != "" && partInformation.Drawing2D != "NOGRA")
            {
                // then it has 2D but no 3D ...
                status2D3D = 3;
                return status2D3D;
            }
            else if (partInformation.Drawing3D != "" && partInformation.Drawing3D != "NOGRA")
            {
                // then it has 3D but no 2D ...
                status2D3D = 4;
                return status2D3D;
            }
            else
                return status2D3D;
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void delayTimer_Tick(object sender, EventArgs e)
        {
            delayTimer.Stop();

            if (partSearchBox.Text.Length < 3)
            {
                // clear list if empty ...
                if (partSearchBox.Text == "") partlistView.Items.Clear();
                return;
            }

            try
            {
                String search = partSearchBox.Text;
                search = search.Replace("'", "");

                Cursor.Current = Cursors.WaitCursor;

                String cIds = String.Join(",", m_catalogIds);

                DataTable partSearchTable = new DataTable();
                // convert to process a numeric string ...
                if (partNumberToolStripMenuItem.Checked)
                {
                    ManufactureInformation mfgPriceInfo = new ManufactureInformation();
                    mfgPriceInfo.Code = "";
                    mfgPriceInfo.CatalogInfo.Code = "";
                    mfgPriceInfo.CatalogInfo.Version = "";
                    mfgPriceInfo.PartInformation.Name = search;
                    mfgPriceInfo.PartInformation.Description = "";
                    mfgPriceInfo.PartInformation.Quantity = 0.0;

                    partSearchTable = catalogs.SearchForParts(mfgPriceInfo, cIds, false, false, true);  // search using "Like"
                }
                else if (partDescriptionToolStripMenuItem.Checked)
                {
                    ManufactureInformation mfgPriceInfo = new ManufactureInformation();
                    mfgPriceInfo.Code = "";
                    mfgPriceInfo.CatalogInfo.Code = "";
                    mfgPriceInfo.CatalogInfo.Version = "";
                    mfgPriceInfo.PartInformation.Name = "";
                    mfgPriceInfo.PartInformation.Description = search;
                    mfgPriceInfo.PartInformation.Quantity = 0.0;

                    partSearchTable = catalogs.SearchForParts(mfgPriceInfo, cIds, true, false, false); // search using "Like"
                }

                partlistView.Items.Clear();
                if (partSearchTable.Rows.Count > 0)
                {
                    // show control?
                    if (!partlistView.IsAccessible)
                    {
                        partlistView.Visible = true;
                    }

                    foreach (DataRow row in partSearchTable.Rows)
                    {
                        ManufactureInformation mfgInfo = new ManufactureInformation();
                        mfgInfo = catalogs.ConvertToMfgInformation(row);

                        CatalogInformation catInfo = new CatalogInformation();
                        catInfo = catalogs.ConvertToCatalogInformation(row);

                        PartInformation partInfo = new PartInformation();
                        partInfo = catalogs.ConvertToPartInformation(row);
                        
                        mfgInfo.CatalogInfo = catInfo;
                        mfgInfo.PartInformation = partInfo;

                        ListViewItem lstItem = new ListViewItem(new string[] 
                        {  
                            mfgInfo.PartInformation.Name,
                            mfgInfo.PartInformation.Description,
                            mfgInfo.Name,
                            mfgInfo.CatalogInfo.Code,
                            mfgInfo.ID.ToString(),
                            mfgInfo.CatalogInfo.ID.ToString(),
                            mfgInfo.PartInformation.ID.ToString(),
                            mfgInfo.CatalogInfo.Version                           
                        });
                        lstItem.ToolTipText = lstItem.SubItems[0].Text + " : " + lstItem.SubItems[1].Text + " : " + lstItem.SubItems[2].Text + " : " + lstItem.SubItems[3].Text;

                        lstItem.Tag = mfgInfo;
                        partlistView.Items.Add(lstItem);
                    }
                    AdjustPartListView();
                    toolStripStatusLabel1.Text = "Results: " + partSearchTable.Rows.Count.ToString();

                }
                else
                {
                    toolStripStatusLabel1.Text = "No Results: " + search + " .";
                    partlistView.Items.Clear();
                }
                Cursor.Current = Cursors.Default;

            }
            catch (SystemException sysex)
            {
                // could throw an exception if the sort order updates during search ... best to avoid these exceptions
                MessageBox.Show("Exception occurred." + sysex.ToString());
            }

        }

        public ulong GetCatalogID(String catalogCode)
        {
            foreach (var entry in ActiveCatalogs)
            {
                if (entry.Value.Code == catalogCode)
                {
                    return entry.Value.ID;
                }
            }
            return 0;
        }

        public bool IsActive(Catalog catalog)
        {
            String key = GetCatalogKey(catalog);
            return ActiveCatalogs.ContainsKey(key);
        }

        public bool SearchForParts(ManufactureInformation in_MfgInformation, bool processPartOptions = true)
        {
            bool searchSuccessfull = false;

            try
            {
                //Check for an updated catalog list
                bool areCatalogsEqual = Utilities.CompareTime(m_ActiveCatalogsFileLastWritetime, Utilities.GetActiveCatalogsFileLastWriteTime());

                if (!areCatalogsEqual)
                {
                    if (m_UseActiveCatalogFileWatcher)
                    {
                        Global.logger.Info("Active catalog changes detected during search. Refresh is now pending.");
                        QueueActiveCatalogRefresh("SearchForParts active catalog timestamp changed");
                    }
                    else
                    {
                        Global.logger.Info("Re-reading active catalog information due to modifications.");
                        CollectActiveMfgInformation();
                    }
                }

                String cIds = String.Join(",", m_catalogIds);

                DataTable partSearchTable = new DataTable();

                // convert to process a numeric string ...
                if (partNumberToolStripMenuItem.Checked)
                {
                    partSearchTable = catalogs.SearchForParts(in_MfgInformation, cIds, true, false, false);
                }
                else if (partDescriptionToolStripMenuItem.Checked)
                {
                    partSearchTable = catalogs.SearchForParts(in_MfgInformation, cIds, true, false, false);
                }

                PartSearchSelectionForm partSearchForm = new PartSearchSelectionForm(this);
                partSearchForm.Datasource = partSearchTable;
                partSearchForm.PartNameLabel = in_MfgInformation.PartInformation.Name;

                if (partSearchTable.Rows.Count > 1)
                {
                    DialogResult dr = partSearchForm.ShowDialog();
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        // just get ID information straight away ... we may not need to find the part ...
                        ManufactureInformation mfgInfo = partSearchForm.PartSelected;

                        mfgInfo.PartInformation.Quantity = in_MfgInformation.PartInformation.Quantity;

                        // collect and store the part options and the pricing ...
                        CollectPartOptionAndPriceLineInfo(in_MfgInformation, ref mfgInfo);

                        // we will have to force the proper part record ... orrr NOT because the database will change and we get a bad part record ...
                        ProcessSelectedPart(mfgInfo, processPartOptions);

                        // successfull ...
                        searchSuccessfull = true;
                    }
                }
                else if (partSearchTable.Rows.Count == 1)
                {
                    //  this should not execute for price webservice requests btw: we have processed via our call to the catalogmanager ... false switch eliminates processing ... -9/15/2016
                    partSearchForm.InitializeDataSourceWithResults();
                    partSearchForm.ProcessOnlyPart();

                    ManufactureInformation mfgInfo = partSearchForm.PartSelected;

                    // carry over quantity ...
                    mfgInfo.PartInformation.Quantity = in_MfgInformation.PartInformation.Quantity;
                    
                    // collect and store the part options and the pricing ...
                    CollectPartOptionAndPriceLineInfo(in_MfgInformation, ref mfgInfo);

                    // we will have to force the proper part record ... orrr NOT because the database will change and we get a bad part record ...
                    ProcessSelectedPart(mfgInfo, processPartOptions);

                    // succesfull ...
                    searchSuccessfull = true;
                }
                else if (partSearchTable.Rows.Count == 0)
                {
                    // nothing found .... inform the calling application ...

                    ManufactureInformation mi = new ManufactureInformation();
                    mi = MakeCopyOf(in_MfgInformation);

                    // indicate search for part is not succesfull ...
                    Global.logger.Info("Sending notification of export to calling application. ");
                    mi.ErrorInformation = new ErrorInformation("ERROR: ", "No results for search operation.");
                    Global.logger.Info(mi.ErrorInformation.Message);
                    NotifyCallingApplication(mi);  // get this straight to Configura Client

                    searchSuccessfull = false;
                }
                return searchSuccessfull;

            }
            catch (Exception ex)
            {
                Global.logger.Error("Error searching for parts ... " + ex.ToString(), null);
                return searchSuccessfull;
            }
        }

        private void partSearchBox_TextChanged(object sender, EventArgs e)
        {
            delayTimer.Stop();
            delayTimer.Start();
        }

        private void AdjustPartListView()
        {
            // nearly forgot about word wrapping feature and this needed adjustment ...
            partlistView.Columns[3].Width = -2;

            return;
        }

        private void filtercomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Fixes app crash when it's called inside a spawned thread ...
            if (EnterpriseTreeView.InvokeRequired)
            {
                EnterpriseTreeView.Invoke(new MethodInvoker(delegate { filtercomboBox_SelectedIndexChanged(sender, e); }));
            }
            else
            {
                try
                {
                    SortedList<String, Enterprise> entsToDisplay = new SortedList<String, Enterprise>();
                    Enterprise selectedEnterprise = null;

                    if (filterManufacturerComboBox.Text == AllMfgSelectionPick)
                    {
                        entsToDisplay = ActiveEnterprises;
                    }
                    else
                    {
                        entsToDisplay.Add(filterManufacturerComboBox.Text, ActiveEnterprises[filterManufacturerComboBox.Text]);
                        selectedEnterprise = ActiveEnterprises[filterManufacturerComboBox.Text];
                        mfgInfo.ID = selectedEnterprise.ID;
                        mfgInfo.Code = selectedEnterprise.Code;
                        mfgInfo.Name = selectedEnterprise.Name;
                    }

                    Global.logger.Info("Processing data for Manufacturer: " + filterManufacturerComboBox.Text + " ... ");
                    Cursor.Current = Cursors.WaitCursor;

                    EnterpriseTreeView.Nodes.Clear();

                    Stopwatch sw = new Stopwatch();
                    TreeNode node = null;
                    foreach (KeyValuePair<String, Enterprise> attribute in entsToDisplay)
                    {
                        String catObjectName = attribute.Value.Name;
                        Enterprise ent = attribute.Value;
                        node = EnterpriseTreeView.Nodes.Add(ent.Code, catObjectName);

                        // store the enterprise in the tag ... for use in processing catalogs ...
                        ManufactureInformation copyEnterpriseMFGInfo = new ManufactureInformation();
                        copyEnterpriseMFGInfo = CopyToManufactureInformation(ent);
                        node.Tag = copyEnterpriseMFGInfo;

                        Global.logger.Info("Processing Enterprise: " + catObjectName);


                        // VERY IMPORTANT NOTES ... (1) INCLUDES CATALOGS NOT CURRENT ... (2) TICK IS SET IF CURRENT

                        // collect the catalog by enterprise here ... 
                        sw.Start();

                        // only check for effective catalogs ...
                        List<Catalog> catList = catalogs.GetCatalogs(ent.ID, m_catalogIds);
                        sw.Stop();
                        TimeSpan ts1 = sw.Elapsed;
                        String elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts1.Hours, ts1.Minutes, ts1.Seconds, ts1.Milliseconds / 10);
                        Global.logger.Info("Elasped time for Enterprise ID: " + ent.ID + " catalogs query: " + elapsedTime + " count = " + catList.Count);
                        
                        // populate the list of catalogs for this enterprise ... no comparison checks are done here ...
                        sw.Start();
                        if (catList.Count > 0)
                        {
                            foreach (Catalog cat in catList)
                            {
                                TreeNode catNode;
                                catNode = node.Nodes.Add(cat.Code, DisplayNameForCatalog(cat));

                                // set this to a catalog object for catalog binding ... at least to start to work more on this ...
                                copyEnterpriseMFGInfo = CopyToCatalogInformation(CopyToManufactureInformation(ent), cat);

                                // check for setup for Fenvalor ... or for any other variations that my require a separate treatment here
                                bool catalogSetupCompleted = SetupForFenvalorCatalogs(ref copyEnterpriseMFGInfo, cat.ID);

                                // check for setup for Haworth Dynamic Pricing ... or for any other variations that my require a separate treatment here
                                bool catalogSetupHaworthDynamicCompleted = SetupForHaworthDynamicPricing(ref copyEnterpriseMFGInfo, cat.ID);

                                catNode.Tag = copyEnterpriseMFGInfo;  // here the catalog properties are set for validation later ... possibly
                                catNode.ToolTipText = "Version: " + copyEnterpriseMFGInfo.CatalogInfo.Version ;

                                // color here ...
                                if (catalogs.TocExist(cat.ID))
                                {
                                    // color here based on active ded flag from catalog connect table ...
                                    if (IsCatalogCurrent(cat.ID))
                                    {
                                        catNode.ImageIndex = 2;
                                        catNode.SelectedImageIndex = 2;
                                    }
                                    else
                                    {
                                        catNode.ImageIndex = 6;
                                        catNode.SelectedImageIndex = 6;
                                        catNode.ToolTipText = "Legacy -> Version: " + cat.Version;
                                    }
                                }
                            }
                        }
                        sw.Stop();
                        sw.Reset();
                    }

                    Global.logger.Info("Finished processing Enterprise information." + filterManufacturerComboBox.Text + " ... ");

                    // If just the one expand it out ...
                    if (entsToDisplay.Count == 1)
                    {
                        node.Expand();
                    }

                    WhereLinkLabel.Text = "";   // default to no results ...
                    Cursor.Current = Cursors.Default;
                    toolStripStatusLabel1.Text = "";
                }
                catch (Exception ex)
                {
                    Global.logger.Error("Problems with loading Enterprise and Catalog information into the browsing tree. " + ex.ToString(), null);
                }
            }
        }

        private bool SetupForFenvalorCatalogs(ref ManufactureInformation mfgInformation, ulong inCatalogId)
        {
            bool catalogSetupSuccessfull = false;

            //
            // SETS THE CATALOG TYPE FOR SEARCHING SETUP FOR THE FENVALOR CATALOGS ...
            //
            try
            {
                if (catalogs.GetProgramId(inCatalogId) == (int)DataImportProcessors.DataImportProcessorType.FenvalorProcessor)
                {
                    String versionFromVersionsTable = catalogs.GetFenvalorCatalogVersion(inCatalogId);
                    if (versionFromVersionsTable != "")
                    {
                        mfgInformation.CatalogInfo.Version = versionFromVersionsTable;
                        // fix the Fenvalor Manufacture Code Structure ...
                        if (mfgInformation.Code == "SCI")
                            mfgInformation.Code = "STC";

                        mfgInformation.CatalogInfo.Notes = m_Fenvalor;     // this token is used to set us up for XML response for Fenvalor processing ....

                        // catalog type is now mapped 4/22/2016 
                        mfgInformation.CatalogInfo.CatType = "OCD";
                        catalogSetupSuccessfull = true;
                    }
                }
            }
            catch (SQLiteException)
            {
                return catalogSetupSuccessfull;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with setting up for Fenvalor catalog processing. " + ex.ToString(), null);
            }
            return catalogSetupSuccessfull;
        }

        private bool SetupForHaworthDynamicPricing(ref ManufactureInformation mfgInformation, ulong inCatalogId)
        {
            bool catalogSetupSuccessfull = false;

            //
            // SETS THE CATALOG TYPE FOR SEARCHING SETUP FOR THE HAWORTH DYNMIC PRICER LOOK UPS ...
            //
            try
            {
                if (catalogs.GetProgramId(inCatalogId) == (int)DataImportProcessors.DataImportProcessorType.HaworthProcessor)
                {
                    mfgInformation.CatalogInfo.CatType = "HAWORTH";
                    catalogSetupSuccessfull = true;
                }
            }
            catch (SQLiteException)
            {
                return catalogSetupSuccessfull;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with setting up for Haworth processing. " + ex.ToString(), null);
            }
            return catalogSetupSuccessfull;
        }

        private static string DisplayNameForCatalog(Catalog cat)
        {
            return cat.Code + " : " +cat.Name;
        }

        private void LoadEnterpriseInformation()
        {
            try
            {
                Global.logger.Info("Collecting active manufacturer information from catalog manager ...");
                CollectActiveMfgInformation();

                Global.logger.Info("Collecting enterprises based on selections from catalog manager ...");

                ActiveEnterprises = catalogs.GetEnterprises("", m_enterpriseIds);

                filterManufacturerComboBox.Items.Clear();

                filterManufacturerComboBox.Items.Add(AllMfgSelectionPick);
                foreach (KeyValuePair<string, Enterprise> kvp in ActiveEnterprises)
                {
                    filterManufacturerComboBox.Items.Add(kvp.Value.Name);
                }

                filterManufacturerComboBox.Refresh();
                filterManufacturerComboBox.SelectedIndex = 0;

                m_ActiveCatalogsFingerprint = GetActiveCatalogsFingerprint();
                m_ActiveCatalogRefreshPending = false;
                UpdateActiveCatalogRefreshIndicator();
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with loading Enterprise information. " + ex.ToString(), null);
            }
        }

        private void AddActiveCatalogsToConnectionsManager()
        {
            foreach (var entry in ActiveCatalogs)
            {
                // we want the DB pulled from the manager directly ... with fall back to the store ...
                string filePath = Utilities.GetCatalogDatabase(entry.Value.EnterpriseID, entry.Value.ID);
                if (File.Exists(filePath))
                {
                    databaseConnectionMgr.AddCatalog(entry.Value.ID, filePath);
                }
                else
                {
                    Global.logger.Warn("Catalog database is not accessible or missing. " + filePath, false, "Warning");
                    // could inform user of dataset being offline ... see notification message above ...
                }
            }
        }
    }
}
