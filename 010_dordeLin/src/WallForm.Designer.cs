namespace dordeLin
{
    partial class WallForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallForm));
            this.lblWidth = new System.Windows.Forms.Label();
            this.cmbbxWidth = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.rdBtnJustifyLeft = new System.Windows.Forms.RadioButton();
            this.rdBtnJustifyRight = new System.Windows.Forms.RadioButton();
            this.rdBtnJustifyCenter = new System.Windows.Forms.RadioButton();
            this.grpBxJustify = new System.Windows.Forms.GroupBox();
            this.rdBtnEndCapNone = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapStart = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapEnd = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapBoth = new System.Windows.Forms.RadioButton();
            this.rdBtnEndCapAuto = new System.Windows.Forms.RadioButton();
            this.grpBxEndCaps = new System.Windows.Forms.GroupBox();
            this.chkbxBreak = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBxIntersections = new System.Windows.Forms.GroupBox();
            this.lblAdjacentWallLocatorRadius = new System.Windows.Forms.Label();
            this.trkBrPickSize = new System.Windows.Forms.TrackBar();
            this.grphbtnPickHeader = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.grpBxJustify.SuspendLayout();
            this.grpBxEndCaps.SuspendLayout();
            this.grpBxIntersections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrPickSize)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(7, 17);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(80, 13);
            this.lblWidth.TabIndex = 0;
            this.lblWidth.Text = "Wall Thickness";
            // 
            // cmbbxWidth
            // 
            this.cmbbxWidth.FormattingEnabled = true;
            this.cmbbxWidth.Location = new System.Drawing.Point(93, 12);
            this.cmbbxWidth.Name = "cmbbxWidth";
            this.cmbbxWidth.Size = new System.Drawing.Size(131, 21);
            this.cmbbxWidth.TabIndex = 0;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(7, 44);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(62, 13);
            this.lblHeight.TabIndex = 2;
            this.lblHeight.Text = "Wall Height";
            this.lblHeight.Visible = false;
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.Location = new System.Drawing.Point(93, 39);
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(99, 21);
            this.cmbbxHeight.TabIndex = 1;
            this.cmbbxHeight.Visible = false;
            // 
            // rdBtnJustifyLeft
            // 
            this.rdBtnJustifyLeft.AutoSize = true;
            this.rdBtnJustifyLeft.Location = new System.Drawing.Point(6, 19);
            this.rdBtnJustifyLeft.Name = "rdBtnJustifyLeft";
            this.rdBtnJustifyLeft.Size = new System.Drawing.Size(43, 17);
            this.rdBtnJustifyLeft.TabIndex = 0;
            this.rdBtnJustifyLeft.TabStop = true;
            this.rdBtnJustifyLeft.Text = "Left";
            this.rdBtnJustifyLeft.UseVisualStyleBackColor = true;
            // 
            // rdBtnJustifyRight
            // 
            this.rdBtnJustifyRight.AutoSize = true;
            this.rdBtnJustifyRight.Location = new System.Drawing.Point(6, 65);
            this.rdBtnJustifyRight.Name = "rdBtnJustifyRight";
            this.rdBtnJustifyRight.Size = new System.Drawing.Size(50, 17);
            this.rdBtnJustifyRight.TabIndex = 1;
            this.rdBtnJustifyRight.TabStop = true;
            this.rdBtnJustifyRight.Text = "Right";
            this.rdBtnJustifyRight.UseVisualStyleBackColor = true;
            // 
            // rdBtnJustifyCenter
            // 
            this.rdBtnJustifyCenter.AutoSize = true;
            this.rdBtnJustifyCenter.Location = new System.Drawing.Point(6, 42);
            this.rdBtnJustifyCenter.Name = "rdBtnJustifyCenter";
            this.rdBtnJustifyCenter.Size = new System.Drawing.Size(56, 17);
            this.rdBtnJustifyCenter.TabIndex = 2;
            this.rdBtnJustifyCenter.TabStop = true;
            this.rdBtnJustifyCenter.Text = "Center";
            this.rdBtnJustifyCenter.UseVisualStyleBackColor = true;
            // 
            // grpBxJustify
            // 
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyCenter);
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyRight);
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyLeft);
            this.grpBxJustify.Location = new System.Drawing.Point(10, 41);
            this.grpBxJustify.Name = "grpBxJustify";
            this.grpBxJustify.Size = new System.Drawing.Size(105, 136);
            this.grpBxJustify.TabIndex = 4;
            this.grpBxJustify.TabStop = false;
            this.grpBxJustify.Text = "Justify";
            // 
            // rdBtnEndCapNone
            // 
            this.rdBtnEndCapNone.AutoSize = true;
            this.rdBtnEndCapNone.Location = new System.Drawing.Point(6, 19);
            this.rdBtnEndCapNone.Name = "rdBtnEndCapNone";
            this.rdBtnEndCapNone.Size = new System.Drawing.Size(51, 17);
            this.rdBtnEndCapNone.TabIndex = 0;
            this.rdBtnEndCapNone.TabStop = true;
            this.rdBtnEndCapNone.Text = "None";
            this.rdBtnEndCapNone.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapStart
            // 
            this.rdBtnEndCapStart.AutoSize = true;
            this.rdBtnEndCapStart.Location = new System.Drawing.Point(6, 42);
            this.rdBtnEndCapStart.Name = "rdBtnEndCapStart";
            this.rdBtnEndCapStart.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapStart.TabIndex = 1;
            this.rdBtnEndCapStart.TabStop = true;
            this.rdBtnEndCapStart.Text = "Start";
            this.rdBtnEndCapStart.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapEnd
            // 
            this.rdBtnEndCapEnd.AutoSize = true;
            this.rdBtnEndCapEnd.Location = new System.Drawing.Point(6, 65);
            this.rdBtnEndCapEnd.Name = "rdBtnEndCapEnd";
            this.rdBtnEndCapEnd.Size = new System.Drawing.Size(44, 17);
            this.rdBtnEndCapEnd.TabIndex = 2;
            this.rdBtnEndCapEnd.TabStop = true;
            this.rdBtnEndCapEnd.Text = "End";
            this.rdBtnEndCapEnd.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapBoth
            // 
            this.rdBtnEndCapBoth.AutoSize = true;
            this.rdBtnEndCapBoth.Location = new System.Drawing.Point(6, 88);
            this.rdBtnEndCapBoth.Name = "rdBtnEndCapBoth";
            this.rdBtnEndCapBoth.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapBoth.TabIndex = 3;
            this.rdBtnEndCapBoth.TabStop = true;
            this.rdBtnEndCapBoth.Text = "Both";
            this.rdBtnEndCapBoth.UseVisualStyleBackColor = true;
            // 
            // rdBtnEndCapAuto
            // 
            this.rdBtnEndCapAuto.AutoSize = true;
            this.rdBtnEndCapAuto.Location = new System.Drawing.Point(6, 111);
            this.rdBtnEndCapAuto.Name = "rdBtnEndCapAuto";
            this.rdBtnEndCapAuto.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapAuto.TabIndex = 4;
            this.rdBtnEndCapAuto.TabStop = true;
            this.rdBtnEndCapAuto.Text = "Auto";
            this.rdBtnEndCapAuto.UseVisualStyleBackColor = true;
            // 
            // grpBxEndCaps
            // 
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapAuto);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapBoth);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapEnd);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapStart);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapNone);
            this.grpBxEndCaps.Location = new System.Drawing.Point(119, 41);
            this.grpBxEndCaps.Name = "grpBxEndCaps";
            this.grpBxEndCaps.Size = new System.Drawing.Size(105, 136);
            this.grpBxEndCaps.TabIndex = 5;
            this.grpBxEndCaps.TabStop = false;
            this.grpBxEndCaps.Text = "End Caps";
            // 
            // chkbxBreak
            // 
            this.chkbxBreak.AutoSize = true;
            this.chkbxBreak.Location = new System.Drawing.Point(6, 0);
            this.chkbxBreak.Name = "chkbxBreak";
            this.chkbxBreak.Size = new System.Drawing.Size(158, 17);
            this.chkbxBreak.TabIndex = 3;
            this.chkbxBreak.Text = "Break Walls at Intersections";
            this.chkbxBreak.UseVisualStyleBackColor = true;
            this.chkbxBreak.CheckedChanged += new System.EventHandler(this.chkbxBreak_CheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(138, 278);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Draw";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(10, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpBxIntersections
            // 
            this.grpBxIntersections.Controls.Add(this.lblAdjacentWallLocatorRadius);
            this.grpBxIntersections.Controls.Add(this.trkBrPickSize);
            this.grpBxIntersections.Controls.Add(this.chkbxBreak);
            this.grpBxIntersections.Location = new System.Drawing.Point(10, 183);
            this.grpBxIntersections.Name = "grpBxIntersections";
            this.grpBxIntersections.Size = new System.Drawing.Size(214, 89);
            this.grpBxIntersections.TabIndex = 39;
            this.grpBxIntersections.TabStop = false;
            this.grpBxIntersections.Text = "groupBox1";
            // 
            // lblAdjacentWallLocatorRadius
            // 
            this.lblAdjacentWallLocatorRadius.AutoSize = true;
            this.lblAdjacentWallLocatorRadius.Location = new System.Drawing.Point(6, 22);
            this.lblAdjacentWallLocatorRadius.Name = "lblAdjacentWallLocatorRadius";
            this.lblAdjacentWallLocatorRadius.Size = new System.Drawing.Size(136, 13);
            this.lblAdjacentWallLocatorRadius.TabIndex = 40;
            this.lblAdjacentWallLocatorRadius.Text = "Adjacent wall locator radius";
            // 
            // trkBrPickSize
            // 
            this.trkBrPickSize.Location = new System.Drawing.Point(6, 38);
            this.trkBrPickSize.Name = "trkBrPickSize";
            this.trkBrPickSize.Size = new System.Drawing.Size(202, 45);
            this.trkBrPickSize.TabIndex = 4;
            // 
            // grphbtnPickHeader
            // 
            this.grphbtnPickHeader.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickHeader.Image = global::dordeLin.Properties.Resources.getDistance;
            this.grphbtnPickHeader.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnPickHeader.Location = new System.Drawing.Point(198, 11);
            this.grphbtnPickHeader.Name = "grphbtnPickHeader";
            this.grphbtnPickHeader.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickHeader.TabIndex = 40;
            this.grphbtnPickHeader.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnPickHeader.UseVisualStyleBackColor = true;
            this.grphbtnPickHeader.Visible = false;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Image = global::dordeLin.Properties.Resources.getDistance;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(198, 38);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 41;
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // WallForm
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(236, 329);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.grphbtnPickHeader);
            this.Controls.Add(this.grpBxIntersections);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpBxEndCaps);
            this.Controls.Add(this.grpBxJustify);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.cmbbxWidth);
            this.Controls.Add(this.lblWidth);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(252, 365);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(252, 365);
            this.Name = "WallForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Draw Walls";
            this.Load += new System.EventHandler(this.WallForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WallForm_FormClosed);
            this.grpBxJustify.ResumeLayout(false);
            this.grpBxJustify.PerformLayout();
            this.grpBxEndCaps.ResumeLayout(false);
            this.grpBxEndCaps.PerformLayout();
            this.grpBxIntersections.ResumeLayout(false);
            this.grpBxIntersections.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrPickSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.ComboBox cmbbxWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.ComboBox cmbbxHeight;
        private System.Windows.Forms.RadioButton rdBtnJustifyLeft;
        private System.Windows.Forms.RadioButton rdBtnJustifyRight;
        private System.Windows.Forms.RadioButton rdBtnJustifyCenter;
        private System.Windows.Forms.GroupBox grpBxJustify;
        private System.Windows.Forms.RadioButton rdBtnEndCapNone;
        private System.Windows.Forms.RadioButton rdBtnEndCapStart;
        private System.Windows.Forms.RadioButton rdBtnEndCapEnd;
        private System.Windows.Forms.RadioButton rdBtnEndCapBoth;
        private System.Windows.Forms.RadioButton rdBtnEndCapAuto;
        private System.Windows.Forms.GroupBox grpBxEndCaps;
        private System.Windows.Forms.CheckBox chkbxBreak;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.GroupBox grpBxIntersections;
        private System.Windows.Forms.TrackBar trkBrPickSize;
        private System.Windows.Forms.Label lblAdjacentWallLocatorRadius;
        private System.Windows.Forms.Button grphbtnPickHeader;
        private System.Windows.Forms.Button button1;
    }
}
