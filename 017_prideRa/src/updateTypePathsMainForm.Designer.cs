namespace prideRa
{
    partial class updateTypePathsMainForm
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNewPathBrowse = new System.Windows.Forms.Button();
            this.rdBtnIndividual = new System.Windows.Forms.RadioButton();
            this.txtBxNewPath = new System.Windows.Forms.TextBox();
            this.rdBtnAll = new System.Windows.Forms.RadioButton();
            this.lstBxPaths = new System.Windows.Forms.ListBox();
            this.fldrBrwsrNewPath = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.BackColor = System.Drawing.Color.LightCoral;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(11, 188);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 36);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.Location = new System.Drawing.Point(151, 188);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(150, 36);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnNewPathBrowse);
            this.panel1.Controls.Add(this.rdBtnIndividual);
            this.panel1.Controls.Add(this.txtBxNewPath);
            this.panel1.Controls.Add(this.rdBtnAll);
            this.panel1.Location = new System.Drawing.Point(1, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(312, 72);
            this.panel1.TabIndex = 12;
            // 
            // btnNewPathBrowse
            // 
            this.btnNewPathBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewPathBrowse.Location = new System.Drawing.Point(279, 26);
            this.btnNewPathBrowse.Name = "btnNewPathBrowse";
            this.btnNewPathBrowse.Size = new System.Drawing.Size(21, 21);
            this.btnNewPathBrowse.TabIndex = 5;
            this.btnNewPathBrowse.Text = ">";
            this.btnNewPathBrowse.UseVisualStyleBackColor = true;
            this.btnNewPathBrowse.Click += new System.EventHandler(this.btnNewPathBrowse_Click);
            // 
            // rdBtnIndividual
            // 
            this.rdBtnIndividual.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdBtnIndividual.AutoSize = true;
            this.rdBtnIndividual.Location = new System.Drawing.Point(10, 52);
            this.rdBtnIndividual.Name = "rdBtnIndividual";
            this.rdBtnIndividual.Size = new System.Drawing.Size(295, 17);
            this.rdBtnIndividual.TabIndex = 2;
            this.rdBtnIndividual.TabStop = true;
            this.rdBtnIndividual.Text = "Update all paths to individual paths (click OK to continue)";
            this.rdBtnIndividual.UseVisualStyleBackColor = true;
            // 
            // txtBxNewPath
            // 
            this.txtBxNewPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxNewPath.Location = new System.Drawing.Point(30, 26);
            this.txtBxNewPath.Name = "txtBxNewPath";
            this.txtBxNewPath.Size = new System.Drawing.Size(243, 20);
            this.txtBxNewPath.TabIndex = 1;
            // 
            // rdBtnAll
            // 
            this.rdBtnAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdBtnAll.AutoSize = true;
            this.rdBtnAll.Location = new System.Drawing.Point(10, 3);
            this.rdBtnAll.Name = "rdBtnAll";
            this.rdBtnAll.Size = new System.Drawing.Size(185, 17);
            this.rdBtnAll.TabIndex = 0;
            this.rdBtnAll.TabStop = true;
            this.rdBtnAll.Text = "Update all paths to one new path:";
            this.rdBtnAll.UseVisualStyleBackColor = true;
            this.rdBtnAll.CheckedChanged += new System.EventHandler(this.rdBtnAll_CheckedChanged);
            // 
            // lstBxPaths
            // 
            this.lstBxPaths.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxPaths.FormattingEnabled = true;
            this.lstBxPaths.Location = new System.Drawing.Point(11, 12);
            this.lstBxPaths.Name = "lstBxPaths";
            this.lstBxPaths.Size = new System.Drawing.Size(290, 82);
            this.lstBxPaths.TabIndex = 11;
            // 
            // updateTypePathsMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(314, 236);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lstBxPaths);
            this.MinimumSize = new System.Drawing.Size(330, 275);
            this.Name = "updateTypePathsMainForm";
            this.Text = "Update Type Paths";
            this.Load += new System.EventHandler(this.updateTypePathsMainForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnNewPathBrowse;
        private System.Windows.Forms.RadioButton rdBtnIndividual;
        private System.Windows.Forms.TextBox txtBxNewPath;
        private System.Windows.Forms.RadioButton rdBtnAll;
        private System.Windows.Forms.ListBox lstBxPaths;
        private System.Windows.Forms.FolderBrowserDialog fldrBrwsrNewPath;
    }
}
