/*
 * A dialog that shows where each file and folder from a zip package will be unpacked and lets the
 * user move them to other folders. The constructor stores the zip file and the FilePathOrigins
 * object, and the Load handler fills one list box per category from their destination paths. The
 * folder buttons rewrite those destinations in place on the shared FilePathOrigins object, so the
 * caller sees the changes after the dialog closes. Apply closes with DialogResult.OK, while Cancel
 * closes without setting it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace prideRa
{
    public partial class psUnZipFilesForm : Form
    {
        public FileInfo zipFile; 
        public FilePathOrigins fpo;
        /// <summary>
        /// The fields are assigned after InitializeComponent but before Load fires, so the Load
        /// handler can read them.
        /// </summary>
        public psUnZipFilesForm(FileInfo _zipFile, FilePathOrigins _fpo)
        {
            InitializeComponent();
            zipFile = _zipFile;
            fpo = _fpo;
        }
        private void psZipFilesForm_Load(object sender, EventArgs e)
        {
            // If any check fails, every list stays empty and every panel except the drawing panel
            // stays disabled, as set in the designer.
            if(zipFile != null && zipFile.Exists && fpo != null && fpo.bIsValid)
            {
                lblZipFileName.Text = zipFile.FullName;
                // The drawing entry is added without a null check, so a valid FilePathOrigins is
                // expected to carry dwgFile.
                lstBxDwgFiles.Items.Add(fpo.dwgFile.fileDestination.FullName);
                if (fpo.sifFiles != null && fpo.sifFiles.Count > 0)
                {
                    for (int i = 0; i < fpo.sifFiles.Count; i++)
                        lstBxSifFiles.Items.Add(fpo.sifFiles[i].fileDestination.FullName);
                    // A panel is enabled only when its list has at least one entry, so its
                    // destination button cannot be used with an empty list.
                    pnlSif.Enabled = true;
                }
                if (fpo.cifFiles != null && fpo.cifFiles.Count > 0)
                {
                    for (int i = 0; i < fpo.cifFiles.Count; i++)
                        lstBxCifFiles.Items.Add(fpo.cifFiles[i].fileDestination.FullName);
                    pnlCif.Enabled = true;
                }
                if (fpo.prjFolders != null && fpo.prjFolders.Count > 0)
                {
                    for (int i = 0; i < fpo.prjFolders.Count; i++)
                        lstBxPrjFolders.Items.Add(fpo.prjFolders[i].directoryDestination.FullName);
                    pnlPrj.Enabled = true;
                }
                if (fpo.sotFiles != null && fpo.sotFiles.Count > 0)
                {
                    for (int i = 0; i < fpo.sotFiles.Count; i++)
                        lstBxSotFiles.Items.Add(fpo.sotFiles[i].fileDestination.FullName);
                    pnlSot.Enabled = true;
                }
                if (fpo.disFiles != null && fpo.disFiles.Count > 0)
                {
                    for (int i = 0; i < fpo.disFiles.Count; i++)
                        lstBxDisFiles.Items.Add(fpo.disFiles[i].fileDestination.FullName);
                    pnlDis.Enabled = true;
                }
            }
        }

        private void btnDwgDestinationFolder_Click(object sender, EventArgs e)
        {
            DirectoryInfo dwgDir = fpo.dwgFile.fileDestination.Directory;
            // Starting the dialog in the current folder only works when that folder exists;
            // otherwise the dialog keeps its last path.
            if (dwgDir.Exists)
                fldrBrwsrDlg.SelectedPath = dwgDir.FullName;

            DialogResult result = fldrBrwsrDlg.ShowDialog(this);
            if(result == DialogResult.OK)
            {
                // Only the folder changes: for example, C:\out plus a.dwg gives C:\out\a.dwg, and
                // the file name is kept.
                fpo.dwgFile.fileDestination = new FileInfo(string.Format("{0}\\{1}", fldrBrwsrDlg.SelectedPath, fpo.dwgFile.fileDestination.Name));
                lstBxDwgFiles.Items.Clear();
                lstBxDwgFiles.Items.Add(fpo.dwgFile.fileDestination.FullName);
            }
        }

        private void btnSifDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.sifFiles = lstbxOperations(lstBxSifFiles, fpo.sifFiles);
        }

        private void btnCifDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.cifFiles = lstbxOperations(lstBxCifFiles, fpo.cifFiles);
        }

        /// <summary>
        /// Works like lstbxOperations but on folders: the dialog starts at the parent of the
        /// current destination, and the folder's own name is kept under the chosen path.
        /// </summary>
        private void btnPrjDestinationFolder_Click(object sender, EventArgs e)
        {
            // With nothing selected, every listed folder is moved.
            List<string> selListNames = new List<string>();
            if (lstBxPrjFolders.SelectedItems.Count > 0)
            {
                foreach (Object item in lstBxPrjFolders.SelectedItems)
                    selListNames.Add(item.ToString());
            }
            else
            {
                for (int j = 0; j < lstBxPrjFolders.Items.Count; j++)
                    selListNames.Add(lstBxPrjFolders.Items[j].ToString());
            }
            int k = 0; bool bDirSelected = false; DialogResult result = DialogResult.Cancel;
            for (int i = 0; i < lstBxPrjFolders.Items.Count; i++)
            {
                if (string.Compare(lstBxPrjFolders.Items[i].ToString(), selListNames[k], true) == 0)
                {
                    if (!bDirSelected)
                    {
                        // Parent is null for a root directory, which is why it is checked here,
                        // unlike in lstbxOperations.
                        DirectoryInfo di = fpo.prjFolders[i].directoryDestination.Parent;
                        if (di != null && di.Exists)
                            fldrBrwsrDlg.SelectedPath = di.FullName;
                        result = fldrBrwsrDlg.ShowDialog(this);
                    }
                    if (result == DialogResult.OK)
                    {
                        bDirSelected = true;
                        fpo.prjFolders[i].directoryDestination = new DirectoryInfo(string.Format("{0}\\{1}", fldrBrwsrDlg.SelectedPath, fpo.prjFolders[i].directoryDestination.Name));
                        k += 1;
                    }
                    if (k == selListNames.Count)
                    {
                        lstBxPrjFolders.Items.Clear();
                        for (int j = 0; j < fpo.prjFolders.Count; j++)
                            lstBxPrjFolders.Items.Add(fpo.prjFolders[j].directoryDestination.FullName);
                        break;
                    }
                }
            }
        }

        private void btnSotDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.sotFiles = lstbxOperations(lstBxSotFiles, fpo.sotFiles);
        }

        private void btnDisDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.disFiles = lstbxOperations(lstBxDisFiles, fpo.disFiles);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void grphbtnApply_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close is what lets the caller tell Apply from Cancel.
            DialogResult = DialogResult.OK;
            Close();  
        }

        // Helper functions
        private List<FileOriginDestination> lstbxOperations(ListBox lstbx, List<FileOriginDestination> filesLists)
        {
            List<string> selListNames = new List<string>();
            if (lstbx.SelectedItems.Count > 0)
            {
                foreach (Object item in lstbx.SelectedItems)
                    selListNames.Add(item.ToString());
            }
            else
            {
                for (int j = 0; j < lstbx.Items.Count; j++)
                    selListNames.Add(lstbx.Items[j].ToString());
            }
            int k = 0; bool bDirSelected = false;  DialogResult result = DialogResult.Cancel;
            // The i-th list box item is treated as filesLists[i], so both must be in the same
            // order. SelectedItems come back in list order, so k advances through the selected
            // names as they are reached. For example, with items A, B, C and A and C selected, A
            // opens the dialog and sets k to 1, B is skipped, and C sets k to 2, which refreshes
            // the list and stops.
            for (int i = 0; i < lstbx.Items.Count; i++)
            {
                if (string.Compare(lstbx.Items[i].ToString(), selListNames[k], true) == 0)
                {
                    // The dialog opens only at the first match, and its folder is reused for every
                    // later match.
                    if(!bDirSelected)
                    {
                        DirectoryInfo di = filesLists[i].fileDestination.Directory;
                        if (di.Exists)
                            fldrBrwsrDlg.SelectedPath = di.FullName;
                        result = fldrBrwsrDlg.ShowDialog(this);
                    }
                    // If the dialog is cancelled, k does not advance, so with distinct names no
                    // later item matches and nothing is changed or redrawn.
                    if (result == DialogResult.OK)
                    {
                        bDirSelected = true;
                        filesLists[i].fileDestination = new FileInfo(string.Format("{0}\\{1}", fldrBrwsrDlg.SelectedPath, filesLists[i].fileDestination.Name));
                        k += 1;
                    }
                    if (k == selListNames.Count)
                    {
                        // Clearing the items also clears the selection, so the next click moves
                        // every entry unless the user selects again.
                        lstbx.Items.Clear();
                        for (int j = 0; j < filesLists.Count; j++)
                            lstbx.Items.Add(filesLists[j].fileDestination.FullName);
                        break;
                    }
                }
            }
            return filesLists;
        }
    }
}
