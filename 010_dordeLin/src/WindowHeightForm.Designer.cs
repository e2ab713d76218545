namespace dordeLin
{
    partial class WindowHeightForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowHeightForm));
            this.cmbbxHeader = new System.Windows.Forms.ComboBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbbxHeader
            // 
            this.cmbbxHeader.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbbxHeader.DropDownHeight = 600;
            this.cmbbxHeader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbbxHeader.FormattingEnabled = true;
            this.cmbbxHeader.IntegralHeight = false;
            this.cmbbxHeader.Location = new System.Drawing.Point(98, 9);
            this.cmbbxHeader.MaxDropDownItems = 10;
            this.cmbbxHeader.Name = "cmbbxHeader";
            this.cmbbxHeader.Size = new System.Drawing.Size(139, 100);
            this.cmbbxHeader.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(12, 14);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(80, 13);
            this.lblHeader.TabIndex = 63;
            this.lblHeader.Text = "Window Height";
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(137, 275);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 62;
            this.txtBxVersion.TabStop = false;
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(12, 271);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 61;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(151, 225);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbbxHeight.DropDownHeight = 600;
            this.cmbbxHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.IntegralHeight = false;
            this.cmbbxHeight.Location = new System.Drawing.Point(98, 115);
            this.cmbbxHeight.MaxDropDownItems = 10;
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(139, 100);
            this.cmbbxHeight.TabIndex = 1;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 120);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(80, 13);
            this.lblHeight.TabIndex = 65;
            this.lblHeight.Text = "Window Height";
            // 
            // WindowHeightForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(252, 300);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.cmbbxHeader);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WindowHeightForm";
            this.Text = "Window Height";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbbxHeader;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.TextBox txtBxVersion;
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmbbxHeight;
        private System.Windows.Forms.Label lblHeight;
    }
}
