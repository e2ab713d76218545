using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;           //Used to parse XML
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using LanleVel.CatalogManager;
using System.Text.RegularExpressions;


namespace EnterpriseManagerControl.v8
{
   public partial class CatalogReaderControl : System.Windows.Forms.UserControl
   {

      System.Xml.XmlDocument m_fenvalorXmlDoc = new System.Xml.XmlDocument();
      string m_customerIndicatorString = "User specified entry:";
      List<string> m_optionGroupList = null;
      LinkedList<string> m_processedOptionGroups = null;
      public string currentOptionGroup = "";
      private string AllMfgSelectionPick = "All Manufacturers";

      public CatalogDatabaseManager catalogs = new CatalogDatabaseManager(250);
      public ConnectionManager databaseConnectionMgr = new ConnectionManager();
      private System.ComponentModel.IContainer components = null;


       public CatalogReaderControl()
      {
         try
         {
            m_UserControlLoaded = false;
            itemBeingDragged = null;
            searchRestrictions = "";
            m_enterpriseIds = null;
            m_catalogIds = null;
            disablePartPreviewer = false;
            m_useRemoteBlockData = false;
            m_standardOptionsDataTable = new System.Data.DataTable();
            m_catalogTestingDataTable = null;
            m_generateOutputXML = false;
            m_testingApplication = false;

            Global.logger.Info("Catalog Reader contruction ... ");
            delayTimer = new Timer();
            delayTimer.Interval = 450;
            delayTimer.Tick += new EventHandler(delayTimer_Tick);

            m_ActiveCatalogRefreshTimer = new System.Windows.Forms.Timer();
            m_ActiveCatalogRefreshTimer.Interval = 500;
            m_ActiveCatalogRefreshTimer.Tick += new EventHandler(this.ActiveCatalogRefreshTimer_Tick);
            
            InitializeComponent();
            this.Disposed += new EventHandler(CatalogReaderControl_Disposed);
            
            Global.logger.Info("Components initialized. ");
            System.Collections.Generic.List<string> paths = new System.Collections.Generic.List<string>();
            m_InitialDockingTabWidth = 305;

            if (m_useRemoteBlockData)
            {
               localDataToolStripMenuItem.Checked = m_useRemoteBlockData;
            }
            limit250_Click(null, null);
            catalogs.PriceZone = 1;
            catalogs.LanguageId = 1;
            System.Drawing.Size tempSize = new Size(305, 690);
            this.Size = tempSize;

            if (Properties.Settings.Default.SearchBy == "Part")
            {
               ((ListControl)comboBox1).SelectedIndex = 0;
            }
            else
            {
               ((ListControl)comboBox1).SelectedIndex = 1;
            }


         }
         catch (SystemException e)
         {
            MessageBox.Show("Unable to load the application: " + e.ToString());
         }

      }
      private void CatalogReaderControl_Disposed(object sender, EventArgs e)
      {
         try
         {
            DisposeActiveCatalogFileWatcher();
            StopCatalogManager2HostSession();
            if (m_ActiveCatalogRefreshTimer != null)
            {
               m_ActiveCatalogRefreshTimer.Stop();
               m_ActiveCatalogRefreshTimer.Dispose();
               m_ActiveCatalogRefreshTimer = null;
            }
         }
         catch (System.Exception ex)
         {
            Global.logger.Warn("Problems disposing active catalog watcher resources. " + ex.ToString(), false, "Warning");
         }
      }

      private bool IsDebugModeEnabledForActiveCatalogWatcher()
      {
         try
         {
            string localAppDataRoot = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string debugFlagFilePath = Path.Combine(localAppDataRoot, "Configura", "DEBUG");
            return System.IO.File.Exists(debugFlagFilePath);
         }
         catch
         {
            return false;
         }
      }

