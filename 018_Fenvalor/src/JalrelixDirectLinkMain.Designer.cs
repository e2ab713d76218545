using System;
using System.Windows.Forms;
using C1.Win.FlexGrid;


namespace Fenvalor
{
    partial class JalrelixDirectLinkMain : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ComboBox comboArticlViewValue;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.StatusStrip statusStrip;
        private Button button5;
        private Button button4;
        private Button button2;
        private Button btnInboundOrder;
        private C1.Win.FlexGrid.C1FlexGrid c1FlexgridConfigTypes;
        private GroupBox grpSelectOptions;
        private Button btnNext;
        private ComboBox cboConfigTypes;
        private Label lblConfigType;
        private RadioButton optH1;
        private Button btnConfigSetup;
        private GroupBox groupBox1;
        private RadioButton optERP;
        private GroupBox grpSetupInfo;
        private ComboBox comboDestinationTPID;
        private Label label4;
        private TextBox txtSecurityKey;
        private Label label3;
        private TextBox txtYourTPID;
        private Label label2;
        private GroupBox groupBoxSetting;
        private Button btnClose;
        private ToolTip toolTip;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalrelixDirectLinkMain));
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnInboundOrder = new System.Windows.Forms.Button();
            this.c1FlexgridConfigTypes = new C1.Win.FlexGrid.C1FlexGrid();
            this.grpSelectOptions = new System.Windows.Forms.GroupBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.cboConfigTypes = new System.Windows.Forms.ComboBox();
            this.lblConfigType = new System.Windows.Forms.Label();
            this.optH1 = new System.Windows.Forms.RadioButton();
            this.btnConfigSetup = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.optERP = new System.Windows.Forms.RadioButton();
            this.grpSetupInfo = new System.Windows.Forms.GroupBox();
            this.comboDestinationTPID = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSecurityKey = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtYourTPID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxSetting = new System.Windows.Forms.GroupBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexgridConfigTypes)).BeginInit();
            this.grpSelectOptions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpSetupInfo.SuspendLayout();
            this.groupBoxSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.MarqueeAnimationSpeed = 10;
            this.toolStripProgressBar.Maximum = 10;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(368, 23);
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.AutoSize = false;
            this.toolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(500, 24);
            this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 789);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
            this.statusStrip.Size = new System.Drawing.Size(1130, 29);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 34;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(976, 736);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(144, 46);
            this.btnClose.TabIndex = 31;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnInboundOrder
            // 
            this.btnInboundOrder.Enabled = false;
            this.btnInboundOrder.Location = new System.Drawing.Point(824, 736);
            this.btnInboundOrder.Margin = new System.Windows.Forms.Padding(4);
            this.btnInboundOrder.Name = "btnInboundOrder";
            this.btnInboundOrder.Size = new System.Drawing.Size(144, 46);
            this.btnInboundOrder.TabIndex = 30;
            this.btnInboundOrder.Text = " Create Quote";
            this.btnInboundOrder.UseVisualStyleBackColor = true;
            this.btnInboundOrder.Click += new System.EventHandler(this.btnCreateQuote_Click);
            // 
            // c1FlexgridConfigTypes
            // 
            this.c1FlexgridConfigTypes.AllowDragging = C1.Win.FlexGrid.AllowDraggingEnum.None;
            this.c1FlexgridConfigTypes.AllowEditing = false;
            this.c1FlexgridConfigTypes.AllowMergingFixed = C1.Win.FlexGrid.AllowMergingEnum.None;
            this.c1FlexgridConfigTypes.AllowNodeCellCheck = false;
            this.c1FlexgridConfigTypes.AllowSorting = C1.Win.FlexGrid.AllowSortingEnum.None;
            this.c1FlexgridConfigTypes.AutoClipboard = true;
            this.c1FlexgridConfigTypes.AutoResize = true;
            this.c1FlexgridConfigTypes.ColumnInfo = resources.GetString("c1FlexgridConfigTypes.ColumnInfo");
            this.c1FlexgridConfigTypes.DragMode = C1.Win.FlexGrid.DragModeEnum.Automatic;
            this.c1FlexgridConfigTypes.DropMode = C1.Win.FlexGrid.DropModeEnum.Automatic;
            this.c1FlexgridConfigTypes.EmptyAsNull = true;
            this.c1FlexgridConfigTypes.ExtendLastCol = true;
            this.c1FlexgridConfigTypes.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.c1FlexgridConfigTypes.HighLight = C1.Win.FlexGrid.HighLightEnum.Never;
            this.c1FlexgridConfigTypes.Location = new System.Drawing.Point(16, 226);
            this.c1FlexgridConfigTypes.Margin = new System.Windows.Forms.Padding(4);
            this.c1FlexgridConfigTypes.Name = "c1FlexgridConfigTypes";
            this.c1FlexgridConfigTypes.Rows.Count = 1;
            this.c1FlexgridConfigTypes.Size = new System.Drawing.Size(1074, 292);
            this.c1FlexgridConfigTypes.StyleInfo = resources.GetString("c1FlexgridConfigTypes.StyleInfo");
            this.c1FlexgridConfigTypes.TabIndex = 8;
            this.c1FlexgridConfigTypes.UseCompatibleTextRendering = true;
            // 
            // grpSelectOptions
            // 
            this.grpSelectOptions.Controls.Add(this.btnNext);
            this.grpSelectOptions.Controls.Add(this.cboConfigTypes);
            this.grpSelectOptions.Controls.Add(this.lblConfigType);
            this.grpSelectOptions.Enabled = false;
            this.grpSelectOptions.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpSelectOptions.Location = new System.Drawing.Point(16, 128);
            this.grpSelectOptions.Margin = new System.Windows.Forms.Padding(4);
            this.grpSelectOptions.Name = "grpSelectOptions";
            this.grpSelectOptions.Padding = new System.Windows.Forms.Padding(4);
            this.grpSelectOptions.Size = new System.Drawing.Size(1076, 90);
            this.grpSelectOptions.TabIndex = 24;
            this.grpSelectOptions.TabStop = false;
            this.grpSelectOptions.Text = "Select Options";
            // 
            // btnNext
            // 
            this.btnNext.Enabled = false;
            this.btnNext.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnNext.Location = new System.Drawing.Point(976, 36);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(81, 36);
            this.btnNext.TabIndex = 23;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // cboConfigTypes
            // 
            this.cboConfigTypes.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cboConfigTypes.FormattingEnabled = true;
            this.cboConfigTypes.Location = new System.Drawing.Point(210, 36);
            this.cboConfigTypes.Margin = new System.Windows.Forms.Padding(4);
            this.cboConfigTypes.Name = "cboConfigTypes";
            this.cboConfigTypes.Size = new System.Drawing.Size(756, 23);
            this.cboConfigTypes.Sorted = true;
            this.cboConfigTypes.TabIndex = 22;
            this.cboConfigTypes.SelectedIndexChanged += new System.EventHandler(this.cboConfigTypes_SelectedIndexChanged);
            // 
            // lblConfigType
            // 
            this.lblConfigType.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblConfigType.Location = new System.Drawing.Point(15, 42);
            this.lblConfigType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblConfigType.Name = "lblConfigType";
            this.lblConfigType.Size = new System.Drawing.Size(186, 22);
            this.lblConfigType.TabIndex = 21;
            this.lblConfigType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // optH1
            // 
            this.optH1.AutoSize = true;
            this.optH1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.optH1.ForeColor = System.Drawing.Color.Black;
            this.optH1.Location = new System.Drawing.Point(210, 32);
            this.optH1.Margin = new System.Windows.Forms.Padding(4);
            this.optH1.Name = "optH1";
            this.optH1.Size = new System.Drawing.Size(101, 19);
            this.optH1.TabIndex = 18;
            this.optH1.Text = "H1/H2 System";
            this.optH1.UseVisualStyleBackColor = true;
            this.optH1.CheckedChanged += new System.EventHandler(this.optH1_CheckedChanged);
            // 
            // btnConfigSetup
            // 
            this.btnConfigSetup.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnConfigSetup.ForeColor = System.Drawing.Color.Black;
            this.btnConfigSetup.Location = new System.Drawing.Point(389, 24);
            this.btnConfigSetup.Margin = new System.Windows.Forms.Padding(4);
            this.btnConfigSetup.Name = "btnConfigSetup";
            this.btnConfigSetup.Size = new System.Drawing.Size(154, 36);
            this.btnConfigSetup.TabIndex = 19;
            this.btnConfigSetup.Text = "Config Setup";
            this.toolTip.SetToolTip(this.btnConfigSetup, "Start Processing Config Setup");
            this.btnConfigSetup.UseVisualStyleBackColor = true;
            this.btnConfigSetup.Click += new System.EventHandler(this.btnConfigSetup_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnConfigSetup);
            this.groupBox1.Controls.Add(this.optH1);
            this.groupBox1.Controls.Add(this.optERP);
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(16, 33);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(1076, 86);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Choose a Target System";
            // 
            // optERP
            // 
            this.optERP.AutoSize = true;
            this.optERP.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.optERP.ForeColor = System.Drawing.Color.Black;
            this.optERP.Location = new System.Drawing.Point(29, 32);
            this.optERP.Margin = new System.Windows.Forms.Padding(4);
            this.optERP.Name = "optERP";
            this.optERP.Size = new System.Drawing.Size(115, 19);
            this.optERP.TabIndex = 17;
            this.optERP.Text = "HSS(ERP) System";
            this.optERP.UseVisualStyleBackColor = true;
            this.optERP.CheckedChanged += new System.EventHandler(this.optERP_CheckedChanged);
            // 
            // grpSetupInfo
            // 
            this.grpSetupInfo.Controls.Add(this.groupBox1);
            this.grpSetupInfo.Controls.Add(this.grpSelectOptions);
            this.grpSetupInfo.Controls.Add(this.c1FlexgridConfigTypes);
            this.grpSetupInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.grpSetupInfo.Location = new System.Drawing.Point(14, 192);
            this.grpSetupInfo.Margin = new System.Windows.Forms.Padding(4);
            this.grpSetupInfo.Name = "grpSetupInfo";
            this.grpSetupInfo.Padding = new System.Windows.Forms.Padding(4);
            this.grpSetupInfo.Size = new System.Drawing.Size(1107, 536);
            this.grpSetupInfo.TabIndex = 29;
            this.grpSetupInfo.TabStop = false;
            this.grpSetupInfo.Text = "Config Setup";
            // 
            // comboDestinationTPID
            // 
            this.comboDestinationTPID.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboDestinationTPID.FormattingEnabled = true;
            this.comboDestinationTPID.Location = new System.Drawing.Point(160, 76);
            this.comboDestinationTPID.Margin = new System.Windows.Forms.Padding(4);
            this.comboDestinationTPID.Name = "comboDestinationTPID";
            this.comboDestinationTPID.Size = new System.Drawing.Size(325, 23);
            this.comboDestinationTPID.TabIndex = 7;
            this.comboDestinationTPID.Text = JalrelixDirectLinkMain.HssReceiverPartner;
            this.toolTip.SetToolTip(this.comboDestinationTPID, "Receiver Partner");
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label4.Location = new System.Drawing.Point(14, 126);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(141, 22);
            this.label4.TabIndex = 6;
            this.label4.Text = "Security Key:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSecurityKey
            // 
            this.txtSecurityKey.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtSecurityKey.Location = new System.Drawing.Point(160, 120);
            this.txtSecurityKey.Margin = new System.Windows.Forms.Padding(4);
            this.txtSecurityKey.Name = "txtSecurityKey";
            this.txtSecurityKey.Size = new System.Drawing.Size(931, 23);
            this.txtSecurityKey.TabIndex = 5;
            this.txtSecurityKey.Text = "YOUR_BASE64_SECURITY_KEY";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label3.Location = new System.Drawing.Point(14, 82);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 22);
            this.label3.TabIndex = 4;
            this.label3.Text = "Destination TPID:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtYourTPID
            // 
            this.txtYourTPID.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtYourTPID.Location = new System.Drawing.Point(160, 33);
            this.txtYourTPID.Margin = new System.Windows.Forms.Padding(4);
            this.txtYourTPID.Name = "txtYourTPID";
            this.txtYourTPID.Size = new System.Drawing.Size(325, 23);
            this.txtYourTPID.TabIndex = 1;
            this.txtYourTPID.Text = JalrelixDirectLinkMain.HssReceiverPartner;
            this.toolTip.SetToolTip(this.txtYourTPID, "Caller Partner");
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label2.Location = new System.Drawing.Point(14, 39);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(141, 22);
            this.label2.TabIndex = 3;
            this.label2.Text = "Your TPID:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxSetting
            // 
            this.groupBoxSetting.Controls.Add(this.comboDestinationTPID);
            this.groupBoxSetting.Controls.Add(this.label4);
            this.groupBoxSetting.Controls.Add(this.txtSecurityKey);
            this.groupBoxSetting.Controls.Add(this.label3);
            this.groupBoxSetting.Controls.Add(this.txtYourTPID);
            this.groupBoxSetting.Controls.Add(this.label2);
            this.groupBoxSetting.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.groupBoxSetting.Location = new System.Drawing.Point(18, 9);
            this.groupBoxSetting.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxSetting.Name = "groupBoxSetting";
            this.groupBoxSetting.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxSetting.Size = new System.Drawing.Size(1106, 174);
            this.groupBoxSetting.TabIndex = 28;
            this.groupBoxSetting.TabStop = false;
            this.groupBoxSetting.Text = "Settings";
            // 
            // JalrelixDirectLinkMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1130, 818);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnInboundOrder);
            this.Controls.Add(this.grpSetupInfo);
            this.Controls.Add(this.groupBoxSetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JalrelixDirectLinkMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Jalrelix Direct Link";
            this.TopMost = false;
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexgridConfigTypes)).EndInit();
            this.grpSelectOptions.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpSetupInfo.ResumeLayout(false);
            this.groupBoxSetting.ResumeLayout(false);
            this.groupBoxSetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
