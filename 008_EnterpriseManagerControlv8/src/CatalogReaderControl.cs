/*
 * A Windows Forms user control for browsing and searching manufacturer catalogs that are read
 * through SQLite connections. InitializeControl sets everything up in order: it connects to the
 * master database, checks for enterprise and catalog updates, and loads enterprises into the
 * browse tree. It then either starts or tears down the active-catalog file watcher, shows or
 * removes the custom catalog tab, and restores the search mode, auto option and standard optioning
 * choices from the saved user settings. HighlightCatalogueNode turns a manufacturer, catalog and
 * part description into a table-of-contents path and walks the browse tree with it, using the
 * tree's SelectedNode as the cursor between steps. Most public members read or write fields that
 * the rest of the class also uses, and failures are caught and logged through Global.logger rather
 * than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Mitavan.Lib;
using NLog;
using C1.Win.FlexGrid;
using EnterpriseManagerControl.v8.Properties;
using IOPath = System.IO.Path;
using Microsoft.Win32;
using PartPreview;
using StandardOptionsLibrary;
using static EnterpriseManagerControl.v8.Utilities;
using static EnterpriseManagerControl.v8.Properties.Settings;

namespace EnterpriseManagerControl.v8
{
    public partial class CatalogReaderControl : System.Windows.Forms.UserControl
    {
        #region Win32 Calls

        /// <summary>
        /// Win32 SendMessage, declared with a string lParam so that text can be passed straight to
        /// a window handle; CharSet.Auto marshals that string as Unicode on current Windows.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, string lParam);

        /// <summary>
        /// The standard Win32 combo box message that sets the grey placeholder text shown while the
        /// edit part of the box is empty; the text travels as lParam of SendMessage.
        /// </summary>
        private const uint CB_SETCUEBANNER = 0x1703;

        #endregion

        #region Variables

        /// <summary>
        /// Backing field for TestingApplication; it starts false and is only changed through that
        /// property.
        /// </summary>
        private bool m_testingApplication = false;
        private int m_InitialDockingTabWidth;

        /// <summary>
        /// Public, and also exposed through the DraggedItem property, so both names read and write
        /// the same object.
        /// </summary>
        public object itemBeingDragged;
        private string searchRestrictions;
        public bool disablePartPreviewer = false;

        /// <summary>
        /// Public flag that any host can set directly; it defaults to false.
        /// </summary>
        public bool m_useRemoteBlockData = false;
        private bool m_autoOption = false;
        private bool m_standardOptioning = false;
        private bool m_forceAcceptSelection = false;
        private bool m_UserControlLoaded = false;
        /// <summary>
        /// Both start empty. They hold the state of the active catalogs file that the watcher
        /// compares against.
        /// </summary>
        private string m_ActiveCatalogsFileLastWritetime = string.Empty;
        private string m_ActiveCatalogsFingerprint = string.Empty;
        private System.IO.FileSystemWatcher m_ActiveCatalogsFileWatcher = null;
        private System.Windows.Forms.Timer m_ActiveCatalogRefreshTimer = null;
        /// <summary>
        /// Declared volatile because these flags may be touched from more than one thread.
        /// FileSystemWatcher raises its events off the UI thread, while the status indicator is a
        /// UI control.
        /// </summary>
        private volatile bool m_ActiveCatalogRefreshPending = false;
        private volatile bool m_ActiveCatalogRefreshInProgress = false;
        /// <summary>
        /// Defaults to true, but InitializeControl overwrites it with
        /// IsDebugModeEnabledForActiveCatalogWatcher before deciding whether to create the watcher
        /// or dispose it.
        /// </summary>
        private bool m_UseActiveCatalogFileWatcher = true;
        private System.Threading.CancellationTokenSource m_Cm2HostSessionCancellation;
        private volatile bool m_Cm2HostRefreshWaitActive = false;

        /// <summary>
        /// Public constant text, shared by anything that needs this fixed message for products that
        /// cannot be specified here.
        /// </summary>
        public const string FenvalorSmartTools = "This product can only be specified via SmartTools";

        private bool m_generateOutputXML = false;
        /// <summary>
        /// Stays null until standard option data is loaded. EditStandardOptions replaces it with
        /// whatever table the editing form returns.
        /// </summary>
        private System.Data.DataTable m_standardOptionsDataTable = null;
        /// <summary>
        /// Created in InitializeControl. If EditStandardOptions is called before that, ShowDialog
        /// on null throws, and the exception is caught and logged there.
        /// </summary>
        public Form1 m_standardOptionsDataForm;
        private System.Data.DataTable m_catalogTestingDataTable;

        /// <summary>
        /// InitializeControl resets this to false. It is otherwise exposed read-write through
        /// PerformingF2Operation.
        /// </summary>
        private bool m_PerformingF2Operation;
        private List<string> m_enterpriseIds;
        private List<string> m_catalogIds;
        /// <summary>
        /// Untyped part references, exposed through PreviousPart and CurrentPart, which are hidden
        /// from the designer and IntelliSense.
        /// </summary>
        private object m_previousPart;

        private object m_currentPart;
        public PartPreviewControl partPreview;
        public System.Drawing.Color ThemeColor;
        public BlockDownloader downLoader;
        /// <summary>
        /// Replaced with a fresh empty stack through OptionsProcessed each time InitializeControl
        /// runs.
        /// </summary>
        private Stack<ProcessedOption> m_productOptions;
        public Point mfgOriginalLocation;
        public ManufactureInformation mfgInfo;
        /// <summary>
        /// Keyed by string. HighlightCatalogueNode searches ActiveCatalogs with an upper-cased
        /// catalog code, so lookups depend on how the keys are cased when the lists are filled.
        /// </summary>
        public SortedList<string, Enterprise> ActiveEnterprises;
        public SortedList<string, Catalog> ActiveCatalogs;
        /// <summary>
        /// Recreated empty by InitializeControl, so any extended catalog data from an earlier
        /// initialization is dropped.
        /// </summary>
        public Dictionary<string, ExtendedCatalogInformation> ExtendedCatalogInfoDictionary;

        /// <summary>
        /// Decides several behaviours in InitializeControl: the custom catalog tab and its location
        /// menu exist only for ProjectSpec, the no-connection message box is skipped for Configura,
        /// and tab moving is locked for AutoCAD.
        /// </summary>
        private CallingApplicationEnum m_callingApplication;

        private System.Windows.Forms.Timer delayTimer;
        private System.Windows.Forms.Panel Mainpanel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.LinkLabel WhereLinkLabel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelActiveCatalogRefresh;
        private System.Windows.Forms.ToolTip toolTip1;
        private C1.Win.Command.C1CommandDock CatalogReaderCommandDock;
        private C1.Win.Command.C1DockingTab SearchBrowseDockingTab;
        private C1.Win.Command.C1DockingTabPage SearchTabPage;
        internal System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonForFiltering;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCatFilters;
        private C1.Win.Command.C1DockingTabPage BrowseTabPage;
        private System.Windows.Forms.TreeView EnterpriseTreeView;
        private System.Windows.Forms.ComboBox filterManufacturerComboBox;
        private System.Windows.Forms.ComboBox partSearchBox;
        private System.Windows.Forms.ListView partlistView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ToolStripMenuItem connectionToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripForBrowseView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyPartInfo;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDisablePreviewer;
        private System.Windows.Forms.ToolStripMenuItem localDataToolStripMenuItem;
        private C1.Win.Command.C1DockingTabPage PreviewDockingTabPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSearchLimits;
        private System.Windows.Forms.ToolStripMenuItem limit500;
        private System.Windows.Forms.ToolStripMenuItem limit1000;
        private System.Windows.Forms.ToolStripMenuItem limit50;
        private System.Windows.Forms.ToolStripMenuItem limit100;
        private System.Windows.Forms.ToolStripMenuItem limit250;
        private System.Windows.Forms.ToolStripMenuItem searchByToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem partNumberToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem partDescriptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZones;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZone1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZone2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZone3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZone4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemZone5;
        private System.Windows.Forms.ContextMenuStrip contextMenuForPartSearch;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem copyListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAutoCompleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAutoOption;
        private System.Windows.Forms.ToolStripMenuItem standardOptioningToolStripMenuItem;
        private System.Windows.Forms.Label searchByLabel;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ToolStripMenuItem editStandardOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem ViewlogFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportedDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCollapseTree;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCollapseSelected;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuExpandAll;
        private C1.Win.Command.C1DockingTabPage CustomCatalogDataPage;
        /// <summary>
        /// Filled by LoadCustomCatalogDataInformation, which passes this field by ref to
        /// Utilities.LoadFromDirectory; that is only possible because it is a field and not a
        /// property.
        /// </summary>
        private System.Windows.Forms.TreeView CustomCatalogTreeView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripForCustomCatalogTreeView;
        private System.Windows.Forms.ToolStripMenuItem toolStripExpandAllCustomTree;
        private System.Windows.Forms.ToolStripMenuItem toolStripCollapseAllCustomTree;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem refreshCustomCatalogTreeView;
        private System.Windows.Forms.ToolStripMenuItem toolStripCustomCatalogLocation;
        /// <summary>
        /// Disposed in the finalizer if it is still set when the control is collected.
        /// </summary>
        private PartPreview.PartPreviewControl partPreviewControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.Themes.C1ThemeController c1ThemeController1;

        public event EventHandler<MfcInformationDataChangedEventArgs> MfcInformationDataChanged;
        public virtual void OnMfcInformationDataChanged(MfcInformationDataChangedEventArgs e)
        {
            // The delegate is copied to a local before the null check. A subscriber that
            // unsubscribes between the check and the call therefore cannot cause a call on null.
            EventHandler<MfcInformationDataChangedEventArgs> handler = MfcInformationDataChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<XmlGeneratedEventArgs> XmlFileGenerated;
        public virtual void OnXmlFileGenerated(XmlGeneratedEventArgs e)
        {
            // The ?. operator reads the event field once, so a subscriber removed between the test
            // and the invoke cannot cause a NullReferenceException.
            EventHandler<XmlGeneratedEventArgs> handler = XmlFileGenerated;
            XmlFileGenerated?.Invoke(this, e);
        }

        public event EventHandler<AutoOptionEventArgs> AutoOptionChanged;
        public virtual void OnAutoOptionChanged(AutoOptionEventArgs e)
        {
            EventHandler<AutoOptionEventArgs> handler = AutoOptionChanged;
            AutoOptionChanged?.Invoke(this, e);
        }

        public bool TestingApplication
        {
            get { return m_testingApplication; }
            set { m_testingApplication = value; }
        }


        public event EventHandler<StandardOptioningEventArgs> StandardOptionChanged;
        public virtual void OnStandardOptionChanged(StandardOptioningEventArgs e)
        {
            EventHandler<StandardOptioningEventArgs> handler = StandardOptionChanged;
            StandardOptionChanged?.Invoke(this, e);
        }

        public event EventHandler<ServerInformationChangedEventArgs> ServerConnectionInformationChanged;
        public virtual void OnServerConnectionInformationChanged(ServerInformationChangedEventArgs e)
        {
            EventHandler<ServerInformationChangedEventArgs> handler = ServerConnectionInformationChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public string CustomIndicator()
        {
            return m_customerIndicatorString;
        }
        #endregion


        public bool GenerateXMLOutput
        {
            get { return m_generateOutputXML; }
            set { m_generateOutputXML = value; }
        }

        public System.Data.DataTable StandardOptionsDataTable
        {
            get { return m_standardOptionsDataTable; }
            set { m_standardOptionsDataTable = value; }
        }

        /// <summary>
        /// Does nothing when no downloader has been assigned.
        /// </summary>
        public void ClearTempFiles()
        {
            if (downLoader != null) downLoader.DeleteTempFiles();
        }

        /// <summary>
        /// Delegates to the catalog database manager, so catalogs must already exist when this is
        /// called.
        /// </summary>
        public void DumpQueryStat()
        {
            catalogs.DumpQueryStat();
        }

        /// <summary>
        /// Reads and writes the user setting directly and keeps no field. Each assignment saves the
        /// settings file at once and logs the new state.
        /// </summary>
        public bool OptionPartOnDragOperation
        {
            get
            {
                return Properties.Settings.Default.OptionPartOnDragOperation;
            }
            set
            {
                Properties.Settings.Default.OptionPartOnDragOperation = value;
                Properties.Settings.Default.Save();
                if (value) Global.logger.Info("Option part on drag operation activated. ", false);
                else Global.logger.Info("Option part on drag operation deactivated. ", false);
            }
        }

        /// <summary>
        /// Only stores the flag: it does not tick the menu item, save the setting or raise
        /// AutoOptionChanged. InitializeControl syncs the menu item itself after assigning this.
        /// </summary>
        public bool AutoOption
        {
            get
            {
                return m_autoOption;
            }
            set
            {
                m_autoOption = value;
            }
        }

        /// <summary>
        /// Keeps the menu tick, the saved setting and the field in step. Only turning it on loads
        /// the standard option table. The settings are saved in both branches, so every assignment
        /// writes the settings file.
        /// </summary>
        public bool StandardOptioning
        {
            get
            {
                return m_standardOptioning;
            }
            set
            {
                m_standardOptioning = value;
                if (value)
                {
                    standardOptioningToolStripMenuItem.Checked = true;
                    Settings.Default.StandardOptioning = true;
                    LoadStandardOptionTableData();
                    Global.logger.Info("Standard Optioning turn on.", false);
                }
                else
                {
                    standardOptioningToolStripMenuItem.Checked = false;
                    Settings.Default.StandardOptioning = false;
                    Global.logger.Info("Standard Optioning turn off.", false);
                }
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Locates a part in the browse tree. The steps are: check the catalog is active, resolve
        /// the enterprise, fetch the catalog record, look up the part's ID, ask for its
        /// table-of-contents path, and expand the tree along that path. Each failed step shows a
        /// warning box and returns. Note that the passed object is changed in place: its ID, Code,
        /// Name and CatalogInfo fields are overwritten with database values, so the caller sees the
        /// resolved data afterwards.
        /// </summary>
        public void HighlightCatalogueNode(ManufactureInformation in_MfgInformation)
        {
            try
            {
                // An empty catalog code goes straight to the "Catalog Info Missing" warning in the
                // else branch. A null CatalogInfo or Code throws instead, and that exception is
                // logged by the catch.
                if (in_MfgInformation.CatalogInfo.Code.Length > 0)
                {
                    // The comparison is upper-cased, so "Allsteel" also becomes "ALL". This value
                    // only appears in the warning text below, because the code is replaced with
                    // the enterprise code once the catalog is found.
                    if (in_MfgInformation.Code.ToUpper() == "ALLSTEEL") in_MfgInformation.Code = "ALL";

                    Catalog catInfo = null;
                    string htoc_title = "Unable to find the Table of Content";
                    // On success, catInfo is filled through ref with the active catalog entry. Its
                    // EnterpriseID is what decides the manufacturer from here on, not the code
                    // that was passed in.
                    if (!isCatalogCodeinActiveList(ActiveCatalogs, in_MfgInformation.CatalogInfo.Code.ToUpper(), ref catInfo))
                    {
                        System.Windows.Forms.MessageBox.Show("Catalog '" + in_MfgInformation.CatalogInfo.Code + "' is not active or not available for Manufacturer: " + in_MfgInformation.Code, htoc_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    in_MfgInformation.ID = catInfo.EnterpriseID;
                    Enterprise ent = catalogs.GetEnterprise(in_MfgInformation.ID);
                    in_MfgInformation.Code = ent.Code;
                    in_MfgInformation.Name = ent.Name;

                    Catalog catinfo = null;
                    // A second lookup, into catinfo (lower-case i), fetches the full catalog
                    // record by enterprise ID, catalog code and catalog ID. An ID of 0 in the
                    // result is what marks "not found".
                    catinfo = catalogs.GetCatalogInformation(in_MfgInformation.ID.ToString(), in_MfgInformation.CatalogInfo.Code, catInfo.ID.ToString(), "");

                    if (catinfo.ID == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Catalog '" + in_MfgInformation.CatalogInfo.Code + "' does not exist for Manufacturer: " + in_MfgInformation.Code, htoc_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    in_MfgInformation.CatalogInfo.ID = catinfo.ID;
                    in_MfgInformation.CatalogInfo.Code = catinfo.Code;
                    in_MfgInformation.CatalogInfo.Name = catinfo.Name;
                    in_MfgInformation.CatalogInfo.Description = catinfo.CatDesc_Description;
                    in_MfgInformation.CatalogInfo.Version = catinfo.Version;
                    in_MfgInformation.CatalogInfo.StartDate = catinfo.StartDate.ToString();
                    in_MfgInformation.CatalogInfo.EndDate = catinfo.EndDate.ToString();

                    // The catalog code is checked again because it has just been overwritten with
                    // the database value. A part name holding a wildcard asterisk is rejected,
                    // because one exact part is needed.
                    if (in_MfgInformation.PartInformation.Name.Contains("*") || in_MfgInformation.CatalogInfo.Code.Length == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Catalog Info Missing", htoc_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Only the first returned row is used, so if several rows match, the first one
                    // wins.
                    System.Data.DataTable data = catalogs.GetPartInformation(1, in_MfgInformation.PartInformation.Name, in_MfgInformation.CatalogInfo.ID.ToString());
                    if (data.Rows.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Part does not exist in catalog", htoc_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The column is boxed as a 64-bit signed integer, so it must be unboxed as
                    // Int64 before converting. Unboxing directly to ulong would throw
                    // InvalidCastException. A negative value would wrap to a very large ulong.
                    in_MfgInformation.PartInformation.ID = (ulong)(Int64)data.Rows[0]["ID"];

                    string catalogTOCPath = catalogs.GetPartCatalogPath(in_MfgInformation);

                    // A null path means the part has no table-of-contents location. An empty
                    // string is not caught here, but it stops the walk at its first empty segment.
                    if (catalogTOCPath == null)
                    {
                        System.Windows.Forms.MessageBox.Show("Path does not exist in catalog", htoc_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Painting is suspended while many nodes expand. Collapsing and clearing the
                    // selection makes SelectTreeNodeByText start from the root branch. EndUpdate
                    // is still reached when the walk fails, because SelectTreeNodeByText catches
                    // its own exceptions.
                    EnterpriseTreeView.BeginUpdate();
                    EnterpriseTreeView.CollapseAll();
                    EnterpriseTreeView.SelectedNode = null;

                    char[] delimiterChars = { '\\' };

                    // For example, "Seating\Task\" splits into "Seating", "Task" and "". The
                    // trailing empty element ends the walk in SelectTreeNodeByText, and a leading
                    // backslash would end it before any step.
                    String[] path = catalogTOCPath.Split(delimiterChars[0]);

                    // Catalog nodes are matched on exact text. For example, code "ABC" and name
                    // "Chairs" give "ABC : Chairs", which must equal the node text exactly,
                    // including the spaces around the colon.
                    var level1text = in_MfgInformation.CatalogInfo.Code + " : " + in_MfgInformation.CatalogInfo.Name;

                    SelectTreeNodeByText(level1text, path);

                    EnterpriseTreeView.EndUpdate();

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Catalog Info Missing", "Unable to find the Table of Content", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception ee)

            {
                Global.logger.Error("Problem with highlighting the Table of content string in the tree nodes. " + ee.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// Looks only one level deep, never recursively: either the direct children of the selected
        /// node or the root nodes. Text must match exactly and case-sensitively, and the first
        /// match wins. The match is selected, expanded, and then passed to the double-click handler
        /// with a null sender, as if the user had double-clicked it. With no match nothing changes.
        /// With selected true and no current selection, the access to SelectedNode throws and is
        /// logged.
        /// </summary>
        public void ExpandTreeNodeByText(string queryText, bool selected = true)
        {
            try
            {
                TreeNode[] foundNode = null;
                Object sender = null;
                System.EventArgs e = new System.EventArgs();
                if (selected)
                {
                    foundNode = EnterpriseTreeView.SelectedNode.Nodes
                                                .Cast<TreeNode>()
                                                .Where(r => r.Text == queryText)
                                                .ToArray();
                }
                else
                {
                    foundNode = EnterpriseTreeView.Nodes
                                                 .Cast<TreeNode>()
                                                 .Where(r => r.Text == queryText)
                                                 .ToArray();
                }
                if (foundNode.Length > 0)
                {
                    EnterpriseTreeView.SelectedNode = foundNode[0];
                    EnterpriseTreeView.SelectedNode.Expand();
                    EnterpriseTreeView_DoubleClick(sender, e);
                }

            }
            catch (Exception ee)
            {
                Global.logger.Error("Problem with highlighting the input string in the browser tree. " + ee.ToString(), null, true, "Error");
            }
        }
        /// <summary>
        /// Walks the path one segment at a time, using SelectedNode as the position. On the first
        /// step there is no selection, so the segment is matched among root nodes and the catalog
        /// node named by level1text is then opened beneath it. Each later segment is matched under
        /// whatever is then selected. If a segment is not found, the selection stays put and the
        /// next segment is searched under the same node.
        /// </summary>
        public void SelectTreeNodeByText(string level1text, string[] tocpath)
        {
            try
            {
                foreach (string node in tocpath)
                {
                    // An empty segment ends the whole walk rather than being skipped, which is how
                    // a trailing backslash in the path is handled.
                    if (node.Length == 0) return;
                    TreeNode previouseNode = EnterpriseTreeView.SelectedNode;
                    if (previouseNode == null)
                    {
                        ExpandTreeNodeByText(node, false);
                        ExpandTreeNodeByText(level1text);
                    }
                    else
                    {
                        ExpandTreeNodeByText(node);
                    }
                }
            }
            catch (Exception ee)
            {
                Global.logger.Error("Problem with highlighting the input string in the browser tree. " + ee.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// TreeNodes.Find matches the node's Name key, not its displayed Text, and with false it
        /// checks root nodes only. An empty code returns at once, while a null code throws and is
        /// logged. A match switches to the Browse tab and moves focus to the tree.
        /// </summary>
        public void SelectBrowserTreeNode(string in_Code)
        {
            try
            {
                if (in_Code.Length == 0) return;
                TreeNode[] foundNodes = EnterpriseTreeView.Nodes.Find(in_Code, false);

                if (foundNodes.Length != 0)
                {
                    SearchBrowseDockingTab.SelectedTab = BrowseTabPage;
                    EnterpriseTreeView.SelectedNode = foundNodes[0];
                    foundNodes[0].TreeView.Focus();
                }
            }
            catch (Exception ee)
            {
                Global.logger.Error("Problem with highlighting the input string in the browser tree. " + ee.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// TopofTree selects the first root node if the tree has any. Enterprise searches root node
        /// keys, and Catalog searches keys at every depth. Any other level leaves foundNodes null,
        /// so nothing is selected. A call with a single string argument binds to the string
        /// overload, not to this one.
        /// </summary>
        public void SelectBrowserTreeNode(NodeLevel level, string in_Code = "")
        {
            try
            {
                if (level == NodeLevel.TopofTree)
                {
                    SearchBrowseDockingTab.SelectedTab = BrowseTabPage;
                    if (EnterpriseTreeView.Nodes.Count>0)
                    {
                        EnterpriseTreeView.SelectedNode = EnterpriseTreeView.Nodes[0];
                        EnterpriseTreeView.SelectedNode.TreeView.Focus();
                    }
                    return;
                }
                
                TreeNode[] foundNodes = null;

                switch (level)
                {
                    case NodeLevel.Enterprise:
                        foundNodes = EnterpriseTreeView.Nodes.Find(in_Code, false);
                        break;
                    case NodeLevel.Catalog:
                        foundNodes = EnterpriseTreeView.Nodes.Find(in_Code, true);
                        break;
                }
                if (foundNodes != null)
                {
                    if (foundNodes.Length != 0)
                    {
                        SearchBrowseDockingTab.SelectedTab = BrowseTabPage;                        
                        EnterpriseTreeView.SelectedNode = foundNodes[0];
                        foundNodes[0].TreeView.Focus();
                    }
                }

            }
            catch (Exception ee)
            {
                Global.logger.Error("Problem with highlighting the input string in the browser tree. " + ee.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// Thin public wrappers, so hosts can restore and save the layout without calling the
        /// layout methods directly.
        /// </summary>
        public void RestoreLayout()
        {
            LoadLayout();
        }

        public void SaveCatalogReaderLayout()
        {
            SaveLayout();
        }

        public bool ForceAcceptSelection
        {
            get
            {
                return m_forceAcceptSelection;
            }
            set
            {
                m_forceAcceptSelection = value;
            }
        }


        /// <summary>
        /// Formatting with "{0}" gives the path's text, or an empty string when GetDataPath returns
        /// null. An exception also yields the empty string, so callers never receive null.
        /// </summary>
        public string GetServerInformation()
        {
            string serverInfo = "";

            try
            {
                string dataPath = PMPointer.GetDataPath();
                serverInfo = String.Format("{0}", dataPath);
                return serverInfo;
            }
            catch (Exception ee)
            {

                Global.logger.Error("Problem with getting data information." + ee.ToString(), null, true, "Error");
                return serverInfo;
            }
        }

        public System.Data.DataTable TestingCatalogData
        {
            get
            {
                return m_catalogTestingDataTable;
            }
            set
            {
                m_catalogTestingDataTable = value;
            }
        }

        /// <summary>
        /// Opens the standard options form modally and then always reads its table back, whatever
        /// button closed the dialog, replacing the current table.
        /// </summary>
        public void EditStandardOptions()
        {
            try
            {
                m_standardOptionsDataForm.ShowDialog();
                m_standardOptionsDataTable = m_standardOptionsDataForm.GetStandardOptionTable();
            }
            catch (Exception ee)
            {
                Global.logger.Error("Problems with modifying standard option information.  " + ee.ToString(), null, true, "Error");
            }

        }

        /// <summary>
        /// These attributes hide the property from the designer's property grid and from
        /// IntelliSense, while keeping it usable from code.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public object PreviousPart
        {
            get
            {
                return m_previousPart;
            }
            set
            {
                m_previousPart = value;
            }

        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public object CurrentPart
        {
            get
            {
                return m_currentPart;
            }
            set
            {
                m_currentPart = value;
            }
        }

        /// <summary>
        /// Reads and writes m_optionGroupList directly, so the caller and this control share the
        /// same list instance.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public List<string> OriginalOptionGroupList
        {
            get
            {
                return m_optionGroupList;
            }
            set
            {
                m_optionGroupList = value;
            }
        }
        /// <summary>
        /// Hidden serialization stops the Forms designer from writing this stack into generated
        /// initialization code.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stack<ProcessedOption> OptionsProcessed
        {
            get
            {
                return m_productOptions;
            }
            set
            {
                m_productOptions = value;
            }
        }
        /// <summary>
        /// Backed by m_processedOptionGroups. InitializeControl replaces it with a new empty list
        /// through this setter.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public LinkedList<string> OptionGroupsToProcess
        {
            get
            {
                return m_processedOptionGroups;
            }
            set
            {
                m_processedOptionGroups = value;
            }
        }

        /// <summary>
        /// Read-only view of the public mfgInfo field. InitializeControl creates the object only
        /// after a successful database connection, so it stays null if the connection attempt
        /// returned early.
        /// </summary>
        public ManufactureInformation MFGInfo
        {
            get
            {
                return mfgInfo;
            }
        }

        public CatalogDatabaseManager Catalogs
        {
            get
            {
                return catalogs;
            }
        }

        public Object DraggedItem
        {
            get
            {
                return itemBeingDragged;
            }
            set
            {
                itemBeingDragged = value;
            }
        }

        /// <summary>
        /// Expression-bodied pass-throughs. CallingApplication is set by InitializeControl from its
        /// first argument.
        /// </summary>
        public bool PerformingF2Operation { get => m_PerformingF2Operation; set => m_PerformingF2Operation = value; }
        public CallingApplicationEnum CallingApplication { get => m_callingApplication; set => m_callingApplication = value; }

        /// <summary>
        /// Reads the calling application through theMainControl, which InitializeControl sets to
        /// this control.
        /// </summary>
        public string GeneratedManufacturerInformationXML()
        {
            return GetMFGExportFile(theMainControl.CallingApplication);
        }

        /// <summary>
        /// Must run before most other members are useful, because it creates the option
        /// collections, the standard options form, mfgInfo and the database connection. The order
        /// matters: the enterprise data is loaded before the watcher and custom catalog setup, and
        /// the saved settings are applied last. A failed connection returns early, leaving those
        /// later parts unset.
        /// </summary>
        public void InitializeControl(CallingApplicationEnum application, bool showManager = true)
        {
            try
            {
                // Both collections are replaced, so calling this again discards any options being
                // processed.
                OptionsProcessed = new Stack<ProcessedOption>();
                OptionGroupsToProcess = new LinkedList<string>();
                CallingApplication = application;
                // Custom catalog location is only offered to ProjectSpec hosts. The tab page
                // itself is handled further down.
                if (CallingApplication != CallingApplicationEnum.ProjectSpec)
                {
                    toolStripCustomCatalogLocation.Enabled = false;
                }
                // theMainControl is set before any loading, so code that uses it during the
                // loading steps below sees this control.
                theMainControl = this;
                ExtendedCatalogInfoDictionary = new Dictionary<string, ExtendedCatalogInformation>();

                //Set up the database connections
                Global.logger.Info("Setting up data connection for catalogs ... ", false);
                // Returns -1 when no master connection can be made; see ConnectToMasterDatabase.
                int connectionResult = ConnectToMasterDatabase();
                if (connectionResult == -1)
                {
                    // Configura hosts get no message box, only the log warning, so the control
                    // fails quietly there.
                    if (CallingApplication != CallingApplicationEnum.Configura)
                        System.Windows.Forms.MessageBox.Show("No data connection found and therefore no access to catalog information is available. ", "Data Connection For catalogs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Global.logger.Warn("Initialize Control: Data connection return a -1, please check data connection path. " + GetServerInformation(), false, "Warning");
                    return;
                }

                Global.logger.Info("Checking for updates to Manufacturers and associated catalogs ... ", false);
                // showManager is passed through, so a host can run the update check without
                // showing the manager.
                CheckForUpdatesToEnterprisesAndCatalogs(showManager);

                Global.logger.Info("Loading Enterprise information ...", false);
                LoadEnterpriseInformation();

                // When the watcher is turned off, any existing watcher is disposed and the pending
                // flag is cleared before the indicator is updated. This keeps the status label
                // from showing a stale refresh request.
                m_UseActiveCatalogFileWatcher = IsDebugModeEnabledForActiveCatalogWatcher();

                if (m_UseActiveCatalogFileWatcher)
                {
                    InitializeActiveCatalogFileWatcher();
                }
                else
                {
                    DisposeActiveCatalogFileWatcher();
                    m_ActiveCatalogRefreshPending = false;
                    UpdateActiveCatalogRefreshIndicator();
                }

                //Initialize Custom Catalog TreeView
                if (CallingApplication == CallingApplicationEnum.ProjectSpec)
                {
                    // Non-ProjectSpec hosts lose the custom catalog tab entirely.
                    // LoadCustomCatalogDataInformation may still remove it for ProjectSpec if the
                    // folder is missing.
                    LoadCustomCatalogDataInformation();
                }
                else
                {
                    SearchBrowseDockingTab.TabPages.Remove(CustomCatalogDataPage);
                }

                Global.logger.Info("Finished loading Enterprise information. ", false);

                mfgInfo = new ManufactureInformation();

                // The browse tab is selected on start, and scrolled into view when the tab strip
                // is too narrow to show all tabs.
                SearchBrowseDockingTab.SelectedTab = BrowseTabPage;
                if (SearchBrowseDockingTab.ScrollActive)
                {
                    SearchBrowseDockingTab.ScrollToSelectedTab();
                }

                // Only AutoCAD hosts have tab dragging locked.
                if (CallingApplication == CallingApplicationEnum.AutoCAD) SearchBrowseDockingTab.CanMoveTabs = false;

                Utilities.ReportDataFolderEnvironment();

                //Get search restrictions from previous session
                string searchBy = EnterpriseManagerControl.v8.Properties.Settings.Default.SearchBy;
                // Two separate checks on the saved text. Any value other than "Part" or
                // "Description" leaves the search mode as the designer set it.
                if (searchBy == "Part")
                {
                    SearchByPart();
                }
                if (searchBy == "Description")
                {
                    SearchByDescription();
                }

                //Get Auto Option from last session
                AutoOption = EnterpriseManagerControl.v8.Properties.Settings.Default.AutoOption;
                // The AutoOption setter does not touch the menu, so the tick is set here to match
                // the restored value.
                toolStripMenuItemAutoOption.Checked = AutoOption;

                //Get Standard Option from last session
                m_standardOptionsDataForm = new Form1();
                // This runs after the form is created, and the StandardOptioning setter then runs
                // with the saved value. If that value is true, the setter has already loaded the
                // table once, and LoadStandardOptionTableData runs again on the next step
                // regardless.
                m_PerformingF2Operation = false;
                StandardOptioning = EnterpriseManagerControl.v8.Properties.Settings.Default.StandardOptioning;
                standardOptioningToolStripMenuItem.Checked = EnterpriseManagerControl.v8.Properties.Settings.Default.StandardOptioning;
                LoadStandardOptionTableData();

                // Zone 1 is ticked, and zones 2 to 5 are disabled, on every initialization.
                toolStripMenuItemZone1.Checked = true;
                toolStripMenuItemZone2.Enabled = false;
                toolStripMenuItemZone3.Enabled = false;
                toolStripMenuItemZone4.Enabled = false;
                toolStripMenuItemZone5.Enabled = false;

            }
            catch (Exception ee)
            {
                Global.logger.Error("Problems with initializing the control. " + ee.ToString(), null, true, "Error");
            }

        }
        /// <summary>
        /// Returns 1 when MasterConnection gives a connection and -1 when it gives null or throws.
        /// The status shown is -1 for no connection, otherwise the ConnectionState cast to int; for
        /// example, Closed gives 0 and Open gives 1.
        /// </summary>
        private int ConnectToMasterDatabase()
        {
            int result = -1;
            try
            {
                SQLiteConnection mcon = databaseConnectionMgr.MasterConnection(false);
                UpdateConnectionStatus(mcon == null ? -1 : (int)mcon.State);

                if (mcon != null)
                {
                    result = 1;
                }
                return result;
            }
            catch (Exception ee)
            {
                Global.logger.Warn("Problems with connect to master database. " + ee.ToString(), false, "Warning");
                return result;
            }

        }
        /// <summary>
        /// Shows the custom catalog tab only when the custom catalog folder exists. The tree is
        /// rebuilt from scratch by clearing it and then loading from the folder, and the cursor is
        /// restored on both the success and error paths.
        /// </summary>
        private void LoadCustomCatalogDataInformation()
        {
            try
            {
                string catalogFolder = Utilities.GetCustomCatalogFolder();

                System.IO.DirectoryInfo dd = new System.IO.DirectoryInfo(catalogFolder);

                if (!dd.Exists)
                {
                    // A missing folder removes the tab and leaves the tree untouched.
                    SearchBrowseDockingTab.TabPages.Remove(CustomCatalogDataPage);
                    return;
                }

                // The Contains check stops the tab from being added twice when this method runs
                // more than once.
                if (!SearchBrowseDockingTab.TabPages.Contains(CustomCatalogDataPage)) SearchBrowseDockingTab.TabPages.Add(CustomCatalogDataPage);

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                CustomCatalogTreeView.Nodes.Clear();
                Utilities.LoadFromDirectory(ref CustomCatalogTreeView, catalogFolder, 0, 1);

                // Only the first root node is expanded, so deeper folders stay collapsed after
                // loading.
                if (CustomCatalogTreeView.Nodes.Count > 0)
                {
                    CustomCatalogTreeView.Nodes[0].Expand();
                }

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ee)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Global.logger.Error("Problems with loading custom catalog information. " + ee.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// When the garbage collector finalizes the control, the preview control is disposed if it
        /// is still set.
        /// </summary>
        ~CatalogReaderControl()
        {
            if (partPreviewControl1 != null) partPreviewControl1.Dispose();
        }
        
    }


}