      private void InitializeActiveCatalogFileWatcher()
      {
         try
         {
            DisposeActiveCatalogFileWatcher();

            string watchPath = Utilities.GetActiveCatalogsFile();
            string watchDir = System.IO.Path.GetDirectoryName(watchPath);
            string watchFile = System.IO.Path.GetFileName(watchPath);
            if (string.IsNullOrWhiteSpace(watchDir) || string.IsNullOrWhiteSpace(watchFile))
            {
               return;
            }

            if (!System.IO.Directory.Exists(watchDir))
            {
               System.IO.Directory.CreateDirectory(watchDir);
            }

            m_ActiveCatalogsFileWatcher = new System.IO.FileSystemWatcher(watchDir, watchFile);
            m_ActiveCatalogsFileWatcher.NotifyFilter = System.IO.NotifyFilters.FileName
               | System.IO.NotifyFilters.Size
               | System.IO.NotifyFilters.LastWrite
               | System.IO.NotifyFilters.CreationTime;
            m_ActiveCatalogsFileWatcher.Changed += ActiveCatalogFileWatcher_Changed;
            m_ActiveCatalogsFileWatcher.Created += ActiveCatalogFileWatcher_Changed;
            m_ActiveCatalogsFileWatcher.Deleted += ActiveCatalogFileWatcher_Changed;
            m_ActiveCatalogsFileWatcher.Renamed += ActiveCatalogFileWatcher_Renamed;
            m_ActiveCatalogsFileWatcher.EnableRaisingEvents = true;

            m_ActiveCatalogsFingerprint = GetActiveCatalogsFingerprint();
            m_ActiveCatalogRefreshPending = false;
            UpdateActiveCatalogRefreshIndicator();
         }
         catch (System.Exception ex)
         {
            Global.logger.Warn("Problems initializing active catalog watcher. " + ex.ToString(), false, "Warning");
         }
      }

      private void DisposeActiveCatalogFileWatcher()
      {
         if (m_ActiveCatalogsFileWatcher == null)
         {
            return;
         }

         try
         {
            m_ActiveCatalogsFileWatcher.EnableRaisingEvents = false;
            m_ActiveCatalogsFileWatcher.Changed -= ActiveCatalogFileWatcher_Changed;
            m_ActiveCatalogsFileWatcher.Created -= ActiveCatalogFileWatcher_Changed;
            m_ActiveCatalogsFileWatcher.Deleted -= ActiveCatalogFileWatcher_Changed;
            m_ActiveCatalogsFileWatcher.Renamed -= ActiveCatalogFileWatcher_Renamed;
            m_ActiveCatalogsFileWatcher.Dispose();
         }
         catch (System.Exception ex)
         {
            Global.logger.Warn("Problems disposing active catalog watcher. " + ex.ToString(), false, "Warning");
         }
         finally
         {
            m_ActiveCatalogsFileWatcher = null;
         }
      }

      private void ActiveCatalogFileWatcher_Changed(object sender, FileSystemEventArgs e)
      {
         QueueActiveCatalogRefresh("active catalogs file changed");
      }

      private void ActiveCatalogFileWatcher_Renamed(object sender, RenamedEventArgs e)
      {
         QueueActiveCatalogRefresh("active catalogs file renamed");
      }

      private void QueueActiveCatalogRefresh(string reason)
      {
         try
         {
            if (this.IsDisposed)
            {
               return;
            }

            if (this.InvokeRequired)
            {
               this.BeginInvoke(new Action<string>(QueueActiveCatalogRefresh), reason);
               return;
            }

            m_ActiveCatalogRefreshPending = true;

            if (m_ActiveCatalogRefreshTimer == null)
            {
               return;
            }
            m_ActiveCatalogRefreshTimer.Stop();
            m_ActiveCatalogRefreshTimer.Start();
         }
         catch (System.ObjectDisposedException)
         {
         }
         catch (System.InvalidOperationException)
         {
         }
      }

      private void ActiveCatalogRefreshTimer_Tick(object sender, EventArgs e)
      {
         if (m_ActiveCatalogRefreshTimer != null)
         {
            m_ActiveCatalogRefreshTimer.Stop();
         }
         TryApplyQueuedActiveCatalogRefresh("watcher timer");
      }

