using C1.Win.Command;
using Mitavan.Lib;
using Microsoft.Win32;
using NLog.Targets;
using PartPreview;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Convert = System.Convert;
using Size = System.Drawing.Size;

namespace EnterpriseManagerControl.v8
{
    public partial class CatalogReaderControl : UserControl
    {
        public void CollectActiveMfgInformation()
        {
            try
            {
                if (!Utilities.activeCatalogsFileExist())
                {
                    System.Windows.Forms.MessageBox.Show("Run the Catalog Manager and select Manufacturers and catalogs to use. ",
                        "Catalog Manager Selections", System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                 
                m_ActiveCatalogsFileLastWritetime = Utilities.GetActiveCatalogsFileLastWriteTime();
                ActiveCatalogs = new SortedList<string, Catalog>();

                string activeCatFile = Utilities.GetActiveCatalogsFile();
                DataSet ds = new DataSet();
                ds.ReadXml(activeCatFile);
                DataRow[] dsa_activeData = ds.Tables["cat"].Select("Active='true'");

                HashSet<string> uniqueEnterprises = new HashSet<string>();
                HashSet<string> uniqueCatalogs = new HashSet<string>();

                if (dsa_activeData.Count() > 0)
                {
                    ExtendedCatalogInfoDictionary.Clear();

                   
                    for (int index = 0; index < dsa_activeData.Count(); index++)
                    {
                        
                        string catID = ((Int64) dsa_activeData[index]["CAT_ID"]).ToString();
                        string entID = ((Int64) dsa_activeData[index]["ENT_ID"]).ToString();
                        uniqueEnterprises.Add(entID); ;
                        uniqueCatalogs.Add(catID);

                        var catData = new Catalog();
                        catData.ID = (UInt64) (Int64) dsa_activeData[index]["CAT_ID"];
                        catData.Code = (string) dsa_activeData[index]["CAT_CODE"];
                        catData.Name = (string) dsa_activeData[index]["CAT_NAME"];
                        catData.Version = (string) dsa_activeData[index]["VER"];
                        catData.StartDate = (string) dsa_activeData[index]["START_DATE"];
                        catData.EndDate = (string) dsa_activeData[index]["END_DATE"];
                        catData.EnterpriseID = (UInt64) (Int64) dsa_activeData[index]["ENT_ID"];

                        if (!(dsa_activeData[index]["NOTES"] == DBNull.Value))
                            catData.Notes = (string) dsa_activeData[index]["NOTES"];

                        
                        if (!ExtendedCatalogInfoDictionary.ContainsKey(catData.ID.ToString()))
                        {
                            var extData = new ExtendedCatalogInformation();
                            extData.DefaultZone = (int) dsa_activeData[index]["PriceZone"];
                            extData.ValidZones = Convert.ToInt32((Int64) dsa_activeData[index]["PriceZoneCount"]);
                            extData.IsCurrent = (bool) dsa_activeData[index]["isCurrent"];

                            ExtendedCatalogInfoDictionary.Add(catData.ID.ToString(), extData);

                        }

                        var key = GetCatalogKey(catData);
                        if (ActiveCatalogs.ContainsKey(key))
                        {
                            continue;
                        }

                        ActiveCatalogs.Add(key, catData);

                    }

                    databaseConnectionMgr.Dispose();
                    AddActiveCatalogsToConnectionsManager();

                    // Keep track of last known enterprise and catalog selections.

                    m_catalogIds = uniqueCatalogs.ToList();
                    m_enterpriseIds = uniqueEnterprises.ToList();


                    Global.logger.Info("Activated catalogs acquired. ");
                }
                else
                {
                    filterManufacturerComboBox.Items.Clear();

                    if (m_catalogIds != null) m_catalogIds.Clear();
                    if (m_enterpriseIds != null) m_enterpriseIds.Clear();

                    Global.logger.Info("No active catalogs set. ");
                }

                m_ActiveCatalogsFingerprint = GetActiveCatalogsFingerprint();

            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems acquiring active Manufacturer and Catalog information: " + theException, null, true, "Error");
            }
        }

        public string GetCatalogKey(Catalog catalog)
        {
            return String.Format("{0}:{1}",catalog.Code,catalog.ID);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.F | Keys.Control))
            {
                return true;    // indicate that you handled this keystroke
            }
            if (keyData == (Keys.S | Keys.Control))
            {
                return true;
            }
            if (keyData == (Keys.W | Keys.Control))
            {
                return true;
            }
            if (keyData == (Keys.Control | Keys.Alt | Keys.R)) // To Allow LOAD DEFAULT Layout
            {
                LoadDefaultDockingLayout();
                return true;
            }
            if (keyData == (Keys.P | Keys.Control)) // To toggle the previewer on and off 
            {
                toolStripMenuItemDisablePreviewer_Click(this, new EventArgs());
                
            }
            if (keyData == (Keys.S | Keys.Alt | Keys.Control)) // To save layout as default
            {
                string legacyLayout = Utilities.GetUserApplicationDataFolder();
                legacyLayout += @"\CatalogViewerLayoutDefault.xml";
                C1DockingTab.SaveLayout(base.ParentForm, legacyLayout);
                Global.logger.Info("Saved template layout: " + legacyLayout);
                return true;
            }
            if (keyData == (Keys.F2))
            {
                Global.logger.Info("F2 operation issues on catalog reader.");
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void RestoreUsersTabLayout()
        {
            var template = Utilities.GetUserApplicationDataFolder();
            try
            {

                template += @"\CatalogViewerLayoutDefault.xml";
                if (System.IO.File.Exists(template))
                {
                    Global.logger.Info("Loading users layout : " + template);
                    C1DockingTab.RestoreLayout(base.ParentForm, template);
                }

            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems loading user's catalog layout file: " + template + " : " + theException,
                    null, true, "Error");
            }
        }

        private void LoadDefaultDockingLayout()
        {
            var template = Utilities.GetExecutingFolder();
            try
            {

                template += @"\CatalogViewerLayoutDefault.xml";
                if (System.IO.File.Exists(template))
                {
                    Global.logger.Info("Loading default layout from: " + template);
                    C1DockingTab.RestoreLayout(base.ParentForm, template);
                }
                RestoreUsersTabLayout();

            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems catalog layout file: " + template + " : " + theException, null, true,
                    "Error");
            }

        }

