/*
 * Shows one source part's attributes read-only, lets the user choose which target filters to use,
 * and hands every choice back through static fields on OptionCopy rather than through a return
 * value. Load reads the saved filter flags from a per-user registry key, with each flag defaulting
 * to 1. It applies them to the check boxes and their enable states, and fills the combo boxes from
 * OptionCopy's attribute value arrays. Each check box handler keeps its OptionCopy flag in step
 * with its box. The part number, select parts and apply buttons save all flags through setToOnOff,
 * close the form, and set optionCopyCaseSwitch to 1, 2 or 3. Cancel only clears keepGoing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Xml.Serialization;
using Microsoft.Win32;

using prideRa.Properties;
using psAcCommon;
using Common;

namespace prideRa
{
    public partial class optionCopyForm : Form
    {
        #region "Public Variable List"
        public static bool bPn = false;
        public static bool bCatCode = false;
        public static bool bTag1 = false;
        public static bool bTag2 = false;
        public static bool bTag3 = false;
        public static bool bTag4 = false;
        public static bool bTag5 = false;
        #endregion

        public optionCopyForm()
        {
            // Builds the controls and wires the Click and CheckedChanged handlers below, so it
            // must run before any handler can fire.
            InitializeComponent();
        }

        private void optionCopyForm_Load(object sender, EventArgs e)
        {
            // Everything Load shows is read from the static state on OptionCopy, which must be
            // filled before the form is shown.
            this.Text = OptionCopy.title;

            if (OptionCopy.psToCopy != null && valid.str(OptionCopy.psToCopy.partNumber)) txtbxPartNumberFrom.Text = OptionCopy.psToCopy.partNumber;
            // When the catalog code passes valid.str, it is shown twice, as "ABC (ABC)" for a code
            // of ABC.
            if (OptionCopy.psToCopy != null && valid.str(OptionCopy.psToCopy.catalogCode)) txtBxCatalogCodeFrom.Text = OptionCopy.psToCopy.catalogCode + " (" + OptionCopy.psToCopy.catalogCode + ")";
            else if (OptionCopy.psToCopy.catalogCode != null) txtBxCatalogCodeFrom.Text = OptionCopy.psToCopy.catalogCode;
            if (OptionCopy.psToCopy.options != null) txtBxOptionCodesFrom.Text = OptionCopy.psToCopy.options;

            // The tooltip pops up after 1000 ms, stays for 5000 ms, and appears again 500 ms after
            // moving between controls. ShowAlways keeps it working even when the form is not the
            // active window.
            ToolTip t = new ToolTip();
            t.AutoPopDelay = 5000;
            t.InitialDelay = 1000;
            t.ReshowDelay = 500;
            t.ShowAlways = true;
            String sToolTip = "";
            // Builds one line per attribute in "label, tab, value" form. Null fields concatenate
            // as empty text, so a missing tag still gets its labelled line.
            sToolTip = "Part Number:\t" + OptionCopy.psToCopy.partNumber + "\n" +
                "Part Description:\t" + OptionCopy.psToCopy.partDescription + "\n" +
                "Enterprise:\t" + OptionCopy.psToCopy.enterpriseName + "\n" +
                "Catalog Code:\t" + OptionCopy.psToCopy.catalogCode + "\n" +
                "Options:\t\t" + OptionCopy.psToCopy.options + "\n" +
                "Tag 1:\t\t" + OptionCopy.psToCopy.tag1 + "\n" +
                "Tag 2:\t\t" + OptionCopy.psToCopy.tag2 + "\n" +
                "Tag 3:\t\t" + OptionCopy.psToCopy.tag3 + "\n" +
                "Tag 4:\t\t" + OptionCopy.psToCopy.tag4 + "\n" +
                "Tag 5:\t\t" + OptionCopy.psToCopy.tag5 + "\n" +
                "iText 1:\t\t" + OptionCopy.psToCopy.iText1 + "\n" +
                "iText 2:\t\t" + OptionCopy.psToCopy.iText2 + "\n" +
                "iText 3:\t\t" + OptionCopy.psToCopy.iText3 + "\n" +
                "iText 4:\t\t" + OptionCopy.psToCopy.iText4 + "\n" +
                "iText 5:\t\t" + OptionCopy.psToCopy.iText5 + "\n" +
                "iText 6:\t\t" + OptionCopy.psToCopy.iText6 + "\n" +
                "Quantity:\t" + OptionCopy.psToCopy.quantity;
            t.SetToolTip(this.btnViewAllPartDetails, sToolTip);

            // Falls back to OptionView's manufacturer data when OptionCopy has none, so the option
            // details tooltip below has part options to list.
            if (OptionCopy.returnedMfg == null)
            {
                OptionCopy.returnedMfg = OptionView.returnedMfg;

            }
            // The option details tooltip is built only when the options string is longer than 3
            // characters. Otherwise the button is disabled instead.
            if (OptionCopy.psToCopy != null && OptionCopy.psToCopy.options != null && OptionCopy.psToCopy.options.Length > 3)
            {
                ToolTip t1 = new ToolTip();
                t1.AutoPopDelay = 5000;
                t1.InitialDelay = 1000;
                t1.ReshowDelay = 500;
                t1.ShowAlways = true;
                string sToolTip1 = "";
                for (int i = 0; i < OptionCopy.returnedMfg.PartInformation.PartOptions.Count(); i++)
                {
                    // Each part option adds one line of code, prompt, description and price
                    // separated by tabs. Two options therefore give two lines, each ending in a
                    // newline.
                    sToolTip1 = sToolTip1 + OptionCopy.returnedMfg.PartInformation.PartOptions[i].Code + "\t" + OptionCopy.returnedMfg.PartInformation.PartOptions[i].Prompt + "\t" + OptionCopy.returnedMfg.PartInformation.PartOptions[i].Description + "\t" + OptionCopy.returnedMfg.PartInformation.PartOptions[i].Price + "\n";

                }
                t1.SetToolTip(this.btnViewOptionDetails, sToolTip1);
            }
            else btnViewOptionDetails.Enabled = false;




            #region "Retrieve Registry Data"
            // Opened read-only. The key is null when nothing has been saved yet, and then the
            // flags keep whatever values OptionCopy already holds.
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(OptionCopy.regFolder);
            if (rKey != null)
            {

                // A missing value defaults to 1, so every filter starts checked. The casts expect
                // DWORD values, which is what setToOnOff writes when it stores an int.
                OptionCopy.chkBxPartNumberToValue = (int)(rKey.GetValue("chkBxPartNumberTo", 1));
                OptionCopy.chkBxCatalogCodeToValue = (int)rKey.GetValue("chkBxCatalogCodeTo", 1);
                OptionCopy.chkBxTag1ToValue = (int)rKey.GetValue("chkBxTag1To", 1);
                OptionCopy.chkBxTag2ToValue = (int)rKey.GetValue("chkBxTag2To", 1);
                OptionCopy.chkBxTag3ToValue = (int)rKey.GetValue("chkBxTag3To", 1);
                OptionCopy.chkBxTag4ToValue = (int)rKey.GetValue("chkBxTag4To", 1);
                OptionCopy.chkBxTag5ToValue = (int)rKey.GetValue("chkBxTag5To", 1);
                OptionCopy.rdBtnEntireDrawingValue = (int)rKey.GetValue("rdBtnEntireDrawing", 1);
                rKey.Close();
            }

            // Setting Checked raises CheckedChanged only when the value actually changes. The
            // setter is therefore also called directly, so the enable state is right even when the
            // box keeps its designer default.
            if (OptionCopy.chkBxPartNumberToValue == 1) {
                this.chkBxPartNumberTo.Checked = true;
                setChkBxPartNumberTo(true);
            }
            else {
                this.chkBxPartNumberTo.Checked = false;
                setChkBxPartNumberTo(false);
            }

            // Same pattern as the part number box: the flag sets both the box and the enabled
            // state of its combo.
            if (OptionCopy.chkBxCatalogCodeToValue == 1) {
                this.chkBxCatalogCodeTo.Checked = true;
                setChkBxCatalogCodeTo(true);
            }
            else {
                this.chkBxCatalogCodeTo.Checked = false;
                setChkBxCatalogCodeTo(false);
            }            

            // Tag 1 through Tag 5 repeat the same flag-to-box mapping, one block per tag.
            if (OptionCopy.chkBxTag1ToValue == 1) {              
                this.chkBxTag1To.Checked = true;
                setChkBxTag1To(true);
            }
            else {
                this.chkBxTag1To.Checked = false;
                setChkBxTag1To(false);
            }

            if (OptionCopy.chkBxTag2ToValue == 1) {
                this.chkBxTag2To.Checked = true;
                setChkBxTag2To(true);
            }
            else {
                this.chkBxTag2To.Checked = false;
                setChkBxTag2To(false);
            }

            if (OptionCopy.chkBxTag3ToValue == 1) {
                this.chkBxTag3To.Checked = true;
                setChkBxTag3To(true);
            }
            else {
                this.chkBxTag3To.Checked = false;
                setChkBxTag3To(false);
            }


            if (OptionCopy.chkBxTag4ToValue == 1) {
                this.chkBxTag4To.Checked = true;
               setChkBxTag4To(true);
            }
            else {
                this.chkBxTag4To.Checked = false;
                setChkBxTag4To(false);
            }


            if (OptionCopy.chkBxTag5ToValue == 1) {
                this.chkBxTag5To.Checked = true;
               setChkBxTag5To(true);
            }
            else {
                this.chkBxTag5To.Checked = false;
                setChkBxTag5To(false);
            }

            if (valid.str(OptionCopy.selectedPartPn)) txtbxPartNumberTo.Text = OptionCopy.selectedPartPn;
            else txtbxPartNumberTo.Text = OptionCopy.psToCopy.partNumber;            

            // The combo lists come from OptionCopy's attribute value arrays. Items.Contains
            // compares strings exactly, so the source part's catalog code is preselected only on a
            // case-sensitive match.
            cmbBxCatalogCodeTo.Items.AddRange(OptionCopy.attCatalogCodeValues);
            if (cmbBxCatalogCodeTo.Items.Contains(OptionCopy.psToCopy.catalogCode)) cmbBxCatalogCodeTo.Text = OptionCopy.psToCopy.catalogCode;
            else cmbBxCatalogCodeTo.TabIndex = 0;

            cmbBxTag1To.Items.AddRange(OptionCopy.attTag1Values);
            // A tag is preselected only when it passes valid.str and is one of the listed values.
            if (valid.str(OptionCopy.psToCopy.tag1) && cmbBxTag1To.Items.Contains(OptionCopy.psToCopy.tag1)) cmbBxTag1To.Text = OptionCopy.psToCopy.tag1;
            else cmbBxTag1To.TabIndex = 0;
            cmbBxTag2To.Items.AddRange(OptionCopy.attTag2Values);
            if (valid.str(OptionCopy.psToCopy.tag2) && cmbBxTag2To.Items.Contains(OptionCopy.psToCopy.tag2)) cmbBxTag2To.Text = OptionCopy.psToCopy.tag2;
            else cmbBxTag2To.TabIndex = 0;
            cmbBxTag3To.Items.AddRange(OptionCopy.attTag3Values);
            if (valid.str(OptionCopy.psToCopy.tag3) && cmbBxTag3To.Items.Contains(OptionCopy.psToCopy.tag3)) cmbBxTag3To.Text = OptionCopy.psToCopy.tag3;
            else cmbBxTag3To.TabIndex = 0;
            cmbBxTag4To.Items.AddRange(OptionCopy.attTag4Values);
            if (valid.str(OptionCopy.psToCopy.tag4) && cmbBxTag4To.Items.Contains(OptionCopy.psToCopy.tag4)) cmbBxTag4To.Text = OptionCopy.psToCopy.tag4;
            else cmbBxTag4To.TabIndex = 0;
            cmbBxTag5To.Items.AddRange(OptionCopy.attTag5Values);
            if (valid.str(OptionCopy.psToCopy.tag5) && cmbBxTag5To.Items.Contains(OptionCopy.psToCopy.tag5)) cmbBxTag5To.Text = OptionCopy.psToCopy.tag5;
            else cmbBxTag5To.TabIndex = 0;
           


            // In the designer both radio buttons start unchecked. Checking the selected parts
            // button therefore raises no CheckedChanged on the entire drawing button, so the block
            // below sets the enable states itself.
            if (OptionCopy.rdBtnEntireDrawingValue == 1) rdBtnEntireDrawing.Checked = true;
            else rdBtnSelectedParts.Checked = true;
            // With the entire drawing chosen, Apply is always enabled and the part picking
            // controls are disabled.
            if (OptionCopy.rdBtnEntireDrawingValue == 1) {
                rdBtnEntireDrawing.Checked = true;
                btnSelectPart.Enabled = false;
                txtbxSelectedParts.Enabled = false;
                btnApply.Enabled = true;
            }
            else {
                btnSelectPart.Enabled = true;
                txtbxSelectedParts.Enabled = true;
                // Three picked parts show as "3 of Parts Selected". With none picked, the designer
                // text "0 of Parts Selected" stays.
                if (OptionCopy.applyToSelectedParts != null && OptionCopy.applyToSelectedParts.Count() > 0) txtbxSelectedParts.Text = OptionCopy.applyToSelectedParts.Count().ToString() + " of Parts Selected";
                updateApplyButton();
            }


            #endregion
        }

        /// <summary>
        /// Keeps the part number flag and its text box and button in step with the box.
        /// </summary>
        private void chkBxPartNumberTo_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxPartNumberTo.Checked) setChkBxPartNumberTo(true);
            else setChkBxPartNumberTo(false);

        }
        /// <summary>
        /// Stores the flag as 1 or 0, matching the DWORD values that setToOnOff saves and Load
        /// reads.
        /// </summary>
        private void setChkBxPartNumberTo(bool v)
        {
            OptionCopy.chkBxPartNumberToValue = v ? 1 : 0;
            this.txtbxPartNumberTo.Enabled = v;
            this.btnPartNumber.Enabled = v;
        }
        /// <summary>
        /// Saves the flags, then closes with case 1 and keepGoing set. The values are written after
        /// Close but before the handler returns.
        /// </summary>
        private void btnPartNumber_Click(object sender, EventArgs e)
        {
            setToOnOff();
            this.Close();
            OptionCopy.optionCopyCaseSwitch = 1;
            OptionCopy.keepGoing = true;
        }

        /// <summary>
        /// Keeps the catalog code flag and the combo's enabled state in step with the box.
        /// </summary>
        private void chkBxCatalogCodeTo_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxCatalogCodeTo.Checked) setChkBxCatalogCodeTo(true);
            else setChkBxCatalogCodeTo(false);
        }
        /// <summary>
        /// 1 when checked, 0 when cleared, as stored in the registry.
        /// </summary>
        private void setChkBxCatalogCodeTo(bool v)
        {
            OptionCopy.chkBxCatalogCodeToValue = v ? 1 : 0;
            this.cmbBxCatalogCodeTo.Enabled = v;
        }
        /// <summary>
        /// Keeps the Tag 1 flag and its combo in step with the box. The Tag 2 to Tag 5 handlers
        /// below follow the same pattern.
        /// </summary>
        private void chkBxTag1To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag1To.Checked) setChkBxTag1To(true);
            else setChkBxTag1To(false);
            
        }
        /// <summary>
        /// 1 when checked, 0 when cleared; it also enables or disables the Tag 1 combo.
        /// </summary>
        private void setChkBxTag1To(bool v)
        {
            OptionCopy.chkBxTag1ToValue = v ? 1 : 0;
            this.cmbBxTag1To.Enabled = v;

        }

        private void chkBxTag2To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag2To.Checked) setChkBxTag2To(true);
            else setChkBxTag2To(false);
            
        }
        private void setChkBxTag2To(bool v)
        {
            OptionCopy.chkBxTag2ToValue = v ? 1 : 0;
            this.cmbBxTag2To.Enabled = v;
        }

        private void chkBxTag3To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag3To.Checked) setChkBxTag3To(true);
            else setChkBxTag3To(false);
        }
        private void setChkBxTag3To(bool v)
        {
            OptionCopy.chkBxTag3ToValue = v ? 1 : 0;
            this.cmbBxTag3To.Enabled = v;
        }
        private void chkBxTag4To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag4To.Checked) setChkBxTag4To(true);
            else setChkBxTag4To(false);
            
        }
        private void setChkBxTag4To(bool v)
        {
            OptionCopy.chkBxTag4ToValue = v ? 1 : 0;
            this.cmbBxTag4To.Enabled = v;
        }
        private void chkBxTag5To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag5To.Checked) setChkBxTag5To(true);
            else setChkBxTag5To(false);
        }
        private void setChkBxTag5To(bool v)
        {
            OptionCopy.chkBxTag5ToValue = v ? 1 : 0;
            this.cmbBxTag5To.Enabled = v;
        }
        /// <summary>
        /// Fires on both check and uncheck, so this one handler covers switching to selected parts
        /// as well.
        /// </summary>
        private void rdBtnEntireDrawing_CheckedChanged(object sender, EventArgs e)
        {
            if (rdBtnEntireDrawing.Checked)
            {
                OptionCopy.rdBtnEntireDrawingValue = 1;
                btnSelectPart.Enabled = false;
                txtbxSelectedParts.Enabled = false;
                btnApply.Enabled = true;
            }
            else
            {
                // Switching to selected parts hands the state of Apply to updateApplyButton, so
                // Apply stays disabled until at least one part has been picked.
                OptionCopy.rdBtnEntireDrawingValue = 0;
                btnSelectPart.Enabled = true;
                txtbxSelectedParts.Enabled = true;
                updateApplyButton();
            }
        }
        /// <summary>
        /// Apply is enabled only when applyToSelectedParts is non-null and holds at least one
        /// entry.
        /// </summary>
        private void updateApplyButton()
        {
            if (OptionCopy.applyToSelectedParts != null && OptionCopy.applyToSelectedParts.Count() > 0) btnApply.Enabled = true;
            else btnApply.Enabled = false;
        }

        /// <summary>
        /// Saves the flags, then closes with case 2 and keepGoing set, as the part number button
        /// does with case 1.
        /// </summary>
        private void btnSelectPart_Click(object sender, EventArgs e)
        {
            setToOnOff();
            this.Close();
            OptionCopy.optionCopyCaseSwitch = 2;
            OptionCopy.keepGoing = true;
        }

        /// <summary>
        /// Saves nothing, so filter changes made in this session are not written to the registry.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            OptionCopy.keepGoing = false;
        }

        /// <summary>
        /// Copies every flag from its box again, so the saved state matches what is on screen at
        /// the moment of applying.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            OptionCopy.chkBxPartNumberToValue = chkBxPartNumberTo.Checked ? 1 : 0;
            OptionCopy.chkBxCatalogCodeToValue = chkBxCatalogCodeTo.Checked ? 1 : 0;
            OptionCopy.chkBxTag1ToValue = chkBxTag1To.Checked ? 1 : 0;
            OptionCopy.chkBxTag2ToValue = chkBxTag2To.Checked ? 1 : 0;
            OptionCopy.chkBxTag3ToValue = chkBxTag3To.Checked ? 1 : 0;
            OptionCopy.chkBxTag4ToValue = chkBxTag4To.Checked ? 1 : 0;
            OptionCopy.chkBxTag5ToValue = chkBxTag5To.Checked ? 1 : 0;
            OptionCopy.rdBtnEntireDrawingValue = rdBtnEntireDrawing.Checked ? 1 : 0;

            // All filter texts are copied whether or not their box is checked. The chkBx...Value
            // flags carry which of them are in use.
            OptionCopy.applyPn = txtbxPartNumberTo.Text;
            OptionCopy.applyCatalogCode = cmbBxCatalogCodeTo.Text;
            OptionCopy.applyTag1 = cmbBxTag1To.Text;
            OptionCopy.applyTag2 = cmbBxTag2To.Text;
            OptionCopy.applyTag3 = cmbBxTag3To.Text;
            OptionCopy.applyTag4 = cmbBxTag4To.Text;
            OptionCopy.applyTag5 = cmbBxTag5To.Text;

            setToOnOff();
            this.Close();
            // Apply is the only exit that sets bApply and case 3. Unlike the other exits, it
            // leaves keepGoing untouched.
            OptionCopy.bApply = true;
            OptionCopy.optionCopyCaseSwitch = 3;
        }
        /// <summary>
        /// Writes the eight flags to the per-user registry key that Load reads. All three
        /// non-cancel exits call it before closing.
        /// </summary>
        private void setToOnOff()
        {
            #region "Save to Registry"
            // Opened writable. When the key is missing it is created, so the first save also
            // creates the folder.
            RegistryKey pKey = Registry.CurrentUser.OpenSubKey(OptionCopy.regFolder, true);
            if (pKey == null) pKey = Registry.CurrentUser.CreateSubKey(OptionCopy.regFolder);
            if (pKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(pKey, "chkBxPartNumberTo");
                
                // SetValue with an int stores a DWORD, which the (int) casts in Load expect.
                pKey.SetValue("chkBxPartNumberTo", OptionCopy.chkBxPartNumberToValue);
                pKey.SetValue("chkBxCatalogCodeTo", OptionCopy.chkBxCatalogCodeToValue);
                pKey.SetValue("chkBxTag1To", OptionCopy.chkBxTag1ToValue);
                pKey.SetValue("chkBxTag2To", OptionCopy.chkBxTag2ToValue);
                pKey.SetValue("chkBxTag3To", OptionCopy.chkBxTag3ToValue);
                pKey.SetValue("chkBxTag4To", OptionCopy.chkBxTag4ToValue);
                pKey.SetValue("chkBxTag5To", OptionCopy.chkBxTag5ToValue);               
                pKey.SetValue("rdBtnEntireDrawing", OptionCopy.rdBtnEntireDrawingValue);
                pKey.Close();
            }
            #endregion
        }

        private void optionCopyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

    }
}
