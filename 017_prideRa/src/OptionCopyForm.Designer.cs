namespace prideRa
{
    partial class optionCopyForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txtbxPartNumberFrom = new System.Windows.Forms.TextBox();
            this.lblPartNumberFrom = new System.Windows.Forms.Label();
            this.grpBxSelectFrom = new System.Windows.Forms.GroupBox();
            this.btnViewOptionDetails = new System.Windows.Forms.Button();
            this.lblOptionCodes = new System.Windows.Forms.Label();
            this.txtBxOptionCodesFrom = new System.Windows.Forms.TextBox();
            this.btnViewAllPartDetails = new System.Windows.Forms.Button();
            this.lblCatalogCodeFrom = new System.Windows.Forms.Label();
            this.txtBxCatalogCodeFrom = new System.Windows.Forms.TextBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBxSelectTo = new System.Windows.Forms.GroupBox();
            this.grpBxApply = new System.Windows.Forms.GroupBox();
            this.txtbxSelectedParts = new System.Windows.Forms.TextBox();
            this.btnSelectPart = new System.Windows.Forms.Button();
            this.rdBtnSelectedParts = new System.Windows.Forms.RadioButton();
            this.rdBtnEntireDrawing = new System.Windows.Forms.RadioButton();
            this.txtbxWildcards = new System.Windows.Forms.TextBox();
            this.btnPartNumber = new System.Windows.Forms.Button();
            this.cmbBxTag5To = new System.Windows.Forms.ComboBox();
            this.chkBxTag5To = new System.Windows.Forms.CheckBox();
            this.cmbBxTag4To = new System.Windows.Forms.ComboBox();
            this.chkBxTag4To = new System.Windows.Forms.CheckBox();
            this.cmbBxTag3To = new System.Windows.Forms.ComboBox();
            this.chkBxTag3To = new System.Windows.Forms.CheckBox();
            this.cmbBxTag2To = new System.Windows.Forms.ComboBox();
            this.cmbBxTag1To = new System.Windows.Forms.ComboBox();
            this.cmbBxCatalogCodeTo = new System.Windows.Forms.ComboBox();
            this.chkBxTag2To = new System.Windows.Forms.CheckBox();
            this.chkBxTag1To = new System.Windows.Forms.CheckBox();
            this.chkBxCatalogCodeTo = new System.Windows.Forms.CheckBox();
            this.chkBxPartNumberTo = new System.Windows.Forms.CheckBox();
            this.txtbxPartNumberTo = new System.Windows.Forms.TextBox();
            this.grpBxSelectFrom.SuspendLayout();
            this.grpBxSelectTo.SuspendLayout();
            this.grpBxApply.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtbxPartNumberFrom
            // 
            this.txtbxPartNumberFrom.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtbxPartNumberFrom.Enabled = false;
            this.txtbxPartNumberFrom.Location = new System.Drawing.Point(76, 19);
            this.txtbxPartNumberFrom.Name = "txtbxPartNumberFrom";
            this.txtbxPartNumberFrom.Size = new System.Drawing.Size(200, 23);
            this.txtbxPartNumberFrom.TabIndex = 3;
            // 
            // lblPartNumberFrom
            // 
            this.lblPartNumberFrom.AutoSize = true;
            this.lblPartNumberFrom.Location = new System.Drawing.Point(3, 22);
            this.lblPartNumberFrom.Margin = new System.Windows.Forms.Padding(0);
            this.lblPartNumberFrom.Name = "lblPartNumberFrom";
            this.lblPartNumberFrom.Size = new System.Drawing.Size(75, 15);
            this.lblPartNumberFrom.TabIndex = 2;
            this.lblPartNumberFrom.Text = "Part Number";
            // 
            // grpBxSelectFrom
            // 
            this.grpBxSelectFrom.Controls.Add(this.btnViewOptionDetails);
            this.grpBxSelectFrom.Controls.Add(this.lblOptionCodes);
            this.grpBxSelectFrom.Controls.Add(this.txtBxOptionCodesFrom);
            this.grpBxSelectFrom.Controls.Add(this.btnViewAllPartDetails);
            this.grpBxSelectFrom.Controls.Add(this.lblCatalogCodeFrom);
            this.grpBxSelectFrom.Controls.Add(this.txtBxCatalogCodeFrom);
            this.grpBxSelectFrom.Controls.Add(this.lblPartNumberFrom);
            this.grpBxSelectFrom.Controls.Add(this.txtbxPartNumberFrom);
            this.grpBxSelectFrom.Location = new System.Drawing.Point(12, 11);
            this.grpBxSelectFrom.Name = "grpBxSelectFrom";
            this.grpBxSelectFrom.Size = new System.Drawing.Size(286, 270);
            this.grpBxSelectFrom.TabIndex = 4;
            this.grpBxSelectFrom.TabStop = false;
            this.grpBxSelectFrom.Text = "Selected Part (From)";
            // 
            // btnViewOptionDetails
            // 
            this.btnViewOptionDetails.Location = new System.Drawing.Point(76, 156);
            this.btnViewOptionDetails.Name = "btnViewOptionDetails";
            this.btnViewOptionDetails.Size = new System.Drawing.Size(200, 23);
            this.btnViewOptionDetails.TabIndex = 9;
            this.btnViewOptionDetails.Text = "View Option Details";
            this.btnViewOptionDetails.UseVisualStyleBackColor = true;
            // 
            // lblOptionCodes
            // 
            this.lblOptionCodes.AutoSize = true;
            this.lblOptionCodes.Location = new System.Drawing.Point(3, 133);
            this.lblOptionCodes.Margin = new System.Windows.Forms.Padding(0);
            this.lblOptionCodes.Name = "lblOptionCodes";
            this.lblOptionCodes.Size = new System.Drawing.Size(80, 15);
            this.lblOptionCodes.TabIndex = 7;
            this.lblOptionCodes.Text = "Option Codes";
            // 
            // txtBxOptionCodesFrom
            // 
            this.txtBxOptionCodesFrom.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtBxOptionCodesFrom.Enabled = false;
            this.txtBxOptionCodesFrom.Location = new System.Drawing.Point(76, 130);
            this.txtBxOptionCodesFrom.Name = "txtBxOptionCodesFrom";
            this.txtBxOptionCodesFrom.Size = new System.Drawing.Size(200, 23);
            this.txtBxOptionCodesFrom.TabIndex = 8;
            // 
            // btnViewAllPartDetails
            // 
            this.btnViewAllPartDetails.Location = new System.Drawing.Point(76, 71);
            this.btnViewAllPartDetails.Name = "btnViewAllPartDetails";
            this.btnViewAllPartDetails.Size = new System.Drawing.Size(200, 23);
            this.btnViewAllPartDetails.TabIndex = 6;
            this.btnViewAllPartDetails.Text = "View All Part Details";
            this.btnViewAllPartDetails.UseVisualStyleBackColor = true;
            // 
            // lblCatalogCodeFrom
            // 
            this.lblCatalogCodeFrom.AutoSize = true;
            this.lblCatalogCodeFrom.Location = new System.Drawing.Point(3, 48);
            this.lblCatalogCodeFrom.Margin = new System.Windows.Forms.Padding(0);
            this.lblCatalogCodeFrom.Name = "lblCatalogCodeFrom";
            this.lblCatalogCodeFrom.Size = new System.Drawing.Size(79, 15);
            this.lblCatalogCodeFrom.TabIndex = 4;
            this.lblCatalogCodeFrom.Text = "Catalog Code";
            // 
            // txtBxCatalogCodeFrom
            // 
            this.txtBxCatalogCodeFrom.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtBxCatalogCodeFrom.Enabled = false;
            this.txtBxCatalogCodeFrom.Location = new System.Drawing.Point(76, 45);
            this.txtBxCatalogCodeFrom.Name = "txtBxCatalogCodeFrom";
            this.txtBxCatalogCodeFrom.Size = new System.Drawing.Size(200, 23);
            this.txtBxCatalogCodeFrom.TabIndex = 5;
            // 
            // btnApply
            // 
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(212, 287);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 33;
            this.btnApply.Text = "Apply";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpBxSelectTo
            // 
            this.grpBxSelectTo.Controls.Add(this.grpBxApply);
            this.grpBxSelectTo.Controls.Add(this.txtbxWildcards);
            this.grpBxSelectTo.Controls.Add(this.btnPartNumber);
            this.grpBxSelectTo.Controls.Add(this.cmbBxTag5To);
            this.grpBxSelectTo.Controls.Add(this.chkBxTag5To);
            this.grpBxSelectTo.Controls.Add(this.cmbBxTag4To);
            this.grpBxSelectTo.Controls.Add(this.chkBxTag4To);
            this.grpBxSelectTo.Controls.Add(this.cmbBxTag3To);
            this.grpBxSelectTo.Controls.Add(this.chkBxTag3To);
            this.grpBxSelectTo.Controls.Add(this.cmbBxTag2To);
            this.grpBxSelectTo.Controls.Add(this.cmbBxTag1To);
            this.grpBxSelectTo.Controls.Add(this.cmbBxCatalogCodeTo);
            this.grpBxSelectTo.Controls.Add(this.chkBxTag2To);
            this.grpBxSelectTo.Controls.Add(this.chkBxTag1To);
            this.grpBxSelectTo.Controls.Add(this.chkBxCatalogCodeTo);
            this.grpBxSelectTo.Controls.Add(this.chkBxPartNumberTo);
            this.grpBxSelectTo.Controls.Add(this.txtbxPartNumberTo);
            this.grpBxSelectTo.Location = new System.Drawing.Point(304, 12);
            this.grpBxSelectTo.Name = "grpBxSelectTo";
            this.grpBxSelectTo.Size = new System.Drawing.Size(304, 315);
            this.grpBxSelectTo.TabIndex = 10;
            this.grpBxSelectTo.TabStop = false;
            this.grpBxSelectTo.Text = "Copy Options Using Selected Filters (To)";
            // 
            // grpBxApply
            // 
            this.grpBxApply.Controls.Add(this.txtbxSelectedParts);
            this.grpBxApply.Controls.Add(this.btnSelectPart);
            this.grpBxApply.Controls.Add(this.rdBtnSelectedParts);
            this.grpBxApply.Controls.Add(this.rdBtnEntireDrawing);
            this.grpBxApply.Location = new System.Drawing.Point(6, 244);
            this.grpBxApply.Name = "grpBxApply";
            this.grpBxApply.Size = new System.Drawing.Size(291, 65);
            this.grpBxApply.TabIndex = 38;
            this.grpBxApply.TabStop = false;
            this.grpBxApply.Text = "Apply Options using selected filters to:";
            // 
            // txtbxSelectedParts
            // 
            this.txtbxSelectedParts.BackColor = System.Drawing.SystemColors.Menu;
            this.txtbxSelectedParts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxSelectedParts.Enabled = false;
            this.txtbxSelectedParts.Location = new System.Drawing.Point(182, 21);
            this.txtbxSelectedParts.Multiline = true;
            this.txtbxSelectedParts.Name = "txtbxSelectedParts";
            this.txtbxSelectedParts.Size = new System.Drawing.Size(103, 37);
            this.txtbxSelectedParts.TabIndex = 39;
            this.txtbxSelectedParts.Text = "0 of Parts Selected";
            this.txtbxSelectedParts.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSelectPart
            // 
            this.btnSelectPart.Image = global::prideRa.Properties.Resources.selectEntities;
            this.btnSelectPart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectPart.Location = new System.Drawing.Point(103, 19);
            this.btnSelectPart.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectPart.Name = "btnSelectPart";
            this.btnSelectPart.Size = new System.Drawing.Size(76, 40);
            this.btnSelectPart.TabIndex = 36;
            this.btnSelectPart.Text = "Select Parts";
            this.btnSelectPart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectPart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectPart.UseVisualStyleBackColor = true;
            this.btnSelectPart.Click += new System.EventHandler(this.btnSelectPart_Click);
            // 
            // rdBtnSelectedParts
            // 
            this.rdBtnSelectedParts.AutoSize = true;
            this.rdBtnSelectedParts.Location = new System.Drawing.Point(6, 42);
            this.rdBtnSelectedParts.Name = "rdBtnSelectedParts";
            this.rdBtnSelectedParts.Size = new System.Drawing.Size(98, 19);
            this.rdBtnSelectedParts.TabIndex = 1;
            this.rdBtnSelectedParts.TabStop = true;
            this.rdBtnSelectedParts.Text = "Selected Parts";
            this.rdBtnSelectedParts.UseVisualStyleBackColor = true;
            // 
            // rdBtnEntireDrawing
            // 
            this.rdBtnEntireDrawing.AutoSize = true;
            this.rdBtnEntireDrawing.Location = new System.Drawing.Point(6, 19);
            this.rdBtnEntireDrawing.Name = "rdBtnEntireDrawing";
            this.rdBtnEntireDrawing.Size = new System.Drawing.Size(102, 19);
            this.rdBtnEntireDrawing.TabIndex = 0;
            this.rdBtnEntireDrawing.TabStop = true;
            this.rdBtnEntireDrawing.Text = "Entire Drawing";
            this.rdBtnEntireDrawing.UseVisualStyleBackColor = true;
            this.rdBtnEntireDrawing.CheckedChanged += new System.EventHandler(this.rdBtnEntireDrawing_CheckedChanged);
            // 
            // txtbxWildcards
            // 
            this.txtbxWildcards.BackColor = System.Drawing.SystemColors.Menu;
            this.txtbxWildcards.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxWildcards.Location = new System.Drawing.Point(97, 209);
            this.txtbxWildcards.Multiline = true;
            this.txtbxWildcards.Name = "txtbxWildcards";
            this.txtbxWildcards.Size = new System.Drawing.Size(200, 32);
            this.txtbxWildcards.TabIndex = 37;
            this.txtbxWildcards.Text = "Note: Wildcards can be utilized in each of the values above.";
            this.txtbxWildcards.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnPartNumber
            // 
            this.btnPartNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPartNumber.Location = new System.Drawing.Point(269, 13);
            this.btnPartNumber.Margin = new System.Windows.Forms.Padding(0);
            this.btnPartNumber.Name = "btnPartNumber";
            this.btnPartNumber.Size = new System.Drawing.Size(28, 28);
            this.btnPartNumber.TabIndex = 36;
            this.btnPartNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPartNumber.UseVisualStyleBackColor = true;
            this.btnPartNumber.Click += new System.EventHandler(this.btnPartNumber_Click);
            // 
            // cmbBxTag5To
            // 
            this.cmbBxTag5To.FormattingEnabled = true;
            this.cmbBxTag5To.Location = new System.Drawing.Point(97, 182);
            this.cmbBxTag5To.Name = "cmbBxTag5To";
            this.cmbBxTag5To.Size = new System.Drawing.Size(200, 23);
            this.cmbBxTag5To.TabIndex = 22;
            // 
            // chkBxTag5To
            // 
            this.chkBxTag5To.AutoSize = true;
            this.chkBxTag5To.Location = new System.Drawing.Point(6, 182);
            this.chkBxTag5To.Name = "chkBxTag5To";
            this.chkBxTag5To.Size = new System.Drawing.Size(54, 19);
            this.chkBxTag5To.TabIndex = 21;
            this.chkBxTag5To.Text = "Tag 5";
            this.chkBxTag5To.UseVisualStyleBackColor = true;
            this.chkBxTag5To.CheckedChanged += new System.EventHandler(this.chkBxTag5To_CheckedChanged);
            // 
            // cmbBxTag4To
            // 
            this.cmbBxTag4To.FormattingEnabled = true;
            this.cmbBxTag4To.Location = new System.Drawing.Point(97, 155);
            this.cmbBxTag4To.Name = "cmbBxTag4To";
            this.cmbBxTag4To.Size = new System.Drawing.Size(200, 23);
            this.cmbBxTag4To.TabIndex = 20;
            // 
            // chkBxTag4To
            // 
            this.chkBxTag4To.AutoSize = true;
            this.chkBxTag4To.Location = new System.Drawing.Point(6, 155);
            this.chkBxTag4To.Name = "chkBxTag4To";
            this.chkBxTag4To.Size = new System.Drawing.Size(54, 19);
            this.chkBxTag4To.TabIndex = 19;
            this.chkBxTag4To.Text = "Tag 4";
            this.chkBxTag4To.UseVisualStyleBackColor = true;
            this.chkBxTag4To.CheckedChanged += new System.EventHandler(this.chkBxTag4To_CheckedChanged);
            // 
            // cmbBxTag3To
            // 
            this.cmbBxTag3To.FormattingEnabled = true;
            this.cmbBxTag3To.Location = new System.Drawing.Point(97, 128);
            this.cmbBxTag3To.Name = "cmbBxTag3To";
            this.cmbBxTag3To.Size = new System.Drawing.Size(200, 23);
            this.cmbBxTag3To.TabIndex = 18;
            // 
            // chkBxTag3To
            // 
            this.chkBxTag3To.AutoSize = true;
            this.chkBxTag3To.Location = new System.Drawing.Point(6, 128);
            this.chkBxTag3To.Name = "chkBxTag3To";
            this.chkBxTag3To.Size = new System.Drawing.Size(54, 19);
            this.chkBxTag3To.TabIndex = 17;
            this.chkBxTag3To.Text = "Tag 3";
            this.chkBxTag3To.UseVisualStyleBackColor = true;
            this.chkBxTag3To.CheckedChanged += new System.EventHandler(this.chkBxTag3To_CheckedChanged);
            // 
            // cmbBxTag2To
            // 
            this.cmbBxTag2To.FormattingEnabled = true;
            this.cmbBxTag2To.Location = new System.Drawing.Point(97, 100);
            this.cmbBxTag2To.Name = "cmbBxTag2To";
            this.cmbBxTag2To.Size = new System.Drawing.Size(200, 23);
            this.cmbBxTag2To.TabIndex = 16;
            // 
            // cmbBxTag1To
            // 
            this.cmbBxTag1To.FormattingEnabled = true;
            this.cmbBxTag1To.Location = new System.Drawing.Point(97, 73);
            this.cmbBxTag1To.Name = "cmbBxTag1To";
            this.cmbBxTag1To.Size = new System.Drawing.Size(200, 23);
            this.cmbBxTag1To.TabIndex = 15;
            // 
            // cmbBxCatalogCodeTo
            // 
            this.cmbBxCatalogCodeTo.FormattingEnabled = true;
            this.cmbBxCatalogCodeTo.Location = new System.Drawing.Point(97, 45);
            this.cmbBxCatalogCodeTo.Name = "cmbBxCatalogCodeTo";
            this.cmbBxCatalogCodeTo.Size = new System.Drawing.Size(200, 23);
            this.cmbBxCatalogCodeTo.TabIndex = 14;
            // 
            // chkBxTag2To
            // 
            this.chkBxTag2To.AutoSize = true;
            this.chkBxTag2To.Location = new System.Drawing.Point(6, 100);
            this.chkBxTag2To.Name = "chkBxTag2To";
            this.chkBxTag2To.Size = new System.Drawing.Size(54, 19);
            this.chkBxTag2To.TabIndex = 13;
            this.chkBxTag2To.Text = "Tag 2";
            this.chkBxTag2To.UseVisualStyleBackColor = true;
            this.chkBxTag2To.CheckedChanged += new System.EventHandler(this.chkBxTag2To_CheckedChanged);
            // 
            // chkBxTag1To
            // 
            this.chkBxTag1To.AutoSize = true;
            this.chkBxTag1To.Location = new System.Drawing.Point(6, 73);
            this.chkBxTag1To.Name = "chkBxTag1To";
            this.chkBxTag1To.Size = new System.Drawing.Size(54, 19);
            this.chkBxTag1To.TabIndex = 11;
            this.chkBxTag1To.Text = "Tag 1";
            this.chkBxTag1To.UseVisualStyleBackColor = true;
            this.chkBxTag1To.CheckedChanged += new System.EventHandler(this.chkBxTag1To_CheckedChanged);
            // 
            // chkBxCatalogCodeTo
            // 
            this.chkBxCatalogCodeTo.AutoSize = true;
            this.chkBxCatalogCodeTo.Location = new System.Drawing.Point(6, 47);
            this.chkBxCatalogCodeTo.Name = "chkBxCatalogCodeTo";
            this.chkBxCatalogCodeTo.Size = new System.Drawing.Size(98, 19);
            this.chkBxCatalogCodeTo.TabIndex = 10;
            this.chkBxCatalogCodeTo.Text = "Catalog Code";
            this.chkBxCatalogCodeTo.UseVisualStyleBackColor = true;
            this.chkBxCatalogCodeTo.CheckedChanged += new System.EventHandler(this.chkBxCatalogCodeTo_CheckedChanged);
            // 
            // chkBxPartNumberTo
            // 
            this.chkBxPartNumberTo.AutoSize = true;
            this.chkBxPartNumberTo.Location = new System.Drawing.Point(6, 21);
            this.chkBxPartNumberTo.Name = "chkBxPartNumberTo";
            this.chkBxPartNumberTo.Size = new System.Drawing.Size(94, 19);
            this.chkBxPartNumberTo.TabIndex = 9;
            this.chkBxPartNumberTo.Text = "Part Number";
            this.chkBxPartNumberTo.UseVisualStyleBackColor = true;
            this.chkBxPartNumberTo.CheckedChanged += new System.EventHandler(this.chkBxPartNumberTo_CheckedChanged);
            // 
            // txtbxPartNumberTo
            // 
            this.txtbxPartNumberTo.BackColor = System.Drawing.SystemColors.Window;
            this.txtbxPartNumberTo.Enabled = false;
            this.txtbxPartNumberTo.Location = new System.Drawing.Point(97, 19);
            this.txtbxPartNumberTo.Name = "txtbxPartNumberTo";
            this.txtbxPartNumberTo.Size = new System.Drawing.Size(169, 23);
            this.txtbxPartNumberTo.TabIndex = 3;
            // 
            // optionCopyForm
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(622, 338);
            this.Controls.Add(this.grpBxSelectTo);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpBxSelectFrom);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(638, 377);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(638, 377);
            this.Name = "optionCopyForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.optionCopyForm_FormClosing);
            this.Load += new System.EventHandler(this.optionCopyForm_Load);
            this.grpBxSelectFrom.ResumeLayout(false);
            this.grpBxSelectFrom.PerformLayout();
            this.grpBxSelectTo.ResumeLayout(false);
            this.grpBxSelectTo.PerformLayout();
            this.grpBxApply.ResumeLayout(false);
            this.grpBxApply.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtbxPartNumberFrom;
        private System.Windows.Forms.Label lblPartNumberFrom;
        private System.Windows.Forms.GroupBox grpBxSelectFrom;
        private System.Windows.Forms.Label lblCatalogCodeFrom;
        private System.Windows.Forms.TextBox txtBxCatalogCodeFrom;
        private System.Windows.Forms.Button btnViewAllPartDetails;
        private System.Windows.Forms.Button btnViewOptionDetails;
        private System.Windows.Forms.Label lblOptionCodes;
        private System.Windows.Forms.TextBox txtBxOptionCodesFrom;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpBxSelectTo;
        private System.Windows.Forms.TextBox txtbxPartNumberTo;
        private System.Windows.Forms.CheckBox chkBxTag2To;
        private System.Windows.Forms.CheckBox chkBxTag1To;
        private System.Windows.Forms.CheckBox chkBxCatalogCodeTo;
        private System.Windows.Forms.CheckBox chkBxPartNumberTo;
        private System.Windows.Forms.ComboBox cmbBxTag5To;
        private System.Windows.Forms.CheckBox chkBxTag5To;
        private System.Windows.Forms.ComboBox cmbBxTag4To;
        private System.Windows.Forms.CheckBox chkBxTag4To;
        private System.Windows.Forms.ComboBox cmbBxTag3To;
        private System.Windows.Forms.CheckBox chkBxTag3To;
        private System.Windows.Forms.ComboBox cmbBxTag2To;
        private System.Windows.Forms.ComboBox cmbBxTag1To;
        private System.Windows.Forms.ComboBox cmbBxCatalogCodeTo;
        private System.Windows.Forms.Button btnPartNumber;
        private System.Windows.Forms.GroupBox grpBxApply;
        private System.Windows.Forms.TextBox txtbxWildcards;
        private System.Windows.Forms.RadioButton rdBtnEntireDrawing;
        private System.Windows.Forms.TextBox txtbxSelectedParts;
        private System.Windows.Forms.Button btnSelectPart;
        private System.Windows.Forms.RadioButton rdBtnSelectedParts;
    }
}