        private void UserControl1_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                Console.WriteLine("Design mode is true.");
            }
            else
            {
                LoadDefaultDockingLayout();

                partPreview = partPreviewControl1;
                partPreview.SetTheme(ThemeColor);
                
                downLoader = new BlockDownloader();
                downLoader.OpenBlockFinished += DownLoader_OpenBlockFinished;
                downLoader.OpenBlockError += OpenBlockError;
                partPreviewControl1.OpenDXF_Complete += PartPreviewControl1_OpenDXF_Complete;
                partPreviewControl1.GetImageFile_Complete += PartPreviewControl1_GetImageFile_Complete;
                partPreviewControl1.GetImageFile_Error += PartPreviewControl1_GetImageFile_Error;


                // Drag/Drop functionality for each tree with item data
                EnterpriseTreeView.ItemDrag += generic_ItemDrag;
                EnterpriseTreeView.DragDrop += generic_DragDrop;
                EnterpriseTreeView.DragEnter += generic_DragEnter;
                EnterpriseTreeView.DragOver += generic_DragOver;

                // Drag/Drop functionality for each listview and their items
                partlistView.ItemDrag += generic_ItemDrag;
                partlistView.DragDrop += generic_DragDrop;
                partlistView.DragEnter += generic_DragEnter;
                partlistView.DragOver += generic_DragOver;

                CustomCatalogTreeView.ItemDrag += generic_ItemDrag;
                CustomCatalogTreeView.DragDrop += generic_DragDrop;
                CustomCatalogTreeView.DragEnter += generic_DragEnter;
                CustomCatalogTreeView.DragOver += generic_DragOver;


                SearchBrowseDockingTab.SelectedTab = BrowseTabPage;

                OptionsProcessed = new Stack<ProcessedOption>();
                OptionGroupsToProcess = new LinkedList<string>();

                m_UserControlLoaded = true;
            }
        }

        void DownLoader_OpenBlockFinished(System.Collections.ArrayList dxffiles)
        {
            try
            {
                if (!disablePartPreviewer)
                {
                    var arr = (string[]) dxffiles.ToArray(typeof(string));
                    if (arr.Length == 0) return;
                    var thefile = arr[0];
                   
                    Global.logger.Info("Loading " + thefile + " in previewer: " + mfgInfo.Code + " : " +
                                              mfgInfo.CatalogInfo.Code + " : " + mfgInfo.PartInformation.Name);

                    bool bWalls = true;
                    string imgname = thefile.Replace(".dxf", ".png");

                    Global.logger.Info("Starting load of: " + thefile);

                    partPreviewControl1.OpenDXF(mfgInfo.Name, mfgInfo.PartInformation.Name, mfgInfo.CatalogInfo.Code,
                        thefile, bWalls, imgname);

                    Global.logger.Info("Finished loading: " + thefile);

                    mfgInfo.PartInformation.ImageInformation.ImageName = imgname;
                    mfgInfo.PartInformation.DXFFile = thefile;
                }
            }
            catch (Exception theException)
            {
                Global.logger.Warn("Problems with open block finished operation: " + theException, false, "Warning");
            }
        }

        // Saves the UI tab layout in an xml file in the user's application data folder.
        private void SaveDockingTabLayout()
        {
            var legacyLayout = Utilities.GetUserApplicationDataFolder();
           
            legacyLayout += @"\CatalogViewerLayoutDefault.xml";
            C1DockingTab.SaveLayout(base.ParentForm, legacyLayout);
            Global.logger.Info("Saved : " + legacyLayout);
        }

        public void ReloadInformation()
        {
            try
            {
                theMainControl = this; // Set the data for API calls. 

                var activeConnection = databaseConnectionMgr.MasterConnection(true);
                UpdateConnectionStatus(activeConnection == null ? -1 : (int) activeConnection.State);
               
                if (activeConnection == null)
                {
                    if (CallingApplication != CallingApplicationEnum.Configura)
                        System.Windows.Forms.MessageBox.Show(
                            "No data connection found and therefore no access to catalog information is available. ",
                            "Data Connection For catalogs", System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);


                    Global.logger.Warn("Reload Information: Data connection return a -1, please check data connection path. " +
                                              GetServerInformation());
                }

                Global.logger.Info("Reloading Enterprise information because of connection change. ");
                LoadEnterpriseInformation();
            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems with reloading data information. " + theException.ToString(), null, true, "Error");
            }
        }

        private void partlistView_Click(object sender, EventArgs e)
        {
            var selectedItemsCollection = partlistView.SelectedItems;
            if (selectedItemsCollection.Count == 1)
            {
                var lvi = selectedItemsCollection[0];
                mfgInfo.PartInformation.Name = lvi.SubItems[0].Text;
                mfgInfo.PartInformation.Description = lvi.SubItems[1].Text;
                mfgInfo.CatalogInfo.Name = lvi.SubItems[2].Text;
                mfgInfo.CatalogInfo.Code = lvi.SubItems[3].Text;
                mfgInfo.ID = Convert.ToUInt64(lvi.SubItems[4].Text);
                mfgInfo.CatalogInfo.ID = Convert.ToUInt64(lvi.SubItems[5].Text);
                mfgInfo.PartInformation.ID = Convert.ToUInt64(lvi.SubItems[6].Text);
            }
        }

        private void DownloadBlockInformation()
        {
            try
            {
                if (File.Exists(mfgInfo.PartInformation.DXFFile))
                {
                    OpenBlockFinished(mfgInfo.PartInformation.DXFFile);
                }

                Global.logger.Info("Acquiring block for: " + mfgInfo.Code + " : " + mfgInfo.CatalogInfo.Code + ":" +
                                    mfgInfo.PartInformation.Name);

                if ((mfgInfo.PartInformation.Drawing3D != ""))
                {
                    Global.logger.Info("MFG ID: " + mfgInfo.ID.ToString() + " : 3D Block name: " + mfgInfo.PartInformation.Drawing3D);
                    downLoader.GetBlock(mfgInfo.ID.ToString(), mfgInfo.PartInformation.Drawing3D, m_useRemoteBlockData, true);
                }
            }
            catch (SystemException theException)
            {
                Global.logger.Error(
                    "Error acquiring block information for: " + theException + mfgInfo.Code + " : " +
                    mfgInfo.CatalogInfo.Code + ":" + mfgInfo.PartInformation.Name,null,true,"Error");
            }
        }

        void OpenBlockFinished(string dxffile)
        {
            try
            {
                if (!disablePartPreviewer)
                {

                    Global.logger.Info("Loading " + dxffile + " in previewer: "  + mfgInfo.Code + " : " + mfgInfo.CatalogInfo.Code + " : " + mfgInfo.PartInformation.Name);

                    bool bWalls = true;
                    string imgname = dxffile.Replace(".dxf", ".png");

                    Global.logger.Info("Starting load of: " + dxffile);

                    partPreviewControl1.OpenDXF(mfgInfo.Name, mfgInfo.PartInformation.Name, mfgInfo.CatalogInfo.Code, dxffile, bWalls, imgname);

                    Global.logger.Info("Finished loading: " + dxffile);

                    mfgInfo.PartInformation.ImageInformation.ImageName = imgname;
                    mfgInfo.PartInformation.DXFFile = dxffile;
                }
            }
            catch (Exception)
            {
                Global.logger.Error("Problems with open block finished operation: " + dxffile, null, true, "Error");
            }
        }

        public void ApplyLayersAndMaterialstoPart(ref PartPreviewControl in_partPreview)
        {
            try
            {
                List<string> mats = null;
                List<string> layers = null;
                if (in_partPreview == null) return;

                // Part pictures need to have materials applied - this is done at the catalog level for now. 
                catalogs.GetCatalogPartMaterialLayerData(mfgInfo.PartInformation.CatalogId,
                    mfgInfo.PartInformation.ID, out mats, out layers);

                if((mats != null) &&  (layers != null))
                {
                    Utilities.GetMaterials(mfgInfo.ID, ref mats, ref layers);

                    if (mats.Count > 0 && layers.Count > 0)
                    {
                        Global.logger.Info("Applying catalog and part Level materials and layers ...");
                        in_partPreview.SetMaterial(layers.ToArray(), mats.ToArray());
                        Global.logger.Info("Finished applying material and layer information. ");
                    }

                    mfgInfo.LayerandMaterialInformation = new LayerMaterialInformation();
                    mfgInfo.LayerandMaterialInformation.Layers = new List<string>(layers);
                    mfgInfo.LayerandMaterialInformation.Materials = new List<string>(mats);
                }
            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems applying layers and materials to block. " + theException, null, true, "Error");
            }
        }

        void OpenBlockError(string errorCode, string message)
        {
            try
            {
                Global.logger.Warn("Open Block Error: " + errorCode + " : " + message + " : " + mfgInfo.PartInformation.Name + " : " + mfgInfo.CatalogInfo.Code, false, "Warning");

                mfgInfo.PartInformation.ImageInformation.ImageName = Utilities.NoPartImageExist;
                mfgInfo.PartInformation.DXFFile = "";
                partPreviewControl1.ShowNoPartAvailableImage();
            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems processing open block error information: " + theException, null, true, "Error");
            }
        }

        void PartPreviewControl1_OpenDXF_Complete(bool _bool)
        {
            if (!_bool)
            {
                Global.logger.Warn("Main Control Part Preview had problems loading DXF file. " + mfgInfo.PartInformation.DXFFile, false, "Warning");
            }
        }

        void PartPreviewControl1_GetImageFile_Complete(string imgpath)
        {
            try
            {
                Global.logger.Info("Generated Image filename: " + imgpath);
                byte[] byteArray = partPreviewControl1.GetImageBytes();
                var stream = new MemoryStream(byteArray);
                var img = Image.FromStream(stream);
                img.Dispose();
                stream.Dispose();
                mfgInfo.PartInformation.ImageInformation.ImageName = imgpath;
            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems with getting image for part. " + theException, null, true, "Error");
            }
        }

        void PartPreviewControl1_GetImageFile_Error(string error)
        {
            Global.logger.Error("Main Control Part Picture Error: " + error, null, true, "Error");
        }

        public void c_MfgInformationChanged(object sender, MfcInformationDataChangedEventArgs e)
        {
            Global.logger.Info("Processing incoming manufacturer information from caller ...");
            ProcessManufacturerInformation(e.mfgInformation, false, true);
        }

        private void EnterpriseTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!disablePartPreviewer)
            {
                var currentNode = EnterpriseTreeView.SelectedNode;
                if (null == currentNode) return;

                if (currentNode.Tag.GetType() == typeof(ManufactureInformation))
                {
                    mfgInfo = (ManufactureInformation) currentNode.Tag;
                    if (mfgInfo.PartInformation.ID != 0)
                    {
                        
                        Global.logger.Info("Viewing data for: " + mfgInfo.CatalogInfo.TOCPath);

                        if (CurrentPart == mfgInfo.PartInformation)
                        {
                            return;
                        }
                        CurrentPart = mfgInfo.PartInformation;

                        Cursor.Current = Cursors.WaitCursor;
                        DownloadBlockInformation();
                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                {
                    if (!disablePartPreviewer)
                    {
                        partPreviewControl1.ClearViewport("");
                        partPreviewControl1.Refresh();
                    }
                }
            }
        }


        private void toolStripMenuItemCopyPartInfo_Click(object sender, EventArgs e)
        {
            if (EnterpriseTreeView.SelectedNode != null && EnterpriseTreeView.SelectedNode.Level>2)
            {
                var currentNode = EnterpriseTreeView.SelectedNode;

                var fullPath = currentNode.FullPath;

                var copyText = currentNode.Text + " : " + fullPath;

                Clipboard.SetText(copyText);
            }
        }

        private Image GetImage(MemoryStream memStream)
        {
            return
                Image.FromStream(memStream);
        }

        private int LoadLayout()
        {
            var returnValue = 0;

            var sFilenamePath = "";

            try
            {
                sFilenamePath = Utilities.GetApplicationFolder(Utilities.DefaultLayoutName());

                C1DockingTab.RestoreLayout(base.ParentForm, sFilenamePath);

                returnValue = 1;

                return (returnValue);
            }
            catch (Exception e)
            {
                Global.logger.Fatal(e, "Problem loading layout: " + sFilenamePath, true, "Fatal Error");
                return (returnValue);
            }
        }

        public int SaveLayout()
        {
            var returnValue = 0;

            var sFilenamePath = "";

            try
            {
                sFilenamePath = Utilities.GetApplicationFolder(Utilities.DefaultLayoutName());

                C1DockingTab.SaveLayout(base.ParentForm, sFilenamePath);

                returnValue = 1;

                return (returnValue);
            }
            catch (Exception e)
            {
                Global.logger.Fatal(e, "Problem saving layout: " + sFilenamePath, true, "Fatal Error");
                return (returnValue);
            }
        }

        private void viewCatalogReaderLog(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var logFile = Global.logger.GetFileName("");
                if (!File.Exists(logFile))
                {
                    Cursor = Cursors.Default;
                    throw new Exception("Log file does not exist.");
                }
                Mitavan.Lib.Utilities.StartProcess(logFile);
                Cursor = Cursors.Default;
            }
            catch (Exception theException)
            {
                Global.logger.Error("Problems with displaying log file information." + theException, null, true, "Error");
            }
        }

        private void CatalogReaderControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.ControlKey) == Keys.ControlKey)
            {
            }
        }

        private void toolStripMenuItemDisablePreviewer_Click(object sender, EventArgs e)
        {
            if (!disablePartPreviewer)
            {
                toolStripMenuItemDisablePreviewer.Checked = true;
                disablePartPreviewer = true;
                toolStripMenuItemDisablePreviewer.Text = "Enable Previewer";
                PreviewDockingTabPage.Hide();

                EnterpriseManagerControl.v8.Properties.Settings.Default.DisablePreviewer = true;
            }
            else
            {
                toolStripMenuItemDisablePreviewer.Checked = false;
                disablePartPreviewer = false;
                toolStripMenuItemDisablePreviewer.Text = "Disable Previewer";
                PreviewDockingTabPage.Show();
                EnterpriseManagerControl.v8.Properties.Settings.Default.DisablePreviewer = false;
            }
            EnterpriseManagerControl.v8.Properties.Settings.Default.Save();
        }

        private bool OnlyPartNameProvided(ManufactureInformation in_MfgInformation)
        {
            var onlyPartName = false;

            if ((in_MfgInformation.Code == "") && (in_MfgInformation.Name == "") &&
                (in_MfgInformation.CatalogInfo.Code == "") && 
                (in_MfgInformation.CatalogInfo.Name == "") && 
                (in_MfgInformation.PartInformation.Name != ""))
            {
            }
            return onlyPartName;
        }

        public DataTable dtEnterprise { get; set; }
        public DataTable dtCatalogInformation { get; set; }
        public DataTable dtPartData { get; set; }
        public DataTable dtPartDetailInformation { get; set; }
        public DataTable dtPartPrices { get; set; }

        private string formatingStringList(string str)
        {
            if (null == str) return null;
            str = str.Remove(str.Length - 1);
            return str;
        }

        private static string GetFirstOccurance(object value)
        {
            var text = (string)value;
            if (text.Contains("|"))
            {
                var parts = text.Split('|');
                text = parts[0];
            }
            return text;
        }

        public List<ManufactureInformation> ProcessManufacturerInformationsList(List<ManufactureInformation> mfgList)
        {
            var returnMfgList = new List<ManufactureInformation>();
            var resultForm = new PartOptionsForm();

            try
            {

                for (var i = 0; i < mfgList.Count; i++)
                {
                    ManufactureInformation mfgInfo = null;
                    mfgInfo = GetProcessedList(mfgList[i], ref resultForm);

                    if (mfgInfo != null)
                    {
                        returnMfgList.Add(mfgInfo); // Adds complete list to process. 

                        if (resultForm.processingFenvalor)
                        {
                            Utilities.PurgeFenvalorTemporaryFiles();
                        }
                    }
                }
                resultForm.Dispose();
            }
            catch (Exception ex)
            {
                Global.logger.Error("Error Process ManufacturerInformation List" , ex, true, "Error");
                resultForm.Dispose();
            }

            return returnMfgList;
        }

        public void GetPriceFromCatalogList(List<ManufactureInformation> manufacturerInformationList)
        {

            try
            {

                var enterprise = new Enterprise();
                var catalog = new Catalog();
                var catInfoCount = manufacturerInformationList.Count;
                if (catInfoCount == 0) return;
                string mfgID = null;
                string activeCatalogEnterpriseID = null;
                string activeCatalogID = null;
                string catalogCodeID = null;
                string partInfoZone = null;
                var syncRoot = new object();
                var parts = new List<(string name, string entId, string code, string catId)>();
                // extract the manufacturerInformation Details
                Parallel.ForEach(manufacturerInformationList, mf =>
                {
                    lock (syncRoot)
                    {
                        if (!isEnterpriseCodeinActiveList(ActiveEnterprises, mf.Code.ToUpper(), ref enterprise))
                        {
                            return;
                        }

                        if (mf.CatalogInfo.Code.Length > 0)
                        {
                            if (!isCatalogCodeinActiveList(ActiveCatalogs, mf.CatalogInfo.Code.ToUpper(), ref catalog))
                            {
                                return;
                            }
                        }

                        if ((mf.Code.Length > 0) && (mf.CatalogInfo.Code.Length == 0)) return;

                        mfgID = mfgID + mf.PartInformation.ID + ",";
                        activeCatalogEnterpriseID = activeCatalogEnterpriseID + catalog.EnterpriseID + ",";
                        activeCatalogID = activeCatalogID + catalog.ID + ",";
                        catalogCodeID = catalogCodeID + mf.CatalogInfo.ID + ",";
                        partInfoZone = partInfoZone + mf.PartInformation.PriceZone + ",";
                        parts.Add((mf.PartInformation.Name, catalog.EnterpriseID.ToString(), mf.CatalogInfo.Code, catalog.ID.ToString()));
                    }
                });
                mfgID = formatingStringList(mfgID);
                activeCatalogEnterpriseID = formatingStringList(activeCatalogEnterpriseID);
                activeCatalogID = formatingStringList(activeCatalogID);
                catalogCodeID = formatingStringList(catalogCodeID);
                partInfoZone = formatingStringList(partInfoZone);

                //Query for enterprises   
                dtEnterprise = catalogs.GetEnterpriseData(activeCatalogEnterpriseID);
                if (dtEnterprise.Rows.Count == 0) return;

                //Query for catalogs   
                dtCatalogInformation = new DataTable();
                dtPartData = new DataTable();
                dtPartPrices = new DataTable();
                foreach (var part in parts)
                {
                    dtCatalogInformation.Merge(catalogs.GetCatalogInformationList(part.entId, part.code, part.catId, ""));
                    var partData = catalogs.GetPartInformationsList("1", part.name, part.catId);
                    dtPartData.Merge(partData);
                    dtPartPrices.Merge(catalogs.GetPartPrices(string.Join(",", partData.Rows.Cast<DataRow>().Select(r => r[0])), part.catId, partInfoZone));
                }

                //Query for part details
                string Part_ID = null;
                var rd = new PartInformation();

                if (dtPartData.Rows.Count > 0)
                {
                    var count = dtPartData.Rows.Count;
                    Parallel.For(0, count, (i) =>
                    {
                        lock (syncRoot)
                        {
                            Part_ID = Part_ID + dtPartData.Rows[i].ItemArray[0] + ",";
                        }
                    });
                }
                Part_ID = formatingStringList(Part_ID);

                dtPartDetailInformation = new DataTable();
                foreach (var part in parts)
                    dtPartDetailInformation.Merge(catalogs.GetPartDetailInformationList("1", part.name, Part_ID, part.catId));
            }
            catch (Exception theException)
            {
                Global.logger.Error("Errors processing incoming Manufacturer Information." + theException, null, true, "Error");
            }
        }
    }
}