      private void TryApplyQueuedActiveCatalogRefresh(string reason)
      {
         if (this.IsDisposed || !m_ActiveCatalogRefreshPending || m_ActiveCatalogRefreshInProgress)
         {
            return;
         }

         string latestFingerprint = GetActiveCatalogsFingerprint();
         if (string.Equals(latestFingerprint, m_ActiveCatalogsFingerprint, System.StringComparison.Ordinal))
         {
            m_ActiveCatalogRefreshPending = false;
            UpdateActiveCatalogRefreshIndicator();
            return;
         }

         if (m_Cm2HostRefreshWaitActive)
         {
            UpdateActiveCatalogRefreshIndicator();
            return;
         }

         if (toolStripStatusLabelActiveCatalogRefresh != null && !toolStripStatusLabelActiveCatalogRefresh.Visible)
         {
            Global.logger.Info("Active catalog changes detected (" + reason + "). Waiting for user refresh action.");
         }

         UpdateActiveCatalogRefreshIndicator();
      }

      private void ApplyPendingActiveCatalogRefresh(string reason)
      {
         try
         {
            if (this.IsDisposed)
            {
               return;
            }

            if (this.InvokeRequired)
            {
               this.BeginInvoke(new Action<string>(ApplyPendingActiveCatalogRefresh), reason);
               return;
            }

            if (!m_ActiveCatalogRefreshPending || m_ActiveCatalogRefreshInProgress)
            {
               // Stale call, or a refresh is already in flight. Nothing to do.
               UpdateActiveCatalogRefreshIndicator();
               return;
            }

            string latestFingerprint = GetActiveCatalogsFingerprint();
            if (string.Equals(latestFingerprint, m_ActiveCatalogsFingerprint, System.StringComparison.Ordinal))
            {
               m_ActiveCatalogRefreshPending = false;
               UpdateActiveCatalogRefreshIndicator();
               return;
            }

            m_ActiveCatalogRefreshInProgress = true;

            try
            {
               Global.logger.Info("Re-reading active catalog information from refresh-ready indicator. Reason: " + reason);
               LoadEnterpriseInformation();
               m_ActiveCatalogsFingerprint = GetActiveCatalogsFingerprint();
               m_ActiveCatalogRefreshPending = false;
            }
            catch (System.Exception ex)
            {
               Global.logger.Error("Problems applying pending active catalog refresh. " + ex.ToString(), null, true, "Error");
               m_ActiveCatalogRefreshPending = true;
            }
            finally
            {
               m_ActiveCatalogRefreshInProgress = false;
               UpdateActiveCatalogRefreshIndicator();
            }
         }
         catch (System.ObjectDisposedException)
         {
         }
         catch (System.InvalidOperationException)
         {
         }
      }

      private void UpdateActiveCatalogRefreshIndicator()
      {
         try
         {
            if (this.IsDisposed)
            {
               return;
            }

            if (this.InvokeRequired)
            {
               this.BeginInvoke(new Action(UpdateActiveCatalogRefreshIndicator));
               return;
            }

            if (toolStripStatusLabelActiveCatalogRefresh == null)
            {
               return;
            }

            toolStripStatusLabelActiveCatalogRefresh.Visible = m_ActiveCatalogRefreshPending && !m_Cm2HostRefreshWaitActive;
            toolStripStatusLabelActiveCatalogRefresh.Text = m_ActiveCatalogRefreshPending ? "Catalog changes detected. Refresh" : string.Empty;
         }
         catch (System.ObjectDisposedException)
         {
         }
         catch (System.InvalidOperationException)
         {
         }
      }

      private string GetActiveCatalogsFingerprint()
      {
         try
         {
            string activeCatalogsFile = Utilities.GetActiveCatalogsFile();
            if (!System.IO.File.Exists(activeCatalogsFile))
            {
               return "missing";
            }

            System.IO.FileInfo info = new System.IO.FileInfo(activeCatalogsFile);
            return info.Length.ToString(System.Globalization.CultureInfo.InvariantCulture) + "|" + info.LastWriteTimeUtc.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
         }
         catch
         {
            return string.Empty;
         }
      }

