namespace LanleVel.CatalogManager
{
    partial class frmActivate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActivate));
            this.label1 = new System.Windows.Forms.Label();
            this.btnActivate = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOpenManager = new System.Windows.Forms.Button();
            this.btnMFGNotes = new System.Windows.Forms.Button();
            this.btnRemindMe = new System.Windows.Forms.Button();
            this.c1ThemeController1 = new C1.Win.Themes.C1ThemeController();
            this.c1TrueDBGrid1 = new C1.Win.TrueDBGrid.C1TrueDBGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.doubleBufferedPanel1 = new Mitavan.Lib.UI.DoubleBufferedPanel();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TrueDBGrid1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.doubleBufferedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Calibri", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(258, 29);
            this.label1.TabIndex = 0;
            this.label1.Text = "New Catalogs to Activate";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnActivate
            // 
            this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActivate.Location = new System.Drawing.Point(469, 16);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(145, 23);
            this.btnActivate.TabIndex = 1;
            this.btnActivate.Text = "Activate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(14, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(243, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Do you want to activate new and updated catalog?";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnOpenManager
            // 
            this.btnOpenManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenManager.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnOpenManager.Location = new System.Drawing.Point(167, 16);
            this.btnOpenManager.Name = "btnOpenManager";
            this.btnOpenManager.Size = new System.Drawing.Size(145, 23);
            this.btnOpenManager.TabIndex = 6;
            this.btnOpenManager.Text = "Open Catalog Manager";
            this.btnOpenManager.UseVisualStyleBackColor = true;
            // 
            // btnMFGNotes
            // 
            this.btnMFGNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMFGNotes.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnMFGNotes.Location = new System.Drawing.Point(16, 16);
            this.btnMFGNotes.Name = "btnMFGNotes";
            this.btnMFGNotes.Size = new System.Drawing.Size(145, 23);
            this.btnMFGNotes.TabIndex = 8;
            this.btnMFGNotes.Text = "Manufacturer Notes";
            this.btnMFGNotes.UseVisualStyleBackColor = true;
            this.btnMFGNotes.Click += new System.EventHandler(this.btnMFGNotes_Click);
            // 
            // btnRemindMe
            // 
            this.btnRemindMe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemindMe.Location = new System.Drawing.Point(318, 16);
            this.btnRemindMe.Name = "btnRemindMe";
            this.btnRemindMe.Size = new System.Drawing.Size(145, 23);
            this.btnRemindMe.TabIndex = 7;
            this.btnRemindMe.Text = "Remind Me Later";
            this.btnRemindMe.UseVisualStyleBackColor = true;
            this.btnRemindMe.Click += new System.EventHandler(this.btnRemindMe_Click);
            // 
            // c1TrueDBGrid1
            // 
            this.c1TrueDBGrid1.AllowUpdate = false;
            this.c1TrueDBGrid1.AlternatingRows = true;
            this.c1TrueDBGrid1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.c1TrueDBGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1TrueDBGrid1.FilterBar = true;
            this.c1TrueDBGrid1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.c1TrueDBGrid1.Images.Add(((System.Drawing.Image)(resources.GetObject("c1TrueDBGrid1.Images"))));
            this.c1TrueDBGrid1.Location = new System.Drawing.Point(15, 15);
            this.c1TrueDBGrid1.Name = "c1TrueDBGrid1";
            // 
            // 
            // 
            this.c1TrueDBGrid1.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.c1TrueDBGrid1.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.c1TrueDBGrid1.PreviewInfo.ZoomFactor = 75D;
            this.c1TrueDBGrid1.PrintInfo.MeasurementDevice = C1.Win.TrueDBGrid.PrintInfo.MeasurementDeviceEnum.Printer;
            this.c1TrueDBGrid1.PrintInfo.MeasurementPrinterName = null;
            this.c1TrueDBGrid1.PropBag = resources.GetString("c1TrueDBGrid1.PropBag");
            this.c1TrueDBGrid1.RecordSelectors = false;
            this.c1TrueDBGrid1.RowHeight = 20;
            this.c1TrueDBGrid1.Size = new System.Drawing.Size(600, 315);
            this.c1TrueDBGrid1.SpringMode = true;
            this.c1TrueDBGrid1.TabIndex = 9;
            this.c1ThemeController1.SetTheme(this.c1TrueDBGrid1, "(default)");
            this.c1TrueDBGrid1.FetchCellStyle += new C1.Win.TrueDBGrid.FetchCellStyleEventHandler(this.c1TrueDBGrid1_FetchCellStyle);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1TrueDBGrid1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 75);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(15, 15, 15, 0);
            this.panel1.Size = new System.Drawing.Size(630, 330);
            this.panel1.TabIndex = 10;
            this.c1ThemeController1.SetTheme(this.panel1, "(default)");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnMFGNotes);
            this.panel2.Controls.Add(this.btnOpenManager);
            this.panel2.Controls.Add(this.btnActivate);
            this.panel2.Controls.Add(this.btnRemindMe);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 405);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(15);
            this.panel2.Size = new System.Drawing.Size(630, 54);
            this.panel2.TabIndex = 11;
            this.c1ThemeController1.SetTheme(this.panel2, "(default)");
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Controls.Add(this.label1);
            this.doubleBufferedPanel1.Controls.Add(this.label2);
            this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(630, 75);
            this.doubleBufferedPanel1.TabIndex = 5;
            // 
            // frmActivate
            // 
            this.AcceptButton = this.btnActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnMFGNotes;
            this.ClientSize = new System.Drawing.Size(630, 459);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.doubleBufferedPanel1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(638, 480);
            this.Name = "frmActivate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Catalogs to Activate";
            this.c1ThemeController1.SetTheme(this, "(default)");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmActivate_Load);
            this.Shown += new System.EventHandler(this.frmActivate_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TrueDBGrid1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.doubleBufferedPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnRemindMe;
        private System.Windows.Forms.Button btnMFGNotes;
        private C1.Win.Themes.C1ThemeController c1ThemeController1;
        public System.Windows.Forms.Button btnOpenManager;
        private Mitavan.Lib.UI.DoubleBufferedPanel doubleBufferedPanel1;
        private C1.Win.TrueDBGrid.C1TrueDBGrid c1TrueDBGrid1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
