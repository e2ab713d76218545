using System.Drawing;
using System.Windows.Forms;
namespace CILibraryforAutoCADSetup
{
	// Asks whether to install the new version; Yes starts the update (Module1.UpdateMyApp).
	public class frmConfirm : Form
	{
		internal virtual Label Label1 { get; set; }
		internal virtual Label Label2 { get; set; }
		internal virtual Label lblCurrentVersion { get; set; }
		internal virtual Label lblNewVersion { get; set; }
		internal virtual Button btnYes { get; set; }
		internal virtual Button btnNo { get; set; }

		public frmConfirm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Label1 = new Label();
			Label2 = new Label();
			lblCurrentVersion = new Label();
			lblNewVersion = new Label();
			btnYes = new Button();
			btnNo = new Button();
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
			btnYes.DialogResult = DialogResult.Yes;
			btnYes.Location = new Point(60, 75);
			btnYes.Name = "btnYes";
			btnYes.Size = new Size(75, 23);
			btnYes.Text = "Update";
			btnNo.DialogResult = DialogResult.No;
			btnNo.Location = new Point(150, 75);
			btnNo.Name = "btnNo";
			btnNo.Size = new Size(75, 23);
			btnNo.Text = "Later";
			AcceptButton = btnYes;
			CancelButton = btnNo;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(292, 112);
			Controls.Add(Label1);
			Controls.Add(lblCurrentVersion);
			Controls.Add(Label2);
			Controls.Add(lblNewVersion);
			Controls.Add(btnYes);
			Controls.Add(btnNo);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmConfirm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "CI Library for AutoCAD Update Available";
			ResumeLayout(false);
		}
	}
}