      public ManufactureInformation PriceLine(string in_inputMfgXmlFile)
      {
         ManufactureInformation mfgInformation = null;
         try
         {
            // Process the selected part from the catalog
            if (System.IO.File.Exists(in_inputMfgXmlFile))
            {
               XMLGenerator xml = new XMLGenerator("", "");
               mfgInformation = xml.Import(in_inputMfgXmlFile);
               if (mfgInformation != null)
               {
                  mfgInformation.PartInformation.PriceLine = 1;
                  ProcessManufacturerInformation(mfgInformation, false, true);
               }
               return mfgInfo;
            }
            return mfgInformation;
         }
         catch (System.Exception ex)
         {
            Global.logger.Error("Problems processing price line with XML file. " + ex.ToString(), null, true, "Error");
            return mfgInformation;
         }
      }

      public ManufactureInformation GetPartInformation(ManufactureInformation in_mfgInformation)
      {
         try
         {
            GenerateXMLOutput = true; // Only mode it can be
            if (in_mfgInformation != null)
            {
               ProcessManufacturerInformation(in_mfgInformation, true, true);
            }
            return mfgInfo;
         }
         catch (System.Exception e)
         {
            Global.logger.Error("Problems collecting part information. " + e.ToString(), null, true, "Error");
            return null;
         }
      }

      public ManufactureInformation PriceLine(ManufactureInformation in_mfgInformation, bool generateXML = true, bool generateImage = false)
      {
         try
         {
            GenerateXMLOutput = generateXML;
            if (in_mfgInformation != null)
            {
               in_mfgInformation.PartInformation.PriceLine = 1;
               in_mfgInformation.PartInformation.RegenerateImage = (generateImage) ? 1 : 0;
               ProcessManufacturerInformation(in_mfgInformation, false, false);
            }
            return mfgInfo;
         }
         catch (System.Exception e)
         {
            Global.logger.Error("Problems processing price line with Mfg information input." + e.ToString(), null, true, "Error");
            return null;
         }
      }

      public ManufactureInformation PriceFromCatalog(ManufactureInformation in_mfgInformation)
      {
         try
         {
            if (in_mfgInformation != null)
            {
               Global.logger.Info("Pricing from catalog ...");
               ProcessManufacturerInformation(in_mfgInformation, false, true);
               Global.logger.Info("Finished pricing from catalog.");
            }
            return mfgInfo;
         }
         catch (System.Exception e)
         {
            Global.logger.Error("Problems processing price line with Mfg information input." + e.ToString(), null, true, "Error");
            return null;
         }
      }

      public ManufactureInformation PriceFromCatalog(string in_inputMfgXmlFile)
      {
         ManufactureInformation mfgInformation = null;
         try
         {
            // Process the selected part from the catalog
            if (System.IO.File.Exists(in_inputMfgXmlFile))
            {
               XMLGenerator xml = new XMLGenerator("", "");
               mfgInformation = xml.Import(in_inputMfgXmlFile);
               if (mfgInformation != null)
               {
                  ProcessManufacturerInformation(mfgInformation, false, true);
               }
               return mfgInfo;
            }
            return mfgInformation;
         }
         catch (System.Exception ex)
         {
            Global.logger.Error("Problems processing price from catalog with XML file. " + ex.ToString(), null, true, "Error");
            return mfgInformation;
         }
      }

      private void CheckForUpdatesToEnterprisesAndCatalogs(bool showManager = true)
      {
         Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
         try
         {
            DataTable enterpriseTable = null;
            DataTable catalogTable = null;
            DataTable pricelistTable = null;
            DataTable pmManifestTable = null;
            bool everythingOk = false;

            everythingOk = CollectCatalogInformation(out enterpriseTable, out catalogTable, out pricelistTable, out pmManifestTable);

            if (!everythingOk)
            {
               Global.logger.Warn("Unable to collect information in order to process updates. ", false, "Warning");
               return;
            }
            Global.logger.Info("Connecting to Catalog Manager for catalog information ... ");
            CatManager cm = new CatManager();
            if (cm.Check(enterpriseTable, catalogTable, m_catalogTestingDataTable, pmManifestTable, pricelistTable, showManager))
            {
               Global.logger.Info("Loading Enterprise information ... ");
            }
            else
            {
               Global.logger.Info("No catalog data refresh required. ");
            }
            Cursor.Current = System.Windows.Forms.Cursors.Default;
         }
         catch (System.Exception e)
         {
            Global.logger.Error("Problems with collecting updates." + e?.ToString(), null, true, "Error");
            Cursor.Current = System.Windows.Forms.Cursors.Default;
         }
      }


