namespace StandardOptionsLibrary
{
    partial class CriteriaForm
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
            radioButtonAddToGeneral = new System.Windows.Forms.RadioButton();
            radioButtonAddwCriteria = new System.Windows.Forms.RadioButton();
            checkBoxTag1 = new System.Windows.Forms.CheckBox();
            checkBoxTag2 = new System.Windows.Forms.CheckBox();
            checkBoxTag3 = new System.Windows.Forms.CheckBox();
            checkBoxTag4 = new System.Windows.Forms.CheckBox();
            checkBoxTag5 = new System.Windows.Forms.CheckBox();
            checkBoxMfg = new System.Windows.Forms.CheckBox();
            checkBoxCatCode = new System.Windows.Forms.CheckBox();
            checkBoxPartNumber = new System.Windows.Forms.CheckBox();
            Cancel = new System.Windows.Forms.Button();
            Apply = new System.Windows.Forms.Button();
            c1TextBoxMfg = new C1.Win.Input.C1TextBox();
            c1TextBoxCatalogCode = new C1.Win.Input.C1TextBox();
            c1TextBoxPartNumber = new C1.Win.Input.C1TextBox();
            groupBoxCriteriaInformation = new System.Windows.Forms.GroupBox();
            c1TextBoxTag5 = new C1.Win.Input.C1TextBox();
            c1TextBoxTag4 = new C1.Win.Input.C1TextBox();
            c1TextBoxTag3 = new C1.Win.Input.C1TextBox();
            c1TextBoxTag2 = new C1.Win.Input.C1TextBox();
            c1TextBoxTag1 = new C1.Win.Input.C1TextBox();
            c1ThemeController1 = new C1.Win.Themes.C1ThemeController();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxMfg).BeginInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxCatalogCode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxPartNumber).BeginInit();
            groupBoxCriteriaInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)c1ThemeController1).BeginInit();
            SuspendLayout();
            // 
            // radioButtonAddToGeneral
            // 
            radioButtonAddToGeneral.AutoSize = true;
            radioButtonAddToGeneral.Location = new System.Drawing.Point(25, 17);
            radioButtonAddToGeneral.Name = "radioButtonAddToGeneral";
            radioButtonAddToGeneral.Size = new System.Drawing.Size(147, 17);
            radioButtonAddToGeneral.TabIndex = 0;
            radioButtonAddToGeneral.TabStop = true;
            radioButtonAddToGeneral.Text = "Add to General Standards";
            radioButtonAddToGeneral.UseVisualStyleBackColor = true;
            radioButtonAddToGeneral.Click += radioButtonAddToGeneral_Click;
            // 
            // radioButtonAddwCriteria
            // 
            radioButtonAddwCriteria.AutoSize = true;
            radioButtonAddwCriteria.Location = new System.Drawing.Point(25, 46);
            radioButtonAddwCriteria.Name = "radioButtonAddwCriteria";
            radioButtonAddwCriteria.Size = new System.Drawing.Size(101, 17);
            radioButtonAddwCriteria.TabIndex = 1;
            radioButtonAddwCriteria.TabStop = true;
            radioButtonAddwCriteria.Text = "Add with Criteria";
            radioButtonAddwCriteria.UseVisualStyleBackColor = true;
            radioButtonAddwCriteria.Click += radioButtonAddwCriteria_Click;
            // 
            // checkBoxTag1
            // 
            checkBoxTag1.AutoSize = true;
            checkBoxTag1.Location = new System.Drawing.Point(47, 147);
            checkBoxTag1.Name = "checkBoxTag1";
            checkBoxTag1.Size = new System.Drawing.Size(66, 17);
            checkBoxTag1.TabIndex = 2;
            checkBoxTag1.Text = "By Tag1";
            checkBoxTag1.UseVisualStyleBackColor = true;
            checkBoxTag1.CheckedChanged += TagCheckChanged;
            // 
            // checkBoxTag2
            // 
            checkBoxTag2.AutoSize = true;
            checkBoxTag2.Location = new System.Drawing.Point(47, 170);
            checkBoxTag2.Name = "checkBoxTag2";
            checkBoxTag2.Size = new System.Drawing.Size(66, 17);
            checkBoxTag2.TabIndex = 3;
            checkBoxTag2.Text = "By Tag2";
            checkBoxTag2.UseVisualStyleBackColor = true;
            checkBoxTag2.CheckedChanged += TagCheckChanged;
            // 
            // checkBoxTag3
            // 
            checkBoxTag3.AutoSize = true;
            checkBoxTag3.Location = new System.Drawing.Point(47, 193);
            checkBoxTag3.Name = "checkBoxTag3";
            checkBoxTag3.Size = new System.Drawing.Size(69, 17);
            checkBoxTag3.TabIndex = 4;
            checkBoxTag3.Text = "By Tag 3";
            checkBoxTag3.UseVisualStyleBackColor = true;
            checkBoxTag3.CheckedChanged += TagCheckChanged;
            // 
            // checkBoxTag4
            // 
            checkBoxTag4.AutoSize = true;
            checkBoxTag4.Location = new System.Drawing.Point(47, 216);
            checkBoxTag4.Name = "checkBoxTag4";
            checkBoxTag4.Size = new System.Drawing.Size(69, 17);
            checkBoxTag4.TabIndex = 5;
            checkBoxTag4.Text = "By Tag 4";
            checkBoxTag4.UseVisualStyleBackColor = true;
            checkBoxTag4.CheckedChanged += TagCheckChanged;
            // 
            // checkBoxTag5
            // 
            checkBoxTag5.AutoSize = true;
            checkBoxTag5.Location = new System.Drawing.Point(47, 239);
            checkBoxTag5.Name = "checkBoxTag5";
            checkBoxTag5.Size = new System.Drawing.Size(69, 17);
            checkBoxTag5.TabIndex = 6;
            checkBoxTag5.Text = "By Tag 5";
            checkBoxTag5.UseVisualStyleBackColor = true;
            checkBoxTag5.CheckedChanged += TagCheckChanged;
            // 
            // checkBoxMfg
            // 
            checkBoxMfg.AutoSize = true;
            checkBoxMfg.Location = new System.Drawing.Point(47, 123);
            checkBoxMfg.Name = "checkBoxMfg";
            checkBoxMfg.Size = new System.Drawing.Size(64, 17);
            checkBoxMfg.TabIndex = 7;
            checkBoxMfg.Text = "By MFG";
            checkBoxMfg.UseVisualStyleBackColor = true;
            checkBoxMfg.CheckedChanged += checkBoxMfg_CheckedChanged;
            // 
            // checkBoxCatCode
            // 
            checkBoxCatCode.AutoSize = true;
            checkBoxCatCode.Location = new System.Drawing.Point(47, 99);
            checkBoxCatCode.Name = "checkBoxCatCode";
            checkBoxCatCode.Size = new System.Drawing.Size(105, 17);
            checkBoxCatCode.TabIndex = 8;
            checkBoxCatCode.Text = "By Catalog Code";
            checkBoxCatCode.UseVisualStyleBackColor = true;
            checkBoxCatCode.CheckedChanged += checkBoxCatCode_CheckedChanged;
            // 
            // checkBoxPartNumber
            // 
            checkBoxPartNumber.AutoSize = true;
            checkBoxPartNumber.Location = new System.Drawing.Point(47, 75);
            checkBoxPartNumber.Name = "checkBoxPartNumber";
            checkBoxPartNumber.Size = new System.Drawing.Size(100, 17);
            checkBoxPartNumber.TabIndex = 9;
            checkBoxPartNumber.Text = "By Part Number";
            checkBoxPartNumber.UseVisualStyleBackColor = true;
            checkBoxPartNumber.CheckedChanged += checkBoxPartNumber_CheckedChanged;
            // 
            // Cancel
            // 
            Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Cancel.Location = new System.Drawing.Point(150, 275);
            Cancel.Name = "Cancel";
            Cancel.Size = new System.Drawing.Size(100, 25);
            Cancel.TabIndex = 17;
            Cancel.Text = "Cancel";
            Cancel.UseVisualStyleBackColor = true;
            Cancel.Click += Cancel_Click;
            // 
            // Apply
            // 
            Apply.DialogResult = System.Windows.Forms.DialogResult.OK;
            Apply.Location = new System.Drawing.Point(256, 275);
            Apply.Name = "Apply";
            Apply.Size = new System.Drawing.Size(100, 25);
            Apply.TabIndex = 18;
            Apply.Text = "Apply";
            Apply.UseVisualStyleBackColor = true;
            Apply.Click += Apply_Click;
            // 
            // c1TextBoxMfg
            // 
            c1TextBoxMfg.Enabled = false;
            c1TextBoxMfg.Location = new System.Drawing.Point(156, 122);
            c1TextBoxMfg.Name = "c1TextBoxMfg";
            c1TextBoxMfg.Size = new System.Drawing.Size(200, 18);
            c1TextBoxMfg.TabIndex = 19;
            c1TextBoxMfg.Tag = null;
            // 
            // c1TextBoxCatalogCode
            // 
            c1TextBoxCatalogCode.Enabled = false;
            c1TextBoxCatalogCode.Location = new System.Drawing.Point(156, 98);
            c1TextBoxCatalogCode.Name = "c1TextBoxCatalogCode";
            c1TextBoxCatalogCode.Size = new System.Drawing.Size(200, 18);
            c1TextBoxCatalogCode.TabIndex = 20;
            c1TextBoxCatalogCode.Tag = null;
            // 
            // c1TextBoxPartNumber
            // 
            c1TextBoxPartNumber.Enabled = false;
            c1TextBoxPartNumber.Location = new System.Drawing.Point(156, 74);
            c1TextBoxPartNumber.Name = "c1TextBoxPartNumber";
            c1TextBoxPartNumber.Size = new System.Drawing.Size(200, 18);
            c1TextBoxPartNumber.TabIndex = 21;
            c1TextBoxPartNumber.Tag = null;
            // 
            // groupBoxCriteriaInformation
            // 
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxTag5);
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxTag4);
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxTag3);
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxTag2);
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxTag1);
            groupBoxCriteriaInformation.Controls.Add(radioButtonAddToGeneral);
            groupBoxCriteriaInformation.Controls.Add(radioButtonAddwCriteria);
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxPartNumber);
            groupBoxCriteriaInformation.Controls.Add(checkBoxTag1);
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxCatalogCode);
            groupBoxCriteriaInformation.Controls.Add(checkBoxTag2);
            groupBoxCriteriaInformation.Controls.Add(c1TextBoxMfg);
            groupBoxCriteriaInformation.Controls.Add(checkBoxTag3);
            groupBoxCriteriaInformation.Controls.Add(Apply);
            groupBoxCriteriaInformation.Controls.Add(checkBoxTag4);
            groupBoxCriteriaInformation.Controls.Add(Cancel);
            groupBoxCriteriaInformation.Controls.Add(checkBoxTag5);
            groupBoxCriteriaInformation.Controls.Add(checkBoxMfg);
            groupBoxCriteriaInformation.Controls.Add(checkBoxCatCode);
            groupBoxCriteriaInformation.Controls.Add(checkBoxPartNumber);
            groupBoxCriteriaInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBoxCriteriaInformation.Location = new System.Drawing.Point(0, 0);
            groupBoxCriteriaInformation.Name = "groupBoxCriteriaInformation";
            groupBoxCriteriaInformation.Size = new System.Drawing.Size(394, 315);
            groupBoxCriteriaInformation.TabIndex = 23;
            groupBoxCriteriaInformation.TabStop = false;
            // 
            // c1TextBoxTag5
            // 
            c1TextBoxTag5.Enabled = false;
            c1TextBoxTag5.Location = new System.Drawing.Point(156, 238);
            c1TextBoxTag5.Name = "c1TextBoxTag5";
            c1TextBoxTag5.Size = new System.Drawing.Size(200, 18);
            c1TextBoxTag5.TabIndex = 26;
            c1TextBoxTag5.Tag = null;
            // 
            // c1TextBoxTag4
            // 
            c1TextBoxTag4.Enabled = false;
            c1TextBoxTag4.Location = new System.Drawing.Point(156, 215);
            c1TextBoxTag4.Name = "c1TextBoxTag4";
            c1TextBoxTag4.Size = new System.Drawing.Size(200, 18);
            c1TextBoxTag4.TabIndex = 25;
            c1TextBoxTag4.Tag = null;
            // 
            // c1TextBoxTag3
            // 
            c1TextBoxTag3.Enabled = false;
            c1TextBoxTag3.Location = new System.Drawing.Point(156, 192);
            c1TextBoxTag3.Name = "c1TextBoxTag3";
            c1TextBoxTag3.Size = new System.Drawing.Size(200, 18);
            c1TextBoxTag3.TabIndex = 24;
            c1TextBoxTag3.Tag = null;
            // 
            // c1TextBoxTag2
            // 
            c1TextBoxTag2.Enabled = false;
            c1TextBoxTag2.Location = new System.Drawing.Point(156, 169);
            c1TextBoxTag2.Name = "c1TextBoxTag2";
            c1TextBoxTag2.Size = new System.Drawing.Size(200, 18);
            c1TextBoxTag2.TabIndex = 23;
            c1TextBoxTag2.Tag = null;
            // 
            // c1TextBoxTag1
            // 
            c1TextBoxTag1.Enabled = false;
            c1TextBoxTag1.Location = new System.Drawing.Point(156, 146);
            c1TextBoxTag1.Name = "c1TextBoxTag1";
            c1TextBoxTag1.Size = new System.Drawing.Size(200, 18);
            c1TextBoxTag1.TabIndex = 22;
            c1TextBoxTag1.Tag = null;
            // 
            // CriteriaForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(394, 315);
            Controls.Add(groupBoxCriteriaInformation);
            Name = "CriteriaForm";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Standard Option Information";
            c1ThemeController1.SetTheme(this, "(default)");
            TopMost = true;
            Load += CriteriaForm_Load;
            ((System.ComponentModel.ISupportInitialize)c1TextBoxMfg).EndInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxCatalogCode).EndInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxPartNumber).EndInit();
            groupBoxCriteriaInformation.ResumeLayout(false);
            groupBoxCriteriaInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag5).EndInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag4).EndInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag3).EndInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag2).EndInit();
            ((System.ComponentModel.ISupportInitialize)c1TextBoxTag1).EndInit();
            ((System.ComponentModel.ISupportInitialize)c1ThemeController1).EndInit();
            ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton radioButtonAddToGeneral;
        private System.Windows.Forms.RadioButton radioButtonAddwCriteria;
        private System.Windows.Forms.CheckBox checkBoxTag1;
        private System.Windows.Forms.CheckBox checkBoxTag2;
        private System.Windows.Forms.CheckBox checkBoxTag3;
        private System.Windows.Forms.CheckBox checkBoxTag4;
        private System.Windows.Forms.CheckBox checkBoxTag5;
        private System.Windows.Forms.CheckBox checkBoxMfg;
        private System.Windows.Forms.CheckBox checkBoxCatCode;
        private System.Windows.Forms.CheckBox checkBoxPartNumber;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button Apply;
        private C1.Win.Input.C1TextBox c1TextBoxMfg;
        private C1.Win.Input.C1TextBox c1TextBoxCatalogCode;
        private C1.Win.Input.C1TextBox c1TextBoxPartNumber;
        private System.Windows.Forms.GroupBox groupBoxCriteriaInformation;
        private C1.Win.Input.C1TextBox c1TextBoxTag5;
        private C1.Win.Input.C1TextBox c1TextBoxTag4;
        private C1.Win.Input.C1TextBox c1TextBoxTag3;
        private C1.Win.Input.C1TextBox c1TextBoxTag2;
        private C1.Win.Input.C1TextBox c1TextBoxTag1;
        private C1.Win.Themes.C1ThemeController c1ThemeController1;

        #endregion
    }
}
