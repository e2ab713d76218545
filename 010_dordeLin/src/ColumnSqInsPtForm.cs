/*
 * Defines a fixed-layout dialog titled "Column Insertion Point". The dialog offers nine radio
 * buttons, each paired with a picture of a square that marks one point: the centre or one of eight
 * angles named in degrees. All nine buttons sit in one panel, so Windows Forms lets only one of
 * them be checked at a time. Below the panel are a Cancel button that carries DialogResult.Cancel,
 * a Draw button, a hidden tooltip checkbox and a borderless version text box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace dordeLin
{
    public class ColumnSqInsPtForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Radio buttons and picture boxes are paired by the angle in their names, and
        /// InitializeComponent places each button beside or above its picture.
        /// </summary>
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.PictureBox picbx270;
        private System.Windows.Forms.RadioButton optbtn270;
        private System.Windows.Forms.RadioButton optbtn000;
        private System.Windows.Forms.RadioButton optbtn090;
        private System.Windows.Forms.RadioButton optbtnCenter;
        private System.Windows.Forms.RadioButton optbtn180;
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtBxVersion;
        private System.Windows.Forms.PictureBox picbx225;
        private System.Windows.Forms.PictureBox picbx135;
        private System.Windows.Forms.PictureBox picbx180;
        private System.Windows.Forms.PictureBox picbxCenter;
        private System.Windows.Forms.PictureBox picbx090;
        private System.Windows.Forms.PictureBox picbx045;
        private System.Windows.Forms.PictureBox picbx000;
        private System.Windows.Forms.PictureBox picbx315;
        private System.Windows.Forms.RadioButton optbtn315;
        private System.Windows.Forms.RadioButton optbtn225;
        private System.Windows.Forms.RadioButton optbtn045;
        private System.Windows.Forms.RadioButton optbtn135;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because every control field stays null until it
        /// creates them.
        /// </summary>
        public ColumnSqInsPtForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit Dispose call; the finalizer
            // path passes false and leaves managed objects alone.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnSqInsPtForm));
            this.panel = new System.Windows.Forms.Panel();
            this.optbtn315 = new System.Windows.Forms.RadioButton();
            this.optbtn225 = new System.Windows.Forms.RadioButton();
            this.optbtn045 = new System.Windows.Forms.RadioButton();
            this.optbtn135 = new System.Windows.Forms.RadioButton();
            this.picbxCenter = new System.Windows.Forms.PictureBox();
            this.picbx090 = new System.Windows.Forms.PictureBox();
            this.picbx045 = new System.Windows.Forms.PictureBox();
            this.picbx000 = new System.Windows.Forms.PictureBox();
            this.picbx315 = new System.Windows.Forms.PictureBox();
            this.picbx135 = new System.Windows.Forms.PictureBox();
            this.picbx180 = new System.Windows.Forms.PictureBox();
            this.picbx225 = new System.Windows.Forms.PictureBox();
            this.picbx270 = new System.Windows.Forms.PictureBox();
            this.optbtn270 = new System.Windows.Forms.RadioButton();
            this.optbtn000 = new System.Windows.Forms.RadioButton();
            this.optbtn090 = new System.Windows.Forms.RadioButton();
            this.optbtnCenter = new System.Windows.Forms.RadioButton();
            this.optbtn180 = new System.Windows.Forms.RadioButton();
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx090)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx045)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx000)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx315)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx135)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx180)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx225)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx270)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Controls.Add(this.optbtn315);
            this.panel.Controls.Add(this.optbtn225);
            this.panel.Controls.Add(this.optbtn045);
            this.panel.Controls.Add(this.optbtn135);
            this.panel.Controls.Add(this.picbxCenter);
            this.panel.Controls.Add(this.picbx090);
            this.panel.Controls.Add(this.picbx045);
            this.panel.Controls.Add(this.picbx000);
            this.panel.Controls.Add(this.picbx315);
            this.panel.Controls.Add(this.picbx135);
            this.panel.Controls.Add(this.picbx180);
            this.panel.Controls.Add(this.picbx225);
            this.panel.Controls.Add(this.picbx270);
            this.panel.Controls.Add(this.optbtn270);
            this.panel.Controls.Add(this.optbtn000);
            this.panel.Controls.Add(this.optbtn090);
            this.panel.Controls.Add(this.optbtnCenter);
            this.panel.Controls.Add(this.optbtn180);
            this.panel.Location = new System.Drawing.Point(12, 2);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(269, 140);
            this.panel.TabIndex = 0;
            // 
            // optbtn315
            // 
            this.optbtn315.AutoSize = true;
            this.optbtn315.Location = new System.Drawing.Point(234, 124);
            this.optbtn315.Name = "optbtn315";
            this.optbtn315.Size = new System.Drawing.Size(14, 13);
            this.optbtn315.TabIndex = 5;
            this.optbtn315.TabStop = true;
            this.optbtn315.UseVisualStyleBackColor = true;
            // 
            // optbtn225
            // 
            this.optbtn225.AutoSize = true;
            this.optbtn225.Location = new System.Drawing.Point(102, 124);
            this.optbtn225.Name = "optbtn225";
            this.optbtn225.Size = new System.Drawing.Size(14, 13);
            this.optbtn225.TabIndex = 7;
            this.optbtn225.TabStop = true;
            this.optbtn225.UseVisualStyleBackColor = true;
            // 
            // optbtn045
            // 
            this.optbtn045.AutoSize = true;
            this.optbtn045.Location = new System.Drawing.Point(234, 3);
            this.optbtn045.Name = "optbtn045";
            this.optbtn045.Size = new System.Drawing.Size(14, 13);
            this.optbtn045.TabIndex = 3;
            this.optbtn045.TabStop = true;
            this.optbtn045.UseVisualStyleBackColor = true;
            // 
            // optbtn135
            // 
            this.optbtn135.AutoSize = true;
            this.optbtn135.Location = new System.Drawing.Point(102, 3);
            this.optbtn135.Name = "optbtn135";
            this.optbtn135.Size = new System.Drawing.Size(14, 13);
            this.optbtn135.TabIndex = 1;
            this.optbtn135.TabStop = true;
            this.optbtn135.UseVisualStyleBackColor = true;
            // 
            // picbxCenter
            // 
            this.picbxCenter.Image = global::dordeLin.Properties.Resources.SquareIpCenterb;
            this.picbxCenter.Location = new System.Drawing.Point(32, 53);
            this.picbxCenter.Name = "picbxCenter";
            this.picbxCenter.Size = new System.Drawing.Size(32, 32);
            this.picbxCenter.TabIndex = 84;
            this.picbxCenter.TabStop = false;
            // 
            // picbx090
            // 
            this.picbx090.Image = global::dordeLin.Properties.Resources.SquareIp090b;
            this.picbx090.Location = new System.Drawing.Point(158, 17);
            this.picbx090.Name = "picbx090";
            this.picbx090.Size = new System.Drawing.Size(32, 32);
            this.picbx090.TabIndex = 83;
            this.picbx090.TabStop = false;
            // 
            // picbx045
            // 
            this.picbx045.Image = global::dordeLin.Properties.Resources.SquareIp045b;
            this.picbx045.Location = new System.Drawing.Point(196, 17);
            this.picbx045.Name = "picbx045";
            this.picbx045.Size = new System.Drawing.Size(32, 32);
            this.picbx045.TabIndex = 82;
            this.picbx045.TabStop = false;
            // 
            // picbx000
            // 
            this.picbx000.Image = global::dordeLin.Properties.Resources.SquareIp000b;
            this.picbx000.Location = new System.Drawing.Point(196, 53);
            this.picbx000.Name = "picbx000";
            this.picbx000.Size = new System.Drawing.Size(32, 32);
            this.picbx000.TabIndex = 81;
            this.picbx000.TabStop = false;
            // 
            // picbx315
            // 
            this.picbx315.Image = global::dordeLin.Properties.Resources.SquareIp315b;
            this.picbx315.Location = new System.Drawing.Point(196, 88);
            this.picbx315.Name = "picbx315";
            this.picbx315.Size = new System.Drawing.Size(32, 32);
            this.picbx315.TabIndex = 80;
            this.picbx315.TabStop = false;
            // 
            // picbx135
            // 
            this.picbx135.Image = global::dordeLin.Properties.Resources.SquareIp135b;
            this.picbx135.Location = new System.Drawing.Point(122, 17);
            this.picbx135.Name = "picbx135";
            this.picbx135.Size = new System.Drawing.Size(32, 32);
            this.picbx135.TabIndex = 79;
            this.picbx135.TabStop = false;
            // 
            // picbx180
            // 
            this.picbx180.Image = global::dordeLin.Properties.Resources.SquareIp180b;
            this.picbx180.Location = new System.Drawing.Point(122, 53);
            this.picbx180.Name = "picbx180";
            this.picbx180.Size = new System.Drawing.Size(32, 32);
            this.picbx180.TabIndex = 78;
            this.picbx180.TabStop = false;
            // 
            // picbx225
            // 
            this.picbx225.Image = global::dordeLin.Properties.Resources.SquareIp225b;
            this.picbx225.Location = new System.Drawing.Point(122, 88);
            this.picbx225.Name = "picbx225";
            this.picbx225.Size = new System.Drawing.Size(32, 32);
            this.picbx225.TabIndex = 77;
            this.picbx225.TabStop = false;
            // 
            // picbx270
            // 
            this.picbx270.Image = global::dordeLin.Properties.Resources.SquareIp270b;
            this.picbx270.Location = new System.Drawing.Point(158, 88);
            this.picbx270.Name = "picbx270";
            this.picbx270.Size = new System.Drawing.Size(32, 32);
            this.picbx270.TabIndex = 74;
            this.picbx270.TabStop = false;
            // 
            // optbtn270
            // 
            this.optbtn270.AutoSize = true;
            this.optbtn270.Location = new System.Drawing.Point(168, 124);
            this.optbtn270.Name = "optbtn270";
            this.optbtn270.Size = new System.Drawing.Size(14, 13);
            this.optbtn270.TabIndex = 6;
            this.optbtn270.TabStop = true;
            this.optbtn270.UseVisualStyleBackColor = true;
            // 
            // optbtn000
            // 
            this.optbtn000.AutoSize = true;
            this.optbtn000.Location = new System.Drawing.Point(234, 61);
            this.optbtn000.Name = "optbtn000";
            this.optbtn000.Size = new System.Drawing.Size(14, 13);
            this.optbtn000.TabIndex = 4;
            this.optbtn000.TabStop = true;
            this.optbtn000.UseVisualStyleBackColor = true;
            // 
            // optbtn090
            // 
            this.optbtn090.AutoSize = true;
            this.optbtn090.Location = new System.Drawing.Point(168, 1);
            this.optbtn090.Name = "optbtn090";
            this.optbtn090.Size = new System.Drawing.Size(14, 13);
            this.optbtn090.TabIndex = 2;
            this.optbtn090.TabStop = true;
            this.optbtn090.UseVisualStyleBackColor = true;
            // 
            // optbtnCenter
            // 
            this.optbtnCenter.AutoSize = true;
            this.optbtnCenter.Location = new System.Drawing.Point(12, 61);
            this.optbtnCenter.Name = "optbtnCenter";
            this.optbtnCenter.Size = new System.Drawing.Size(14, 13);
            this.optbtnCenter.TabIndex = 0;
            this.optbtnCenter.TabStop = true;
            this.optbtnCenter.UseVisualStyleBackColor = true;
            // 
            // optbtn180
            // 
            this.optbtn180.AutoSize = true;
            this.optbtn180.Location = new System.Drawing.Point(102, 61);
            this.optbtn180.Name = "optbtn180";
            this.optbtn180.Size = new System.Drawing.Size(14, 13);
            this.optbtn180.TabIndex = 8;
            this.optbtn180.TabStop = true;
            this.optbtn180.UseVisualStyleBackColor = true;
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(12, 148);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 3;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(198, 148);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Draw";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(109, 148);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(15, 175);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 73;
            this.txtBxVersion.TabStop = false;
            this.txtBxVersion.Text = "Version 2.0";
            // 
            // ColumnSqInsPtForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(293, 200);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtBxVersion);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnSqInsPtForm";
            this.Text = "Column Insertion Point";
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx090)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx045)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx000)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx315)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx135)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx180)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx225)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx270)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