      /// <summary>
      /// Method will build a list of enterprises from the master database
      /// </summary>
      public bool CollectCatalogInformation(out DataTable enterpriseTable, out DataTable catalogTable, out DataTable pricelistTable, out DataTable pmManifestTable)
      {

         bool allCompleted = false;
         try
         {

            bool masterDBexist = catalogs.MasterDBExist();
            if (!masterDBexist)
            {
               Global.logger.Warn("Master database does not exist. ", false, "Warning");
               enterpriseTable = null;
               catalogTable = null;
               pricelistTable = null;
               pmManifestTable = null;
               return allCompleted;
            }
            enterpriseTable = new DataTable();
            enterpriseTable = catalogs.GetAllEnterprises();
            enterpriseTable.TableName = "ent";

            catalogTable = new DataTable();
            catalogTable = catalogs.GetAllCatalogs();
            catalogTable.TableName = "cat";

            pricelistTable = new DataTable();
            pricelistTable = catalogs.GetAllPriceLists();
            pricelistTable.TableName = "lst";

            pmManifestTable = new DataTable();
            pmManifestTable = catalogs.GetPMManifest();

            if (enterpriseTable.Rows.Count > 0 && catalogTable.Rows.Count > 0 && pricelistTable.Rows.Count > 0 && pmManifestTable.Rows.Count > 0)
            {
               allCompleted = true;
            }
            return allCompleted;
         }
         catch (System.Exception e)
         {
            Global.logger.Error("Problems with collecting catalog information. " + e.ToString(), null, true, "Error");
            enterpriseTable = null;
            catalogTable = null;
            pricelistTable = null;
            pmManifestTable = null;
            return allCompleted;
         }
      }


      /// <summary>
      /// Method will handle double click to populated tree view with resources found in catalog for expansion
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>

