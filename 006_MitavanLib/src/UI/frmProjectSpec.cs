using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.UI
{
    /// <summary>
    /// Asks for the data folder (where master.db and the enterprises' files live) and saves it in PMPointer.xml on OK.
    /// </summary>
    public class frmProjectSpec : Form
    {
        public TextBox txtData;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public frmProjectSpec()
        {
            txtData = new TextBox { Name = "txtData", Location = new Point(12, 12), Width = 300, Text = PMPointer.GetDataPath() };
            btnBrowse = new Button { Name = "btnBrowse", Text = "...", Location = new Point(318, 11), Width = 30 };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(192, 46) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(273, 46), DialogResult = DialogResult.Cancel };
            btnBrowse.Click += (s, e) =>
            {
                using (var dlg = new FolderBrowserDialog { SelectedPath = txtData.Text })
                    if (dlg.ShowDialog(this) == DialogResult.OK) txtData.Text = dlg.SelectedPath;
            };
            btnOK.Click += (s, e) =>
            {
                PMPointer.SaveDataPath(txtData.Text);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { txtData, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmProjectSpec";
            Text = "Data Information";
        }
    }
}
