/*
 * Shows five tag slots, each a tick box plus a combo box filled with the values found for that
 * slot, and hands the user's choice back to TagBySelection through its static fields. On load,
 * each slot's tick is restored from the current user's registry key, defaulting to all ticked when
 * the key is absent. Each combo box is enabled only while its box is ticked. Apply saves ticks and
 * selected indexes to the registry, copies ticks and combo texts into the static fields, and
 * closes. Cancel, or closing without Apply, clears the static ticks so the command writes nothing.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using System.Linq;

using reg = Microsoft.Win32.Registry;

using valid = Common.valid;

namespace prideRa
{
    public class tagBySelectionForm : System.Windows.Forms.Form
    {
        private static string softwareName = "tagBySelection";
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER that holds the per-slot values chkbxTagValue1 to 5
        /// and cmbbxTagValue1 to 5.
        /// </summary>
        private static string regFolder = "Software\\" + psCommon.Methods.companyName + "\\" + softwareName;

        private string[] attTag1Values;
        private string[] attTag2Values;
        private string[] attTag3Values;
        private string[] attTag4Values;
        private string[] attTag5Values;

        private ComboBox cmbbxTag1;
        private ComboBox cmbbxTag2;
        private ComboBox cmbbxTag3;
        private ComboBox cmbbxTag4;
        private ComboBox cmbbxTag5;
        private CheckBox chkbxTag1;
        private CheckBox chkbxTag2;
        private CheckBox chkbxTag3;
        private CheckBox chkbxTag4;
        private CheckBox chkbxTag5;
        private Button grphbtnCancel;
        private Button grphbtnApply;

        /// <summary>
        /// Set only by Apply; it tells closeThisForm whether to keep the static ticks or clear
        /// them.
        /// </summary>
        private bool apply = false;

        private System.ComponentModel.IContainer components = null;

        public tagBySelectionForm(string[] _attTagValues1, string[] _attTagValues2, string[] _attTagValues3, string[] _attTagValues4, string[] _attTagValues5)
        {
            attTag1Values = _attTagValues1;
            attTag2Values = _attTagValues2;
            attTag3Values = _attTagValues3;
            attTag4Values = _attTagValues4;
            attTag5Values = _attTagValues5;
            // The arrays are stored before the controls are built and are only used in Load, after
            // the controls exist.
            InitializeComponent();
        }

        private void tagBySelectionForm_Load(object sender, EventArgs e)
        {
            // Init UI
            setCmbBx(attTag1Values, cmbbxTag1);
            setCmbBx(attTag2Values, cmbbxTag2);
            setCmbBx(attTag3Values, cmbbxTag3);
            setCmbBx(attTag4Values, cmbbxTag4);
            setCmbBx(attTag5Values, cmbbxTag5);

            var regKeyPm = reg.CurrentUser.OpenSubKey(regFolder);
            if (regKeyPm != null)
            {
                // level runs from 1 to 5, one pass per slot, building the value names
                // chkbxTagValue1 to chkbxTagValue5.
                for (int level = 1; level < 6; level++)
                {
                    try
                    {
                        string regKeyName = "chkbxTagValue" + level;
                        // A missing value makes GetValue return null, so this call throws; the
                        // catch then leaves the loop, and that slot and all later ones keep their
                        // unticked default.
                        string regKeyValue = regKeyPm.GetValue(regKeyName).ToString();
                        if (valid.str(regKeyValue))
                        {
                            // Only a stored 1 ticks a box; 0 or any other number unticks it, and
                            // non-numeric text throws and ends the loop as above.
                            int intValue = Convert.ToInt16(regKeyValue);
                            switch (level)
                            {
                                case 1:
                                    chkbxTag1.Checked = intValue == 1 ? true : false;
                                    break;
                                case 2:
                                    chkbxTag2.Checked = intValue == 1 ? true : false;
                                    break;
                                case 3:
                                    chkbxTag3.Checked = intValue == 1 ? true : false;
                                    break;
                                case 4:
                                    chkbxTag4.Checked = intValue == 1 ? true : false;
                                    break;
                                case 5:
                                    chkbxTag5.Checked = intValue == 1 ? true : false;
                                    break;
                            }
                        }
                    }
                    catch
                    {
                        break;
                    }
                }
                regKeyPm.Close();
            }
            else
            {
                // No saved key yet, as on first use, so every slot starts ticked.
                chkbxTag1.Checked = true;
                chkbxTag2.Checked = true;
                chkbxTag3.Checked = true;
                chkbxTag4.Checked = true;
                chkbxTag5.Checked = true;
            }

            // Disable comboboxes if checkboboxes are not ticked
            if (!chkbxTag1.Checked) setDisabled(cmbbxTag1);
            if (!chkbxTag2.Checked) setDisabled(cmbbxTag2);
            if (!chkbxTag3.Checked) setDisabled(cmbbxTag3);
            if (!chkbxTag4.Checked) setDisabled(cmbbxTag4);
            if (!chkbxTag5.Checked) setDisabled(cmbbxTag5);
        }

        private void setCmbBx(string[] attTagValues, ComboBox cmbBx)
        {
            // An empty or null list disables the combo box. Otherwise the first value is
            // preselected, so Text holds a value on Apply unless the user clears it.
            if (attTagValues != null && attTagValues.Count() > 0)
            {
                cmbBx.Items.AddRange(attTagValues);
                cmbBx.Enabled = true;
                cmbBx.SelectedIndex = 0;
            }
            else cmbBx.Enabled = false;
        }

        private void chkbxTag1_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps each combo box usable only while its slot is ticked.
            if (chkbxTag1.Checked) setEnabled(cmbbxTag1); else setDisabled(cmbbxTag1);
        }

        private void chkbxTag2_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag2.Checked) setEnabled(cmbbxTag2); else setDisabled(cmbbxTag2);
        }

        private void chkbxTag3_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag3.Checked) setEnabled(cmbbxTag3); else setDisabled(cmbbxTag3);
        }

        private void chkbxTag4_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag4.Checked) setEnabled(cmbbxTag4); else setDisabled(cmbbxTag4);
        }

        private void chkbxTag5_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag5.Checked) setEnabled(cmbbxTag5); else setDisabled(cmbbxTag5);
        }

        private void setEnabled(ComboBox cmbbx)
        {
            cmbbx.Enabled = true;
        }

        private void setDisabled(ComboBox cmbbx)
        {
            cmbbx.Enabled = false;
        }

        //*************** Ok button ***************//
        private void grphbtnApply_Click(object sender, EventArgs e)
        {
            apply = true;

            // Opened writable, and created when missing, so the first Apply makes the key that
            // Load later reads.
            var regKeyPm = reg.CurrentUser.OpenSubKey(regFolder, true);
            if (regKeyPm == null)
                regKeyPm = reg.CurrentUser.CreateSubKey(regFolder);
            if (regKeyPm != null)
            {
                for (int level = 1; level < 6; level++)
                {
                    try
                    {
                        string regKeyName = "cmbbxTagValue" + level;

                        ComboBox cmbbx = null;
                        switch (level)
                        {
                            case 1:
                                cmbbx = cmbbxTag1;
                                break;
                            case 2:
                                cmbbx = cmbbxTag2;
                                break;
                            case 3:
                                cmbbx = cmbbxTag3;
                                break;
                            case 4:
                                cmbbx = cmbbxTag4;
                                break;
                            case 5:
                                cmbbx = cmbbxTag5;
                                break;
                        }

                        // Stores the index as text; it is -1 when nothing is selected, for example
                        // when the list was empty.
                        regKeyPm.SetValue(regKeyName, cmbbx.SelectedIndex.ToString());
                    }
                    catch
                    {
                        // A failed write ends the loop, so later slots are not saved, though the
                        // static fields below are still set.
                        break;
                    }

                    try
                    {
                        string regKeyName = "chkbxTagValue" + level;

                        CheckBox chkbx = null;
                        switch (level)
                        {
                            case 1:
                                chkbx = chkbxTag1;
                                break;
                            case 2:
                                chkbx = chkbxTag2;
                                break;
                            case 3:
                                chkbx = chkbxTag3;
                                break;
                            case 4:
                                chkbx = chkbxTag4;
                                break;
                            case 5:
                                chkbx = chkbxTag5;
                                break;
                        }

                        // Saved as "1" or "0", the form that Load expects.
                        int intValue = chkbx.Checked ? 1 : 0;

                        regKeyPm.SetValue(regKeyName, intValue.ToString());
                    }
                    catch
                    {
                        break;
                    }

                }
                regKeyPm.Close();
            }

            // The command reads these copies after the modal dialog returns; ticks and texts line
            // up by slot number.
            TagBySelection.chkbxValue1 = chkbxTag1.Checked;
            TagBySelection.chkbxValue2 = chkbxTag2.Checked;
            TagBySelection.chkbxValue3 = chkbxTag3.Checked;
            TagBySelection.chkbxValue4 = chkbxTag4.Checked;
            TagBySelection.chkbxValue5 = chkbxTag5.Checked;

            // Uses Text rather than SelectedItem, so a value typed into the editable combo box is
            // taken as well as one picked from the list.
            TagBySelection.cmbbxValue1 = cmbbxTag1.Text;
            TagBySelection.cmbbxValue2 = cmbbxTag2.Text;
            TagBySelection.cmbbxValue3 = cmbbxTag3.Text;
            TagBySelection.cmbbxValue4 = cmbbxTag4.Text;
            TagBySelection.cmbbxValue5 = cmbbxTag5.Text;

            // Close raises FormClosed, whose handler sees apply as true and keeps the values.
            this.Close();
        }

        //*************** Cancel button ***************//
        private void grphbtnCancel_Click(object sender, EventArgs e)
        {
            // Also reached by pressing Escape, since this button is the form's CancelButton.
            closeThisForm();
        }

        //*************** Help button ***************//
        private void grphbtnHelp_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // Do Nothing
        private void chkbxAllowTooltips_CheckedChanged(object sender, EventArgs e)
        { }

        // Do Nothing
        private void txtBxVersion_TextChanged(object sender, EventArgs e)
        { }

        private void tagBySelectionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, whether from the title bar, Cancel or Apply; with apply false
            // it clears the static ticks.
            closeThisForm();
        }

        private void closeThisForm()
        {
            // After Apply nothing is cleared; otherwise all five ticks go false, so TagBySelection
            // skips selection and writing.
            if (!apply)
            {
                TagBySelection.chkbxValue1 = false;
                TagBySelection.chkbxValue2 = false;
                TagBySelection.chkbxValue3 = false;
                TagBySelection.chkbxValue4 = false;
                TagBySelection.chkbxValue5 = false;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ticks in the left column with combo boxes beside them at matching heights.
        /// Apply, labelled Select, is the AcceptButton so Enter triggers it, and Cancel is the
        /// CancelButton. The Load and FormClosed handlers are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbbxTag1 = new System.Windows.Forms.ComboBox();
            this.cmbbxTag2 = new System.Windows.Forms.ComboBox();
            this.cmbbxTag3 = new System.Windows.Forms.ComboBox();
            this.grphbtnCancel = new System.Windows.Forms.Button();
            this.grphbtnApply = new System.Windows.Forms.Button();
            this.chkbxTag1 = new System.Windows.Forms.CheckBox();
            this.chkbxTag2 = new System.Windows.Forms.CheckBox();
            this.chkbxTag3 = new System.Windows.Forms.CheckBox();
            this.chkbxTag4 = new System.Windows.Forms.CheckBox();
            this.cmbbxTag4 = new System.Windows.Forms.ComboBox();
            this.chkbxTag5 = new System.Windows.Forms.CheckBox();
            this.cmbbxTag5 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cmbbxTag1
            // 
            this.cmbbxTag1.FormattingEnabled = true;
            this.cmbbxTag1.Location = new System.Drawing.Point(84, 12);
            this.cmbbxTag1.Name = "cmbbxTag1";
            this.cmbbxTag1.Size = new System.Drawing.Size(171, 23);
            this.cmbbxTag1.TabIndex = 1;
            // 
            // cmbbxTag2
            // 
            this.cmbbxTag2.FormattingEnabled = true;
            this.cmbbxTag2.Location = new System.Drawing.Point(84, 48);
            this.cmbbxTag2.Name = "cmbbxTag2";
            this.cmbbxTag2.Size = new System.Drawing.Size(171, 23);
            this.cmbbxTag2.TabIndex = 3;
            // 
            // cmbbxTag3
            // 
            this.cmbbxTag3.FormattingEnabled = true;
            this.cmbbxTag3.Location = new System.Drawing.Point(84, 84);
            this.cmbbxTag3.Name = "cmbbxTag3";
            this.cmbbxTag3.Size = new System.Drawing.Size(171, 23);
            this.cmbbxTag3.TabIndex = 5;
            // 
            // grphbtnCancel
            // 
            this.grphbtnCancel.Image = prideRa.Properties.Resources.Cancel;
            this.grphbtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnCancel.Location = new System.Drawing.Point(6, 195);
            this.grphbtnCancel.Name = "grphbtnCancel";
            this.grphbtnCancel.Size = new System.Drawing.Size(76, 36);
            this.grphbtnCancel.TabIndex = 11;
            this.grphbtnCancel.Text = "Cancel";
            this.grphbtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnCancel.UseVisualStyleBackColor = true;
            this.grphbtnCancel.Click += new System.EventHandler(this.grphbtnCancel_Click);
            // 
            // grphbtnApply
            // 
            this.grphbtnApply.Image = prideRa.Properties.Resources.Apply;
            this.grphbtnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnApply.Location = new System.Drawing.Point(179, 195);
            this.grphbtnApply.Margin = new System.Windows.Forms.Padding(0);
            this.grphbtnApply.Name = "grphbtnApply";
            this.grphbtnApply.Size = new System.Drawing.Size(76, 36);
            this.grphbtnApply.TabIndex = 10;
            this.grphbtnApply.Text = "Select";
            this.grphbtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnApply.UseVisualStyleBackColor = true;
            this.grphbtnApply.Click += new System.EventHandler(this.grphbtnApply_Click);
            // 
            // chkbxTag1
            // 
            this.chkbxTag1.AutoSize = true;
            this.chkbxTag1.Location = new System.Drawing.Point(6, 14);
            this.chkbxTag1.Name = "chkbxTag1";
            this.chkbxTag1.Size = new System.Drawing.Size(54, 19);
            this.chkbxTag1.TabIndex = 0;
            this.chkbxTag1.Text = "Tag 1";
            this.chkbxTag1.UseVisualStyleBackColor = true;
            this.chkbxTag1.CheckedChanged += new System.EventHandler(this.chkbxTag1_CheckedChanged);
            // 
            // chkbxTag2
            // 
            this.chkbxTag2.AutoSize = true;
            this.chkbxTag2.Location = new System.Drawing.Point(6, 50);
            this.chkbxTag2.Name = "chkbxTag2";
            this.chkbxTag2.Size = new System.Drawing.Size(54, 19);
            this.chkbxTag2.TabIndex = 2;
            this.chkbxTag2.Text = "Tag 2";
            this.chkbxTag2.UseVisualStyleBackColor = true;
            this.chkbxTag2.CheckedChanged += new System.EventHandler(this.chkbxTag2_CheckedChanged);
            // 
            // chkbxTag3
            // 
            this.chkbxTag3.AutoSize = true;
            this.chkbxTag3.Location = new System.Drawing.Point(6, 86);
            this.chkbxTag3.Name = "chkbxTag3";
            this.chkbxTag3.Size = new System.Drawing.Size(54, 19);
            this.chkbxTag3.TabIndex = 4;
            this.chkbxTag3.Text = "Tag 3";
            this.chkbxTag3.UseVisualStyleBackColor = true;
            this.chkbxTag3.CheckedChanged += new System.EventHandler(this.chkbxTag3_CheckedChanged);
            // 
            // chkbxTag4
            // 
            this.chkbxTag4.AutoSize = true;
            this.chkbxTag4.Location = new System.Drawing.Point(6, 124);
            this.chkbxTag4.Name = "chkbxTag4";
            this.chkbxTag4.Size = new System.Drawing.Size(54, 19);
            this.chkbxTag4.TabIndex = 6;
            this.chkbxTag4.Text = "Tag 4";
            this.chkbxTag4.UseVisualStyleBackColor = true;
            this.chkbxTag4.CheckedChanged += new System.EventHandler(this.chkbxTag4_CheckedChanged);
            // 
            // cmbbxTag4
            // 
            this.cmbbxTag4.FormattingEnabled = true;
            this.cmbbxTag4.Location = new System.Drawing.Point(84, 122);
            this.cmbbxTag4.Name = "cmbbxTag4";
            this.cmbbxTag4.Size = new System.Drawing.Size(171, 23);
            this.cmbbxTag4.TabIndex = 7;
            // 
            // chkbxTag5
            // 
            this.chkbxTag5.AutoSize = true;
            this.chkbxTag5.Location = new System.Drawing.Point(6, 162);
            this.chkbxTag5.Name = "chkbxTag5";
            this.chkbxTag5.Size = new System.Drawing.Size(54, 19);
            this.chkbxTag5.TabIndex = 8;
            this.chkbxTag5.Text = "Tag 5";
            this.chkbxTag5.UseVisualStyleBackColor = true;
            this.chkbxTag5.CheckedChanged += new System.EventHandler(this.chkbxTag5_CheckedChanged);
            // 
            // cmbbxTag5
            // 
            this.cmbbxTag5.FormattingEnabled = true;
            this.cmbbxTag5.Location = new System.Drawing.Point(84, 160);
            this.cmbbxTag5.Name = "cmbbxTag5";
            this.cmbbxTag5.Size = new System.Drawing.Size(171, 23);
            this.cmbbxTag5.TabIndex = 9;
            // 
            // tagBySelectionForm
            // 
            this.AcceptButton = this.grphbtnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.grphbtnCancel;
            this.ClientSize = new System.Drawing.Size(264, 237);
            this.Controls.Add(this.chkbxTag5);
            this.Controls.Add(this.cmbbxTag5);
            this.Controls.Add(this.chkbxTag4);
            this.Controls.Add(this.cmbbxTag4);
            this.Controls.Add(this.chkbxTag3);
            this.Controls.Add(this.chkbxTag2);
            this.Controls.Add(this.chkbxTag1);
            this.Controls.Add(this.grphbtnApply);
            this.Controls.Add(this.grphbtnCancel);
            this.Controls.Add(this.cmbbxTag3);
            this.Controls.Add(this.cmbbxTag2);
            this.Controls.Add(this.cmbbxTag1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "tagBySelectionForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Symbols Tag by Selection";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.tagBySelectionForm_FormClosed);
            this.Load += new System.EventHandler(this.tagBySelectionForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
