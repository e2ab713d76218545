using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace CILibraryforAutoCADSetup
{
	[DesignerGenerated]
	public class frmCompleted : Form
    {
        private System.ComponentModel.IContainer components;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("btnClose")]
        private Button _btnClose;

        internal virtual PictureBox PictureBox1 { get; set; }

        internal virtual Button btnClose
        {
            get => _btnClose;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Equivalent local variable for EventHandler
                EventHandler atmp = new EventHandler(this.btnClose_Click);
                Button tmp = _btnClose;
                if (tmp != null)
                {
                    tmp.Click -= atmp;
                }
                _btnClose = value;
                tmp = _btnClose;
                if (tmp != null)
                {
                    tmp.Click += atmp;
                }
            }
        }

        internal virtual Label Label2 { get; set; }

        internal virtual Label Label4 { get; set; }

        public frmCompleted()
		{
			Shown += this.frmCompleted_Shown;
			Load += this.frmCompleted_Load;
			InitializeComponent();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
		}

		public void frmCompleted_Shown(object sender, EventArgs e)
		{
		}

		private void frmCompleted_Load(object sender, EventArgs e)
		{
            
        }

		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompleted));
            btnClose = new System.Windows.Forms.Button();
            Label2 = new System.Windows.Forms.Label();
            Label4 = new System.Windows.Forms.Label();
            PictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // btnClose
            // 
            btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnClose.Location = new System.Drawing.Point( 158, 270);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size( 75, 23);
            btnClose.TabIndex = 3;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            Label2.Location = new System.Drawing.Point( 80, 239);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size( 235, 13);
            Label2.TabIndex = 5;
            Label2.Text = "Version: 8.0.0.0";
            Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Label4.Location = new System.Drawing.Point( 99, 185);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size( 193, 40);
            Label4.TabIndex = 7;
            Label4.Text = "GALVENO Library for AutoCAD\r\nInstallation Complete";
            Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PictureBox1
            // 
            PictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            PictureBox1.Image = global::CILibraryforAutoCADSetup.My.Resources.Resources.CI_Libraries_140x140;
            PictureBox1.Location = new System.Drawing.Point( 125, 25);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new System.Drawing.Size( 140, 140);
            PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PictureBox1.TabIndex = 2;
            PictureBox1.TabStop = false;
            // 
            // frmCompleted
            // 
            AcceptButton = btnClose;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size( 390, 314);
            Controls.Add(Label4);
            Controls.Add(Label2);
            Controls.Add(btnClose);
            Controls.Add(PictureBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "frmCompleted";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "GALVENO Library for AutoCAD";
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
