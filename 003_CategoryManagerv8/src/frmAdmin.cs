/*
 * Lets a user assign layers to subcategories in a SQLite database, using one static clsSQL
 * connection that is opened by OpenDB and closed when the form closes. Opening a database binds
 * the categories to cboParents, and choosing one rebuilds the grid in LoadLayers with one row per
 * layer and one checkbox column per subcategory of that category. Each checkbox or layer-type edit
 * is written to the database at once in BeforeColUpdate. The add and remove commands each run one
 * batch of statements and then rebuild the grid. RowColChange keeps its own multi-row selection,
 * and SelChange cancels the grid's built-in selection changes.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CategoryManager.v8
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmAdmin : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handlers are attached before InitializeComponent, so the database is opened in Shown,
        /// once the form is already on screen.
        /// </summary>
        public frmAdmin()
        {
            FormClosing += frmAdmin_FormClosing;
            Shown += frmAdmin_Shown;
            Load += frmAdmin_Load;
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Disposes only the designer-managed components; the static sql connection is
                // closed in frmAdmin_FormClosing instead.
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdmin));
            C1.Win.TrueDBGrid.Style style1 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style2 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style3 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style4 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style5 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style6 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style7 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style8 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style9 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style10 = new C1.Win.TrueDBGrid.Style();
            C1.Win.TrueDBGrid.Style style11 = new C1.Win.TrueDBGrid.Style();
            ContextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(components);
            AddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            ManageCategoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ManageSubcategoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            MenuStrip1 = new System.Windows.Forms.MenuStrip();
            FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            OpenUserDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            OpenDefaultDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            OpenDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            LayersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddLayersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RemoveLayersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ParentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            CategoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            C1TrueDBGrid1 = new C1.Win.TrueDBGrid.C1TrueDBGrid();
            C1TrueDBDropdown1 = new C1.Win.TrueDBGrid.C1TrueDBDropdown();
            StatusStrip1 = new System.Windows.Forms.StatusStrip();
            lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            cboParents = new System.Windows.Forms.ComboBox();
            Label1 = new System.Windows.Forms.Label();
            ContextMenuStrip2.SuspendLayout();
            MenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)C1TrueDBGrid1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)C1TrueDBDropdown1).BeginInit();
            StatusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // ContextMenuStrip2
            // 
            ContextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { AddToolStripMenuItem, RemoveToolStripMenuItem, ToolStripSeparator1, ManageCategoriesToolStripMenuItem, ManageSubcategoriesToolStripMenuItem });
            ContextMenuStrip2.Name = "ContextMenuStrip2";
            ContextMenuStrip2.Size = new System.Drawing.Size(195, 98);
            // 
            // AddToolStripMenuItem
            // 
            AddToolStripMenuItem.Name = "AddToolStripMenuItem";
            AddToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            AddToolStripMenuItem.Text = "Add Layer(s)";
            AddToolStripMenuItem.Click += AddToolStripMenuItem_Click;
            // 
            // RemoveToolStripMenuItem
            // 
            RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
            RemoveToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            RemoveToolStripMenuItem.Text = "Remove Layer(s)";
            RemoveToolStripMenuItem.Click += RemoveToolStripMenuItem_Click;
            // 
            // ToolStripSeparator1
            // 
            ToolStripSeparator1.Name = "ToolStripSeparator1";
            ToolStripSeparator1.Size = new System.Drawing.Size(191, 6);
            // 
            // ManageCategoriesToolStripMenuItem
            // 
            ManageCategoriesToolStripMenuItem.Name = "ManageCategoriesToolStripMenuItem";
            ManageCategoriesToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            ManageCategoriesToolStripMenuItem.Text = "Manage Categories";
            ManageCategoriesToolStripMenuItem.Click += ManageCategoriesToolStripMenuItem_Click;
            // 
            // ManageSubcategoriesToolStripMenuItem
            // 
            ManageSubcategoriesToolStripMenuItem.Name = "ManageSubcategoriesToolStripMenuItem";
            ManageSubcategoriesToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            ManageSubcategoriesToolStripMenuItem.Text = "Manage Subcategories";
            ManageSubcategoriesToolStripMenuItem.Click += ManageSubcategoriesToolStripMenuItem_Click;
            // 
            // MenuStrip1
            // 
            MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { FileToolStripMenuItem, LayersToolStripMenuItem, ParentToolStripMenuItem, CategoriesToolStripMenuItem });
            MenuStrip1.Location = new System.Drawing.Point(0, 0);
            MenuStrip1.Name = "MenuStrip1";
            MenuStrip1.Size = new System.Drawing.Size(1008, 24);
            MenuStrip1.TabIndex = 2;
            MenuStrip1.Text = "MenuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { OpenUserDatabaseToolStripMenuItem, OpenDefaultDatabaseToolStripMenuItem, OpenDatabaseToolStripMenuItem, ToolStripSeparator2, ExitToolStripMenuItem });
            FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            FileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            FileToolStripMenuItem.Text = "File";
            // 
            // OpenUserDatabaseToolStripMenuItem
            // 
            OpenUserDatabaseToolStripMenuItem.Name = "OpenUserDatabaseToolStripMenuItem";
            OpenUserDatabaseToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            OpenUserDatabaseToolStripMenuItem.Text = "Open User Database";
            OpenUserDatabaseToolStripMenuItem.Click += OpenUserDatabaseToolStripMenuItem_Click;
            // 
            // OpenDefaultDatabaseToolStripMenuItem
            // 
            OpenDefaultDatabaseToolStripMenuItem.Name = "OpenDefaultDatabaseToolStripMenuItem";
            OpenDefaultDatabaseToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            OpenDefaultDatabaseToolStripMenuItem.Text = "Open Master Database";
            OpenDefaultDatabaseToolStripMenuItem.Click += OpenDefaultDatabaseToolStripMenuItem_Click;
            // 
            // OpenDatabaseToolStripMenuItem
            // 
            OpenDatabaseToolStripMenuItem.Name = "OpenDatabaseToolStripMenuItem";
            OpenDatabaseToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            OpenDatabaseToolStripMenuItem.Text = "Open Database";
            OpenDatabaseToolStripMenuItem.Click += OpenDatabaseToolStripMenuItem_Click;
            // 
            // ToolStripSeparator2
            // 
            ToolStripSeparator2.Name = "ToolStripSeparator2";
            ToolStripSeparator2.Size = new System.Drawing.Size(190, 6);
            // 
            // ExitToolStripMenuItem
            // 
            ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            ExitToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            ExitToolStripMenuItem.Text = "Exit";
            ExitToolStripMenuItem.Click += ExitToolStripMenuItem_Click;
            // 
            // LayersToolStripMenuItem
            // 
            LayersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { AddLayersToolStripMenuItem, RemoveLayersToolStripMenuItem });
            LayersToolStripMenuItem.Name = "LayersToolStripMenuItem";
            LayersToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            LayersToolStripMenuItem.Text = "Layers";
            // 
            // AddLayersToolStripMenuItem
            // 
            AddLayersToolStripMenuItem.Name = "AddLayersToolStripMenuItem";
            AddLayersToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            AddLayersToolStripMenuItem.Text = "Add Layer(s)";
            AddLayersToolStripMenuItem.Click += AddLayersToolStripMenuItem_Click;
            // 
            // RemoveLayersToolStripMenuItem
            // 
            RemoveLayersToolStripMenuItem.Name = "RemoveLayersToolStripMenuItem";
            RemoveLayersToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            RemoveLayersToolStripMenuItem.Text = "Remove Layer(s)";
            RemoveLayersToolStripMenuItem.Click += RemoveLayersToolStripMenuItem_Click;
            // 
            // ParentToolStripMenuItem
            // 
            ParentToolStripMenuItem.Name = "ParentToolStripMenuItem";
            ParentToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            ParentToolStripMenuItem.Text = "Categories";
            ParentToolStripMenuItem.Click += ParentToolStripMenuItem_Click;
            // 
            // CategoriesToolStripMenuItem
            // 
            CategoriesToolStripMenuItem.Name = "CategoriesToolStripMenuItem";
            CategoriesToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
            CategoriesToolStripMenuItem.Text = "Subcategories";
            CategoriesToolStripMenuItem.Click += CategoriesToolStripMenuItem_Click;
            // 
            // C1TrueDBGrid1
            // 
            C1TrueDBGrid1.AlternatingRows = true;
            C1TrueDBGrid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            C1TrueDBGrid1.ContextMenuStrip = ContextMenuStrip2;
            C1TrueDBGrid1.FilterBar = true;
            C1TrueDBGrid1.GroupByCaption = "Drag a column header here to group by that column";
            C1TrueDBGrid1.Images.Add((System.Drawing.Image)resources.GetObject("C1TrueDBGrid1.Images"));
            C1TrueDBGrid1.Location = new System.Drawing.Point(12, 54);
            C1TrueDBGrid1.MarqueeStyle = C1.Win.TrueDBGrid.MarqueeEnum.HighlightRow;
            C1TrueDBGrid1.MultiSelect = C1.Win.TrueDBGrid.MultiSelectEnum.Simple;
            C1TrueDBGrid1.Name = "C1TrueDBGrid1";
            C1TrueDBGrid1.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            C1TrueDBGrid1.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            C1TrueDBGrid1.PreviewInfo.ZoomFactor = 75.0;
            C1TrueDBGrid1.PrintInfo.MeasurementDevice = C1.Win.TrueDBGrid.PrintInfo.MeasurementDeviceEnum.Printer;
            C1TrueDBGrid1.PrintInfo.MeasurementPrinterName = null;
            C1TrueDBGrid1.RecordSelectors = false;
            C1TrueDBGrid1.Size = new System.Drawing.Size(984, 642);
            C1TrueDBGrid1.TabIndex = 6;
            C1TrueDBGrid1.UseCompatibleTextRendering = false;
            C1TrueDBGrid1.BeforeColUpdate += C1TrueDBGrid1_BeforeColUpdate;
            C1TrueDBGrid1.RowColChange += C1TrueDBGrid1_RowColChange;
            C1TrueDBGrid1.SelChange += C1TrueDBGrid1_SelChange;
            C1TrueDBGrid1.PropBag = resources.GetString("C1TrueDBGrid1.PropBag");
            // 
            // C1TrueDBDropdown1
            // 
            C1TrueDBDropdown1.AllowColMove = true;
            C1TrueDBDropdown1.AllowColSelect = true;
            C1TrueDBDropdown1.AllowRowSizing = C1.Win.TrueDBGrid.RowSizingEnum.AllRows;
            C1TrueDBDropdown1.AlternatingRows = false;
            C1TrueDBDropdown1.CaptionStyle = style1;
            C1TrueDBDropdown1.ColumnCaptionHeight = 17;
            C1TrueDBDropdown1.ColumnFooterHeight = 17;
            C1TrueDBDropdown1.ColumnSelectorStyle = style2;
            C1TrueDBDropdown1.EvenRowStyle = style3;
            C1TrueDBDropdown1.ExtendRightColumn = true;
            C1TrueDBDropdown1.FetchRowStyles = false;
            C1TrueDBDropdown1.FooterStyle = style4;
            C1TrueDBDropdown1.HeadingHotStyle = style5;
            C1TrueDBDropdown1.HeadingStyle = style6;
            C1TrueDBDropdown1.HighLightRowStyle = style7;
            C1TrueDBDropdown1.Images.Add((System.Drawing.Image)resources.GetObject("C1TrueDBDropdown1.Images"));
            C1TrueDBDropdown1.Location = new System.Drawing.Point(534, 84);
            C1TrueDBDropdown1.Name = "C1TrueDBDropdown1";
            C1TrueDBDropdown1.OddRowStyle = style8;
            C1TrueDBDropdown1.RecordSelectorStyle = style9;
            C1TrueDBDropdown1.RowDivider.Color = System.Drawing.Color.DarkGray;
            C1TrueDBDropdown1.RowDivider.Style = C1.Win.TrueDBGrid.LineStyleEnum.Single;
            C1TrueDBDropdown1.RowSelectorStyle = style10;
            C1TrueDBDropdown1.RowSubDividerColor = System.Drawing.Color.DarkGray;
            C1TrueDBDropdown1.ScrollTips = false;
            C1TrueDBDropdown1.Size = new System.Drawing.Size(99, 314);
            C1TrueDBDropdown1.Style = style11;
            C1TrueDBDropdown1.TabIndex = 7;
            C1TrueDBDropdown1.UseCompatibleTextRendering = false;
            C1TrueDBDropdown1.ValueTranslate = true;
            C1TrueDBDropdown1.Visible = false;
            C1TrueDBDropdown1.PropBag = resources.GetString("C1TrueDBDropdown1.PropBag");
            // 
            // StatusStrip1
            // 
            StatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { lblStatus });
            StatusStrip1.Location = new System.Drawing.Point(0, 708);
            StatusStrip1.Name = "StatusStrip1";
            StatusStrip1.Size = new System.Drawing.Size(1008, 22);
            StatusStrip1.TabIndex = 8;
            StatusStrip1.Text = "StatusStrip1";
            // 
            // lblStatus
            // 
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(52, 17);
            lblStatus.Text = "lblStatus";
            // 
            // cboParents
            // 
            cboParents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboParents.FormattingEnabled = true;
            cboParents.Location = new System.Drawing.Point(75, 27);
            cboParents.Name = "cboParents";
            cboParents.Size = new System.Drawing.Size(209, 21);
            cboParents.TabIndex = 9;
            cboParents.SelectedIndexChanged += cboParents_SelectedIndexChanged;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(9, 30);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(60, 13);
            Label1.TabIndex = 10;
            Label1.Text = "Categories:";
            // 
            // frmAdmin
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1008, 730);
            Controls.Add(Label1);
            Controls.Add(cboParents);
            Controls.Add(StatusStrip1);
            Controls.Add(C1TrueDBDropdown1);
            Controls.Add(C1TrueDBGrid1);
            Controls.Add(MenuStrip1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = MenuStrip1;
            Name = "frmAdmin";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Manage Layers";
            ContextMenuStrip2.ResumeLayout(false);
            MenuStrip1.ResumeLayout(false);
            MenuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)C1TrueDBGrid1).EndInit();
            ((System.ComponentModel.ISupportInitialize)C1TrueDBDropdown1).EndInit();
            StatusStrip1.ResumeLayout(false);
            StatusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        internal System.Windows.Forms.ContextMenuStrip ContextMenuStrip2;
        internal System.Windows.Forms.MenuStrip MenuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem RemoveToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem AddToolStripMenuItem;
        /// <summary>
        /// Bound to the pivot table built by LoadLayers; its ContextMenuStrip forwards to the same
        /// handlers as the main menu.
        /// </summary>
        internal C1.Win.TrueDBGrid.C1TrueDBGrid C1TrueDBGrid1;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        internal System.Windows.Forms.ToolStripMenuItem ManageCategoriesToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem LayersToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem AddLayersToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem RemoveLayersToolStripMenuItem;
        /// <summary>
        /// Hidden at design time and used only as the value list for the Lyr_Type column;
        /// ValueTranslate lets that column show names for stored type codes.
        /// </summary>
        internal C1.Win.TrueDBGrid.C1TrueDBDropdown C1TrueDBDropdown1;
        internal System.Windows.Forms.ToolStripMenuItem OpenDatabaseToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator2;
        internal System.Windows.Forms.StatusStrip StatusStrip1;
        internal System.Windows.Forms.ToolStripStatusLabel lblStatus;
        internal System.Windows.Forms.ToolStripMenuItem OpenDefaultDatabaseToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem OpenUserDatabaseToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem CategoriesToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem ParentToolStripMenuItem;
        /// <summary>
        /// Its DisplayMember, ValueMember and DataSource are set by LoadParents, and its
        /// SelectedValue is the category id passed to LoadLayers.
        /// </summary>
        internal System.Windows.Forms.ComboBox cboParents;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ToolStripMenuItem ManageSubcategoriesToolStripMenuItem;

        /// <summary>
        /// Static, so every instance of this form shares one connection; each OpenDB call reopens
        /// it on another file.
        /// </summary>
        public static clsSQL sql = new clsSQL();

        private void ExitToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            Close();
        }

        private void frmAdmin_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The connection is closed here on every close path, including the Exit menu, which
            // only calls Close.
            sql.SQLClose();
        }

        private void frmAdmin_Shown(object sender, EventArgs e)
        {
            OpenDB(modVars.User_File);
        }

        private void frmAdmin_Load(object sender, EventArgs e)
        {
        }
    
        /// <summary>
        /// DisplayMember and ValueMember are set before DataSource so that binding shows
        /// Parent_Name and SelectedValue yields the id column. Rebinding can raise
        /// SelectedIndexChanged, which reloads the grid.
        /// </summary>
        private void LoadParents()
        {
            DataTable tbl = sql.SQLQueryDT("SELECT * FROM MasterLayers_Parent ORDER BY Parent_Name ASC;");
            cboParents.DisplayMember = "Parent_Name";
            cboParents.ValueMember = "id";
            cboParents.DataSource = tbl;
        }

        /// <summary>
        /// Rebinds the grid to a table built from the database: all layers, plus one bool column
        /// per category row whose Parent_id matches parentid. The filter text and scroll position
        /// are restored afterwards.
        /// </summary>
        private void LoadLayers(string parentid)
        {
            this.Cursor = Cursors.WaitCursor;
            string p = "";
            // The filter text of display column 1 is saved only when the grid has rows, because
            // rebinding replaces the columns and would lose it.
            if (C1TrueDBGrid1.Splits[0].Rows.Count > 0)
                p = C1TrueDBGrid1.Splits[0].DisplayColumns[1].DataColumn.FilterText;

            // Both scroll offsets are read before the rebind so the view can be put back where it
            // was.
            int vOffSet = C1TrueDBGrid1.Splits[0].VerticalOffset;
            int hOffSet = C1TrueDBGrid1.Splits[0].HorizontalOffset;


            var dtable = sql.SQLQueryDT("SELECT * FROM MasterLayers_Layers ORDER BY Lyr_Name ASC;");
            // Example: categories with Cat_id 4 and 7 give columns COL4 and COL7 with captions
            // from Cat_Name, both defaulting to false.
            var catable = sql.SQLQueryDT("SELECT * FROM MasterLayers_Categories WHERE Parent_id='" + SqlText(parentid) + "' ORDER BY Cat_Name ASC;");
            foreach (DataRow r in catable.Rows)
            {
                var column = new DataColumn();
                column.ColumnName = "COL" + r["Cat_id"];
                column.Caption = r["Cat_Name"] + "";
                column.DataType = typeof(bool);
                column.DefaultValue = false;
                dtable.Columns.Add(column);
            }
            foreach (DataRow r in dtable.Rows)
            {
                // Runs one query per layer. An assignment whose Cat_id has no column, because it
                // belongs to another category, is skipped by the null check below; so a layer
                // assigned to 4 and 9 gets only COL4 set.
                var qrytable = sql.SQLQueryDT("SELECT * FROM MasterLayers_Assigned WHERE Lyr_id='" + SqlText(r["Lyr_id"]) + "';");
                foreach (DataRow i in qrytable.Rows)
                {
                    string colname = "COL" + i["Cat_id"];
                    if (dtable.Columns[colname] != null)
                        r[colname] = "True";
                }
            }
            // Marks every row as unchanged, so the flags filled in above are not treated as
            // pending edits.
            dtable.AcceptChanges();
            // Assign coulmnsource 
            C1TrueDBGrid1.DataSource = dtable;

            foreach (DataRow r in catable.Rows)
            {
                // The Tag keeps the Cat_id, which BeforeColUpdate reads to know which category a
                // checkbox column stands for.
                C1TrueDBGrid1.Columns["COL" + r["Cat_id"]].Tag = r["Cat_id"];
                C1TrueDBGrid1.Columns["COL" + r["Cat_id"]].Caption = r["Cat_Name"] + "";
            }

            // Create Layer Type DropDwon 
            var tbl = new DataTable();
            // A fixed list of three type codes, 0 to 2, each with a display name. The code is the
            // stored value and the name is what the dropdown shows.
            tbl.Columns.Add("type_id");
            tbl.Columns.Add("type_Name");
            tbl.Rows.Add("0", "Symbol");
            tbl.Rows.Add("1", "Part Number");
            tbl.Rows.Add("2", "Install Text");
            tbl.AcceptChanges();

            C1TrueDBDropdown1.DataSource = tbl;
            C1TrueDBDropdown1.DisplayMember = "type_Name";
            C1TrueDBDropdown1.ValueMember = "type_id";
            C1TrueDBDropdown1.AccessibleRole = AccessibleRole.ButtonDropDownGrid;
            C1TrueDBDropdown1.ColumnHeaders = false;
            C1TrueDBDropdown1.DisplayColumns["type_id"].Visible = false;
            C1TrueDBDropdown1.DisplayColumns["type_Name"].Visible = true;

            // Set the dropdown and make it a dropdown list
            C1TrueDBGrid1.Columns["Lyr_Type"].DropDown = C1TrueDBDropdown1;
            // DropDownList limits the layer-type cell to entries in that list.
            C1TrueDBGrid1.Splits[0].DisplayColumns["Lyr_Type"].DropDownList = true;


            // The id is hidden and the name locked, so only the type and the checkboxes can be
            // edited in the grid.
            C1TrueDBGrid1.Splits[0].DisplayColumns["Lyr_id"].Visible = false;
            C1TrueDBGrid1.Splits[0].DisplayColumns["Lyr_Name"].Locked = true;
            C1TrueDBGrid1.Columns["Lyr_Name"].Caption = "Layer Name";
            C1TrueDBGrid1.Columns["Lyr_Type"].Caption = "Layer Type";

            foreach (C1.Win.TrueDBGrid.C1DisplayColumn column in C1TrueDBGrid1.Splits[0].DisplayColumns)
                column.AutoSize();

            // The saved filter goes back on the same column index, and only when the new table has
            // rows.
            if (C1TrueDBGrid1.Splits[0].Rows.Count > 0)
                C1TrueDBGrid1.Splits[0].DisplayColumns[1].DataColumn.FilterText = p;

            // Offsets are restored only when positive, so a grid that was at the top or left is
            // left as the rebind placed it.
            if (vOffSet > 0)
                C1TrueDBGrid1.Splits[0].VerticalOffset = vOffSet;
            if (hOffSet > 0)
                C1TrueDBGrid1.Splits[0].HorizontalOffset = hOffSet;

            this.Cursor = Cursors.Default;
        }
    

        private void AddToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            AddLayersToolStripMenuItem.PerformClick();
        }

        private void RemoveToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            RemoveLayersToolStripMenuItem.PerformClick();
        }

        /// <summary>
        /// Each cell edit is committed straight to the database before the grid accepts it. The
        /// edit is cancelled with a message while the row's layer type is still DBNull.
        /// </summary>
        private void C1TrueDBGrid1_BeforeColUpdate(System.Object sender, C1.Win.TrueDBGrid.BeforeColUpdateEventArgs e)
        {
            if (Information.IsDBNull(C1TrueDBGrid1.Columns["Lyr_type"].Value))
            {
                e.Cancel = true;
                Interaction.MsgBox("Please select a layer type first.", MsgBoxStyle.ApplicationModal, "Layer Manager");
            }
            else
            {
                string q = "";
                string lyr_id = Conversions.ToString(C1TrueDBGrid1.Columns["Lyr_id"].Value);
                string cat_id = Conversions.ToString(C1TrueDBGrid1.Columns[e.ColIndex].Tag);
                string layerType = Conversions.ToString(C1TrueDBGrid1.Columns["Lyr_type"].Value);
                // Any column whose Name is not "Layer Type" is treated as a category checkbox, and
                // its new value decides between inserting and deleting an assignment row.
                if (e.Column.Name != "Layer Type")
                {
                    // VB object equality with true: a checked box inserts a (Cat_id, Lyr_id) row,
                    // and anything else deletes the matching rows.
                    if (Operators.ConditionalCompareObjectEqual(C1TrueDBGrid1.Columns[e.ColIndex].Value, true, false))
                        q = "INSERT INTO MasterLayers_Assigned (Cat_id, Lyr_id) VALUES ('" + SqlText(cat_id) + "','" + SqlText(lyr_id) + "');";
                    else
                    {
                        q = "DELETE FROM MasterLayers_Assigned WHERE Cat_id='" + SqlText(cat_id) + "' AND Lyr_id='" + SqlText(lyr_id) + "';";
                    }
                }
                else
                {
                    q = "UPDATE MasterLayers_Layers SET Lyr_Type='" + SqlText(layerType) + "' WHERE Lyr_id='" + SqlText(lyr_id) + "';";
                }
                // One statement per edit; no reload follows, since the grid already shows the new
                // value.
                sql.SQLExecute(q);
            }
        }

        private void ManageCategoriesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            ParentToolStripMenuItem.PerformClick();
        }

        private void ManageSubcategoriesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            CategoriesToolStripMenuItem.PerformClick();
        }

        /// <summary>
        /// Each non-blank line of the dialog text becomes one INSERT, and all of them run in a
        /// single SQLExecute call before the grid is reloaded for the selected category.
        /// </summary>
        private void AddLayersToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            frmAddLayers frm = new frmAddLayers();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                string q = "";
                string c = frm.TextBox1.Text;
                // Text is split on CRLF and stray CR or LF characters are then removed. Example:
                // "A\r\n\r\nB" yields the parts "A", "" and "B", and only A and B are inserted.
                string[] lines = c.Split(new[] { "\r\n" }, StringSplitOptions.None);
                foreach (string i in lines)
                {
                    string rec = i;
                    rec = rec.Replace("\n", "");
                    rec = rec.Replace("\r", "");
                    // When every line is blank, q stays empty and an empty string is still passed
                    // to SQLExecute.
                    if (rec != "")
                        q = q + "INSERT INTO MasterLayers_Layers (Lyr_Name) VALUES ('" + SqlText(rec) + "');";
                }
                sql.SQLExecute(q);

                string parentid = Conversions.ToString(cboParents.SelectedValue);
                LoadLayers(parentid);
            }
        }

        private void RemoveLayersToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            if (C1TrueDBGrid1.SelectedRows.Count == 0)
                Interaction.MsgBox("You need to select a row.", MsgBoxStyle.Exclamation);
            else
            {
                string q = "Are you sure you want to remove this layer?";
                if (C1TrueDBGrid1.SelectedRows.Count > 1)
                    q = "Are you sure you want to remove these layers?";
                if (Interaction.MsgBox(q, MsgBoxStyle.YesNo, "Layer Manager") == MsgBoxResult.Yes)
                {
                    string deleteQuery = "";
                    // SelectedRows holds row indexes, and CellValue reads Lyr_id for each one. The
                    // deletes are concatenated into one batch.
                    foreach (object nrow in C1TrueDBGrid1.SelectedRows)
                    {
                        var lyr_id = Conversions.ToString(C1TrueDBGrid1.Columns["Lyr_id"].CellValue(Conversions.ToInteger(nrow)));
                        deleteQuery = deleteQuery + "DELETE FROM MasterLayers_Layers WHERE Lyr_id='" + SqlText(lyr_id) + "';";
                    }
                    sql.SQLExecute(deleteQuery);

                    // The grid is rebuilt for the current category so the removed rows disappear.
                    string parentid = Conversions.ToString(cboParents.SelectedValue);
                    LoadLayers(parentid);
                }
            }
        }

        private void OpenDatabaseToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            var f = new OpenFileDialog();
            // FilterIndex 1 selects the .db entry first.
            f.Filter = "Database Files (*.db)|*.db|All Files (*.*)|*.*";
            f.FilterIndex = 1;
            if (f.ShowDialog() == DialogResult.OK)
                OpenDB(f.FileName);
        }

        private void OpenDB(string mydb)
        {
            // The path is shown before the open is attempted, so it appears even when SQLOpen
            // returns false.
            lblStatus.Text = mydb;
            if (sql.SQLOpen(mydb, ""))
            {
                LoadParents();
                // When there are no categories, binding raises no selection change that would load
                // the grid, so LoadLayers is called directly with an empty parent id.
                DataTable dt = (DataTable)cboParents.DataSource;
                if (dt.Rows.Count == 0)
                    LoadLayers("");
            }
        }

        private void OpenDefaultDatabaseToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Opening the master file needs a Yes answer to this warning; No leaves the current
            // database open.
            string q = "Master database changes will be overwritten during your next BraviTec update. Do you want to continue?";
            if (Interaction.MsgBox(q, MsgBoxStyle.Information | MsgBoxStyle.YesNo, "Layer Manager") == MsgBoxResult.Yes)
                OpenDB(modVars.Master_File);
        }

        private void OpenUserDatabaseToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            OpenDB(modVars.User_File);
        }


        /// <summary>
        /// After the subcategory dialog closes, the grid is rebuilt so its category columns match
        /// the database again.
        /// </summary>
        private void CategoriesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            frmCategories frm = new frmCategories();
            frm.ShowDialog();
            string parentid = Conversions.ToString(cboParents.SelectedValue);
            LoadLayers(parentid);
        }

        /// <summary>
        /// Replaces the grid's selection handling. Ctrl toggles the current row; Shift selects the
        /// range from an anchor to the current row; any other move selects only the current row.
        /// </summary>
        private void C1TrueDBGrid1_RowColChange(System.Object sender, C1.Win.TrueDBGrid.RowColChangeEventArgs e)
        {
            int i = 0;
            // Both Ctrl and Shift handling require a nonzero MultiSelect value, and the
            // non-short-circuit & evaluates both sides.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0 & (int)C1TrueDBGrid1.MultiSelect != 0) // Press control key
            {
                if (C1TrueDBGrid1.SelectedRows.IndexOf(C1TrueDBGrid1.Row) > -1)
                    C1TrueDBGrid1.SelectedRows.RemoveAt(C1TrueDBGrid1.SelectedRows.IndexOf(C1TrueDBGrid1.Row));
                else
                {
                    C1TrueDBGrid1.SelectedRows.Add(C1TrueDBGrid1.Row);
                }
            }
            else if ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0 & (int)C1TrueDBGrid1.MultiSelect != 0)
            {
                // The anchor is the first selected row, or the current row when nothing is
                // selected. It is re-added alone so the range is rebuilt from scratch.
                int p = C1TrueDBGrid1.SelectedRows.Count > 0 ? C1TrueDBGrid1.SelectedRows[0] : C1TrueDBGrid1.Row;
                C1TrueDBGrid1.SelectedRows.Clear();
                C1TrueDBGrid1.SelectedRows.Add(p);
                if (C1TrueDBGrid1.SelectedRows.Count > 0)
                {
                    // Example: anchor 5 with current row 2 adds 5, 4, 3, 2; anchor 2 with current
                    // row 5 adds 2, 3, 4, 5. The anchor is removed and re-added first while it is
                    // the only entry, so it stays at index 0 for the next Shift move.
                    if (C1TrueDBGrid1.SelectedRows[0] > C1TrueDBGrid1.Row)
                    {
                        i = C1TrueDBGrid1.SelectedRows[0];
                        while (i >= C1TrueDBGrid1.Row)
                        {
                            // Key up
                            if (C1TrueDBGrid1.SelectedRows.IndexOf(i) > -1)
                                C1TrueDBGrid1.SelectedRows.RemoveAt(C1TrueDBGrid1.SelectedRows.IndexOf(i));
                            C1TrueDBGrid1.SelectedRows.Add(i);
                            i -= 1;
                        }
                    }

                    else
                    {
                        int start = C1TrueDBGrid1.SelectedRows[0];
                        int end = C1TrueDBGrid1.Row;
                        i = start;
                        while (i <= end)
                        {
                            // Key down
                            if (C1TrueDBGrid1.SelectedRows.IndexOf(i) > -1)
                                C1TrueDBGrid1.SelectedRows.RemoveAt(C1TrueDBGrid1.SelectedRows.IndexOf(i));
                            C1TrueDBGrid1.SelectedRows.Add(i);
                            i += 1;
                        }
                    }
                }
            }
            else
            {
                C1TrueDBGrid1.SelectedRows.Clear();
                C1TrueDBGrid1.SelectedRows.Add(C1TrueDBGrid1.Row);
            }
        }

        private void C1TrueDBGrid1_SelChange(System.Object sender, C1.Win.TrueDBGrid.CancelEventArgs e)
        {
            // Every selection change the grid raises is cancelled, so SelectedRows is changed only
            // by RowColChange.
            e.Cancel = true;
        }

        private void ParentToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            frmParents frm = new frmParents();
            frm.ShowDialog();
            // The categories are rebound after the dialog so that changes made in it appear in
            // cboParents.
            LoadParents();
        }

        private void cboParents_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // SelectedValue comes from the id column set as ValueMember in LoadParents.
            string parentid = Conversions.ToString(cboParents.SelectedValue);
            LoadLayers(parentid);
        }

        // Quotes a value for use inside a single-quoted SQL literal.
        private static string SqlText(object value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil; a null value becomes an empty
            // string through Convert.ToString.
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
