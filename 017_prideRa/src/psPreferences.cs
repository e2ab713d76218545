/*
 * Shows a preferences dialog inside AutoCAD and moves settings between its controls and the
 * psCommon stores. The constructor loads the placement mode, the catalog "remember position" flag
 * and the options-form display flag into the controls. Apply writes all three back; Cancel closes
 * without saving. The second tab overwrites the stored Bounds value for a fixed list of dialogs
 * under the current AutoCAD profile. The sign-in label shows login state from MyPlugin.login and
 * can end the session. psPreferencesMethod.psPreferences opens the form modally over the AutoCAD
 * main window and disposes it once it closes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Windows.Forms;

namespace prideRa
{
    /// <summary>
    /// Summary description for psPreferencesForm.
    /// </summary>
    public class psPreferencesForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Static, so every instance shares it; it is set when the type loads and read again in
        /// each constructor, so a new dialog shows the stored value at the time it opens.
        /// </summary>
        private static string psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
        private System.Windows.Forms.GroupBox grpBxPlacementOptions;
        private System.Windows.Forms.RadioButton rdBtn2d;
        private System.Windows.Forms.RadioButton rdBtn2d3d;
        private System.Windows.Forms.RadioButton rdBtn3d;
        private System.Windows.Forms.GroupBox grpBxCatalogViewer;
        private System.Windows.Forms.CheckBox chkCatalogViewer;
        private System.Windows.Forms.GroupBox grpBxResetAllDialogPostions;
        private System.Windows.Forms.Button btnResetAllDialogPos;
        private System.Windows.Forms.TabControl tbCtrTechTool;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox gpbOptionsForm;
        private System.Windows.Forms.CheckBox chkDisplayOptionsForm;
        private System.Windows.Forms.Label lblSignIn;
        private System.Windows.Forms.GroupBox grbSignIn;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region constructor/destructor
        public psPreferencesForm()
        {
            // Gets the integer flag from getRememberPosition; only the value 1 checks the box, and
            // every other value leaves it unchecked.
            int chkCatalogViewer_ce = 0;
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ToolTip ttUserInfo = new ToolTip();
            // The tooltip text is built once here, so it keeps showing these login details even
            // after a sign-out from this form.
            ttUserInfo.SetToolTip(lblSignIn, "ID:" + MyPlugin.login.UserId + " E-mail: " + MyPlugin.login.Email + " First Name: " + MyPlugin.login.FirstName + " Last Name: " + MyPlugin.login.LastName + " " + MyPlugin.login.CompanyName);

            // Query registry for options.  If present, set them in the radio
            // buttons
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();

            // 2D is tested first, then 3D; any other stored value, including an unrecognised one,
            // falls through to the "Both 2D and 3D" button.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                rdBtn2d.Checked = true;
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
                rdBtn3d.Checked = true;
            else
            {
                rdBtn2d3d.Checked = true;
            }

            chkCatalogViewer_ce = psCommon.Methods.getRememberPosition();
            if (chkCatalogViewer_ce == 1)
            { chkCatalogViewer.Checked = true; }
            else { chkCatalogViewer.Checked = false; }

            // String equality is exact and case-sensitive, so only "true" checks the box; "True"
            // or an empty value leaves it unchecked.
            if (psCommon.registry.psDisplayOptionsFormGet() == "true")
            { chkDisplayOptionsForm.Checked = true; }
            else { chkDisplayOptionsForm.Checked = false; }

            // The label text follows isValidAccessCode: logged-in users see their e-mail and can
            // click the label to sign out.
            if (!psCommon.Methods.isValidAccessCode) {
                lblSignIn.Text = "You are Logget Out"; }
            else
            {
                lblSignIn.Text = "Log Out: " + MyPlugin.login.Email.ToString();
            }
        }
        #endregion


        #region events

        private void lblSignIn_Click(object sender, EventArgs e)
        {
            // Clicking while already logged out does nothing, because pmAccess_Signout checks
            // isValidAccessCode first.
            pmAccess_Signout();
        }

        /// <summary>
        /// async void, so the click handler returns at the first await and the UI stays responsive
        /// while SessionSignOut runs.
        /// </summary>
        private async void pmAccess_Signout()
        {
            if (psCommon.Methods.isValidAccessCode)
            {
                DialogResult result = MessageBox.Show("Are you sure you want to log out?", "Logout", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    // The access flag is cleared and the form closed only when SessionSignOut
                    // returns true; a false result leaves both unchanged and shows an error.
                    bool closeapp = await MyPlugin.login.SessionSignOut();
                    if (closeapp)
                    {
                        psCommon.Methods.isValidAccessCode = false;

                        MessageBox.Show("You Successfully Logged Out");

                        Close();
                    }
                    else
                    {
                        MessageBox.Show("Error Siging out");
                    }
                }
            }
        }
        /// <summary>
        /// Saves "2D", "3D" or "2D3D" according to whichever radio button is checked; the third
        /// button is the fallback when neither of the first two is checked.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs ap)
        {
            // Set placement options in the registry and exit
            if (rdBtn2d.Checked)
                psCommon.registry.psPlacementOptionSet("2D");
            else if (rdBtn3d.Checked)
                psCommon.registry.psPlacementOptionSet("3D");
            else
                psCommon.registry.psPlacementOptionSet("2D3D");

            // Close does not end this method, so the two flags below are still saved after the
            // dialog is dismissed.
            Close();

            // Stored as 1 or 0, the same values the constructor compares against 1.
            if (chkCatalogViewer.Checked)
            { psCommon.Methods.setRememberPosition(1); }
            else
            { psCommon.Methods.setRememberPosition(0); }

            if (chkDisplayOptionsForm.Checked)
            { psCommon.registry.psDisplayOptionsForm("true"); }
            else { psCommon.registry.psDisplayOptionsForm("false"); }
        }

        /// <summary>
        /// btnCancel is also the form's CancelButton with DialogResult Cancel, so Escape closes the
        /// dialog the same way.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs c)
		{
			// Exit the dialog box and do nothing
			Close();
        }

        /// <summary>
        /// For each listed dialog, builds a key under HKCU and overwrites its Bounds value. For
        /// example, version 24 and profile "Default" give
        /// Software\Autodesk\AutoCAD\R24.0\ACAD-1001:409\Profiles\Default\Dialogs\prideRa.WallForm.
        /// </summary>
        private void btnResetAllDialogPos_Click(object sender, EventArgs c)
        {
            int acadver;
            string strcurProfile;
            string macRegistryLoc;

            acadver = nordeTix.Methods.acadVersion();
            // The CProfile system variable holds the name of the active AutoCAD profile, so only
            // that profile's keys are changed.
            strcurProfile = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CProfile").ToString();

            macRegistryLoc = @"Software\Autodesk\AutoCAD\R" + acadver.ToString() + ".0\\ACAD-1001:409\\Profiles\\" + strcurProfile + "\\Dialogs\\" + @"prideRa.oemPnForm";
            // OpenSubKey returns null when the key is absent and does not create it, so dialogs
            // with no stored key are skipped.
            using (Microsoft.Win32.RegistryKey dkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(macRegistryLoc, true))
            {
                if (dkey != null)
                {
                    dkey.SetValue("Bounds", "0, 0, 0, 0");
                }
            }

            macRegistryLoc = @"Software\Autodesk\AutoCAD\R" + acadver.ToString() + ".0\\ACAD-1001:409\\Profiles\\" + strcurProfile + "\\Dialogs\\" + @"prideRa.SifToDWG";
            using (Microsoft.Win32.RegistryKey dkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(macRegistryLoc, true))
            {
                if (dkey != null)
                {
                    dkey.SetValue("Bounds", "0, 0, 0, 0");
                }
            }

            macRegistryLoc = @"Software\Autodesk\AutoCAD\R" + acadver.ToString() + ".0\\ACAD-1001:409\\Profiles\\" + strcurProfile + "\\Dialogs\\" + @"prideRa.tagBySelectionForm";
            using (Microsoft.Win32.RegistryKey dkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(macRegistryLoc, true))
            {
                if (dkey != null)
                {
                    dkey.SetValue("Bounds", "0, 0, 0, 0");
                }
            }

            macRegistryLoc = @"Software\Autodesk\AutoCAD\R" + acadver.ToString() + ".0\\ACAD-1001:409\\Profiles\\" + strcurProfile + "\\Dialogs\\" + @"prideRa.updateTypePathsMainForm";
            using (Microsoft.Win32.RegistryKey dkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(macRegistryLoc, true))
            {
                if (dkey != null)
                {
                    dkey.SetValue("Bounds", "0, 0, 0, 0");
                }
            }

            macRegistryLoc = @"Software\Autodesk\AutoCAD\R" + acadver.ToString() + ".0\\ACAD-1001:409\\Profiles\\" + strcurProfile + "\\Dialogs\\" + @"prideRa.WallForm";
            using (Microsoft.Win32.RegistryKey dkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(macRegistryLoc, true))
            {
                if (dkey != null)
                {
                    dkey.SetValue("Bounds", "0, 0, 0, 0");
                }
            }

            macRegistryLoc = @"Software\Autodesk\AutoCAD\R" + acadver.ToString() + ".0\\ACAD-1001:409\\Profiles\\" + strcurProfile + "\\Dialogs\\" + @"prideRa.zxfPnForm";
            using (Microsoft.Win32.RegistryKey dkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(macRegistryLoc, true))
            {
                if (dkey != null)
                {
                    dkey.SetValue("Bounds", "0, 0, 0, 0");
                }
            }

            // Called after all six registry writes.
            psCommon.Methods.resetAllDialogPositions(0);
        }

        private void lblSignIn_MouseEnter(object sender, EventArgs e)
        {
            // Highlights the label while the pointer is over it, showing that it is clickable.
            lblSignIn.BackColor = System.Drawing.Color.MediumAquamarine;
        }

        private void lblSignIn_MouseLeave(object sender, EventArgs e)
        {
            lblSignIn.BackColor = System.Windows.Forms.Control.DefaultBackColor;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer dispose: components are released only when called from Dispose,
            // not from the finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the Settings tab holds login, placement, catalog and options groups
        /// plus Apply/Cancel; the TechTool tab holds the reset button. AcceptButton makes Enter
        /// trigger Apply.
        /// </summary>
        private void InitializeComponent()
        {
      this.btnApply = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.grpBxPlacementOptions = new System.Windows.Forms.GroupBox();
      this.rdBtn3d = new System.Windows.Forms.RadioButton();
      this.rdBtn2d = new System.Windows.Forms.RadioButton();
      this.rdBtn2d3d = new System.Windows.Forms.RadioButton();
      this.grpBxCatalogViewer = new System.Windows.Forms.GroupBox();
      this.chkCatalogViewer = new System.Windows.Forms.CheckBox();
      this.grpBxResetAllDialogPostions = new System.Windows.Forms.GroupBox();
      this.btnResetAllDialogPos = new System.Windows.Forms.Button();
      this.tbCtrTechTool = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.grbSignIn = new System.Windows.Forms.GroupBox();
      this.lblSignIn = new System.Windows.Forms.Label();
      this.gpbOptionsForm = new System.Windows.Forms.GroupBox();
      this.chkDisplayOptionsForm = new System.Windows.Forms.CheckBox();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.grpBxPlacementOptions.SuspendLayout();
      this.grpBxCatalogViewer.SuspendLayout();
      this.grpBxResetAllDialogPostions.SuspendLayout();
      this.tbCtrTechTool.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.grbSignIn.SuspendLayout();
      this.gpbOptionsForm.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnApply
      // 
      this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
      this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnApply.Location = new System.Drawing.Point(131, 229);
      this.btnApply.Margin = new System.Windows.Forms.Padding(0);
      this.btnApply.Name = "btnApply";
      this.btnApply.Size = new System.Drawing.Size(86, 40);
      this.btnApply.TabIndex = 7;
      this.btnApply.Text = "Apply";
      this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
      this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnCancel.Location = new System.Drawing.Point(20, 229);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(86, 40);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // grpBxPlacementOptions
      // 
      this.grpBxPlacementOptions.Controls.Add(this.rdBtn3d);
      this.grpBxPlacementOptions.Controls.Add(this.rdBtn2d);
      this.grpBxPlacementOptions.Controls.Add(this.rdBtn2d3d);
      this.grpBxPlacementOptions.Location = new System.Drawing.Point(19, 57);
      this.grpBxPlacementOptions.Name = "grpBxPlacementOptions";
      this.grpBxPlacementOptions.Size = new System.Drawing.Size(199, 44);
      this.grpBxPlacementOptions.TabIndex = 8;
      this.grpBxPlacementOptions.TabStop = false;
      this.grpBxPlacementOptions.Text = "Placement Options";
      // 
      // rdBtn3d
      // 
      this.rdBtn3d.AutoSize = true;
      this.rdBtn3d.Location = new System.Drawing.Point(159, 19);
      this.rdBtn3d.Name = "rdBtn3d";
      this.rdBtn3d.Size = new System.Drawing.Size(39, 19);
      this.rdBtn3d.TabIndex = 2;
      this.rdBtn3d.TabStop = true;
      this.rdBtn3d.Text = "3D";
      this.rdBtn3d.UseVisualStyleBackColor = true;
      // 
      // rdBtn2d
      // 
      this.rdBtn2d.AutoSize = true;
      this.rdBtn2d.Location = new System.Drawing.Point(114, 19);
      this.rdBtn2d.Name = "rdBtn2d";
      this.rdBtn2d.Size = new System.Drawing.Size(39, 19);
      this.rdBtn2d.TabIndex = 1;
      this.rdBtn2d.TabStop = true;
      this.rdBtn2d.Text = "2D";
      this.rdBtn2d.UseVisualStyleBackColor = true;
      // 
      // rdBtn2d3d
      // 
      this.rdBtn2d3d.AutoSize = true;
      this.rdBtn2d3d.Location = new System.Drawing.Point(6, 19);
      this.rdBtn2d3d.Name = "rdBtn2d3d";
      this.rdBtn2d3d.Size = new System.Drawing.Size(107, 19);
      this.rdBtn2d3d.TabIndex = 0;
      this.rdBtn2d3d.TabStop = true;
      this.rdBtn2d3d.Text = "Both 2D and 3D";
      this.rdBtn2d3d.UseVisualStyleBackColor = true;
      // 
      // grpBxCatalogViewer
      // 
      this.grpBxCatalogViewer.Controls.Add(this.chkCatalogViewer);
      this.grpBxCatalogViewer.Location = new System.Drawing.Point(19, 107);
      this.grpBxCatalogViewer.Name = "grpBxCatalogViewer";
      this.grpBxCatalogViewer.Size = new System.Drawing.Size(198, 52);
      this.grpBxCatalogViewer.TabIndex = 9;
      this.grpBxCatalogViewer.TabStop = false;
      this.grpBxCatalogViewer.Text = "Catalog Viewer";
      // 
      // chkCatalogViewer
      // 
      this.chkCatalogViewer.AutoSize = true;
      this.chkCatalogViewer.Location = new System.Drawing.Point(6, 19);
      this.chkCatalogViewer.Name = "chkCatalogViewer";
      this.chkCatalogViewer.Size = new System.Drawing.Size(206, 19);
      this.chkCatalogViewer.TabIndex = 0;
      this.chkCatalogViewer.Text = "Remember last position in catalog";
      this.chkCatalogViewer.UseVisualStyleBackColor = true;
      // 
      // grpBxResetAllDialogPostions
      // 
      this.grpBxResetAllDialogPostions.Controls.Add(this.btnResetAllDialogPos);
      this.grpBxResetAllDialogPostions.Location = new System.Drawing.Point(16, 16);
      this.grpBxResetAllDialogPostions.Name = "grpBxResetAllDialogPostions";
      this.grpBxResetAllDialogPostions.Size = new System.Drawing.Size(215, 71);
      this.grpBxResetAllDialogPostions.TabIndex = 10;
      this.grpBxResetAllDialogPostions.TabStop = false;
      this.grpBxResetAllDialogPostions.Text = "Reset All Dialog Postions";
      // 
      // btnResetAllDialogPos
      // 
      this.btnResetAllDialogPos.Location = new System.Drawing.Point(63, 30);
      this.btnResetAllDialogPos.Name = "btnResetAllDialogPos";
      this.btnResetAllDialogPos.Size = new System.Drawing.Size(75, 23);
      this.btnResetAllDialogPos.TabIndex = 0;
      this.btnResetAllDialogPos.Text = "Reset";
      this.btnResetAllDialogPos.UseVisualStyleBackColor = true;
      this.btnResetAllDialogPos.Click += new System.EventHandler(this.btnResetAllDialogPos_Click);
      // 
      // tbCtrTechTool
      // 
      this.tbCtrTechTool.Controls.Add(this.tabPage1);
      this.tbCtrTechTool.Controls.Add(this.tabPage2);
      this.tbCtrTechTool.Location = new System.Drawing.Point(12, 12);
      this.tbCtrTechTool.Name = "tbCtrTechTool";
      this.tbCtrTechTool.SelectedIndex = 0;
      this.tbCtrTechTool.Size = new System.Drawing.Size(243, 316);
      this.tbCtrTechTool.TabIndex = 11;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.grbSignIn);
      this.tabPage1.Controls.Add(this.gpbOptionsForm);
      this.tabPage1.Controls.Add(this.grpBxPlacementOptions);
      this.tabPage1.Controls.Add(this.grpBxCatalogViewer);
      this.tabPage1.Controls.Add(this.btnApply);
      this.tabPage1.Controls.Add(this.btnCancel);
      this.tabPage1.Location = new System.Drawing.Point(4, 24);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(235, 288);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "Setting";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // grbSignIn
      // 
      this.grbSignIn.Controls.Add(this.lblSignIn);
      this.grbSignIn.Location = new System.Drawing.Point(20, 6);
      this.grbSignIn.Name = "grbSignIn";
      this.grbSignIn.Size = new System.Drawing.Size(197, 45);
      this.grbSignIn.TabIndex = 13;
      this.grbSignIn.TabStop = false;
      this.grbSignIn.Text = "SYNONIX Login";
      // 
      // lblSignIn
      // 
      this.lblSignIn.AutoSize = true;
      this.lblSignIn.Location = new System.Drawing.Point(6, 16);
      this.lblSignIn.Name = "lblSignIn";
      this.lblSignIn.Size = new System.Drawing.Size(50, 15);
      this.lblSignIn.TabIndex = 12;
      this.lblSignIn.Text = "Log Out";
      this.lblSignIn.Click += new System.EventHandler(this.lblSignIn_Click);
      this.lblSignIn.MouseEnter += new System.EventHandler(this.lblSignIn_MouseEnter);
      this.lblSignIn.MouseLeave += new System.EventHandler(this.lblSignIn_MouseLeave);
      // 
      // gpbOptionsForm
      // 
      this.gpbOptionsForm.Controls.Add(this.chkDisplayOptionsForm);
      this.gpbOptionsForm.Location = new System.Drawing.Point(19, 165);
      this.gpbOptionsForm.Name = "gpbOptionsForm";
      this.gpbOptionsForm.Size = new System.Drawing.Size(198, 52);
      this.gpbOptionsForm.TabIndex = 10;
      this.gpbOptionsForm.TabStop = false;
      this.gpbOptionsForm.Text = "Options Form";
      // 
      // chkDisplayOptionsForm
      // 
      this.chkDisplayOptionsForm.AutoSize = true;
      this.chkDisplayOptionsForm.Location = new System.Drawing.Point(7, 20);
      this.chkDisplayOptionsForm.Name = "chkDisplayOptionsForm";
      this.chkDisplayOptionsForm.Size = new System.Drawing.Size(140, 19);
      this.chkDisplayOptionsForm.TabIndex = 0;
      this.chkDisplayOptionsForm.Text = "Display Options Form";
      this.chkDisplayOptionsForm.UseVisualStyleBackColor = true;
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.grpBxResetAllDialogPostions);
      this.tabPage2.Location = new System.Drawing.Point(4, 24);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(235, 288);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "TechTool";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // psPreferencesForm
      // 
      this.AcceptButton = this.btnApply;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(270, 349);
      this.Controls.Add(this.tbCtrTechTool);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "psPreferencesForm";
      this.ShowIcon = false;
      this.Text = "Preferences";
      this.TopMost = true;
      this.grpBxPlacementOptions.ResumeLayout(false);
      this.grpBxPlacementOptions.PerformLayout();
      this.grpBxCatalogViewer.ResumeLayout(false);
      this.grpBxCatalogViewer.PerformLayout();
      this.grpBxResetAllDialogPostions.ResumeLayout(false);
      this.tbCtrTechTool.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.grbSignIn.ResumeLayout(false);
      this.grbSignIn.PerformLayout();
      this.gpbOptionsForm.ResumeLayout(false);
      this.gpbOptionsForm.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.ResumeLayout(false);

        }
        #endregion
    }



    /// <summary>
    /// Entry point that shows psPreferencesForm.
    /// </summary>
    public class psPreferencesMethod
    {
        /// <summary>
        /// The using block disposes the form after the modal call returns, whichever way the dialog
        /// was closed.
        /// </summary>
        public static void psPreferences()
        {
            using (psPreferencesForm dlg = new psPreferencesForm())
            {
                // Centers the dialog on the screen before it is shown.
                dlg.StartPosition = FormStartPosition.CenterScreen;

                // Owned by the AutoCAD main window; the false argument turns off AutoCAD's own
                // saving of this dialog's size and position.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dlg, false);
            }
        }
    }

}
