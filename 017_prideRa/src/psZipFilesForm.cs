/*
 * psZipFiles' dialog: the archive's name (the drawing's name at first), the SIF, CIF, SOT and DIS
 * files and the project folders beside the drawing to take along (all ticked at first), and what
 * to do with the archive (open its folder, or mail it). OK sets the PsZipFiles fields the command
 * reads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace prideRa
{
    public class psZipFilesForm : System.Windows.Forms.Form
    {
        public System.Windows.Forms.TextBox txtbxArchiveName;
        public System.Windows.Forms.CheckedListBox chklstFiles;
        public System.Windows.Forms.CheckedListBox chklstFolders;
        public System.Windows.Forms.RadioButton rdbtnOpenFolder;
        public System.Windows.Forms.RadioButton rdbtnEmail;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private readonly DirectoryInfo dwgFolder;

        public psZipFilesForm()
        {
            InitializeComponent();
            string dwgName = nordeTix.SysVarsGet.getDwgName();
            txtbxArchiveName.Text = Path.GetFileNameWithoutExtension(dwgName);
            dwgFolder = new DirectoryInfo(nordeTix.SysVarsGet.getDwgPrefix());
            if (!dwgFolder.Exists) return;
            string[] kinds = { ".sif", ".cif", ".sot", ".dis" };
            foreach (FileInfo fi in dwgFolder.GetFiles().Where(f => kinds.Contains(f.Extension.ToLowerInvariant())).OrderBy(f => f.Name))
                chklstFiles.Items.Add(fi.Name, true);
            foreach (DirectoryInfo di in dwgFolder.GetDirectories().OrderBy(d => d.Name))
                chklstFolders.Items.Add(di.Name, true);
        }

        private FileInfo[] Checked(string extension)
        {
            FileInfo[] files = chklstFiles.CheckedItems.Cast<string>().Where(n => string.Equals(Path.GetExtension(n), extension, StringComparison.OrdinalIgnoreCase))
                .Select(n => new FileInfo(Path.Combine(dwgFolder.FullName, n))).ToArray();
            return files.Length > 0 ? files : null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!Common.valid.str(txtbxArchiveName.Text) || txtbxArchiveName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show("Please enter a valid archive name.");
                return;
            }
            PsZipFiles.archiveName = txtbxArchiveName.Text;
            if (dwgFolder.Exists)
            {
                PsZipFiles.sifFiles = Checked(".sif");
                PsZipFiles.cifFiles = Checked(".cif");
                PsZipFiles.sotFiles = Checked(".sot");
                PsZipFiles.disFiles = Checked(".dis");
                DirectoryInfo[] folders = chklstFolders.CheckedItems.Cast<string>().Select(n => new DirectoryInfo(Path.Combine(dwgFolder.FullName, n))).ToArray();
                PsZipFiles.prjFolders = folders.Length > 0 ? folders : null;
            }
            PsZipFiles.openFolder = rdbtnOpenFolder.Checked;
            PsZipFiles.emailZip = rdbtnEmail.Checked;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15), Text = "Archive name:" });
            txtbxArchiveName = new TextBox { Location = new Point(110, 12), Name = "txtbxArchiveName", Size = new Size(230, 20) };
            Controls.Add(new Label { AutoSize = true, Location = new Point(12, 42), Text = "Files:" });
            chklstFiles = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 60), Name = "chklstFiles", Size = new Size(160, 120) };
            Controls.Add(new Label { AutoSize = true, Location = new Point(180, 42), Text = "Project folders:" });
            chklstFolders = new CheckedListBox { CheckOnClick = true, Location = new Point(180, 60), Name = "chklstFolders", Size = new Size(160, 120) };
            rdbtnOpenFolder = new RadioButton { AutoSize = true, Checked = true, Location = new Point(12, 190), Name = "rdbtnOpenFolder", Text = "Open folder" };
            rdbtnEmail = new RadioButton { AutoSize = true, Location = new Point(120, 190), Name = "rdbtnEmail", Text = "Email" };
            btnOK = new Button { Location = new Point(184, 220), Name = "btnOK", Size = new Size(75, 23), Text = "OK" };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(265, 220), Name = "btnCancel", Size = new Size(75, 23), Text = "Cancel" };
            Controls.AddRange(new Control[] { txtbxArchiveName, chklstFiles, chklstFolders, rdbtnOpenFolder, rdbtnEmail, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(352, 255);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "psZipFilesForm";
            Text = Properties.Settings.Default.sPsZip;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
