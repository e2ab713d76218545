namespace dordeLin
{
    partial class DoorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorForm));
            this.picbx045 = new System.Windows.Forms.PictureBox();
            this.optbtnDrawOpening = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.optbtnDrawDoor = new System.Windows.Forms.RadioButton();
            this.frmDoorProperties = new System.Windows.Forms.GroupBox();
            this.chkbxDrawDoubleDoors = new System.Windows.Forms.CheckBox();
            this.frmDoorSwing = new System.Windows.Forms.GroupBox();
            this.optbtn170 = new System.Windows.Forms.RadioButton();
            this.optbtn90 = new System.Windows.Forms.RadioButton();
            this.optbtn45 = new System.Windows.Forms.RadioButton();
            this.picbx170 = new System.Windows.Forms.PictureBox();
            this.picbx090 = new System.Windows.Forms.PictureBox();
            this.frmJambDimensions = new System.Windows.Forms.GroupBox();
            this.cmbbxJambDepth = new System.Windows.Forms.ComboBox();
            this.lblJambDepth = new System.Windows.Forms.Label();
            this.cmbbxJambWidth = new System.Windows.Forms.ComboBox();
            this.lblJambWidth = new System.Windows.Forms.Label();
            this.chkbxDrawJambs = new System.Windows.Forms.CheckBox();
            this.cmbbxWidth = new System.Windows.Forms.ComboBox();
            this.lblWidth = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picbx045)).BeginInit();
            this.frmDoorProperties.SuspendLayout();
            this.frmDoorSwing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbx170)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx090)).BeginInit();
            this.frmJambDimensions.SuspendLayout();
            this.SuspendLayout();
            // 
            // picbx045
            // 
            this.picbx045.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbx045.Image = global::dordeLin.Properties.Resources.dr045;
            this.picbx045.Location = new System.Drawing.Point(6, 19);
            this.picbx045.Name = "picbx045";
            this.picbx045.Size = new System.Drawing.Size(37, 24);
            this.picbx045.TabIndex = 85;
            this.picbx045.TabStop = false;
            // 
            // optbtnDrawOpening
            // 
            this.optbtnDrawOpening.AutoSize = true;
            this.optbtnDrawOpening.Location = new System.Drawing.Point(15, 36);
            this.optbtnDrawOpening.Name = "optbtnDrawOpening";
            this.optbtnDrawOpening.Size = new System.Drawing.Size(93, 17);
            this.optbtnDrawOpening.TabIndex = 2;
            this.optbtnDrawOpening.TabStop = true;
            this.optbtnDrawOpening.Text = "Draw Opening";
            this.optbtnDrawOpening.UseVisualStyleBackColor = true;
            this.optbtnDrawOpening.CheckedChanged += new System.EventHandler(this.optbtnDrawOpening_CheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(104, 319);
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
            this.btnCancel.Location = new System.Drawing.Point(15, 319);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.Location = new System.Drawing.Point(79, 9);
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(116, 21);
            this.cmbbxHeight.TabIndex = 0;
            this.cmbbxHeight.Visible = false;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 12);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(64, 13);
            this.lblHeight.TabIndex = 78;
            this.lblHeight.Text = "Door Height";
            this.lblHeight.Visible = false;
            // 
            // optbtnDrawDoor
            // 
            this.optbtnDrawDoor.AutoSize = true;
            this.optbtnDrawDoor.Location = new System.Drawing.Point(15, 59);
            this.optbtnDrawDoor.Name = "optbtnDrawDoor";
            this.optbtnDrawDoor.Size = new System.Drawing.Size(136, 17);
            this.optbtnDrawDoor.TabIndex = 3;
            this.optbtnDrawDoor.TabStop = true;
            this.optbtnDrawDoor.Text = "Draw Door (and Jambs)";
            this.optbtnDrawDoor.UseVisualStyleBackColor = true;
            this.optbtnDrawDoor.CheckedChanged += new System.EventHandler(this.optbtnDrawDoor_CheckedChanged);
            // 
            // frmDoorProperties
            // 
            this.frmDoorProperties.Controls.Add(this.chkbxDrawDoubleDoors);
            this.frmDoorProperties.Controls.Add(this.frmDoorSwing);
            this.frmDoorProperties.Location = new System.Drawing.Point(15, 82);
            this.frmDoorProperties.Name = "frmDoorProperties";
            this.frmDoorProperties.Size = new System.Drawing.Size(175, 158);
            this.frmDoorProperties.TabIndex = 95;
            this.frmDoorProperties.TabStop = false;
            this.frmDoorProperties.Text = "Door Properties";
            // 
            // chkbxDrawDoubleDoors
            // 
            this.chkbxDrawDoubleDoors.AutoSize = true;
            this.chkbxDrawDoubleDoors.Location = new System.Drawing.Point(6, 135);
            this.chkbxDrawDoubleDoors.Name = "chkbxDrawDoubleDoors";
            this.chkbxDrawDoubleDoors.Size = new System.Drawing.Size(157, 17);
            this.chkbxDrawDoubleDoors.TabIndex = 0;
            this.chkbxDrawDoubleDoors.Text = "Draw Double Doors (on/off)";
            this.chkbxDrawDoubleDoors.UseVisualStyleBackColor = true;
            // 
            // frmDoorSwing
            // 
            this.frmDoorSwing.Controls.Add(this.optbtn170);
            this.frmDoorSwing.Controls.Add(this.optbtn90);
            this.frmDoorSwing.Controls.Add(this.optbtn45);
            this.frmDoorSwing.Controls.Add(this.picbx170);
            this.frmDoorSwing.Controls.Add(this.picbx090);
            this.frmDoorSwing.Controls.Add(this.picbx045);
            this.frmDoorSwing.Location = new System.Drawing.Point(6, 19);
            this.frmDoorSwing.Name = "frmDoorSwing";
            this.frmDoorSwing.Size = new System.Drawing.Size(163, 110);
            this.frmDoorSwing.TabIndex = 96;
            this.frmDoorSwing.TabStop = false;
            this.frmDoorSwing.Text = "Door Swing";
            // 
            // optbtn170
            // 
            this.optbtn170.AutoSize = true;
            this.optbtn170.Location = new System.Drawing.Point(48, 84);
            this.optbtn170.Name = "optbtn170";
            this.optbtn170.Size = new System.Drawing.Size(84, 17);
            this.optbtn170.TabIndex = 2;
            this.optbtn170.TabStop = true;
            this.optbtn170.Text = "Open to 170";
            this.optbtn170.UseVisualStyleBackColor = true;
            // 
            // optbtn90
            // 
            this.optbtn90.AutoSize = true;
            this.optbtn90.Location = new System.Drawing.Point(48, 54);
            this.optbtn90.Name = "optbtn90";
            this.optbtn90.Size = new System.Drawing.Size(78, 17);
            this.optbtn90.TabIndex = 1;
            this.optbtn90.TabStop = true;
            this.optbtn90.Text = "Open to 90";
            this.optbtn90.UseVisualStyleBackColor = true;
            // 
            // optbtn45
            // 
            this.optbtn45.AutoSize = true;
            this.optbtn45.Location = new System.Drawing.Point(49, 24);
            this.optbtn45.Name = "optbtn45";
            this.optbtn45.Size = new System.Drawing.Size(78, 17);
            this.optbtn45.TabIndex = 0;
            this.optbtn45.TabStop = true;
            this.optbtn45.Text = "Open to 45";
            this.optbtn45.UseVisualStyleBackColor = true;
            // 
            // picbx170
            // 
            this.picbx170.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbx170.Image = global::dordeLin.Properties.Resources.dr170;
            this.picbx170.Location = new System.Drawing.Point(6, 79);
            this.picbx170.Name = "picbx170";
            this.picbx170.Size = new System.Drawing.Size(37, 24);
            this.picbx170.TabIndex = 87;
            this.picbx170.TabStop = false;
            // 
            // picbx090
            // 
            this.picbx090.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbx090.Image = global::dordeLin.Properties.Resources.dr090;
            this.picbx090.Location = new System.Drawing.Point(6, 49);
            this.picbx090.Name = "picbx090";
            this.picbx090.Size = new System.Drawing.Size(37, 24);
            this.picbx090.TabIndex = 86;
            this.picbx090.TabStop = false;
            // 
            // frmJambDimensions
            // 
            this.frmJambDimensions.Controls.Add(this.cmbbxJambDepth);
            this.frmJambDimensions.Controls.Add(this.lblJambDepth);
            this.frmJambDimensions.Controls.Add(this.cmbbxJambWidth);
            this.frmJambDimensions.Controls.Add(this.lblJambWidth);
            this.frmJambDimensions.Controls.Add(this.chkbxDrawJambs);
            this.frmJambDimensions.Location = new System.Drawing.Point(15, 246);
            this.frmJambDimensions.Name = "frmJambDimensions";
            this.frmJambDimensions.Size = new System.Drawing.Size(175, 67);
            this.frmJambDimensions.TabIndex = 96;
            this.frmJambDimensions.TabStop = false;
            // 
            // cmbbxJambDepth
            // 
            this.cmbbxJambDepth.FormattingEnabled = true;
            this.cmbbxJambDepth.Location = new System.Drawing.Point(79, 36);
            this.cmbbxJambDepth.Name = "cmbbxJambDepth";
            this.cmbbxJambDepth.Size = new System.Drawing.Size(90, 21);
            this.cmbbxJambDepth.TabIndex = 1;
            // 
            // lblJambDepth
            // 
            this.lblJambDepth.AutoSize = true;
            this.lblJambDepth.Location = new System.Drawing.Point(76, 20);
            this.lblJambDepth.Name = "lblJambDepth";
            this.lblJambDepth.Size = new System.Drawing.Size(36, 13);
            this.lblJambDepth.TabIndex = 98;
            this.lblJambDepth.Text = "Depth";
            // 
            // cmbbxJambWidth
            // 
            this.cmbbxJambWidth.FormattingEnabled = true;
            this.cmbbxJambWidth.Location = new System.Drawing.Point(9, 36);
            this.cmbbxJambWidth.Name = "cmbbxJambWidth";
            this.cmbbxJambWidth.Size = new System.Drawing.Size(64, 21);
            this.cmbbxJambWidth.TabIndex = 0;
            // 
            // lblJambWidth
            // 
            this.lblJambWidth.AutoSize = true;
            this.lblJambWidth.Location = new System.Drawing.Point(6, 20);
            this.lblJambWidth.Name = "lblJambWidth";
            this.lblJambWidth.Size = new System.Drawing.Size(35, 13);
            this.lblJambWidth.TabIndex = 97;
            this.lblJambWidth.Text = "Width";
            // 
            // chkbxDrawJambs
            // 
            this.chkbxDrawJambs.AutoSize = true;
            this.chkbxDrawJambs.Location = new System.Drawing.Point(6, 0);
            this.chkbxDrawJambs.Name = "chkbxDrawJambs";
            this.chkbxDrawJambs.Size = new System.Drawing.Size(122, 17);
            this.chkbxDrawJambs.TabIndex = 97;
            this.chkbxDrawJambs.Text = "Draw Jambs (on/off)";
            this.chkbxDrawJambs.UseVisualStyleBackColor = true;
            this.chkbxDrawJambs.CheckedChanged += new System.EventHandler(this.chkbxDrawJambs_CheckedChanged);
            // 
            // cmbbxWidth
            // 
            this.cmbbxWidth.FormattingEnabled = true;
            this.cmbbxWidth.Location = new System.Drawing.Point(79, 9);
            this.cmbbxWidth.Name = "cmbbxWidth";
            this.cmbbxWidth.Size = new System.Drawing.Size(116, 21);
            this.cmbbxWidth.TabIndex = 1;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(12, 12);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(61, 13);
            this.lblWidth.TabIndex = 97;
            this.lblWidth.Text = "Door Width";
            // 
            // DoorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(203, 371);
            this.Controls.Add(this.cmbbxWidth);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.frmJambDimensions);
            this.Controls.Add(this.frmDoorProperties);
            this.Controls.Add(this.optbtnDrawDoor);
            this.Controls.Add(this.optbtnDrawOpening);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(219, 407);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(219, 407);
            this.Name = "DoorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Place Door";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DoorForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.picbx045)).EndInit();
            this.frmDoorProperties.ResumeLayout(false);
            this.frmDoorProperties.PerformLayout();
            this.frmDoorSwing.ResumeLayout(false);
            this.frmDoorSwing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbx170)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx090)).EndInit();
            this.frmJambDimensions.ResumeLayout(false);
            this.frmJambDimensions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
