/*
 * Shows a fixed-size, always-on-top expired-license dialog whose only button closes it with
 * Cancel. Its header panel is painted with a blue vertical gradient, and a link label passes a
 * help article address to Utilities.StartProcess.
 */
using C1.Win.Ribbon;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials.Legacy
{
	public class frmExpired : C1RibbonForm
	{
		private Panel panel2;

		private Panel panel1;

		internal Label label1;

		internal Label label6;

		internal Button button1;

		internal Label label2;

		private LinkLabel linkLabel1;

		private System.ComponentModel.IContainer components = null;

		public frmExpired()
		{
			InitializeComponent();
		}

		private void frmExpired_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The gradient runs from a darker blue at the top to a lighter blue at myheight, so
		/// passing the panel height spans it exactly once.
		/// </summary>
		public static LinearGradientBrush PaintBG(int myheight)
		{
			LinearGradientBrush result = new LinearGradientBrush(new Point(0, 0), new Point(0, myheight), Color.FromArgb(255, 0, 80, 150), Color.FromArgb(255, 0, 106, 179));
			return result;
		}

		private void panel2_Paint(object sender, PaintEventArgs e)
		{
			// The form's whole client rectangle is filled, but drawing is clipped to the panel.
			e.Graphics.FillRectangle(PaintBG(panel2.Height), base.ClientRectangle);
		}

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			Utilities.StartProcess("https://support.mitavan.example/hc/en-us/articles/33541894254103--License-Expired-error-appearing-in-Spec");
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExpired));
			button1 = new Button();
			label1 = new Label();
			label2 = new Label();
			panel2 = new Panel();
			label6 = new Label();
			panel1 = new Panel();
			linkLabel1 = new LinkLabel();
			panel2.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// button1
			// 
			button1.DialogResult = DialogResult.Cancel;
			button1.Location = new Point(130, 14);
			button1.Name = "button1";
			button1.Size = new Size(102, 23);
			button1.TabIndex = 0;
			button1.Text = "Exit";
			button1.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label1.ForeColor = Color.DarkRed;
			label1.Location = new Point(14, 102);
			label1.Name = "label1";
			label1.Size = new Size(335, 13);
			label1.TabIndex = 2;
			label1.Text = "Your License is Expired!";
			label1.TextAlign = ContentAlignment.TopCenter;
			// 
			// label2
			// 
			label2.Location = new Point(35, 128);
			label2.Name = "label2";
			label2.Size = new Size(292, 102);
			label2.TabIndex = 3;
			label2.Text = resources.GetString("label2.Text");
			label2.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// panel2
			// 
			panel2.BackColor = Color.FromArgb(0, 106, 179);
			panel2.Controls.Add(label6);
			panel2.Dock = DockStyle.Top;
			panel2.Location = new Point(0, 0);
			panel2.Name = "panel2";
			panel2.Padding = new Padding(10);
			panel2.Size = new Size(362, 69);
			panel2.TabIndex = 19;
			panel2.Paint += new PaintEventHandler(panel2_Paint);
			// 
			// label6
			// 
			label6.BackColor = Color.Transparent;
			label6.Font = new Font("Microsoft Sans Serif", 16.25f);
			label6.ForeColor = Color.White;
			label6.Location = new Point(14, 21);
			label6.Name = "label6";
			label6.Size = new Size(334, 26);
			label6.TabIndex = 7;
			label6.Text = "License Expired";
			label6.TextAlign = ContentAlignment.TopCenter;
			// 
			// panel1
			// 
			panel1.BackColor = Color.Gainsboro;
			panel1.Controls.Add(button1);
			panel1.Dock = DockStyle.Bottom;
			panel1.Location = new Point(0, 289);
			panel1.Name = "panel1";
			panel1.Padding = new Padding(10);
			panel1.Size = new Size(362, 50);
			panel1.TabIndex = 18;
			// 
			// linkLabel1
			// 
			linkLabel1.AutoSize = true;
			linkLabel1.Location = new Point(96, 241);
			linkLabel1.Name = "linkLabel1";
			linkLabel1.Size = new Size(170, 15);
			linkLabel1.TabIndex = 20;
			linkLabel1.TabStop = true;
			linkLabel1.Text = "Learn more in this help article ›";
			linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
			// 
			// frmExpired
			// 
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			BackgroundColor = Color.White;
			ClientSize = new Size(362, 339);
			Controls.Add(linkLabel1);
			Controls.Add(panel2);
			Controls.Add(panel1);
			Controls.Add(label2);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmExpired";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "License Expired";
			TopMost = true;
			Load += new EventHandler(frmExpired_Load);
			panel2.ResumeLayout(false);
			panel1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
    }
}