      private void EnterpriseTreeView_DoubleClick(object sender, EventArgs e)
      {
         EnterpriseTreeView.BeginUpdate();

         try
         {
            itemBeingDragged = null;
            TreeNode nodeSelected = EnterpriseTreeView.SelectedNode;

            if (nodeSelected == null)
            {
               EnterpriseTreeView.EndUpdate();
               return;
            }
            if (nodeSelected.TreeView == null)
            {
               EnterpriseTreeView.EndUpdate();
               return;
            }

            nodeSelected.EnsureVisible();
            string path = nodeSelected.FullPath;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (nodeSelected.Level == 0)
            {
               ManufactureInformation mfg = (ManufactureInformation)nodeSelected.Tag;
               mfgInfo.ID = mfg.ID;
               mfgInfo.Code = mfg.Code;
               mfgInfo.Name = mfg.Name;
            }
            if (nodeSelected.Level == 1)
            {
               //This is the content area ... i.e. Tables, Chairs, etc
               mfgInfo = MakeCopyOf((ManufactureInformation)nodeSelected.Tag);
               nodeSelected.ToolTipText = mfgInfo.CatalogInfo.Code + " Version: " + mfgInfo.CatalogInfo.Version;


               if (catalogs.TocExist(mfgInfo.CatalogInfo.ID))
               {
                  if (nodeSelected.Nodes.Count == 0)
                  {
                     if (nodeSelected.Level == 1)
                     {
                        TreeNode[] results = catalogs.GetTocByLevel(mfgInfo.CatalogInfo.ID, 0);
                        nodeSelected.Nodes.AddRange(results);
                        TreeNode last = results[results.Count() - 1];
                        results = catalogs.GetTocByLevel(mfgInfo.CatalogInfo.ID, 1);
                        nodeSelected.Expand();
                     }
                  }
               }
               else
               {
                  System.Windows.Forms.MessageBox.Show("No Table of Contents exist for catalog. ");
               }


            }
            if (nodeSelected.Level > 1)
            { //This is the drill down level .... Options and or Conttents
              //First check to see if we have already been solved
               if (nodeSelected.Nodes.Count > 0)
               {
                  //Already solved .....well at least looked
                  EnterpriseTreeView.EndUpdate();
                  return;
               }
               if (nodeSelected.Tag.GetType() == typeof(string))
               {
                  if ((string)nodeSelected.Tag != "PART")
                  {
                     List<TOCItem> children = catalogs.GetChildrenFaster(Convert.ToUInt64(nodeSelected.Tag), Convert.ToUInt64(nodeSelected.Name), 1);
                     int num = children.Count();
                     bool foundCatalogOf = false;
                     //Or it may have children for more nodes ..as with Options and Content areas
                     for (int i = 0; i < children.Count(); i++)
                     {
                        TreeNode ndChild = new TreeNode();
                        ndChild.Name = children[i].ID.ToString();

                        if (children[i].Type == 2)
                        {
                           //Part
                           if (!foundCatalogOf)
                           { //Part of action to save the main catalog ID
                              TreeNode tempNode = nodeSelected;
                              while (tempNode.Parent != null)
                              {
                                 tempNode = tempNode.Parent;
                                 if (tempNode.Level == 1)
                                 { // Must go back up the tree to find Parent which will be a catalog instance
                                    mfgInfo = MakeCopyOf((ManufactureInformation)tempNode.Tag);
                                    foundCatalogOf = true;
                                    break;
                                 }
                              }
                           }
                           ndChild.SelectedImageIndex = 1;
                           ndChild.ImageIndex = 1;
                           PartInformation part = new PartInformation();
                           part = catalogs.GetPartDetailInformation(1, ((TOCItem)children[i]).Description, children[i].ID, children[i].CatalogID);
                           int defaultPriceZone = GetCatalogDefaultPriceZone(mfgInfo.CatalogInfo.ID);
                           part.PriceZone = defaultPriceZone;
                           string description = catalogs.GetPriceZoneDescription(mfgInfo.CatalogInfo.ID, defaultPriceZone);
                           ManufactureInformation newMfgInfo = new ManufactureInformation();
                           newMfgInfo.Code = mfgInfo.Code;
                           newMfgInfo.ErrorInformation = mfgInfo.ErrorInformation;
                           newMfgInfo.ID = mfgInfo.ID;
                           newMfgInfo.Name = mfgInfo.Name;
                           newMfgInfo.SwatchCollection = mfgInfo.SwatchCollection;
                           newMfgInfo.CatalogInfo.ID = mfgInfo.CatalogInfo.ID;
                           newMfgInfo.CatalogInfo.Code = mfgInfo.CatalogInfo.Code;
                           newMfgInfo.CatalogInfo.Manufacturer = mfgInfo.CatalogInfo.Manufacturer;
                           newMfgInfo.CatalogInfo.Name = mfgInfo.CatalogInfo.Name;
                           newMfgInfo.CatalogInfo.Description = mfgInfo.CatalogInfo.Description;
                           newMfgInfo.CatalogInfo.StartDate = mfgInfo.CatalogInfo.StartDate;
                           newMfgInfo.CatalogInfo.EndDate = mfgInfo.CatalogInfo.EndDate;
                           newMfgInfo.CatalogInfo.TOCPath = path;
                           newMfgInfo.CatalogInfo.Version = mfgInfo.CatalogInfo.Version;
                           newMfgInfo.CatalogInfo.Notes = mfgInfo.CatalogInfo.Notes; // Will indicate Fenvalor Catalogs
                           newMfgInfo.PartInformation = new PartInformation(part);

                           ndChild.Tag = newMfgInfo;
                           ndChild.ImageIndex = Get2D3DStatus(part);
                           ndChild.SelectedImageIndex = ndChild.ImageIndex;
                           ndChild.StateImageKey = "PART";
                           children[i].Description = children[i].Description + " : " + part.Description;
                           ndChild.ToolTipText = part.Description;

                        }
                        else
                        {
                           //Content or Option
                           ndChild.Tag = children[i].CatalogID.ToString();
                           ndChild.ImageIndex = 0; // Folder.ico;
                           TreeNode tempNode = nodeSelected;
                           while (tempNode.Parent != null)
                           {
                              tempNode = tempNode.Parent;
                              if (tempNode.Level == 1)
                              { // Must go back up the tree to find Parent which will be a catalog instance
                                 mfgInfo = MakeCopyOf((ManufactureInformation)tempNode.Tag);
                                 break;
                              }
                           }

                        }
                        ndChild.Text = children[i].Description;
                        int numberOfChildren = catalogs.Children(children[i].CatalogID, children[i].ID);
                        if (numberOfChildren == 0 && ndChild.StateImageKey != "PART")
                        {
                           ndChild.ImageIndex = 1;
                           ndChild.SelectedImageIndex = ndChild.ImageIndex;
                        }
                        nodeSelected.Nodes.Add(ndChild);

                     }
                     if (nodeSelected.Nodes.Count > 0) nodeSelected.Expand();
                  }

               }
            }

            if (nodeSelected.Level > 1)
            {
               if (nodeSelected.Tag.GetType() == typeof(ManufactureInformation))
               {
                  ManufactureInformation newMfgInfo = (ManufactureInformation)nodeSelected.Tag;
                  if (newMfgInfo.PartInformation.ID != 0)
                  {
                     if (newMfgInfo.CatalogInfo.Notes == m_Fenvalor)
                     {
                        Fenvalor.ProductData prd = GenerateProductInformation(ref newMfgInfo);
                        GetFenvalorPriceList(ref newMfgInfo);
                        Global.logger.Info("Collected information for part: " + prd.ProductCode);

                     }
                     else
                     {
                        PartInformation part = CheckForFunctionalOptionsOnPart(newMfgInfo);
                        newMfgInfo.PartInformation = new PartInformation(part);
                     }

                     mfgInfo = MakeCopyOf(newMfgInfo);
                     int defaultPriceZone = GetCatalogDefaultPriceZone(mfgInfo.PartInformation.CatalogId);
                     mfgInfo.PartInformation.PriceZone = defaultPriceZone;
                     string description = catalogs.GetPriceZoneDescription(mfgInfo.CatalogInfo.ID, defaultPriceZone);
                     mfgInfo.PartInformation.PriceZoneDescription = description;
                     mfgInfo.PartInformation.ListPrice = catalogs.GetPartPrice(mfgInfo.PartInformation.ID, mfgInfo.PartInformation.CatalogId, mfgInfo.PartInformation.PriceZone);
                     bool isFolding = false;
                     isFolding = SetupForHaworthDynamicPricing(ref mfgInfo, mfgInfo.CatalogInfo.ID);

                     DisplayPartOptionInformation(false, true, (mfgInfo.CatalogInfo.Notes == m_Fenvalor), isFolding);
                  }

               }
            }

            nodeSelected.EnsureVisible();
            EnterpriseTreeView.EndUpdate();
            WhereLinkLabel.Text = path;
            Global.logger.Info(WhereLinkLabel.Text);
            Cursor.Current = System.Windows.Forms.Cursors.Default;


         }
         catch (System.Exception ex)
         {
            EnterpriseTreeView.EndUpdate();
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            Global.logger.Error("Problems with processing Manufacturer tree browsing selection." + ex.ToString(), null, true, "Error");
         }
      }

