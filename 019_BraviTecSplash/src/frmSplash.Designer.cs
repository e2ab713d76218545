using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace BraviTecSplash
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSplash : System.Windows.Forms.Form
    {

		//Form overrides dispose to clean up the component list.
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

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
        private void InitializeComponent()
        {
			lblVersion = new System.Windows.Forms.Label();
			SuspendLayout();
			//
			//lblVersion
			//
			lblVersion.AutoSize = true;
			lblVersion.BackColor = System.Drawing.Color.Transparent;
			lblVersion.ForeColor = System.Drawing.Color.White;
			lblVersion.Location = new System.Drawing.Point(40, 442);
			lblVersion.Name = "lblVersion";
			lblVersion.Size = new System.Drawing.Size(69, 13);
			lblVersion.TabIndex = 0;
            lblVersion.Text = "Version: 5.00";
			//
			//SplashScreen
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackgroundImage = My.Resources.Resources.CI_Libraries_SplashScreen;
			BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			ClientSize = new System.Drawing.Size(856, 491);
			Controls.Add(lblVersion);
			DoubleBuffered = true;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Name = "frmSplash";
			Text = "SplashScreen";
			ResumeLayout(false);
			PerformLayout();
		}

		internal System.Windows.Forms.Label lblVersion;
	}
}
