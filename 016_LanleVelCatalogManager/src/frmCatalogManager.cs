using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace LanleVel.CatalogManager
{
    // The Catalog Manager window: the library's enterprises, and the catalogs of the one selected with their
    // activation and price zone. Save writes Active_Catalogs.xml (OK), Refresh reloads the library (Retry),
    // Close drops the changes (Cancel).
    public class frmCatalogManager : C1.Win.Ribbon.C1RibbonForm
    {
        DataTable ent, cat, tst, manifest, lst;

        public frmCatalogManager(DataTable Enterprises, DataTable Catalogs, DataTable Test_Catalogs = null, DataTable Manifest = null, DataTable Price_List = null)
        {
            InitializeComponent();
            ent = Enterprises;
            cat = Catalogs;
            tst = Test_Catalogs;
            manifest = Manifest;
            lst = Price_List;
            if (Globals.Lib == null && !Globals.isCatalogsMissing)
                Globals.Lib = new Models.Library(ent, cat, tst, manifest, lst);
        }

        private void Reload()
        {
            Globals.Lib = Globals.isCatalogsMissing ? null : new Models.Library(ent, cat, tst, manifest, lst);
            Globals.isModified = false;
        }

        private void frmCatalogManager_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;
            chkLegacy.Checked = LanleVel.CatalogManager.Properties.Settings.Default.isAdvanced;
            gridEnterprises.DataSource = Globals.Lib?.dtEnterprises;
            gridCatalogs.DataSource = Globals.Lib?.bs1;
            FilterCatalogs();
        }

        private void FilterCatalogs()
        {
            if (Globals.Lib == null)
                return;
            if (gridEnterprises.CurrentRow?.DataBoundItem is DataRowView ent_row)
            {
                long entid = (long)ent_row["ID"];
                if (chkLegacy.Checked)
                    Globals.Lib.FilterLegacy(entid);
                else
                    Globals.Lib.FilterCurrent(entid);
            }
        }

        private void gridEnterprises_SelectionChanged(object sender, EventArgs e)
        {
            FilterCatalogs();
        }

        private void chkLegacy_CheckedChanged(object sender, EventArgs e)
        {
            LanleVel.CatalogManager.Properties.Settings.Default.isAdvanced = chkLegacy.Checked;
            FilterCatalogs();
        }

        private void gridCatalogs_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (gridCatalogs.IsCurrentCellDirty && gridCatalogs.CurrentCell is DataGridViewCheckBoxCell)
                gridCatalogs.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void gridCatalogs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (gridCatalogs.Columns[e.ColumnIndex] != colPriceZone || !(gridCatalogs.Rows[e.RowIndex].DataBoundItem is DataRowView cat_row))
                return;
            e.Cancel = !int.TryParse(Convert.ToString(e.FormattedValue), out int zone) || zone < 1 || zone > Convert.ToInt32(cat_row["PriceZoneCount"]);
        }

        private void gridCatalogs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || !(gridCatalogs.Rows[e.RowIndex].DataBoundItem is DataRowView cat_row))
                return;
            Globals.isModified = true;
            if (gridCatalogs.Columns[e.ColumnIndex] == colActive)
            {
                cat_row.EndEdit();
                long entid = (long)cat_row["ENT_ID"];
                DataRow ent_row = Globals.Lib.dtEnterprises.AsEnumerable().FirstOrDefault(c => c.Field<long>("ID") == entid);
                if (ent_row != null)
                    ent_row["Active"] = Globals.Lib.dtCatalogs.AsEnumerable().Any(c => c.RowState != DataRowState.Deleted && c.Field<long>("ENT_ID") == entid && c.Field<bool>("Active"));
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            gridCatalogs.EndEdit();
            Globals.Lib?.bs1.EndEdit();
            if (Globals.Lib != null && Globals.Lib.WriteXML())
            {
                Globals.isModified = false;
                LanleVel.CatalogManager.Properties.Settings.Default.LastCheck = DateTime.Now;
                LanleVel.CatalogManager.Properties.Settings.Default.Save();
                DialogResult = DialogResult.OK;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Reload();
            DialogResult = DialogResult.Retry;
        }

        private void frmCatalogManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel && Globals.isModified)
                Reload();
        }

        private System.Windows.Forms.DataGridView gridEnterprises;
        private System.Windows.Forms.DataGridView gridCatalogs;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEntActive;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEntName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colActive;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPriceZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn colZones;
        private System.Windows.Forms.CheckBox chkLegacy;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;

        private static DataGridViewTextBoxColumn TextColumn(string name, string caption, bool readOnly = true)
        {
            return new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = caption, ReadOnly = readOnly, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells };
        }

        private void InitializeComponent()
        {
            this.gridEnterprises = new System.Windows.Forms.DataGridView();
            this.gridCatalogs = new System.Windows.Forms.DataGridView();
            this.colEntActive = new System.Windows.Forms.DataGridViewCheckBoxColumn { Name = "Active", DataPropertyName = "Active", HeaderText = "Active", ReadOnly = true, Width = 45 };
            this.colEntName = new System.Windows.Forms.DataGridViewTextBoxColumn { Name = "ENT_NAME", DataPropertyName = "ENT_NAME", HeaderText = "Enterprise", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            this.colActive = new System.Windows.Forms.DataGridViewCheckBoxColumn { Name = "Active", DataPropertyName = "Active", HeaderText = "Active", Width = 45 };
            this.colCode = TextColumn("CAT_CODE", "Code");
            this.colName = TextColumn("CAT_NAME", "Catalog");
            this.colVersion = TextColumn("VER", "Version");
            this.colStart = TextColumn("START_DATE", "Start Date");
            this.colEnd = TextColumn("END_DATE", "End Date");
            this.colPriceZone = TextColumn("PriceZone", "Price Zone", false);
            this.colZones = TextColumn("PriceZoneCount", "Zones");
            this.chkLegacy = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridEnterprises)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCatalogs)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridEnterprises
            // 
            this.gridEnterprises.AllowUserToAddRows = false;
            this.gridEnterprises.AllowUserToDeleteRows = false;
            this.gridEnterprises.AutoGenerateColumns = false;
            this.gridEnterprises.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colEntActive, this.colEntName });
            this.gridEnterprises.Dock = System.Windows.Forms.DockStyle.Left;
            this.gridEnterprises.MultiSelect = false;
            this.gridEnterprises.Name = "gridEnterprises";
            this.gridEnterprises.ReadOnly = true;
            this.gridEnterprises.RowHeadersVisible = false;
            this.gridEnterprises.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridEnterprises.Size = new System.Drawing.Size(260, 600);
            this.gridEnterprises.TabIndex = 0;
            this.gridEnterprises.SelectionChanged += new System.EventHandler(this.gridEnterprises_SelectionChanged);
            // 
            // gridCatalogs
            // 
            this.gridCatalogs.AllowUserToAddRows = false;
            this.gridCatalogs.AllowUserToDeleteRows = false;
            this.gridCatalogs.AutoGenerateColumns = false;
            this.gridCatalogs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colActive, this.colCode, this.colName, this.colVersion, this.colStart, this.colEnd, this.colPriceZone, this.colZones });
            this.gridCatalogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCatalogs.Name = "gridCatalogs";
            this.gridCatalogs.RowHeadersVisible = false;
            this.gridCatalogs.TabIndex = 1;
            this.gridCatalogs.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridCatalogs_CurrentCellDirtyStateChanged);
            this.gridCatalogs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gridCatalogs_CellValidating);
            this.gridCatalogs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridCatalogs_CellValueChanged);
            // 
            // chkLegacy
            // 
            this.chkLegacy.AutoSize = true;
            this.chkLegacy.Location = new System.Drawing.Point(12, 14);
            this.chkLegacy.Name = "chkLegacy";
            this.chkLegacy.TabIndex = 2;
            this.chkLegacy.Text = "Show legacy catalogs";
            this.chkLegacy.CheckedChanged += new System.EventHandler(this.chkLegacy_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.Location = new System.Drawing.Point(562, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRefresh.Location = new System.Drawing.Point(658, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(90, 23);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(754, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkLegacy);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(856, 44);
            // 
            // frmCatalogManager
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = LanleVel.CatalogManager.Properties.Settings.Default.basic_windowsize;
            this.Controls.Add(this.gridCatalogs);
            this.Controls.Add(this.gridEnterprises);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "frmCatalogManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Catalog Manager";
            this.VisibleChanged += new System.EventHandler(this.frmCatalogManager_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCatalogManager_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridEnterprises)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCatalogs)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
