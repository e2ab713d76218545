namespace EnterpriseManagerControl.v8
{
    using PartPreview;

    public partial class PartOptionsForm : Mitavan.Lib.UI.DefaultForm
    {
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartOptionsForm));
            this.backupbutton = new System.Windows.Forms.Button();
            this.nextRecordButton = new System.Windows.Forms.Button();
            this.redoButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.availableoptionGroupBox = new System.Windows.Forms.GroupBox();
            this.textBoxFilter = new System.Windows.Forms.TextBox();
            this.multiStdOptionsLabel = new System.Windows.Forms.Label();
            this.buttonClearFilter = new System.Windows.Forms.Button();
            this.optionCountLabel = new System.Windows.Forms.Label();
            this.availableOptiondataGridView = new OptimizedDataGridView();
            this.Swatch = new System.Windows.Forms.DataGridViewImageColumn();
            this.OptionCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OptionDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ListPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.optionPromptlabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.selectedoptiongroupBox = new System.Windows.Forms.GroupBox();
            this.selectedOptiondataGridView = new OptimizedDataGridView();
            this.SelectedSwatch = new System.Windows.Forms.DataGridViewImageColumn();
            this.SelectedPrompt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectedOptionCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectedOptDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectedOptionPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectedPO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectedSO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripForSelectedOptionsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripModifyOption = new System.Windows.Forms.ToolStripMenuItem();
            this.PriceInformationGroupBox = new System.Windows.Forms.GroupBox();
            this.totalPriceLabel = new System.Windows.Forms.Label();
            this.upchargelabel = new System.Windows.Forms.Label();
            this.basePricelabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.partDescriptionLabel = new System.Windows.Forms.Label();
            this.partNumberLabel = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.skipButton = new System.Windows.Forms.Button();
            this.groupBoxStandardOptions = new System.Windows.Forms.GroupBox();
            this.editStandardOptionsButton = new System.Windows.Forms.Button();
            this.buttonAddSelected = new System.Windows.Forms.Button();
            this.buttonAddAll = new System.Windows.Forms.Button();
            this.changeSingleOptionButton = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.optionsPartPreviewControl = new PartPreviewControl();
            this.swatchPictureBox = new System.Windows.Forms.PictureBox();
            this.swatchLabelName = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAutoOption = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStandardOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelZone = new System.Windows.Forms.ToolStripLabel();
            this.c1SuperTooltip1 = new C1.Win.SuperTooltip.C1SuperTooltip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
            this.availableoptionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.availableOptiondataGridView)).BeginInit();
            this.selectedoptiongroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedOptiondataGridView)).BeginInit();
            this.contextMenuStripForSelectedOptionsGrid.SuspendLayout();
            this.PriceInformationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxStandardOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.swatchPictureBox)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // backupbutton
            // 
            this.backupbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backupbutton.Enabled = false;
            this.backupbutton.Location = new System.Drawing.Point(257, 658);
            this.backupbutton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.backupbutton.Name = "backupbutton";
            this.backupbutton.Size = new System.Drawing.Size(117, 27);
            this.backupbutton.TabIndex = 7;
            this.backupbutton.Text = "Backup";
            this.backupbutton.UseVisualStyleBackColor = true;
            this.backupbutton.Click += new System.EventHandler(this.backupbutton_Click);
            // 
            // nextRecordButton
            // 
            this.nextRecordButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextRecordButton.Location = new System.Drawing.Point(504, 658);
            this.nextRecordButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.nextRecordButton.Name = "nextRecordButton";
            this.nextRecordButton.Size = new System.Drawing.Size(117, 27);
            this.nextRecordButton.TabIndex = 6;
            this.nextRecordButton.Text = "Next Record";
            this.nextRecordButton.UseVisualStyleBackColor = true;
            this.nextRecordButton.Visible = false;
            this.nextRecordButton.Click += new System.EventHandler(this.nextRecordButton_Click);
            // 
            // redoButton
            // 
            this.redoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.redoButton.Location = new System.Drawing.Point(380, 658);
            this.redoButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.redoButton.Name = "redoButton";
            this.redoButton.Size = new System.Drawing.Size(117, 27);
            this.redoButton.TabIndex = 4;
            this.redoButton.Text = "Redo";
            this.redoButton.UseVisualStyleBackColor = true;
            this.redoButton.Click += new System.EventHandler(this.redobutton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.acceptButton.Location = new System.Drawing.Point(624, 658);
            this.acceptButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(117, 27);
            this.acceptButton.TabIndex = 3;
            this.acceptButton.Text = "Accept";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // availableoptionGroupBox
            // 
            this.availableoptionGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.availableoptionGroupBox.Controls.Add(this.textBoxFilter);
            this.availableoptionGroupBox.Controls.Add(this.multiStdOptionsLabel);
            this.availableoptionGroupBox.Controls.Add(this.buttonClearFilter);
            this.availableoptionGroupBox.Controls.Add(this.optionCountLabel);
            this.availableoptionGroupBox.Controls.Add(this.availableOptiondataGridView);
            this.availableoptionGroupBox.Controls.Add(this.optionPromptlabel);
            this.availableoptionGroupBox.Controls.Add(this.label1);
            this.availableoptionGroupBox.Location = new System.Drawing.Point(10, 361);
            this.availableoptionGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.availableoptionGroupBox.Name = "availableoptionGroupBox";
            this.availableoptionGroupBox.Padding = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.availableoptionGroupBox.Size = new System.Drawing.Size(731, 291);
            this.availableoptionGroupBox.TabIndex = 2;
            this.availableoptionGroupBox.TabStop = false;
            this.availableoptionGroupBox.Text = "Available Options";
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFilter.Location = new System.Drawing.Point(568, 34);
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.Size = new System.Drawing.Size(150, 23);
            this.textBoxFilter.TabIndex = 11;
            this.c1ThemeController1.SetTheme(this.textBoxFilter, "(default)");
            // 
            // multiStdOptionsLabel
            // 
            this.multiStdOptionsLabel.AutoSize = true;
            this.multiStdOptionsLabel.BackColor = System.Drawing.Color.Yellow;
            this.multiStdOptionsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.multiStdOptionsLabel.Location = new System.Drawing.Point(435, 13);
            this.multiStdOptionsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.multiStdOptionsLabel.Name = "multiStdOptionsLabel";
            this.multiStdOptionsLabel.Size = new System.Drawing.Size(282, 13);
            this.multiStdOptionsLabel.TabIndex = 9;
            this.multiStdOptionsLabel.Text = "Multiple Standard Options for this part are listed:";
            this.multiStdOptionsLabel.Visible = false;
            // 
            // buttonClearFilter
            // 
            this.buttonClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("buttonClearFilter.Image")));
            this.buttonClearFilter.Location = new System.Drawing.Point(539, 34);
            this.buttonClearFilter.Name = "buttonClearFilter";
            this.buttonClearFilter.Size = new System.Drawing.Size(26, 23);
            this.buttonClearFilter.TabIndex = 10;
            this.c1ThemeController1.SetTheme(this.buttonClearFilter, "(default)");
            this.buttonClearFilter.UseVisualStyleBackColor = true;
            this.buttonClearFilter.Click += new System.EventHandler(this.buttonClearFilter_Click);
            // 
            // optionCountLabel
            // 
            this.optionCountLabel.AutoSize = true;
            this.optionCountLabel.Location = new System.Drawing.Point(518, 42);
            this.optionCountLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.optionCountLabel.Name = "optionCountLabel";
            this.optionCountLabel.Size = new System.Drawing.Size(14, 15);
            this.optionCountLabel.TabIndex = 8;
            this.optionCountLabel.Text = "#";
            this.optionCountLabel.Visible = false;
            // 
            // availableOptiondataGridView
            // 
            this.availableOptiondataGridView.AllowUserToAddRows = false;
            this.availableOptiondataGridView.AllowUserToDeleteRows = false;
            this.availableOptiondataGridView.AllowUserToResizeRows = false;
            this.availableOptiondataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.availableOptiondataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.availableOptiondataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.availableOptiondataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Swatch,
            this.OptionCode,
            this.OptionDescription,
            this.ListPrice,
            this.PO,
            this.SO});
            this.availableOptiondataGridView.Location = new System.Drawing.Point(10, 63);
            this.availableOptiondataGridView.Margin = new System.Windows.Forms.Padding(6);
            this.availableOptiondataGridView.MultiSelect = false;
            this.availableOptiondataGridView.Name = "availableOptiondataGridView";
            this.availableOptiondataGridView.ReadOnly = true;
            this.availableOptiondataGridView.RowHeadersVisible = false;
            this.availableOptiondataGridView.RowHeadersWidth = 62;
            this.availableOptiondataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.availableOptiondataGridView.Size = new System.Drawing.Size(711, 213);
            this.availableOptiondataGridView.TabIndex = 0;
            this.availableOptiondataGridView.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.availableOptiondataGridView_CellMouseMove);
            this.availableOptiondataGridView.Click += new System.EventHandler(this.availableOptiondataGridView_Click);
            this.availableOptiondataGridView.DoubleClick += new System.EventHandler(this.availableOptiondataGridView_DoubleClick);
            this.availableOptiondataGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.availableOptiondataGridView_KeyUp);
            this.availableOptiondataGridView.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.availableOptiondataGridView_PreviewKeyDown);
            // 
            // Swatch
            // 
            this.Swatch.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Swatch.FillWeight = 152.2843F;
            this.Swatch.HeaderText = "";
            this.Swatch.MinimumWidth = 8;
            this.Swatch.Name = "Swatch";
            this.Swatch.ReadOnly = true;
            this.Swatch.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Swatch.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Swatch.Width = 25;
            // 
            // OptionCode
            // 
            this.OptionCode.FillWeight = 89.54314F;
            this.OptionCode.HeaderText = "Option Code";
            this.OptionCode.MinimumWidth = 8;
            this.OptionCode.Name = "OptionCode";
            this.OptionCode.ReadOnly = true;
            // 
            // OptionDescription
            // 
            this.OptionDescription.FillWeight = 89.54314F;
            this.OptionDescription.HeaderText = "Option Description";
            this.OptionDescription.MinimumWidth = 8;
            this.OptionDescription.Name = "OptionDescription";
            this.OptionDescription.ReadOnly = true;
            // 
            // ListPrice
            // 
            this.ListPrice.FillWeight = 89.54314F;
            this.ListPrice.HeaderText = "List Price";
            this.ListPrice.MinimumWidth = 8;
            this.ListPrice.Name = "ListPrice";
            this.ListPrice.ReadOnly = true;
            // 
            // PO
            // 
            this.PO.FillWeight = 89.54314F;
            this.PO.HeaderText = "PO";
            this.PO.MinimumWidth = 8;
            this.PO.Name = "PO";
            this.PO.ReadOnly = true;
            // 
            // SO
            // 
            this.SO.FillWeight = 89.54314F;
            this.SO.HeaderText = "SO";
            this.SO.MinimumWidth = 8;
            this.SO.Name = "SO";
            this.SO.ReadOnly = true;
            // 
            // optionPromptlabel
            // 
            this.optionPromptlabel.AutoSize = true;
            this.optionPromptlabel.BackColor = System.Drawing.Color.Transparent;
            this.optionPromptlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optionPromptlabel.Location = new System.Drawing.Point(113, 39);
            this.optionPromptlabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.optionPromptlabel.Name = "optionPromptlabel";
            this.optionPromptlabel.Size = new System.Drawing.Size(0, 13);
            this.optionPromptlabel.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 37);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Option Prompt:";
            // 
            // selectedoptiongroupBox
            // 
            this.selectedoptiongroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.selectedoptiongroupBox.Controls.Add(this.selectedOptiondataGridView);
            this.selectedoptiongroupBox.Location = new System.Drawing.Point(10, 117);
            this.selectedoptiongroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.selectedoptiongroupBox.Name = "selectedoptiongroupBox";
            this.selectedoptiongroupBox.Padding = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.selectedoptiongroupBox.Size = new System.Drawing.Size(731, 169);
            this.selectedoptiongroupBox.TabIndex = 1;
            this.selectedoptiongroupBox.TabStop = false;
            this.selectedoptiongroupBox.Text = "Selected Options";
            // 
            // selectedOptiondataGridView
            // 
            this.selectedOptiondataGridView.AllowUserToAddRows = false;
            this.selectedOptiondataGridView.AllowUserToDeleteRows = false;
            this.selectedOptiondataGridView.AllowUserToResizeRows = false;
            this.selectedOptiondataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.selectedOptiondataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.selectedOptiondataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectedSwatch,
            this.SelectedPrompt,
            this.SelectedOptionCode,
            this.SelectedOptDescription,
            this.SelectedOptionPrice,
            this.SelectedPO,
            this.SelectedSO});
            this.selectedOptiondataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedOptiondataGridView.Location = new System.Drawing.Point(10, 25);
            this.selectedOptiondataGridView.Margin = new System.Windows.Forms.Padding(6);
            this.selectedOptiondataGridView.Name = "selectedOptiondataGridView";
            this.selectedOptiondataGridView.ReadOnly = true;
            this.selectedOptiondataGridView.RowHeadersVisible = false;
            this.selectedOptiondataGridView.RowHeadersWidth = 62;
            this.selectedOptiondataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.selectedOptiondataGridView.Size = new System.Drawing.Size(711, 135);
            this.selectedOptiondataGridView.TabIndex = 0;
            this.selectedOptiondataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.selectedOptiondataGridView_CellClick);
            this.selectedOptiondataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selectedOptiondataGridView_MouseDown);
            // 
            // SelectedSwatch
            // 
            this.SelectedSwatch.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SelectedSwatch.HeaderText = "";
            this.SelectedSwatch.MinimumWidth = 8;
            this.SelectedSwatch.Name = "SelectedSwatch";
            this.SelectedSwatch.ReadOnly = true;
            this.SelectedSwatch.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SelectedSwatch.Width = 25;
            // 
            // SelectedPrompt
            // 
            this.SelectedPrompt.HeaderText = "Prompt";
            this.SelectedPrompt.MinimumWidth = 8;
            this.SelectedPrompt.Name = "SelectedPrompt";
            this.SelectedPrompt.ReadOnly = true;
            this.SelectedPrompt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelectedOptionCode
            // 
            this.SelectedOptionCode.HeaderText = "Option Code";
            this.SelectedOptionCode.MinimumWidth = 8;
            this.SelectedOptionCode.Name = "SelectedOptionCode";
            this.SelectedOptionCode.ReadOnly = true;
            this.SelectedOptionCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelectedOptDescription
            // 
            this.SelectedOptDescription.HeaderText = "Option Description";
            this.SelectedOptDescription.MinimumWidth = 8;
            this.SelectedOptDescription.Name = "SelectedOptDescription";
            this.SelectedOptDescription.ReadOnly = true;
            this.SelectedOptDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelectedOptionPrice
            // 
            this.SelectedOptionPrice.HeaderText = "List Price";
            this.SelectedOptionPrice.MinimumWidth = 8;
            this.SelectedOptionPrice.Name = "SelectedOptionPrice";
            this.SelectedOptionPrice.ReadOnly = true;
            this.SelectedOptionPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelectedPO
            // 
            this.SelectedPO.HeaderText = "PO";
            this.SelectedPO.MinimumWidth = 8;
            this.SelectedPO.Name = "SelectedPO";
            this.SelectedPO.ReadOnly = true;
            this.SelectedPO.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelectedSO
            // 
            this.SelectedSO.HeaderText = "SO";
            this.SelectedSO.MinimumWidth = 8;
            this.SelectedSO.Name = "SelectedSO";
            this.SelectedSO.ReadOnly = true;
            this.SelectedSO.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStripForSelectedOptionsGrid
            // 
            this.contextMenuStripForSelectedOptionsGrid.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripForSelectedOptionsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripModifyOption});
            this.contextMenuStripForSelectedOptionsGrid.Name = "contextMenuStripForSelectedOptionsGrid";
            this.contextMenuStripForSelectedOptionsGrid.Size = new System.Drawing.Size(200, 26);
            // 
            // toolStripModifyOption
            // 
            this.toolStripModifyOption.Name = "toolStripModifyOption";
            this.toolStripModifyOption.Size = new System.Drawing.Size(199, 22);
            this.toolStripModifyOption.Text = "Modify Selected Option";
            this.toolStripModifyOption.Click += new System.EventHandler(this.toolStripModifyOption_Click);
            // 
            // PriceInformationGroupBox
            // 
            this.PriceInformationGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.PriceInformationGroupBox.Controls.Add(this.totalPriceLabel);
            this.PriceInformationGroupBox.Controls.Add(this.upchargelabel);
            this.PriceInformationGroupBox.Controls.Add(this.basePricelabel);
            this.PriceInformationGroupBox.Controls.Add(this.label5);
            this.PriceInformationGroupBox.Controls.Add(this.label4);
            this.PriceInformationGroupBox.Controls.Add(this.label3);
            this.PriceInformationGroupBox.Controls.Add(this.partDescriptionLabel);
            this.PriceInformationGroupBox.Controls.Add(this.partNumberLabel);
            this.PriceInformationGroupBox.Location = new System.Drawing.Point(10, 12);
            this.PriceInformationGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.PriceInformationGroupBox.Name = "PriceInformationGroupBox";
            this.PriceInformationGroupBox.Padding = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.PriceInformationGroupBox.Size = new System.Drawing.Size(731, 99);
            this.PriceInformationGroupBox.TabIndex = 0;
            this.PriceInformationGroupBox.TabStop = false;
            this.PriceInformationGroupBox.Text = "Price Information";
            // 
            // totalPriceLabel
            // 
            this.totalPriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.totalPriceLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this.totalPriceLabel.Location = new System.Drawing.Point(646, 63);
            this.totalPriceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.totalPriceLabel.Name = "totalPriceLabel";
            this.totalPriceLabel.Size = new System.Drawing.Size(71, 15);
            this.totalPriceLabel.TabIndex = 7;
            this.totalPriceLabel.Text = "0.00";
            this.totalPriceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // upchargelabel
            // 
            this.upchargelabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upchargelabel.Location = new System.Drawing.Point(646, 44);
            this.upchargelabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.upchargelabel.Name = "upchargelabel";
            this.upchargelabel.Size = new System.Drawing.Size(71, 15);
            this.upchargelabel.TabIndex = 6;
            this.upchargelabel.Text = "0.00";
            this.upchargelabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // basePricelabel
            // 
            this.basePricelabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.basePricelabel.Location = new System.Drawing.Point(646, 25);
            this.basePricelabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.basePricelabel.Name = "basePricelabel";
            this.basePricelabel.Size = new System.Drawing.Size(71, 15);
            this.basePricelabel.TabIndex = 5;
            this.basePricelabel.Text = "0.00";
            this.basePricelabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(552, 63);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "Total:";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(552, 43);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 15);
            this.label4.TabIndex = 3;
            this.label4.Text = "Upcharges:";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(552, 25);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "Base Price:";
            // 
            // partDescriptionLabel
            // 
            this.partDescriptionLabel.AutoSize = true;
            this.partDescriptionLabel.CausesValidation = false;
            this.partDescriptionLabel.Location = new System.Drawing.Point(14, 45);
            this.partDescriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.partDescriptionLabel.MaximumSize = new System.Drawing.Size(438, 40);
            this.partDescriptionLabel.Name = "partDescriptionLabel";
            this.partDescriptionLabel.Size = new System.Drawing.Size(67, 15);
            this.partDescriptionLabel.TabIndex = 1;
            this.partDescriptionLabel.Text = "Description";
            // 
            // partNumberLabel
            // 
            this.partNumberLabel.AutoSize = true;
            this.partNumberLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.partNumberLabel.Location = new System.Drawing.Point(14, 25);
            this.partNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.partNumberLabel.Name = "partNumberLabel";
            this.partNumberLabel.Size = new System.Drawing.Size(75, 15);
            this.partNumberLabel.TabIndex = 0;
            this.partNumberLabel.Text = "Part Number";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.skipButton);
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxStandardOptions);
            this.splitContainer1.Panel1.Controls.Add(this.acceptButton);
            this.splitContainer1.Panel1.Controls.Add(this.changeSingleOptionButton);
            this.splitContainer1.Panel1.Controls.Add(this.PriceInformationGroupBox);
            this.splitContainer1.Panel1.Controls.Add(this.backupbutton);
            this.splitContainer1.Panel1.Controls.Add(this.selectedoptiongroupBox);
            this.splitContainer1.Panel1.Controls.Add(this.redoButton);
            this.splitContainer1.Panel1.Controls.Add(this.nextRecordButton);
            this.splitContainer1.Panel1.Controls.Add(this.availableoptionGroupBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1150, 700);
            this.splitContainer1.SplitterDistance = 753;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 8;
            // 
            // skipButton
            // 
            this.skipButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.skipButton.Enabled = false;
            this.skipButton.Location = new System.Drawing.Point(136, 658);
            this.skipButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.skipButton.Name = "skipButton";
            this.skipButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.skipButton.Size = new System.Drawing.Size(117, 27);
            this.skipButton.TabIndex = 10;
            this.skipButton.Text = "Skip";
            this.skipButton.UseVisualStyleBackColor = true;
            this.skipButton.Click += new System.EventHandler(this.skipButton_Click);
            // 
            // groupBoxStandardOptions
            // 
            this.groupBoxStandardOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxStandardOptions.Controls.Add(this.editStandardOptionsButton);
            this.groupBoxStandardOptions.Controls.Add(this.buttonAddSelected);
            this.groupBoxStandardOptions.Controls.Add(this.buttonAddAll);
            this.groupBoxStandardOptions.Location = new System.Drawing.Point(10, 292);
            this.groupBoxStandardOptions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxStandardOptions.Name = "groupBoxStandardOptions";
            this.groupBoxStandardOptions.Padding = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.groupBoxStandardOptions.Size = new System.Drawing.Size(731, 61);
            this.groupBoxStandardOptions.TabIndex = 9;
            this.groupBoxStandardOptions.TabStop = false;
            this.groupBoxStandardOptions.Text = "Standard Options";
            // 
            // editStandardOptionsButton
            // 
            this.editStandardOptionsButton.Location = new System.Drawing.Point(262, 22);
            this.editStandardOptionsButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.editStandardOptionsButton.Name = "editStandardOptionsButton";
            this.editStandardOptionsButton.Size = new System.Drawing.Size(117, 27);
            this.editStandardOptionsButton.TabIndex = 2;
            this.editStandardOptionsButton.Text = "Edit";
            this.editStandardOptionsButton.UseVisualStyleBackColor = true;
            this.editStandardOptionsButton.Click += new System.EventHandler(this.editStandardOptionsButton_Click);
            // 
            // buttonAddSelected
            // 
            this.buttonAddSelected.Location = new System.Drawing.Point(138, 22);
            this.buttonAddSelected.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonAddSelected.Name = "buttonAddSelected";
            this.buttonAddSelected.Size = new System.Drawing.Size(117, 27);
            this.buttonAddSelected.TabIndex = 1;
            this.buttonAddSelected.Text = "Add Selected";
            this.buttonAddSelected.UseVisualStyleBackColor = true;
            this.buttonAddSelected.Click += new System.EventHandler(this.buttonAddSelected_Click);
            // 
            // buttonAddAll
            // 
            this.buttonAddAll.Location = new System.Drawing.Point(14, 22);
            this.buttonAddAll.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonAddAll.Name = "buttonAddAll";
            this.buttonAddAll.Size = new System.Drawing.Size(117, 27);
            this.buttonAddAll.TabIndex = 0;
            this.buttonAddAll.Text = "Add All";
            this.buttonAddAll.UseVisualStyleBackColor = true;
            this.buttonAddAll.Click += new System.EventHandler(this.buttonAddAll_Click);
            // 
            // changeSingleOptionButton
            // 
            this.changeSingleOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.changeSingleOptionButton.Location = new System.Drawing.Point(13, 658);
            this.changeSingleOptionButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.changeSingleOptionButton.Name = "changeSingleOptionButton";
            this.changeSingleOptionButton.Size = new System.Drawing.Size(117, 27);
            this.changeSingleOptionButton.TabIndex = 8;
            this.changeSingleOptionButton.Text = "Change Single";
            this.changeSingleOptionButton.UseVisualStyleBackColor = true;
            this.changeSingleOptionButton.Click += new System.EventHandler(this.changeSingleOptionButton_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.optionsPartPreviewControl);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.swatchPictureBox);
            this.splitContainer2.Panel2.Controls.Add(this.swatchLabelName);
            this.splitContainer2.Size = new System.Drawing.Size(392, 700);
            this.splitContainer2.SplitterDistance = 341;
            this.splitContainer2.SplitterWidth = 6;
            this.splitContainer2.TabIndex = 0;
            // 
            // optionsPartPreviewControl
            // 
            this.optionsPartPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsPartPreviewControl.Location = new System.Drawing.Point(0, 0);
            this.optionsPartPreviewControl.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.optionsPartPreviewControl.Name = "optionsPartPreviewControl";
            this.optionsPartPreviewControl.Size = new System.Drawing.Size(392, 341);
            this.optionsPartPreviewControl.TabIndex = 0;
            // 
            // swatchPictureBox
            // 
            this.swatchPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.swatchPictureBox.Location = new System.Drawing.Point(0, 0);
            this.swatchPictureBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.swatchPictureBox.Name = "swatchPictureBox";
            this.swatchPictureBox.Size = new System.Drawing.Size(392, 353);
            this.swatchPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.swatchPictureBox.TabIndex = 1;
            this.swatchPictureBox.TabStop = false;
            // 
            // swatchLabelName
            // 
            this.swatchLabelName.AutoSize = true;
            this.swatchLabelName.BackColor = System.Drawing.Color.Transparent;
            this.swatchLabelName.Location = new System.Drawing.Point(6, 3);
            this.swatchLabelName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.swatchLabelName.Name = "swatchLabelName";
            this.swatchLabelName.Size = new System.Drawing.Size(108, 15);
            this.swatchLabelName.TabIndex = 0;
            this.swatchLabelName.Text = "Swatch Name Here";
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.DarkGray;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAutoOption,
            this.toolStripSeparator1,
            this.toolStripButtonStandardOptions,
            this.toolStripSeparator2,
            this.toolStripLabelZone});
            this.toolStrip1.Location = new System.Drawing.Point(0, 700);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1150, 25);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolS";
            // 
            // toolStripButtonAutoOption
            // 
            this.toolStripButtonAutoOption.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButtonAutoOption.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAutoOption.Name = "toolStripButtonAutoOption";
            this.toolStripButtonAutoOption.Size = new System.Drawing.Size(77, 22);
            this.toolStripButtonAutoOption.Text = "Auto Option";
            this.toolStripButtonAutoOption.Click += new System.EventHandler(this.toolStripButtonAutoOption_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonStandardOptions
            // 
            this.toolStripButtonStandardOptions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButtonStandardOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStandardOptions.Name = "toolStripButtonStandardOptions";
            this.toolStripButtonStandardOptions.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripButtonStandardOptions.Size = new System.Drawing.Size(113, 22);
            this.toolStripButtonStandardOptions.Text = "Standard Options";
            this.toolStripButtonStandardOptions.Click += new System.EventHandler(this.toolStripButtonStandardOptions_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelZone
            // 
            this.toolStripLabelZone.Name = "toolStripLabelZone";
            this.toolStripLabelZone.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripLabelZone.Size = new System.Drawing.Size(50, 22);
            this.toolStripLabelZone.Text = "Zone: ";
            // 
            // c1SuperTooltip1
            // 
            this.c1SuperTooltip1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.c1SuperTooltip1.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // PartOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1150, 725);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MinimumSize = new System.Drawing.Size(1150, 725);
            this.Name = "PartOptionsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Part Options";
            this.c1ThemeController1.SetTheme(this, "(default)");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PartOptionsForm_FormClosing);
            this.Load += new System.EventHandler(this.PartOptionsForm_Load);
            this.ResizeEnd += new System.EventHandler(this.PartOptionsForm_ResizeEnd);
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
            this.availableoptionGroupBox.ResumeLayout(false);
            this.availableoptionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.availableOptiondataGridView)).EndInit();
            this.selectedoptiongroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectedOptiondataGridView)).EndInit();
            this.contextMenuStripForSelectedOptionsGrid.ResumeLayout(false);
            this.PriceInformationGroupBox.ResumeLayout(false);
            this.PriceInformationGroupBox.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxStandardOptions.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.swatchPictureBox)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
