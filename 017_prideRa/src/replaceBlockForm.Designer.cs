namespace prideRa
{
    partial class replaceBlockForm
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

        private void InitializeComponent()
        {
            this.lblSelectedEnterpriseValue = new System.Windows.Forms.Label();
            this.lblSelectedDescriptionValue = new System.Windows.Forms.Label();
            this.lblSelectedEnterprise = new System.Windows.Forms.Label();
            this.lblSelectedDescription = new System.Windows.Forms.Label();
            this.lblSelectedcatalogName = new System.Windows.Forms.Label();
            this.lblSelectedcatalogNameValue = new System.Windows.Forms.Label();
            this.lblSelectedPartNumber = new System.Windows.Forms.Label();
            this.btnApplyAll = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.pctBxSelectedPreview = new System.Windows.Forms.PictureBox();
            this.txtbxStep1 = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.grpBxToBeReplaced = new System.Windows.Forms.GroupBox();
            this.lblBlockNameWithOutAttr = new System.Windows.Forms.Label();
            this.lblBlockName = new System.Windows.Forms.Label();
            this.txtbxSelectedPartNumberValue = new System.Windows.Forms.TextBox();
            this.lblSelectedPartNumberValue = new System.Windows.Forms.Label();
            this.grpBxReplaceWith = new System.Windows.Forms.GroupBox();
            this.grpBxSelectedReplaceWith = new System.Windows.Forms.GroupBox();
            this.tbCntrl = new System.Windows.Forms.TabControl();
            this.tabCatalogReader = new System.Windows.Forms.TabPage();
            this.btnSetEnterprise = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.rdBtnCREnter = new System.Windows.Forms.RadioButton();
            this.rdBtnCR = new System.Windows.Forms.RadioButton();
            this.cmboxPartNumber = new System.Windows.Forms.ComboBox();
            this.btnCatalogReader = new System.Windows.Forms.Button();
            this.tabFromThisDwg = new System.Windows.Forms.TabPage();
            this.lblSelectionOptions = new System.Windows.Forms.Label();
            this.pnlThis = new System.Windows.Forms.Panel();
            this.lblThisBlockName = new System.Windows.Forms.Label();
            this.txtbxStep2 = new System.Windows.Forms.TextBox();
            this.rdBtnThisBlockList = new System.Windows.Forms.RadioButton();
            this.btnThisSelect = new System.Windows.Forms.Button();
            this.rdBtnThisSelect = new System.Windows.Forms.RadioButton();
            this.lstbxThis = new System.Windows.Forms.ListBox();
            this.pctBxReplaceWithPreview = new System.Windows.Forms.PictureBox();
            this.lblReplaceWithPartNumberValue = new System.Windows.Forms.Label();
            this.lblReplaceWithPartNumber = new System.Windows.Forms.Label();
            this.lblReplaceWithEnterprise = new System.Windows.Forms.Label();
            this.lblReplaceWithDescriptionValue = new System.Windows.Forms.Label();
            this.lblReplaceWithCatalogNameValue = new System.Windows.Forms.Label();
            this.lblReplaceWithDescription = new System.Windows.Forms.Label();
            this.lblReplaceWithcatalogName = new System.Windows.Forms.Label();
            this.lblReplaceWithEnterpriseValue = new System.Windows.Forms.Label();
            this.btnApplySelected = new System.Windows.Forms.Button();
            this.btnReplaceBlocks = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctBxSelectedPreview)).BeginInit();
            this.grpBxToBeReplaced.SuspendLayout();
            this.grpBxReplaceWith.SuspendLayout();
            this.grpBxSelectedReplaceWith.SuspendLayout();
            this.tbCntrl.SuspendLayout();
            this.tabCatalogReader.SuspendLayout();
            this.tabFromThisDwg.SuspendLayout();
            this.pnlThis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBxReplaceWithPreview)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectedEnterpriseValue
            // 
            this.lblSelectedEnterpriseValue.AutoSize = true;
            this.lblSelectedEnterpriseValue.Location = new System.Drawing.Point(197, 19);
            this.lblSelectedEnterpriseValue.Name = "lblSelectedEnterpriseValue";
            this.lblSelectedEnterpriseValue.Size = new System.Drawing.Size(33, 13);
            this.lblSelectedEnterpriseValue.TabIndex = 22;
            this.lblSelectedEnterpriseValue.Text = "value";
            // 
            // lblSelectedDescriptionValue
            // 
            this.lblSelectedDescriptionValue.AutoSize = true;
            this.lblSelectedDescriptionValue.Location = new System.Drawing.Point(197, 35);
            this.lblSelectedDescriptionValue.Name = "lblSelectedDescriptionValue";
            this.lblSelectedDescriptionValue.Size = new System.Drawing.Size(33, 13);
            this.lblSelectedDescriptionValue.TabIndex = 23;
            this.lblSelectedDescriptionValue.Text = "value";
            // 
            // lblSelectedEnterprise
            // 
            this.lblSelectedEnterprise.AutoSize = true;
            this.lblSelectedEnterprise.Location = new System.Drawing.Point(118, 19);
            this.lblSelectedEnterprise.Name = "lblSelectedEnterprise";
            this.lblSelectedEnterprise.Size = new System.Drawing.Size(57, 13);
            this.lblSelectedEnterprise.TabIndex = 19;
            this.lblSelectedEnterprise.Text = "Enterprise:";
            // 
            // lblSelectedDescription
            // 
            this.lblSelectedDescription.AutoSize = true;
            this.lblSelectedDescription.Location = new System.Drawing.Point(118, 35);
            this.lblSelectedDescription.Name = "lblSelectedDescription";
            this.lblSelectedDescription.Size = new System.Drawing.Size(63, 13);
            this.lblSelectedDescription.TabIndex = 21;
            this.lblSelectedDescription.Text = "Description:";
            // 
            // lblSelectedcatalogName
            // 
            this.lblSelectedcatalogName.AutoSize = true;
            this.lblSelectedcatalogName.Location = new System.Drawing.Point(118, 51);
            this.lblSelectedcatalogName.Name = "lblSelectedcatalogName";
            this.lblSelectedcatalogName.Size = new System.Drawing.Size(70, 13);
            this.lblSelectedcatalogName.TabIndex = 20;
            this.lblSelectedcatalogName.Text = "Product Line:";
            // 
            // lblSelectedcatalogNameValue
            // 
            this.lblSelectedcatalogNameValue.AutoSize = true;
            this.lblSelectedcatalogNameValue.Location = new System.Drawing.Point(197, 51);
            this.lblSelectedcatalogNameValue.Name = "lblSelectedcatalogNameValue";
            this.lblSelectedcatalogNameValue.Size = new System.Drawing.Size(33, 13);
            this.lblSelectedcatalogNameValue.TabIndex = 24;
            this.lblSelectedcatalogNameValue.Text = "value";
            // 
            // lblSelectedPartNumber
            // 
            this.lblSelectedPartNumber.AutoSize = true;
            this.lblSelectedPartNumber.Location = new System.Drawing.Point(118, 67);
            this.lblSelectedPartNumber.Name = "lblSelectedPartNumber";
            this.lblSelectedPartNumber.Size = new System.Drawing.Size(69, 13);
            this.lblSelectedPartNumber.TabIndex = 25;
            this.lblSelectedPartNumber.Text = "Part Number:";
            // 
            // btnApplyAll
            // 
            this.btnApplyAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyAll.Enabled = false;
            this.btnApplyAll.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApplyAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApplyAll.Location = new System.Drawing.Point(245, 576);
            this.btnApplyAll.Margin = new System.Windows.Forms.Padding(0);
            this.btnApplyAll.Name = "btnApplyAll";
            this.btnApplyAll.Size = new System.Drawing.Size(96, 40);
            this.btnApplyAll.TabIndex = 37;
            this.btnApplyAll.Text = "Apply to All";
            this.btnApplyAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApplyAll.UseVisualStyleBackColor = true;
            this.btnApplyAll.Click += new System.EventHandler(this.btnApplyAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(3, 576);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 36;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Image = global::prideRa.Properties.Resources.selectEntities;
            this.btnSelect.Location = new System.Drawing.Point(6, 19);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(32, 32);
            this.btnSelect.TabIndex = 8;
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // pctBxSelectedPreview
            // 
            this.pctBxSelectedPreview.Location = new System.Drawing.Point(44, 19);
            this.pctBxSelectedPreview.Name = "pctBxSelectedPreview";
            this.pctBxSelectedPreview.Size = new System.Drawing.Size(68, 59);
            this.pctBxSelectedPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pctBxSelectedPreview.TabIndex = 38;
            this.pctBxSelectedPreview.TabStop = false;
            // 
            // txtbxStep1
            // 
            this.txtbxStep1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtbxStep1.BackColor = System.Drawing.SystemColors.Control;
            this.txtbxStep1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxStep1.Location = new System.Drawing.Point(43, 22);
            this.txtbxStep1.Multiline = true;
            this.txtbxStep1.Name = "txtbxStep1";
            this.txtbxStep1.Size = new System.Drawing.Size(286, 29);
            this.txtbxStep1.TabIndex = 54;
            this.txtbxStep1.Text = "Step 1";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Title = "Select Dwg File";
            // 
            // grpBxToBeReplaced
            // 
            this.grpBxToBeReplaced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxToBeReplaced.Controls.Add(this.lblBlockNameWithOutAttr);
            this.grpBxToBeReplaced.Controls.Add(this.lblBlockName);
            this.grpBxToBeReplaced.Controls.Add(this.txtbxSelectedPartNumberValue);
            this.grpBxToBeReplaced.Controls.Add(this.txtbxStep1);
            this.grpBxToBeReplaced.Controls.Add(this.btnSelect);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedPartNumberValue);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedcatalogName);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedPartNumber);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedDescription);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedcatalogNameValue);
            this.grpBxToBeReplaced.Controls.Add(this.pctBxSelectedPreview);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedEnterpriseValue);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedEnterprise);
            this.grpBxToBeReplaced.Controls.Add(this.lblSelectedDescriptionValue);
            this.grpBxToBeReplaced.Location = new System.Drawing.Point(3, 3);
            this.grpBxToBeReplaced.Name = "grpBxToBeReplaced";
            this.grpBxToBeReplaced.Size = new System.Drawing.Size(338, 92);
            this.grpBxToBeReplaced.TabIndex = 54;
            this.grpBxToBeReplaced.TabStop = false;
            this.grpBxToBeReplaced.Text = "One to One";
            // 
            // lblBlockNameWithOutAttr
            // 
            this.lblBlockNameWithOutAttr.AutoSize = true;
            this.lblBlockNameWithOutAttr.Location = new System.Drawing.Point(220, 69);
            this.lblBlockNameWithOutAttr.Name = "lblBlockNameWithOutAttr";
            this.lblBlockNameWithOutAttr.Size = new System.Drawing.Size(0, 13);
            this.lblBlockNameWithOutAttr.TabIndex = 59;
            // 
            // lblBlockName
            // 
            this.lblBlockName.AutoSize = true;
            this.lblBlockName.Location = new System.Drawing.Point(146, 69);
            this.lblBlockName.Name = "lblBlockName";
            this.lblBlockName.Size = new System.Drawing.Size(68, 13);
            this.lblBlockName.TabIndex = 58;
            this.lblBlockName.Text = "Block Name:";
            // 
            // txtbxSelectedPartNumberValue
            // 
            this.txtbxSelectedPartNumberValue.Location = new System.Drawing.Point(200, 66);
            this.txtbxSelectedPartNumberValue.Name = "txtbxSelectedPartNumberValue";
            this.txtbxSelectedPartNumberValue.Size = new System.Drawing.Size(132, 20);
            this.txtbxSelectedPartNumberValue.TabIndex = 56;
            // 
            // lblSelectedPartNumberValue
            // 
            this.lblSelectedPartNumberValue.AutoSize = true;
            this.lblSelectedPartNumberValue.Location = new System.Drawing.Point(197, 67);
            this.lblSelectedPartNumberValue.Name = "lblSelectedPartNumberValue";
            this.lblSelectedPartNumberValue.Size = new System.Drawing.Size(33, 13);
            this.lblSelectedPartNumberValue.TabIndex = 26;
            this.lblSelectedPartNumberValue.Text = "value";
            this.lblSelectedPartNumberValue.Visible = false;
            // 
            // grpBxReplaceWith
            // 
            this.grpBxReplaceWith.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxReplaceWith.Controls.Add(this.grpBxSelectedReplaceWith);
            this.grpBxReplaceWith.Controls.Add(this.pctBxReplaceWithPreview);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithPartNumberValue);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithPartNumber);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithEnterprise);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithDescriptionValue);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithCatalogNameValue);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithDescription);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithcatalogName);
            this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithEnterpriseValue);
            this.grpBxReplaceWith.Location = new System.Drawing.Point(3, 199);
            this.grpBxReplaceWith.Name = "grpBxReplaceWith";
            this.grpBxReplaceWith.Size = new System.Drawing.Size(338, 371);
            this.grpBxReplaceWith.TabIndex = 55;
            this.grpBxReplaceWith.TabStop = false;
            this.grpBxReplaceWith.Text = "Block to replace with";
            // 
            // grpBxSelectedReplaceWith
            // 
            this.grpBxSelectedReplaceWith.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxSelectedReplaceWith.Controls.Add(this.tbCntrl);
            this.grpBxSelectedReplaceWith.Location = new System.Drawing.Point(9, 15);
            this.grpBxSelectedReplaceWith.Name = "grpBxSelectedReplaceWith";
            this.grpBxSelectedReplaceWith.Size = new System.Drawing.Size(320, 280);
            this.grpBxSelectedReplaceWith.TabIndex = 70;
            this.grpBxSelectedReplaceWith.TabStop = false;
            this.grpBxSelectedReplaceWith.Text = "Select From";
            // 
            // tbCntrl
            // 
            this.tbCntrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCntrl.Controls.Add(this.tabCatalogReader);
            this.tbCntrl.Controls.Add(this.tabFromThisDwg);
            this.tbCntrl.Enabled = false;
            this.tbCntrl.Location = new System.Drawing.Point(6, 15);
            this.tbCntrl.Name = "tbCntrl";
            this.tbCntrl.SelectedIndex = 0;
            this.tbCntrl.Size = new System.Drawing.Size(308, 259);
            this.tbCntrl.TabIndex = 70;
            this.tbCntrl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tbCntrl_Selected);
            // 
            // tabCatalogReader
            // 
            this.tabCatalogReader.Controls.Add(this.btnSetEnterprise);
            this.tabCatalogReader.Controls.Add(this.btnSearch);
            this.tabCatalogReader.Controls.Add(this.rdBtnCREnter);
            this.tabCatalogReader.Controls.Add(this.rdBtnCR);
            this.tabCatalogReader.Controls.Add(this.cmboxPartNumber);
            this.tabCatalogReader.Controls.Add(this.btnCatalogReader);
            this.tabCatalogReader.Location = new System.Drawing.Point(4, 22);
            this.tabCatalogReader.Name = "tabCatalogReader";
            this.tabCatalogReader.Padding = new System.Windows.Forms.Padding(3);
            this.tabCatalogReader.Size = new System.Drawing.Size(300, 233);
            this.tabCatalogReader.TabIndex = 2;
            this.tabCatalogReader.Text = "Catalog Reader";
            this.tabCatalogReader.UseVisualStyleBackColor = true;
            // 
            // btnSetEnterprise
            // 
            this.btnSetEnterprise.BackColor = System.Drawing.SystemColors.HighlightText;
            this.btnSetEnterprise.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this.btnSetEnterprise.FlatAppearance.BorderSize = 0;
            this.btnSetEnterprise.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Menu;
            this.btnSetEnterprise.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Menu;
            this.btnSetEnterprise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetEnterprise.Location = new System.Drawing.Point(284, 37);
            this.btnSetEnterprise.Name = "btnSetEnterprise";
            this.btnSetEnterprise.Size = new System.Drawing.Size(10, 23);
            this.btnSetEnterprise.TabIndex = 57;
            this.btnSetEnterprise.TabStop = false;
            this.btnSetEnterprise.UseVisualStyleBackColor = false;
            this.btnSetEnterprise.Click += new System.EventHandler(this.btnSetEnterprise_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(235, 50);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(53, 24);
            this.btnSearch.TabIndex = 76;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // rdBtnCREnter
            // 
            this.rdBtnCREnter.AutoSize = true;
            this.rdBtnCREnter.Location = new System.Drawing.Point(6, 53);
            this.rdBtnCREnter.Name = "rdBtnCREnter";
            this.rdBtnCREnter.Size = new System.Drawing.Size(14, 13);
            this.rdBtnCREnter.TabIndex = 75;
            this.rdBtnCREnter.TabStop = true;
            this.rdBtnCREnter.UseVisualStyleBackColor = true;
            this.rdBtnCREnter.CheckedChanged += new System.EventHandler(this.rdBtnCREnter_CheckedChanged);
            // 
            // rdBtnCR
            // 
            this.rdBtnCR.AutoSize = true;
            this.rdBtnCR.Location = new System.Drawing.Point(6, 22);
            this.rdBtnCR.Name = "rdBtnCR";
            this.rdBtnCR.Size = new System.Drawing.Size(14, 13);
            this.rdBtnCR.TabIndex = 74;
            this.rdBtnCR.TabStop = true;
            this.rdBtnCR.UseVisualStyleBackColor = true;
            this.rdBtnCR.CheckedChanged += new System.EventHandler(this.rdBtnCR_CheckedChanged);
            // 
            // cmboxPartNumber
            // 
            this.cmboxPartNumber.FormattingEnabled = true;
            this.cmboxPartNumber.Location = new System.Drawing.Point(23, 50);
            this.cmboxPartNumber.Name = "cmboxPartNumber";
            this.cmboxPartNumber.Size = new System.Drawing.Size(206, 21);
            this.cmboxPartNumber.TabIndex = 73;
            // 
            // btnCatalogReader
            // 
            this.btnCatalogReader.Location = new System.Drawing.Point(24, 16);
            this.btnCatalogReader.Name = "btnCatalogReader";
            this.btnCatalogReader.Size = new System.Drawing.Size(205, 24);
            this.btnCatalogReader.TabIndex = 72;
            this.btnCatalogReader.Text = "Catalog Reader";
            this.btnCatalogReader.UseVisualStyleBackColor = true;
            this.btnCatalogReader.Click += new System.EventHandler(this.btnCatalogReader_Click);
            // 
            // tabFromThisDwg
            // 
            this.tabFromThisDwg.Controls.Add(this.lblSelectionOptions);
            this.tabFromThisDwg.Controls.Add(this.pnlThis);
            this.tabFromThisDwg.Location = new System.Drawing.Point(4, 22);
            this.tabFromThisDwg.Name = "tabFromThisDwg";
            this.tabFromThisDwg.Padding = new System.Windows.Forms.Padding(3);
            this.tabFromThisDwg.Size = new System.Drawing.Size(300, 233);
            this.tabFromThisDwg.TabIndex = 0;
            this.tabFromThisDwg.Text = "This Drawing";
            this.tabFromThisDwg.UseVisualStyleBackColor = true;
            // 
            // lblSelectionOptions
            // 
            this.lblSelectionOptions.AutoSize = true;
            this.lblSelectionOptions.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectionOptions.Location = new System.Drawing.Point(10, 4);
            this.lblSelectionOptions.Name = "lblSelectionOptions";
            this.lblSelectionOptions.Size = new System.Drawing.Size(129, 13);
            this.lblSelectionOptions.TabIndex = 49;
            this.lblSelectionOptions.Text = "Select block from drawing";
            // 
            // pnlThis
            // 
            this.pnlThis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlThis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlThis.Controls.Add(this.lblThisBlockName);
            this.pnlThis.Controls.Add(this.txtbxStep2);
            this.pnlThis.Controls.Add(this.rdBtnThisBlockList);
            this.pnlThis.Controls.Add(this.btnThisSelect);
            this.pnlThis.Controls.Add(this.rdBtnThisSelect);
            this.pnlThis.Controls.Add(this.lstbxThis);
            this.pnlThis.Location = new System.Drawing.Point(6, 11);
            this.pnlThis.Name = "pnlThis";
            this.pnlThis.Size = new System.Drawing.Size(287, 217);
            this.pnlThis.TabIndex = 49;
            // 
            // lblThisBlockName
            // 
            this.lblThisBlockName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lblThisBlockName.AutoSize = true;
            this.lblThisBlockName.Location = new System.Drawing.Point(59, 18);
            this.lblThisBlockName.Name = "lblThisBlockName";
            this.lblThisBlockName.Size = new System.Drawing.Size(68, 13);
            this.lblThisBlockName.TabIndex = 61;
            this.lblThisBlockName.Text = "Block Name:";
            // 
            // txtbxStep2
            // 
            this.txtbxStep2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtbxStep2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtbxStep2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxStep2.Location = new System.Drawing.Point(59, 10);
            this.txtbxStep2.Multiline = true;
            this.txtbxStep2.Name = "txtbxStep2";
            this.txtbxStep2.Size = new System.Drawing.Size(223, 59);
            this.txtbxStep2.TabIndex = 55;
            this.txtbxStep2.Text = "Step 2";
            // 
            // rdBtnThisBlockList
            // 
            this.rdBtnThisBlockList.AutoSize = true;
            this.rdBtnThisBlockList.Location = new System.Drawing.Point(3, 86);
            this.rdBtnThisBlockList.Name = "rdBtnThisBlockList";
            this.rdBtnThisBlockList.Size = new System.Drawing.Size(14, 13);
            this.rdBtnThisBlockList.TabIndex = 48;
            this.rdBtnThisBlockList.TabStop = true;
            this.rdBtnThisBlockList.UseVisualStyleBackColor = true;
            this.rdBtnThisBlockList.CheckedChanged += new System.EventHandler(this.rdBtnThisBlockList_CheckedChanged);
            // 
            // btnThisSelect
            // 
            this.btnThisSelect.Image = global::prideRa.Properties.Resources.selectEntities;
            this.btnThisSelect.Location = new System.Drawing.Point(21, 10);
            this.btnThisSelect.Name = "btnThisSelect";
            this.btnThisSelect.Size = new System.Drawing.Size(32, 32);
            this.btnThisSelect.TabIndex = 9;
            this.btnThisSelect.UseVisualStyleBackColor = true;
            this.btnThisSelect.Click += new System.EventHandler(this.btnThisSelect_Click);
            // 
            // rdBtnThisSelect
            // 
            this.rdBtnThisSelect.AutoSize = true;
            this.rdBtnThisSelect.Location = new System.Drawing.Point(3, 18);
            this.rdBtnThisSelect.Name = "rdBtnThisSelect";
            this.rdBtnThisSelect.Size = new System.Drawing.Size(14, 13);
            this.rdBtnThisSelect.TabIndex = 47;
            this.rdBtnThisSelect.TabStop = true;
            this.rdBtnThisSelect.UseVisualStyleBackColor = true;
            this.rdBtnThisSelect.CheckedChanged += new System.EventHandler(this.rdBtnThisSelect_CheckedChanged);
            // 
            // lstbxThis
            // 
            this.lstbxThis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lstbxThis.FormattingEnabled = true;
            this.lstbxThis.Location = new System.Drawing.Point(25, 86);
            this.lstbxThis.Name = "lstbxThis";
            this.lstbxThis.Size = new System.Drawing.Size(257, 108);
            this.lstbxThis.TabIndex = 46;
            this.lstbxThis.SelectedIndexChanged += new System.EventHandler(this.lstbxThis_SelectedIndexChanged);
            // 
            // pctBxReplaceWithPreview
            // 
            this.pctBxReplaceWithPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pctBxReplaceWithPreview.Location = new System.Drawing.Point(2, 301);
            this.pctBxReplaceWithPreview.Name = "pctBxReplaceWithPreview";
            this.pctBxReplaceWithPreview.Size = new System.Drawing.Size(68, 59);
            this.pctBxReplaceWithPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pctBxReplaceWithPreview.TabIndex = 68;
            this.pctBxReplaceWithPreview.TabStop = false;
            // 
            // lblReplaceWithPartNumberValue
            // 
            this.lblReplaceWithPartNumberValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithPartNumberValue.AutoSize = true;
            this.lblReplaceWithPartNumberValue.Location = new System.Drawing.Point(155, 347);
            this.lblReplaceWithPartNumberValue.Name = "lblReplaceWithPartNumberValue";
            this.lblReplaceWithPartNumberValue.Size = new System.Drawing.Size(33, 13);
            this.lblReplaceWithPartNumberValue.TabIndex = 67;
            this.lblReplaceWithPartNumberValue.Text = "value";
            // 
            // lblReplaceWithPartNumber
            // 
            this.lblReplaceWithPartNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithPartNumber.AutoSize = true;
            this.lblReplaceWithPartNumber.Location = new System.Drawing.Point(76, 347);
            this.lblReplaceWithPartNumber.Name = "lblReplaceWithPartNumber";
            this.lblReplaceWithPartNumber.Size = new System.Drawing.Size(69, 13);
            this.lblReplaceWithPartNumber.TabIndex = 66;
            this.lblReplaceWithPartNumber.Text = "Part Number:";
            // 
            // lblReplaceWithEnterprise
            // 
            this.lblReplaceWithEnterprise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithEnterprise.AutoSize = true;
            this.lblReplaceWithEnterprise.Location = new System.Drawing.Point(76, 299);
            this.lblReplaceWithEnterprise.Name = "lblReplaceWithEnterprise";
            this.lblReplaceWithEnterprise.Size = new System.Drawing.Size(57, 13);
            this.lblReplaceWithEnterprise.TabIndex = 60;
            this.lblReplaceWithEnterprise.Text = "Enterprise:";
            // 
            // lblReplaceWithDescriptionValue
            // 
            this.lblReplaceWithDescriptionValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithDescriptionValue.AutoSize = true;
            this.lblReplaceWithDescriptionValue.Location = new System.Drawing.Point(155, 315);
            this.lblReplaceWithDescriptionValue.Name = "lblReplaceWithDescriptionValue";
            this.lblReplaceWithDescriptionValue.Size = new System.Drawing.Size(33, 13);
            this.lblReplaceWithDescriptionValue.TabIndex = 64;
            this.lblReplaceWithDescriptionValue.Text = "value";
            // 
            // lblReplaceWithCatalogNameValue
            // 
            this.lblReplaceWithCatalogNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithCatalogNameValue.AutoSize = true;
            this.lblReplaceWithCatalogNameValue.Location = new System.Drawing.Point(155, 331);
            this.lblReplaceWithCatalogNameValue.Name = "lblReplaceWithCatalogNameValue";
            this.lblReplaceWithCatalogNameValue.Size = new System.Drawing.Size(33, 13);
            this.lblReplaceWithCatalogNameValue.TabIndex = 65;
            this.lblReplaceWithCatalogNameValue.Text = "value";
            // 
            // lblReplaceWithDescription
            // 
            this.lblReplaceWithDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithDescription.AutoSize = true;
            this.lblReplaceWithDescription.Location = new System.Drawing.Point(76, 315);
            this.lblReplaceWithDescription.Name = "lblReplaceWithDescription";
            this.lblReplaceWithDescription.Size = new System.Drawing.Size(63, 13);
            this.lblReplaceWithDescription.TabIndex = 62;
            this.lblReplaceWithDescription.Text = "Description:";
            // 
            // lblReplaceWithcatalogName
            // 
            this.lblReplaceWithcatalogName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithcatalogName.AutoSize = true;
            this.lblReplaceWithcatalogName.Location = new System.Drawing.Point(76, 331);
            this.lblReplaceWithcatalogName.Name = "lblReplaceWithcatalogName";
            this.lblReplaceWithcatalogName.Size = new System.Drawing.Size(70, 13);
            this.lblReplaceWithcatalogName.TabIndex = 61;
            this.lblReplaceWithcatalogName.Text = "Product Line:";
            // 
            // lblReplaceWithEnterpriseValue
            // 
            this.lblReplaceWithEnterpriseValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblReplaceWithEnterpriseValue.AutoSize = true;
            this.lblReplaceWithEnterpriseValue.Location = new System.Drawing.Point(155, 299);
            this.lblReplaceWithEnterpriseValue.Name = "lblReplaceWithEnterpriseValue";
            this.lblReplaceWithEnterpriseValue.Size = new System.Drawing.Size(33, 13);
            this.lblReplaceWithEnterpriseValue.TabIndex = 63;
            this.lblReplaceWithEnterpriseValue.Text = "value";
            // 
            // btnApplySelected
            // 
            this.btnApplySelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplySelected.Enabled = false;
            this.btnApplySelected.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApplySelected.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApplySelected.Location = new System.Drawing.Point(143, 576);
            this.btnApplySelected.Margin = new System.Windows.Forms.Padding(0);
            this.btnApplySelected.Name = "btnApplySelected";
            this.btnApplySelected.Size = new System.Drawing.Size(96, 40);
            this.btnApplySelected.TabIndex = 56;
            this.btnApplySelected.Text = "Apply to Selected";
            this.btnApplySelected.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApplySelected.UseVisualStyleBackColor = true;
            this.btnApplySelected.Click += new System.EventHandler(this.btnApplySelected_Click);
            // 
            // btnReplaceBlocks
            // 
            this.btnReplaceBlocks.Image = global::prideRa.Properties.Resources.selectEntities;
            this.btnReplaceBlocks.Location = new System.Drawing.Point(6, 19);
            this.btnReplaceBlocks.Name = "btnReplaceBlocks";
            this.btnReplaceBlocks.Size = new System.Drawing.Size(32, 32);
            this.btnReplaceBlocks.TabIndex = 57;
            this.btnReplaceBlocks.UseVisualStyleBackColor = true;
            this.btnReplaceBlocks.Click += new System.EventHandler(this.btnReplaceBlocks_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.btnReplaceBlocks);
            this.groupBox1.Location = new System.Drawing.Point(3, 95);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(338, 92);
            this.groupBox1.TabIndex = 58;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "One to Many";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(43, 19);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(286, 29);
            this.textBox1.TabIndex = 58;
            this.textBox1.Text = "Replace multiple part numbers with another part number based on a selection set.";
            // 
            // replaceBlockForm
            // 
            this.AcceptButton = this.btnApplyAll;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 619);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnApplySelected);
            this.Controls.Add(this.grpBxReplaceWith);
            this.Controls.Add(this.grpBxToBeReplaced);
            this.Controls.Add(this.btnApplyAll);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 658);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 658);
            this.Name = "replaceBlockForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Replace Block";
            this.Load += new System.EventHandler(this.replaceBlockForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pctBxSelectedPreview)).EndInit();
            this.grpBxToBeReplaced.ResumeLayout(false);
            this.grpBxToBeReplaced.PerformLayout();
            this.grpBxReplaceWith.ResumeLayout(false);
            this.grpBxReplaceWith.PerformLayout();
            this.grpBxSelectedReplaceWith.ResumeLayout(false);
            this.tbCntrl.ResumeLayout(false);
            this.tabCatalogReader.ResumeLayout(false);
            this.tabCatalogReader.PerformLayout();
            this.tabFromThisDwg.ResumeLayout(false);
            this.tabFromThisDwg.PerformLayout();
            this.pnlThis.ResumeLayout(false);
            this.pnlThis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBxReplaceWithPreview)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblSelectedEnterpriseValue;
        private System.Windows.Forms.Label lblSelectedDescriptionValue;
        private System.Windows.Forms.Label lblSelectedEnterprise;
        private System.Windows.Forms.Label lblSelectedDescription;
        private System.Windows.Forms.Label lblSelectedcatalogName;
        private System.Windows.Forms.Label lblSelectedcatalogNameValue;
        private System.Windows.Forms.Label lblSelectedPartNumber;
        private System.Windows.Forms.Button btnApplyAll;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.PictureBox pctBxSelectedPreview;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.TextBox txtbxStep1;
        private System.Windows.Forms.GroupBox grpBxToBeReplaced;
        private System.Windows.Forms.GroupBox grpBxReplaceWith;
        private System.Windows.Forms.PictureBox pctBxReplaceWithPreview;
        private System.Windows.Forms.Label lblReplaceWithPartNumberValue;
        private System.Windows.Forms.Label lblReplaceWithPartNumber;
        private System.Windows.Forms.Label lblReplaceWithEnterprise;
        private System.Windows.Forms.Label lblReplaceWithDescriptionValue;
        private System.Windows.Forms.Label lblReplaceWithCatalogNameValue;
        private System.Windows.Forms.Label lblReplaceWithDescription;
        private System.Windows.Forms.Label lblReplaceWithcatalogName;
        private System.Windows.Forms.Label lblReplaceWithEnterpriseValue;
        private System.Windows.Forms.Button btnApplySelected;
        private System.Windows.Forms.GroupBox grpBxSelectedReplaceWith;
        public System.Windows.Forms.TabControl tbCntrl;
        private System.Windows.Forms.TabPage tabFromThisDwg;
        private System.Windows.Forms.Label lblSelectionOptions;
        private System.Windows.Forms.Panel pnlThis;
        private System.Windows.Forms.Label lblThisBlockName;
        private System.Windows.Forms.TextBox txtbxStep2;
        private System.Windows.Forms.RadioButton rdBtnThisBlockList;
        private System.Windows.Forms.Button btnThisSelect;
        private System.Windows.Forms.RadioButton rdBtnThisSelect;
        private System.Windows.Forms.ListBox lstbxThis;
        private System.Windows.Forms.Button btnCatalogReader;
        private System.Windows.Forms.TabPage tabCatalogReader;
        private System.Windows.Forms.ComboBox cmboxPartNumber;
        private System.Windows.Forms.RadioButton rdBtnCREnter;
        private System.Windows.Forms.RadioButton rdBtnCR;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnSetEnterprise;
        public System.Windows.Forms.TextBox txtbxSelectedPartNumberValue;
        public System.Windows.Forms.Label lblSelectedPartNumberValue;
        private System.Windows.Forms.Button btnReplaceBlocks;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label lblBlockNameWithOutAttr;
        private System.Windows.Forms.Label lblBlockName;
    }
}
