/*
 * Shows an always-on-top expiring-license dialog with the same gradient header as the expired
 * dialog. Continue closes it with Cancel and Remind Me Later with OK, so the caller tells the two
 * choices apart by the ShowDialog result.
 */
using C1.Win.Ribbon;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials.Legacy
{
	public class frmReminder : C1RibbonForm
	{
		/// <summary>
		/// Internal labels let other code in the assembly change texts, such as the days-left line,
		/// after construction.
		/// </summary>
		internal Label label3;

		private Panel panel2;

		private Panel panel1;

		internal Label label2;

		internal Label label1;

		internal Label label6;

		internal Button button2;

		internal Button button1;

		private System.ComponentModel.IContainer components = null;

		public frmReminder()
		{
			InitializeComponent();
		}

		private void frmReminder_Load(object sender, EventArgs e)
		{
		}

		public static LinearGradientBrush PaintBG(int myheight)
		{
			LinearGradientBrush result = new LinearGradientBrush(new Point(0, 0), new Point(0, myheight), Color.FromArgb(255, 0, 80, 150), Color.FromArgb(255, 0, 106, 179));
			return result;
		}

		private void panel2_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.FillRectangle(PaintBG(panel2.Height), base.ClientRectangle);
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
			label1 = new Label();
			label2 = new Label();
			label3 = new Label();
			button2 = new Button();
			button1 = new Button();
			panel2 = new Panel();
			label6 = new Label();
			panel1 = new Panel();
			panel2.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// label1
			// 
			label1.Location = new Point(12, 97);
			label1.Name = "label1";
			label1.Size = new Size(335, 13);
			label1.TabIndex = 2;
			label1.Text = "Your License is Expiring.";
			label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			label2.Location = new Point(12, 144);
			label2.Name = "label2";
			label2.Size = new Size(335, 13);
			label2.TabIndex = 3;
			label2.Text = "Contact Mitavan to renew your license.";
			label2.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			label3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label3.ForeColor = Color.DarkRed;
			label3.Location = new Point(12, 121);
			label3.Name = "label3";
			label3.Size = new Size(335, 13);
			label3.TabIndex = 4;
			label3.Text = "30 Days Left";
			label3.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// button2
			// 
			button2.DialogResult = DialogResult.OK;
			button2.Location = new Point(182, 14);
			button2.Name = "button2";
			button2.Size = new Size(102, 23);
			button2.TabIndex = 6;
			button2.Text = "Remind Me Later";
			button2.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			button1.DialogResult = DialogResult.Cancel;
			button1.Location = new Point(74, 14);
			button1.Name = "button1";
			button1.Size = new Size(102, 23);
			button1.TabIndex = 5;
			button1.Text = "Continue";
			button1.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			panel2.BackColor = Color.FromArgb(0, 106, 179);
			panel2.Controls.Add(label6);
			panel2.Dock = DockStyle.Top;
			panel2.Location = new Point(0, 0);
			panel2.Name = "panel2";
			panel2.Padding = new Padding(10);
			panel2.Size = new Size(359, 69);
			panel2.TabIndex = 17;
			panel2.Paint += new PaintEventHandler(panel2_Paint);
			// 
			// label6
			// 
			label6.BackColor = Color.Transparent;
			label6.Font = new Font("Microsoft Sans Serif", 16.25f);
			label6.ForeColor = Color.White;
			label6.Location = new Point(12, 21);
			label6.Name = "label6";
			label6.Size = new Size(334, 26);
			label6.TabIndex = 7;
			label6.Text = "License Expiring";
			label6.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// panel1
			// 
			panel1.BackColor = Color.Gainsboro;
			panel1.Controls.Add(button2);
			panel1.Controls.Add(button1);
			panel1.Dock = DockStyle.Bottom;
			panel1.Location = new Point(0, 191);
			panel1.Name = "panel1";
			panel1.Padding = new Padding(10);
			panel1.Size = new Size(359, 50);
			panel1.TabIndex = 16;
			// 
			// frmReminder
			// 
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			BackgroundColor = Color.White;
			ClientSize = new Size(359, 241);
			Controls.Add(panel2);
			Controls.Add(panel1);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmReminder";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "License Expiring";
			TopMost = true;
			Load += new EventHandler(frmReminder_Load);
			panel2.ResumeLayout(false);
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
