namespace PartPreview
{
    public class frmPartInfo : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.TextBox txtApp;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.TextBox txtCat;
        internal System.Windows.Forms.TextBox txtEnt;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.TextBox txtPN;
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.Button Button2;
        internal System.Windows.Forms.TextBox txtMats;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.DataGridView DataGridView1;
        internal System.Windows.Forms.TextBox txtEntities;
        internal System.Windows.Forms.Label Label8;

        private void txtApp_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix) Mitavan.Lib.Utilities.StartProcess(txtApp.Text); else // Mono's shell execute opens nothing on Linux
            System.Diagnostics.Process.Start(txtApp.Text);
        }

        private void txtTemp_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void Button2_Click(object sender, System.EventArgs e)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix) Mitavan.Lib.Utilities.StartProcess(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LanleVel Temp")); else
            System.Diagnostics.Process.Start(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LanleVel Temp"));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.TextBox txtMatApplied;
        private System.Windows.Forms.Label label7;

        private void frmPartInfo_Shown(object sender, System.EventArgs e)
        {
            DataGridView1.AutoResizeColumns();
        }

        public frmPartInfo() : base()
        {
            Shown += frmPartInfo_Shown;
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            txtApp = new System.Windows.Forms.TextBox();
            Label1 = new System.Windows.Forms.Label();
            Label4 = new System.Windows.Forms.Label();
            Label3 = new System.Windows.Forms.Label();
            Label5 = new System.Windows.Forms.Label();
            txtCat = new System.Windows.Forms.TextBox();
            txtEnt = new System.Windows.Forms.TextBox();
            Label6 = new System.Windows.Forms.Label();
            txtPN = new System.Windows.Forms.TextBox();
            Button1 = new System.Windows.Forms.Button();
            Button2 = new System.Windows.Forms.Button();
            txtMats = new System.Windows.Forms.TextBox();
            Label2 = new System.Windows.Forms.Label();
            DataGridView1 = new System.Windows.Forms.DataGridView();
            txtEntities = new System.Windows.Forms.TextBox();
            Label8 = new System.Windows.Forms.Label();
            txtMatApplied = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)DataGridView1).BeginInit();
            SuspendLayout();
            // 
            // txtApp
            // 
            txtApp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
            txtApp.Location = new System.Drawing.Point(87, 18);
            txtApp.Name = "txtApp";
            txtApp.ReadOnly = true;
            txtApp.Size = new System.Drawing.Size(529, 20);
            txtApp.TabIndex = 1;
            txtApp.MouseDoubleClick += txtApp_MouseDoubleClick;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(19, 21);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(62, 13);
            Label1.TabIndex = 7;
            Label1.Text = "Application:";
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Location = new System.Drawing.Point(39, 334);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(42, 13);
            Label4.TabIndex = 11;
            Label4.Text = "Blocks:";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Location = new System.Drawing.Point(23, 73);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(58, 13);
            Label3.TabIndex = 9;
            Label3.Text = "Catalog:";
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Location = new System.Drawing.Point(24, 47);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(57, 13);
            Label5.TabIndex = 8;
            Label5.Text = "Enterprise:";
            // 
            // txtCat
            // 
            txtCat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
            txtCat.Location = new System.Drawing.Point(87, 70);
            txtCat.Name = "txtCat";
            txtCat.ReadOnly = true;
            txtCat.Size = new System.Drawing.Size(529, 20);
            txtCat.TabIndex = 3;
            // 
            // txtEnt
            // 
            txtEnt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
            txtEnt.Location = new System.Drawing.Point(87, 44);
            txtEnt.Name = "txtEnt";
            txtEnt.ReadOnly = true;
            txtEnt.Size = new System.Drawing.Size(529, 20);
            txtEnt.TabIndex = 2;
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.Location = new System.Drawing.Point(12, 99);
            Label6.Name = "Label6";
            Label6.Size = new System.Drawing.Size(69, 13);
            Label6.TabIndex = 10;
            Label6.Text = "Part Number:";
            // 
            // txtPN
            // 
            txtPN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
            txtPN.Location = new System.Drawing.Point(87, 96);
            txtPN.Name = "txtPN";
            txtPN.ReadOnly = true;
            txtPN.Size = new System.Drawing.Size(529, 20);
            txtPN.TabIndex = 4;
            // 
            // Button1
            // 
            Button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button1.Location = new System.Drawing.Point(541, 555);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(75, 23);
            Button1.TabIndex = 0;
            Button1.Text = "Close";
            Button1.UseVisualStyleBackColor = true;
            Button1.Click += Button1_Click;
            // 
            // Button2
            // 
            Button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Button2.Location = new System.Drawing.Point(423, 555);
            Button2.Name = "Button2";
            Button2.Size = new System.Drawing.Size(112, 23);
            Button2.TabIndex = 13;
            Button2.Text = "Open Temp Folder";
            Button2.UseVisualStyleBackColor = true;
            Button2.Click += Button2_Click;
            // 
            // txtMats
            // 
            txtMats.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            txtMats.Location = new System.Drawing.Point(87, 228);
            txtMats.Multiline = true;
            txtMats.Name = "txtMats";
            txtMats.ReadOnly = true;
            txtMats.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            txtMats.Size = new System.Drawing.Size(529, 100);
            txtMats.TabIndex = 14;
            txtMats.WordWrap = false;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(29, 228);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(52, 13);
            Label2.TabIndex = 15;
            Label2.Text = "Materials:";
            // 
            // DataGridView1
            // 
            DataGridView1.AllowUserToAddRows = false;
            DataGridView1.AllowUserToDeleteRows = false;
            DataGridView1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            DataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridView1.Location = new System.Drawing.Point(87, 334);
            DataGridView1.Name = "DataGridView1";
            DataGridView1.RowHeadersVisible = false;
            DataGridView1.Size = new System.Drawing.Size(529, 100);
            DataGridView1.TabIndex = 16;
            // 
            // txtEntities
            // 
            txtEntities.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            txtEntities.Location = new System.Drawing.Point(87, 122);
            txtEntities.Multiline = true;
            txtEntities.Name = "txtEntities";
            txtEntities.ReadOnly = true;
            txtEntities.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            txtEntities.Size = new System.Drawing.Size(529, 100);
            txtEntities.TabIndex = 6;
            txtEntities.WordWrap = false;
            // 
            // Label8
            // 
            Label8.AutoSize = true;
            Label8.Location = new System.Drawing.Point(29, 122);
            Label8.Name = "Label8";
            Label8.Size = new System.Drawing.Size(52, 13);
            Label8.TabIndex = 12;
            Label8.Text = "Statistics:";
            // 
            // txtMatApplied
            // 
            txtMatApplied.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            txtMatApplied.Location = new System.Drawing.Point(87, 440);
            txtMatApplied.Multiline = true;
            txtMatApplied.Name = "txtMatApplied";
            txtMatApplied.ReadOnly = true;
            txtMatApplied.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            txtMatApplied.Size = new System.Drawing.Size(529, 100);
            txtMatApplied.TabIndex = 17;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(29, 440);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(52, 26);
            label7.TabIndex = 18;
            label7.Text = "Materials \r\nApplied:";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmPartInfo
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(634, 596);
            Controls.Add(label7);
            Controls.Add(txtMatApplied);
            Controls.Add(DataGridView1);
            Controls.Add(Label2);
            Controls.Add(txtMats);
            Controls.Add(Button2);
            Controls.Add(Button1);
            Controls.Add(Label6);
            Controls.Add(txtPN);
            Controls.Add(Label3);
            Controls.Add(Label5);
            Controls.Add(txtCat);
            Controls.Add(txtEnt);
            Controls.Add(Label8);
            Controls.Add(txtEntities);
            Controls.Add(Label4);
            Controls.Add(Label1);
            Controls.Add(txtApp);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmPartInfo";
            Padding = new System.Windows.Forms.Padding(15);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Part Info";
            ((System.ComponentModel.ISupportInitialize)DataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
