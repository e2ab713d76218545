namespace EnterpriseManagerControl.v8
{
    partial class CatalogReaderControl
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            C1.Win.Command.CentralTabMinimumSize centralTabMinimumSize1 = new C1.Win.Command.CentralTabMinimumSize();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatalogReaderControl));
            this.Mainpanel1 = new System.Windows.Forms.Panel();
            this.CatalogReaderCommandDock = new C1.Win.Command.C1CommandDock();
            this.SearchBrowseDockingTab = new C1.Win.Command.C1DockingTab();
            this.SearchTabPage = new C1.Win.Command.C1DockingTabPage();
            this.partlistView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader18 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader19 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader25 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.contextMenuForPartSearch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAutoCompleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.searchByLabel = new System.Windows.Forms.Label();
            this.partSearchBox = new System.Windows.Forms.ComboBox();
            this.BrowseTabPage = new C1.Win.Command.C1DockingTabPage();
            this.EnterpriseTreeView = new System.Windows.Forms.TreeView();
            this.contextMenuStripForBrowseView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCollapseSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCollapseTree = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCopyPartInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.filterManufacturerComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PreviewDockingTabPage = new C1.Win.Command.C1DockingTabPage();
            this.partPreviewControl1 = new PartPreview.PartPreviewControl();
            this.CustomCatalogDataPage = new C1.Win.Command.C1DockingTabPage();
            this.CustomCatalogTreeView = new System.Windows.Forms.TreeView();
            this.contextMenuStripForCustomCatalogTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripExpandAllCustomTree = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCollapseAllCustomTree = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshCustomCatalogTreeView = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripDropDownButtonForFiltering = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripStatusLabelActiveCatalogRefresh = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripMenuItemCatFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.connectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewlogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportedDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDisablePreviewer = new System.Windows.Forms.ToolStripMenuItem();
            this.localDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSearchLimits = new System.Windows.Forms.ToolStripMenuItem();
            this.limit50 = new System.Windows.Forms.ToolStripMenuItem();
            this.limit100 = new System.Windows.Forms.ToolStripMenuItem();
            this.limit250 = new System.Windows.Forms.ToolStripMenuItem();
            this.limit500 = new System.Windows.Forms.ToolStripMenuItem();
            this.limit1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.searchByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.partNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.partDescriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemZones = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZone1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZone2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZone3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZone4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZone5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAutoOption = new System.Windows.Forms.ToolStripMenuItem();
            this.standardOptioningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.editStandardOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCustomCatalogLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.WhereLinkLabel = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.c1ThemeController1 = new C1.Win.Themes.C1ThemeController();
            this.Mainpanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CatalogReaderCommandDock)).BeginInit();
            this.CatalogReaderCommandDock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchBrowseDockingTab)).BeginInit();
            this.SearchBrowseDockingTab.SuspendLayout();
            this.SearchTabPage.SuspendLayout();
            this.contextMenuForPartSearch.SuspendLayout();
            this.panel1.SuspendLayout();
            this.BrowseTabPage.SuspendLayout();
            this.contextMenuStripForBrowseView.SuspendLayout();
            this.panel2.SuspendLayout();
            this.PreviewDockingTabPage.SuspendLayout();
            this.CustomCatalogDataPage.SuspendLayout();
            this.contextMenuStripForCustomCatalogTreeView.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
            this.SuspendLayout();
            // 
            // Mainpanel1
            // 
            this.Mainpanel1.Controls.Add(this.CatalogReaderCommandDock);
            this.Mainpanel1.Controls.Add(this.statusStrip1);
            this.Mainpanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Mainpanel1.Location = new System.Drawing.Point(0, 0);
            this.Mainpanel1.Name = "Mainpanel1";
            this.Mainpanel1.Size = new System.Drawing.Size(316, 614);
            this.Mainpanel1.TabIndex = 0;
            this.c1ThemeController1.SetTheme(this.Mainpanel1, "(default)");
            // 
            // CatalogReaderCommandDock
            // 
            this.CatalogReaderCommandDock.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            centralTabMinimumSize1.Width = 20;
            centralTabMinimumSize1.WidthType = System.Windows.Forms.SizeType.AutoSize;
            this.CatalogReaderCommandDock.CentralTabMinimumSize = centralTabMinimumSize1;
            this.CatalogReaderCommandDock.Controls.Add(this.SearchBrowseDockingTab);
            this.CatalogReaderCommandDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CatalogReaderCommandDock.DockingStyle = C1.Win.Command.DockingStyle.Right;
            this.CatalogReaderCommandDock.Id = 1;
            this.CatalogReaderCommandDock.Location = new System.Drawing.Point(0, 0);
            this.CatalogReaderCommandDock.Name = "CatalogReaderCommandDock";
            this.CatalogReaderCommandDock.Size = new System.Drawing.Size(316, 588);
            this.c1ThemeController1.SetTheme(this.CatalogReaderCommandDock, "(default)");
            // 
            // SearchBrowseDockingTab
            // 
            this.SearchBrowseDockingTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.SearchBrowseDockingTab.CanMoveTabs = true;
            this.SearchBrowseDockingTab.Controls.Add(this.SearchTabPage);
            this.SearchBrowseDockingTab.Controls.Add(this.BrowseTabPage);
            this.SearchBrowseDockingTab.Controls.Add(this.PreviewDockingTabPage);
            this.SearchBrowseDockingTab.Controls.Add(this.CustomCatalogDataPage);
            this.SearchBrowseDockingTab.Location = new System.Drawing.Point(0, 0);
            this.SearchBrowseDockingTab.Name = "SearchBrowseDockingTab";
            this.SearchBrowseDockingTab.SelectedIndex = 3;
            this.SearchBrowseDockingTab.SelectedTabBold = true;
            this.SearchBrowseDockingTab.ShowCaption = true;
            this.SearchBrowseDockingTab.Size = new System.Drawing.Size(316, 588);
            this.SearchBrowseDockingTab.SplitterWidth = 5;
            this.SearchBrowseDockingTab.TabAreaBorder = true;
            this.SearchBrowseDockingTab.TabIndex = 0;
            this.SearchBrowseDockingTab.TabShape = C1.Win.Command.TabShape.MultiBox;
            this.SearchBrowseDockingTab.TabSizeMode = C1.Win.Command.TabSizeModeEnum.FitToSpace;
            this.c1ThemeController1.SetTheme(this.SearchBrowseDockingTab, "(default)");
            this.SearchBrowseDockingTab.SelectedIndexChanged += new System.EventHandler(this.SearchBrowseDockingTab_SelectedIndexChanged);
            // 
            // SearchTabPage
            // 
            this.SearchTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.SearchTabPage.CaptionText = "Search";
            this.SearchTabPage.CaptionVisible = true;
            this.SearchTabPage.Controls.Add(this.partlistView);
            this.SearchTabPage.Controls.Add(this.panel1);
            this.SearchTabPage.Location = new System.Drawing.Point(1, 1);
            this.SearchTabPage.Name = "SearchTabPage";
            this.SearchTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.SearchTabPage.Size = new System.Drawing.Size(314, 563);
            this.SearchTabPage.TabIndex = 0;
            this.SearchTabPage.Text = "Search";
            // 
            // partlistView
            // 
            this.partlistView.AllowDrop = true;
            this.partlistView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.partlistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader25,
            this.columnHeader9});
            this.partlistView.ContextMenuStrip = this.contextMenuForPartSearch;
            this.partlistView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.partlistView.FullRowSelect = true;
            this.partlistView.GridLines = true;
            this.partlistView.LargeImageList = this.imageList1;
            this.partlistView.Location = new System.Drawing.Point(3, 99);
            this.partlistView.Name = "partlistView";
            this.partlistView.ShowItemToolTips = true;
            this.partlistView.Size = new System.Drawing.Size(308, 461);
            this.partlistView.TabIndex = 14;
            this.c1ThemeController1.SetTheme(this.partlistView, "(default)");
            this.partlistView.UseCompatibleStateImageBehavior = false;
            this.partlistView.View = System.Windows.Forms.View.Details;
            this.partlistView.Click += new System.EventHandler(this.partlistView_Click);
            this.partlistView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.partlistView_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Part Number";
            this.columnHeader1.Width = 109;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 225;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Manufacturer";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Catalog";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "ENT_ID";
            this.columnHeader18.Width = 0;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "CAT_ID";
            this.columnHeader19.Width = 0;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "PartID";
            this.columnHeader25.Width = 0;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Catalog Version";
            // 
            // contextMenuForPartSearch
            // 
            this.contextMenuForPartSearch.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuForPartSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.copyListToolStripMenuItem,
            this.clearAutoCompleteToolStripMenuItem});
            this.contextMenuForPartSearch.Name = "contextMenuForPartSearch";
            this.contextMenuForPartSearch.Size = new System.Drawing.Size(121, 48);
            this.c1ThemeController1.SetTheme(this.contextMenuForPartSearch, "(default)");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(120, 22);
            this.toolStripMenuItem1.Text = "Clear list";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // clearAutoCompleteToolStripMenuItem
            // 
            this.clearAutoCompleteToolStripMenuItem.Name = "clearAutoCompleteToolStripMenuItem";
            this.clearAutoCompleteToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.clearAutoCompleteToolStripMenuItem.Text = "Clear AutoComplete";
            this.clearAutoCompleteToolStripMenuItem.Click += new System.EventHandler(this.clearAutoCompleteToolStripMenuItem_Click);
            // 
            // copyListToolStripMenuItem
            // 
            this.copyListToolStripMenuItem.Name = "copyListToolStripMenuItem";
            this.copyListToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.copyListToolStripMenuItem.Text = "Copy list";
            this.copyListToolStripMenuItem.Click += new System.EventHandler(this.copyListToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Folder-16x16.png");
            this.imageList1.Images.SetKeyName(1, "PartNumberEmpty.png");
            this.imageList1.Images.SetKeyName(2, "TableOfContents16x16.png");
            this.imageList1.Images.SetKeyName(3, "2D.png");
            this.imageList1.Images.SetKeyName(4, "3d.png");
            this.imageList1.Images.SetKeyName(5, "2Dand3D.png");
            this.imageList1.Images.SetKeyName(6, "TableOfContentsRed.png");
            this.imageList1.Images.SetKeyName(7, "TableOfContents.png");
            this.imageList1.Images.SetKeyName(8, "PMXFile.png");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.searchByLabel);
            this.panel1.Controls.Add(this.partSearchBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(308, 72);
            this.panel1.TabIndex = 17;
            this.c1ThemeController1.SetTheme(this.panel1, "(default)");
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Part Number",
            "Part Description"});
            this.comboBox1.Location = new System.Drawing.Point(67, 8);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(238, 21);
            this.comboBox1.TabIndex = 15;
            this.c1ThemeController1.SetTheme(this.comboBox1, "(default)");
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
            // 
            // searchByLabel
            // 
            this.searchByLabel.AutoSize = true;
            this.searchByLabel.Location = new System.Drawing.Point(3, 11);
            this.searchByLabel.Name = "searchByLabel";
            this.searchByLabel.Size = new System.Drawing.Size(58, 13);
            this.searchByLabel.TabIndex = 16;
            this.searchByLabel.Text = "Search by:";
            this.c1ThemeController1.SetTheme(this.searchByLabel, "(default)");
            // 
            // partSearchBox
            // 
            this.partSearchBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.partSearchBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.partSearchBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.partSearchBox.Location = new System.Drawing.Point(3, 39);
            this.partSearchBox.Margin = new System.Windows.Forms.Padding(5);
            this.partSearchBox.Name = "partSearchBox";
            this.partSearchBox.Size = new System.Drawing.Size(302, 20);
            this.partSearchBox.TabIndex = 0;
            this.c1ThemeController1.SetTheme(this.partSearchBox, "(default)");
            this.partSearchBox.TextChanged += new System.EventHandler(this.partSearchBox_TextChanged);
            // 
            // BrowseTabPage
            // 
            this.BrowseTabPage.CaptionVisible = true;
            this.BrowseTabPage.Controls.Add(this.EnterpriseTreeView);
            this.BrowseTabPage.Controls.Add(this.panel2);
            this.BrowseTabPage.Location = new System.Drawing.Point(1, 1);
            this.BrowseTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.BrowseTabPage.Name = "BrowseTabPage";
            this.BrowseTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.BrowseTabPage.Size = new System.Drawing.Size(314, 563);
            this.BrowseTabPage.TabIndex = 3;
            this.BrowseTabPage.Text = "Browse";
            // 
            // EnterpriseTreeView
            // 
            this.EnterpriseTreeView.AllowDrop = true;
            this.EnterpriseTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EnterpriseTreeView.ContextMenuStrip = this.contextMenuStripForBrowseView;
            this.EnterpriseTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EnterpriseTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnterpriseTreeView.ImageIndex = 0;
            this.EnterpriseTreeView.ImageList = this.imageList1;
            this.EnterpriseTreeView.Location = new System.Drawing.Point(3, 62);
            this.EnterpriseTreeView.Name = "EnterpriseTreeView";
            this.EnterpriseTreeView.SelectedImageIndex = 0;
            this.EnterpriseTreeView.ShowNodeToolTips = true;
            this.EnterpriseTreeView.ShowPlusMinus = false;
            this.EnterpriseTreeView.Size = new System.Drawing.Size(308, 498);
            this.EnterpriseTreeView.TabIndex = 18;
            this.c1ThemeController1.SetTheme(this.EnterpriseTreeView, "(default)");
            this.EnterpriseTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.EnterpriseTreeView_AfterSelect);
            this.EnterpriseTreeView.DoubleClick += new System.EventHandler(this.EnterpriseTreeView_DoubleClick);
            this.EnterpriseTreeView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterpriseTreeView_KeyPress);
            // 
            // contextMenuStripForBrowseView
            // 
            this.contextMenuStripForBrowseView.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripForBrowseView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCollapseSelected,
            this.toolStripMenuItemCollapseTree,
            this.toolStripSeparator5,
            this.toolStripMenuItemCopyPartInfo,
            this.toolStripSeparator6,
            this.toolStripMenuExpandAll});
            this.contextMenuStripForBrowseView.Name = "contextMenuStripForBrowseView";
            this.contextMenuStripForBrowseView.Size = new System.Drawing.Size(196, 104);
            this.c1ThemeController1.SetTheme(this.contextMenuStripForBrowseView, "(default)");
            this.contextMenuStripForBrowseView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripForBrowseView_Opening);
            // 
            // toolStripMenuItemCollapseSelected
            // 
            this.toolStripMenuItemCollapseSelected.Name = "toolStripMenuItemCollapseSelected";
            this.toolStripMenuItemCollapseSelected.Size = new System.Drawing.Size(195, 22);
            this.toolStripMenuItemCollapseSelected.Text = "Collapse Selected";
            this.toolStripMenuItemCollapseSelected.Click += new System.EventHandler(this.toolStripMenuItemCollapseSelected_Click);
            // 
            // toolStripMenuItemCollapseTree
            // 
            this.toolStripMenuItemCollapseTree.Name = "toolStripMenuItemCollapseTree";
            this.toolStripMenuItemCollapseTree.Size = new System.Drawing.Size(195, 22);
            this.toolStripMenuItemCollapseTree.Text = "Collapse All";
            this.toolStripMenuItemCollapseTree.Click += new System.EventHandler(this.toolStripMenuItemCollapseTree_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(192, 6);
            // 
            // toolStripMenuItemCopyPartInfo
            // 
            this.toolStripMenuItemCopyPartInfo.Name = "toolStripMenuItemCopyPartInfo";
            this.toolStripMenuItemCopyPartInfo.Size = new System.Drawing.Size(195, 22);
            this.toolStripMenuItemCopyPartInfo.Text = "Copy Path Information";
            this.toolStripMenuItemCopyPartInfo.ToolTipText = "Copy Path to Clipboard";
            this.toolStripMenuItemCopyPartInfo.Click += new System.EventHandler(this.toolStripMenuItemCopyPartInfo_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(192, 6);
            // 
            // toolStripMenuExpandAll
            // 
            this.toolStripMenuExpandAll.Name = "toolStripMenuExpandAll";
            this.toolStripMenuExpandAll.Size = new System.Drawing.Size(195, 22);
            this.toolStripMenuExpandAll.Text = "Expand All";
            this.toolStripMenuExpandAll.Click += new System.EventHandler(this.toolStripMenuExpandAll_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.filterManufacturerComboBox);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 27);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(308, 35);
            this.panel2.TabIndex = 20;
            this.c1ThemeController1.SetTheme(this.panel2, "(default)");
            // 
            // filterManufacturerComboBox
            // 
            this.filterManufacturerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterManufacturerComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.filterManufacturerComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.filterManufacturerComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.filterManufacturerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterManufacturerComboBox.FormattingEnabled = true;
            this.filterManufacturerComboBox.Location = new System.Drawing.Point(55, 5);
            this.filterManufacturerComboBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.filterManufacturerComboBox.Name = "filterManufacturerComboBox";
            this.filterManufacturerComboBox.Size = new System.Drawing.Size(250, 21);
            this.filterManufacturerComboBox.TabIndex = 16;
            this.c1ThemeController1.SetTheme(this.filterManufacturerComboBox, "(default)");
            this.toolTip1.SetToolTip(this.filterManufacturerComboBox, "Select Enterprise to View only");
            this.filterManufacturerComboBox.SelectedIndexChanged += new System.EventHandler(this.filtercomboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "Filter by:";
            this.c1ThemeController1.SetTheme(this.label1, "(default)");
            // 
            // PreviewDockingTabPage
            // 
            this.PreviewDockingTabPage.CaptionVisible = true;
            this.PreviewDockingTabPage.Controls.Add(this.partPreviewControl1);
            this.PreviewDockingTabPage.Location = new System.Drawing.Point(1, 1);
            this.PreviewDockingTabPage.Name = "PreviewDockingTabPage";
            this.PreviewDockingTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.PreviewDockingTabPage.Size = new System.Drawing.Size(314, 563);
            this.PreviewDockingTabPage.TabIndex = 4;
            this.PreviewDockingTabPage.Text = "Preview";
            // 
            // partPreviewControl1
            // 
            this.partPreviewControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.partPreviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.partPreviewControl1.Location = new System.Drawing.Point(3, 27);
            this.partPreviewControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.partPreviewControl1.Name = "partPreviewControl1";
            this.partPreviewControl1.Size = new System.Drawing.Size(308, 533);
            this.partPreviewControl1.TabIndex = 0;
            this.c1ThemeController1.SetTheme(this.partPreviewControl1, "(default)");
            // 
            // CustomCatalogDataPage
            // 
            this.CustomCatalogDataPage.CaptionVisible = true;
            this.CustomCatalogDataPage.Controls.Add(this.CustomCatalogTreeView);
            this.CustomCatalogDataPage.Location = new System.Drawing.Point(1, 1);
            this.CustomCatalogDataPage.Name = "CustomCatalogDataPage";
            this.CustomCatalogDataPage.Padding = new System.Windows.Forms.Padding(3);
            this.CustomCatalogDataPage.Size = new System.Drawing.Size(314, 563);
            this.CustomCatalogDataPage.TabIndex = 5;
            this.CustomCatalogDataPage.Text = "Custom";
            // 
            // CustomCatalogTreeView
            // 
            this.CustomCatalogTreeView.AllowDrop = true;
            this.CustomCatalogTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CustomCatalogTreeView.ContextMenuStrip = this.contextMenuStripForCustomCatalogTreeView;
            this.CustomCatalogTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomCatalogTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CustomCatalogTreeView.ImageIndex = 0;
            this.CustomCatalogTreeView.ImageList = this.imageList1;
            this.CustomCatalogTreeView.Location = new System.Drawing.Point(3, 27);
            this.CustomCatalogTreeView.Name = "CustomCatalogTreeView";
            this.CustomCatalogTreeView.SelectedImageIndex = 0;
            this.CustomCatalogTreeView.ShowNodeToolTips = true;
            this.CustomCatalogTreeView.ShowPlusMinus = false;
            this.CustomCatalogTreeView.Size = new System.Drawing.Size(308, 533);
            this.CustomCatalogTreeView.TabIndex = 19;
            this.c1ThemeController1.SetTheme(this.CustomCatalogTreeView, "(default)");
            // 
            // contextMenuStripForCustomCatalogTreeView
            // 
            this.contextMenuStripForCustomCatalogTreeView.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripForCustomCatalogTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripExpandAllCustomTree,
            this.toolStripCollapseAllCustomTree,
            this.toolStripSeparator7,
            this.refreshCustomCatalogTreeView});
            this.contextMenuStripForCustomCatalogTreeView.Name = "contextMenuStripForCustomCatalogTreeView";
            this.contextMenuStripForCustomCatalogTreeView.Size = new System.Drawing.Size(145, 100);
            this.c1ThemeController1.SetTheme(this.contextMenuStripForCustomCatalogTreeView, "(default)");
            // 
            // toolStripExpandAllCustomTree
            // 
            this.toolStripExpandAllCustomTree.Name = "toolStripExpandAllCustomTree";
            this.toolStripExpandAllCustomTree.Size = new System.Drawing.Size(144, 30);
            this.toolStripExpandAllCustomTree.Text = "Expand All";
            this.toolStripExpandAllCustomTree.Click += new System.EventHandler(this.toolStripExpandAllCustomTree_Click);
            // 
            // toolStripCollapseAllCustomTree
            // 
            this.toolStripCollapseAllCustomTree.Name = "toolStripCollapseAllCustomTree";
            this.toolStripCollapseAllCustomTree.Size = new System.Drawing.Size(144, 30);
            this.toolStripCollapseAllCustomTree.Text = "Collapse All";
            this.toolStripCollapseAllCustomTree.Click += new System.EventHandler(this.toolStripCollapseAllCustomTree_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(141, 6);
            // 
            // refreshCustomCatalogTreeView
            // 
            this.refreshCustomCatalogTreeView.Image = ((System.Drawing.Image)(resources.GetObject("refreshCustomCatalogTreeView.Image")));
            this.refreshCustomCatalogTreeView.Name = "refreshCustomCatalogTreeView";
            this.refreshCustomCatalogTreeView.Size = new System.Drawing.Size(144, 30);
            this.refreshCustomCatalogTreeView.Text = "Refresh";
            this.refreshCustomCatalogTreeView.Click += new System.EventHandler(this.refreshCustomCatalogTreeView_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripDropDownButtonForFiltering,
            this.toolStripStatusLabelActiveCatalogRefresh,
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 588);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip1.Size = new System.Drawing.Size(316, 26);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            this.c1ThemeController1.SetTheme(this.statusStrip1, "(default)");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 21);
            // 
            // toolStripDropDownButtonForFiltering
            // 
            this.toolStripDropDownButtonForFiltering.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonForFiltering.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCatFilters,
            this.connectionToolStripMenuItem,
            this.viewLogToolStripMenuItem,
            this.toolStripMenuItemDisablePreviewer,
            this.localDataToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItemSearchLimits,
            this.searchByToolStripMenuItem,
            this.toolStripSeparator2,
            this.toolStripMenuItemZones,
            this.toolStripSeparator3,
            this.toolStripMenuItemAutoOption,
            this.standardOptioningToolStripMenuItem,
            this.toolStripSeparator4,
            this.editStandardOptionsToolStripMenuItem,
            this.toolStripCustomCatalogLocation});
            this.toolStripDropDownButtonForFiltering.Image = global::EnterpriseManagerControl.v8.Properties.Resources.gear_20;
            this.toolStripDropDownButtonForFiltering.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButtonForFiltering.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonForFiltering.Name = "toolStripDropDownButtonForFiltering";
            this.toolStripDropDownButtonForFiltering.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButtonForFiltering.Text = "toolStripDropDownButton1";
            this.toolStripDropDownButtonForFiltering.ToolTipText = "Filter Information";
            // 
            // toolStripStatusLabelActiveCatalogRefresh
            // 
            this.toolStripStatusLabelActiveCatalogRefresh.IsLink = true;
            this.toolStripStatusLabelActiveCatalogRefresh.Name = "toolStripStatusLabelActiveCatalogRefresh";
            this.toolStripStatusLabelActiveCatalogRefresh.Size = new System.Drawing.Size(0, 21);
            this.toolStripStatusLabelActiveCatalogRefresh.Text = "Catalog changes detected. Refresh";
            this.toolStripStatusLabelActiveCatalogRefresh.ToolTipText = "Click to refresh active catalogs";
            this.toolStripStatusLabelActiveCatalogRefresh.Visible = false;
            this.toolStripStatusLabelActiveCatalogRefresh.Click += new System.EventHandler(this.toolStripStatusLabelActiveCatalogRefresh_Click);
            // 
            // toolStripMenuItemCatFilters
            // 
            this.toolStripMenuItemCatFilters.Name = "toolStripMenuItemCatFilters";
            this.toolStripMenuItemCatFilters.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItemCatFilters.Text = "Catalog Manager";
            this.toolStripMenuItemCatFilters.Click += new System.EventHandler(this.toolStripMenuItemCatFilters_Click);
            // 
            // connectionToolStripMenuItem
            // 
            this.connectionToolStripMenuItem.Name = "connectionToolStripMenuItem";
            this.connectionToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.connectionToolStripMenuItem.Text = "Data Location";
            this.connectionToolStripMenuItem.Click += new System.EventHandler(this.connectionToolStripMenuItem_Click);
            // 
            // viewLogToolStripMenuItem
            // 
            this.viewLogToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ViewlogFileToolStripMenuItem,
            this.exportedDataToolStripMenuItem});
            this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            this.viewLogToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.viewLogToolStripMenuItem.Text = "View";
            // 
            // ViewlogFileToolStripMenuItem
            // 
            this.ViewlogFileToolStripMenuItem.Name = "ViewlogFileToolStripMenuItem";
            this.ViewlogFileToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.ViewlogFileToolStripMenuItem.Text = "Log File";
            this.ViewlogFileToolStripMenuItem.Click += new System.EventHandler(this.ViewlogFileToolStripMenuItem_Click);
            // 
            // exportedDataToolStripMenuItem
            // 
            this.exportedDataToolStripMenuItem.Name = "exportedDataToolStripMenuItem";
            this.exportedDataToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.exportedDataToolStripMenuItem.Text = "Exported Data";
            this.exportedDataToolStripMenuItem.Click += new System.EventHandler(this.exportedDataToolStripMenuItem_Click);
            // 
            // toolStripMenuItemDisablePreviewer
            // 
            this.toolStripMenuItemDisablePreviewer.Name = "toolStripMenuItemDisablePreviewer";
            this.toolStripMenuItemDisablePreviewer.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItemDisablePreviewer.Text = "Disable Previewer";
            this.toolStripMenuItemDisablePreviewer.Visible = false;
            this.toolStripMenuItemDisablePreviewer.Click += new System.EventHandler(this.toolStripMenuItemDisablePreviewer_Click);
            // 
            // localDataToolStripMenuItem
            // 
            this.localDataToolStripMenuItem.CheckOnClick = true;
            this.localDataToolStripMenuItem.Name = "localDataToolStripMenuItem";
            this.localDataToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.localDataToolStripMenuItem.Text = "Use Remote Block Data";
            this.localDataToolStripMenuItem.ToolTipText = "References Local Block Data Information.";
            this.localDataToolStripMenuItem.Visible = false;
            this.localDataToolStripMenuItem.Click += new System.EventHandler(this.localDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // toolStripMenuItemSearchLimits
            // 
            this.toolStripMenuItemSearchLimits.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.limit50,
            this.limit100,
            this.limit250,
            this.limit500,
            this.limit1000});
            this.toolStripMenuItemSearchLimits.Name = "toolStripMenuItemSearchLimits";
            this.toolStripMenuItemSearchLimits.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItemSearchLimits.Text = "Search Limits";
            // 
            // limit50
            // 
            this.limit50.Name = "limit50";
            this.limit50.Size = new System.Drawing.Size(98, 22);
            this.limit50.Text = "50";
            this.limit50.Click += new System.EventHandler(this.limit50_Click);
            // 
            // limit100
            // 
            this.limit100.Name = "limit100";
            this.limit100.Size = new System.Drawing.Size(98, 22);
            this.limit100.Text = "100";
            this.limit100.Click += new System.EventHandler(this.limit100_Click);
            // 
            // limit250
            // 
            this.limit250.Name = "limit250";
            this.limit250.Size = new System.Drawing.Size(98, 22);
            this.limit250.Text = "250";
            this.limit250.Click += new System.EventHandler(this.limit250_Click);
            // 
            // limit500
            // 
            this.limit500.Name = "limit500";
            this.limit500.Size = new System.Drawing.Size(98, 22);
            this.limit500.Text = "500";
            this.limit500.Click += new System.EventHandler(this.limit500_Click);
            // 
            // limit1000
            // 
            this.limit1000.Name = "limit1000";
            this.limit1000.Size = new System.Drawing.Size(98, 22);
            this.limit1000.Text = "1000";
            this.limit1000.Click += new System.EventHandler(this.limit1000_Click);
            // 
            // searchByToolStripMenuItem
            // 
            this.searchByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.partNumberToolStripMenuItem,
            this.partDescriptionToolStripMenuItem});
            this.searchByToolStripMenuItem.Name = "searchByToolStripMenuItem";
            this.searchByToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.searchByToolStripMenuItem.Text = "Search By";
            // 
            // partNumberToolStripMenuItem
            // 
            this.partNumberToolStripMenuItem.CheckOnClick = true;
            this.partNumberToolStripMenuItem.Name = "partNumberToolStripMenuItem";
            this.partNumberToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.partNumberToolStripMenuItem.Text = "Part Number";
            this.partNumberToolStripMenuItem.Click += new System.EventHandler(this.partNumberToolStripMenuItem_Click);
            // 
            // partDescriptionToolStripMenuItem
            // 
            this.partDescriptionToolStripMenuItem.CheckOnClick = true;
            this.partDescriptionToolStripMenuItem.Name = "partDescriptionToolStripMenuItem";
            this.partDescriptionToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.partDescriptionToolStripMenuItem.Text = "Part Description";
            this.partDescriptionToolStripMenuItem.Click += new System.EventHandler(this.partDescriptionToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(206, 6);
            // 
            // toolStripMenuItemZones
            // 
            this.toolStripMenuItemZones.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemZone1,
            this.toolStripMenuItemZone2,
            this.toolStripMenuItemZone3,
            this.toolStripMenuItemZone4,
            this.toolStripMenuItemZone5});
            this.toolStripMenuItemZones.Name = "toolStripMenuItemZones";
            this.toolStripMenuItemZones.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItemZones.Text = "Price Zones";
            this.toolStripMenuItemZones.Visible = false;
            // 
            // toolStripMenuItemZone1
            // 
            this.toolStripMenuItemZone1.Checked = true;
            this.toolStripMenuItemZone1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemZone1.Name = "toolStripMenuItemZone1";
            this.toolStripMenuItemZone1.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItemZone1.Text = "1";
            this.toolStripMenuItemZone1.Click += new System.EventHandler(this.toolStripMenuItemZone1_Click);
            // 
            // toolStripMenuItemZone2
            // 
            this.toolStripMenuItemZone2.Name = "toolStripMenuItemZone2";
            this.toolStripMenuItemZone2.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItemZone2.Text = "2";
            this.toolStripMenuItemZone2.Click += new System.EventHandler(this.toolStripMenuItemZone2_Click);
            // 
            // toolStripMenuItemZone3
            // 
            this.toolStripMenuItemZone3.Name = "toolStripMenuItemZone3";
            this.toolStripMenuItemZone3.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItemZone3.Text = "3";
            this.toolStripMenuItemZone3.Click += new System.EventHandler(this.toolStripMenuItemZone3_Click);
            // 
            // toolStripMenuItemZone4
            // 
            this.toolStripMenuItemZone4.Name = "toolStripMenuItemZone4";
            this.toolStripMenuItemZone4.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItemZone4.Text = "4";
            this.toolStripMenuItemZone4.Click += new System.EventHandler(this.toolStripMenuItemZone4_Click);
            // 
            // toolStripMenuItemZone5
            // 
            this.toolStripMenuItemZone5.Name = "toolStripMenuItemZone5";
            this.toolStripMenuItemZone5.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItemZone5.Text = "5";
            this.toolStripMenuItemZone5.Click += new System.EventHandler(this.toolStripMenuItemZone5_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(206, 6);
            this.toolStripSeparator3.Visible = false;
            // 
            // toolStripMenuItemAutoOption
            // 
            this.toolStripMenuItemAutoOption.Name = "toolStripMenuItemAutoOption";
            this.toolStripMenuItemAutoOption.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItemAutoOption.Text = "Auto Option";
            this.toolStripMenuItemAutoOption.Visible = false;
            this.toolStripMenuItemAutoOption.Click += new System.EventHandler(this.toolStripMenuItemAutoOption_Click);
            // 
            // standardOptioningToolStripMenuItem
            // 
            this.standardOptioningToolStripMenuItem.Name = "standardOptioningToolStripMenuItem";
            this.standardOptioningToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.standardOptioningToolStripMenuItem.Text = "Standard Optioning";
            this.standardOptioningToolStripMenuItem.Visible = false;
            this.standardOptioningToolStripMenuItem.Click += new System.EventHandler(this.standardOptioningToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(206, 6);
            this.toolStripSeparator4.Visible = false;
            // 
            // editStandardOptionsToolStripMenuItem
            // 
            this.editStandardOptionsToolStripMenuItem.Name = "editStandardOptionsToolStripMenuItem";
            this.editStandardOptionsToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.editStandardOptionsToolStripMenuItem.Text = "Edit Standard Options";
            this.editStandardOptionsToolStripMenuItem.Visible = false;
            this.editStandardOptionsToolStripMenuItem.Click += new System.EventHandler(this.editStandardOptionsToolStripMenuItem_Click);
            // 
            // toolStripCustomCatalogLocation
            // 
            this.toolStripCustomCatalogLocation.Name = "toolStripCustomCatalogLocation";
            this.toolStripCustomCatalogLocation.Size = new System.Drawing.Size(209, 22);
            this.toolStripCustomCatalogLocation.Text = "Custom Catalog Location";
            this.toolStripCustomCatalogLocation.Click += new System.EventHandler(this.toolStripCustomCatalogLocation_Click);
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(268, 21);
            this.toolStripStatusLabel.Spring = true;
            // 
            // WhereLinkLabel
            // 
            this.WhereLinkLabel.AutoSize = true;
            this.WhereLinkLabel.Location = new System.Drawing.Point(2, 673);
            this.WhereLinkLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.WhereLinkLabel.Name = "WhereLinkLabel";
            this.WhereLinkLabel.Size = new System.Drawing.Size(68, 13);
            this.WhereLinkLabel.TabIndex = 3;
            this.WhereLinkLabel.TabStop = true;
            this.WhereLinkLabel.Text = "Where am I?";
            this.c1ThemeController1.SetTheme(this.WhereLinkLabel, "(default)");
            this.WhereLinkLabel.Visible = false;
            // 
            // CatalogReaderControl
            // 
            System.Drawing.SizeF autoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleDimensions = autoScaleDimensions;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.Mainpanel1);
            this.Controls.Add(this.WhereLinkLabel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CatalogReaderControl";
            this.Size = new System.Drawing.Size(316, 614);
            this.c1ThemeController1.SetTheme(this, "(default)");
            this.Load += new System.EventHandler(this.UserControl1_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CatalogReaderControl_KeyPress);
            this.Mainpanel1.ResumeLayout(false);
            this.Mainpanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CatalogReaderCommandDock)).EndInit();
            this.CatalogReaderCommandDock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SearchBrowseDockingTab)).EndInit();
            this.SearchBrowseDockingTab.ResumeLayout(false);
            this.SearchTabPage.ResumeLayout(false);
            this.contextMenuForPartSearch.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.BrowseTabPage.ResumeLayout(false);
            this.contextMenuStripForBrowseView.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.PreviewDockingTabPage.ResumeLayout(false);
            this.CustomCatalogDataPage.ResumeLayout(false);
            this.contextMenuStripForCustomCatalogTreeView.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