      private Fenvalor.ProductData GenerateProductInformation(ref ManufactureInformation mfg)
      {
         try
         {
            Fenvalor.ProductData prd = new Fenvalor.ProductData();
            prd.VendorCode = mfg.Code;
            prd.CatalogCode = mfg.CatalogInfo.Code;
            prd.CatalogVersion = mfg.CatalogInfo.Version;
            prd.CatalogType = "OCD";
            mfg.CatalogInfo.CatType = prd.CatalogType;
            prd.ProductCode = mfg.PartInformation.Name;
            prd.Currency = catalogs.GetCurrencyValue(mfg.CatalogInfo.ID, mfg.PartInformation.PriceZone);
            prd.Language = "en";
            prd.PriceList = (int)mfg.PartInformation.PriceList;
            return prd;
         }
         catch (System.Exception ex)
         {
            Global.logger.Error("Problems with generating product information for Fenvalor. " + ex.ToString(), null, true, "Error");
            return null;
         }
      }

      private void GetFenvalorPartInformation(string fenvalorPartInformationFileName, Fenvalor.ProductData productData)
      {
         try
         {
            Utilities.TimerTools tmr = new Utilities.TimerTools();
            tmr.Start();
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            Global.logger.Info("Collecting Features for part from Fenvalor server.");
            string endPoint = Fenvalor.FenvalorCatalogServices.BuildCreateEndPointCommand(productData);
            string output = Fenvalor.FenvalorCatalogServices.GetSpecCreate(Fenvalor.FenvalorCatalogServices.PCE, endPoint, fenvalorPartInformationFileName);
            Global.logger.Info("Finished collecting features from server. ");

            Cursor.Current = System.Windows.Forms.Cursors.Default;
            string error = Fenvalor.ProductData.GetValidationMessage(output);
            if (error != "")
            {
               System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
               doc.Load(fenvalorPartInformationFileName);
               Fenvalor.HeaderData header = new Fenvalor.HeaderData();
               header = productData.GetHeaderData(doc);
               bool isComplete = header.Complete;

               string patternPriceList = @"Price list \d+ not available in catalog";
               bool isPriceList = System.Text.RegularExpressions.Regex.IsMatch(error, patternPriceList);

               if (isComplete && isPriceList)
               {
                  string warningMessage = string.Format(
                      "Catalog: {0}  Part: {1} being processed as normal part due to data workaround.",
                      productData.CatalogCode, productData.ProductCode);
                  Global.logger.Warn(warningMessage, false, "Warning");
               }
               else
               {
                  string message = string.Format("Vendor: {0}\nCatalog: {1}\nPart:    {2}\r\n\r\nError:  {3} ", productData.VendorCode, productData.CatalogCode, productData.ProductCode, error);

                  System.Windows.Forms.MessageBox.Show(message, "Fenvalor Part Lookup Results:");
                  mfgInfo.ErrorInformation = new ErrorInformation(error, "");
                  mfgInfo.ErrorInformation.Message = message;
                  return;
               }

               tmr.Stop();
               Global.logger.Info("Time to collect part information from Fenvalor server: " + tmr.ElaspedTime());
            }
         }
         catch (System.Exception ex)
         {
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            Global.logger.Error("Problems with collecting part information from Fenvalor server. " + ex.ToString(), null, true, "Error");
         }
      }

