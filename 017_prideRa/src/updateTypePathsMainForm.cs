/*
 * Lets the user choose new folders for a list of type paths and writes old/new pairs into a
 * two-column array supplied by the caller. The constructor stores both arrays in static fields.
 * Load fills the list and restores the last radio choice and folder from the current user's
 * registry; OK saves them back and fills the array. In all mode every path maps to the one folder
 * in the text box. In individual mode, one updateTypePathsIndividualForm per path is shown in
 * turn. UpdateTypePaths.cont is set true by OK and false by Cancel.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Microsoft.Win32;

namespace prideRa
{
    public partial class updateTypePathsMainForm : Form
    {
        /// <summary>
        /// Per-user registry key used by both the load and save steps, so saved choices come back
        /// on the next run.
        /// </summary>
        public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + prideRa.UpdateTypePaths.softwareName;
        public static string[] paths;
        /// <summary>
        /// Filled in place. Because it is the caller's array, column 0 receives each old path and
        /// column 1 its replacement. It needs at least as many rows as paths has entries.
        /// </summary>
        public static string[,] oldNewPaths;
        /// <summary>
        /// Opened read-only once, when the type is first used. If the key did not exist then, this
        /// field stays null for the session, and Load uses defaults even after OK creates the key.
        /// </summary>
        public static RegistryKey key = Registry.CurrentUser.OpenSubKey(regFolder);
        /// <summary>
        /// Stores both arrays in statics before Load runs, so Load and OK act on the most recent
        /// caller's arrays.
        /// </summary>
        public updateTypePathsMainForm(string[] _paths, string[,] _oldNewPaths)
        {
            InitializeComponent();

            paths = _paths;
            oldNewPaths = _oldNewPaths;
        }

        private void updateTypePathsMainForm_Load(object sender, EventArgs e)
        {
            foreach (string path in paths)
            {
                lstBxPaths.Items.Add(path);
            }

            if (key != null)
            {
                try
                {
                    // A missing value makes GetValue return null and ToString throw, which the
                    // catch turns into the all-paths default. Any stored value other than rdBtnAll
                    // selects individual mode.
                    string po = key.GetValue("pathOption").ToString();
                    if (po == "rdBtnAll")
                        rdBtnAll.Checked = true;
                    else
                        rdBtnIndividual.Checked = true;
                }
                catch
                {
                    rdBtnAll.Checked = true;
                }

                // Same pattern: when no folder is stored, the text box stays empty.
                try { txtBxNewPath.Text = key.GetValue("newPath").ToString(); } catch { }
            }
            else
                rdBtnAll.Checked = true;


            if (areValuesValid())
                acceptEnable();
            else acceptDisable();

        }

        /// <summary>
        /// Fires when rdBtnAll turns on or off. It turns off whenever rdBtnIndividual is picked in
        /// the same panel, so this one handler serves both buttons.
        /// </summary>
        private void rdBtnAll_CheckedChanged(object sender, EventArgs e)
        {
            enableTextBox();

            if (areValuesValid())
                acceptEnable();
            else acceptDisable();
        }

        private void btnNewPathBrowse_Click(object sender, EventArgs e)

        {
            // Starts the folder browser at the typed folder only when that folder exists.
            if (Common.valid.str(txtBxNewPath.Text) && System.IO.Directory.Exists(txtBxNewPath.Text))
                fldrBrwsrNewPath.SelectedPath = txtBxNewPath.Text;

            DialogResult ifrm = fldrBrwsrNewPath.ShowDialog(this);

            if(ifrm == DialogResult.OK)
            {
                string fldr = fldrBrwsrNewPath.SelectedPath;

                if (Common.valid.str(fldr))
                    txtBxNewPath.Text = fldr;
            }

            if (areValuesValid())
                acceptEnable();
            else acceptDisable();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Tells the caller not to apply any path changes.
            prideRa.UpdateTypePaths.cont = false;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Checked again because the text box may have been edited after the button was last
            // enabled.
            if (!areValuesValid())
            {
                acceptDisable();
                return;
            }
            prideRa.UpdateTypePaths.cont = true;

            //reg variables
            RegistryKey key = Registry.CurrentUser.OpenSubKey(regFolder, true);

            // Creates the key on the first save so that later runs can restore the choice.
            if (key == null)
                key = Registry.CurrentUser.CreateSubKey(regFolder);

            if (key != null)
            {
                if (rdBtnAll.Checked)
                    key.SetValue("pathOption", "rdBtnAll");
                else
                    key.SetValue("pathOption", "rdBtnIndividual");

                // An empty folder is not written, so any previously stored folder stays.
                if(Common.valid.str(txtBxNewPath.Text))
                    key.SetValue("newPath", txtBxNewPath.Text);
                key.Close();

                if (rdBtnAll.Checked)
                {
                    string newPath = txtBxNewPath.Text;

                    // Example: paths {A, B} with folder D give rows (A, D) and (B, D).
                    for (int i = 0; i < paths.Length; i++)
                    {
                        oldNewPaths[i, 0] = paths[i];
                        oldNewPaths[i, 1] = newPath;
                    }
                }
                else if (rdBtnIndividual.Checked)
                {
                    // Starting folder for each individual form; empty when the text box does not
                    // name an existing folder.
                    string newFolder = "";

                    if (Common.valid.str(txtBxNewPath.Text) && System.IO.Directory.Exists(txtBxNewPath.Text))
                        newFolder = txtBxNewPath.Text;

                    int ctr = 0;
                    foreach(string path in paths)
                    {
                        updateTypePathsIndividualForm individualForm = new updateTypePathsIndividualForm(path, newFolder);
                        // With three paths, the second form reads "Update Individual Type Path 2
                        // of 3". ctr advances only after a row is filled, so it serves as both
                        // counter and row index.
                        individualForm.Text = "Update Individual Type Path " + (ctr+1).ToString() + " of " + paths.Length.ToString();
                        individualForm.StartPosition = FormStartPosition.CenterParent;
                        Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, individualForm, false);

                        // An empty newPath after a form closes stops the loop. Earlier rows keep
                        // their pairs, later rows are left as they were, and cont remains true.
                        if (Common.valid.str(prideRa.updateTypePathsIndividualForm.newPath))
                        {
                            oldNewPaths[ctr, 0] = path;
                            oldNewPaths[ctr, 1] = prideRa.updateTypePathsIndividualForm.newPath;
                            ctr++;
                        }
                        else
                            break; //cancel out
                    }
                }
            }

            this.Close();
        }

        private void enableTextBox()
        {
            if (rdBtnAll.Checked)
            {
                txtBxNewPath.Enabled = true;
                btnNewPathBrowse.Enabled = true;
            }
            else
            {
                txtBxNewPath.Enabled = false;
                btnNewPathBrowse.Enabled = false;
            }
        }

        private void acceptDisable()
        {
            btnOK.Enabled = false;
            // Borrows the browse button's colour so a disabled OK looks like an ordinary button;
            // acceptEnable restores the green.
            btnOK.BackColor = btnNewPathBrowse.BackColor;
        }

        private void acceptEnable()
        {
            btnOK.Enabled = true;
            btnOK.BackColor = System.Drawing.Color.DarkSeaGreen;
        }

        /// <summary>
        /// Individual mode is always accepted because each path gets its own prompt. All mode needs
        /// text that passes Common.valid.str and names an existing directory. With neither radio
        /// checked, the result is false.
        /// </summary>
        private bool areValuesValid()
        {
            bool iRtn = false;

            if (rdBtnIndividual.Checked)
            {
                iRtn = true;
            } else if (rdBtnAll.Checked && Common.valid.str(txtBxNewPath.Text) && System.IO.Directory.Exists(txtBxNewPath.Text))
            {
                iRtn = true;
            }

            return iRtn;
        }
    }
}
