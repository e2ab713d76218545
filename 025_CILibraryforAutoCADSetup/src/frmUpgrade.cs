using System.Drawing;
using System.Windows.Forms;
namespace CILibraryforAutoCADSetup
{
	// Shows the download's progress (Module1.UpdateMyApp): Label3 the status, Label7 the percentage.
	public class frmUpgrade : Form
	{
		internal virtual Label Label1 { get; set; }
		internal virtual Label Label2 { get; set; }
		internal virtual Label Label3 { get; set; }
		internal virtual Label Label7 { get; set; }
		internal virtual Label lblCurrentVersion { get; set; }
		internal virtual Label lblNewVersion { get; set; }
		internal virtual ProgressBar ProgressBar1 { get; set; }

		public frmUpgrade()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Label1 = new Label();
			Label2 = new Label();
			Label3 = new Label();
			Label7 = new Label();
			lblCurrentVersion = new Label();
			lblNewVersion = new Label();
			ProgressBar1 = new ProgressBar();
			SuspendLayout();
			Label1.Location = new Point(12, 15);
			Label1.Name = "Label1";
			Label1.Size = new Size(110, 13);
			Label1.Text = "Current Version:";
			lblCurrentVersion.Location = new Point(130, 15);
			lblCurrentVersion.Name = "lblCurrentVersion";
			lblCurrentVersion.Size = new Size(150, 13);
			Label2.Location = new Point(12, 40);
			Label2.Name = "Label2";
			Label2.Size = new Size(110, 13);
			Label2.Text = "New Version:";
			lblNewVersion.Location = new Point(130, 40);
			lblNewVersion.Name = "lblNewVersion";
			lblNewVersion.Size = new Size(150, 13);
			Label3.Location = new Point(12, 65);
			Label3.Name = "Label3";
			Label3.Size = new Size(200, 13);
			Label3.Text = "Status:";
			Label7.Location = new Point(230, 65);
			Label7.Name = "Label7";
			Label7.Size = new Size(50, 13);
			Label7.Text = "0%";
			Label7.TextAlign = ContentAlignment.TopRight;
			ProgressBar1.Location = new Point(12, 85);
			ProgressBar1.Name = "ProgressBar1";
			ProgressBar1.Size = new Size(268, 20);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(292, 120);
			Controls.Add(Label1);
			Controls.Add(lblCurrentVersion);
			Controls.Add(Label2);
			Controls.Add(lblNewVersion);
			Controls.Add(Label3);
			Controls.Add(Label7);
			Controls.Add(ProgressBar1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmUpgrade";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "CI Library for AutoCAD Update";
			ResumeLayout(false);
		}
	}
}