      public List<string> GetPartFeatureGroups(string fileName)
      {
         try
         {
            // This is just to extract the feature information
            if (System.IO.File.Exists(fileName))
            {
               List<string> groups = new List<string>();
               Fenvalor.ProductData obj = new Fenvalor.ProductData();
               XmlDocument doc = new XmlDocument();
               doc.Load(fileName);
               Fenvalor.FeatureList featureList = obj.GetFeatureList(doc, true);
               foreach (Fenvalor.Feature feature in featureList.Features)
               {
                  groups.Add(feature.Name);
               }
               return groups;
            }
         }
         catch (System.Exception ex)
         {
            Global.logger.Error("Problems PrGetPartFeatureGroups. " + ex.ToString(), null, true, "Error");
         }
         return null;
      }

      public void CreateInputProcessFile(XmlDocument doc, string outputxmlfile)
      {
         Fenvalor.ProductData prd = new Fenvalor.ProductData();
         prd.GetProductInformation(doc);
         XmlDocument xmlHeader = prd.GetXMLtHeaderData(doc);
         Fenvalor.HeaderData header = prd.GetHeaderData(doc);
         Fenvalor.ProductDetails details = prd.GetProductDetails(doc);

         // Create the XML file for processing ...
         Fenvalor.XMLProcessor processor = new Fenvalor.XMLProcessor(outputxmlfile);
         processor.WriteStartDocument("Specification");
         processor.WriteHeaderData(header);
         processor.WriteProductDetails(details);
         processor.WriteEndDocument();
         processor.Close();
      }

   }
}
