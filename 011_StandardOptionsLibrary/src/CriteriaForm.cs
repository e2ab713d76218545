/*
 * A modal dialog that decides where a set of standard options goes: to the general standards or to
 * entries matched by part number, catalog code, manufacturer code or one of five tags. The caller
 * sets StandardOptInformation before showing the form, because the Load handler copies its fields
 * into the criteria text boxes. The radio buttons switch the criteria check boxes on or off, and
 * each check box in turn enables its own text box. On Apply, the chosen criteria are gathered into
 * a StandardOptionsTable and handed, with the options to add, to a new Form1 instance through
 * AddOptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mitavan.Lib.UI;
using C1.Win.Input;
using C1.Win.Ribbon;

namespace StandardOptionsLibrary
{
    public partial class CriteriaForm : DefaultForm
    {
        /// <summary>
        /// Backs StandardOptInformation; created in the constructor so the Load handler has an
        /// object to read even when the caller assigns nothing.
        /// </summary>
        private StandardOptionData m_standardOptionData;
        
        // BEGIN TKT #48074 - Handle Exceptions
        [Serializable()]
        public class StandardOptionLibraryException : Exception
        {
            /// <summary>
            /// Nested exception type with the usual four constructors, all of which pass their
            /// arguments straight to Exception.
            /// </summary>
            public StandardOptionLibraryException() : base() { }
            public StandardOptionLibraryException(string message) : base(message) { }
            public StandardOptionLibraryException(string message,
                                                Exception inner) : base(message, inner) { }

            // Constructor needed for serialization 
            // when exception propagates from a remoting server to the client. 
            protected StandardOptionLibraryException(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        }
        // END TKT #48074 - Handle Exceptions
        public CriteriaForm()
        {
            InitializeComponent();
            m_standardOptionData = new StandardOptionData();
        }

        /// <summary>
        /// Input for the dialog: its field values prefill the text boxes and its OptionsToAdd list
        /// is what Apply submits. Assigning null here makes the Load handler throw.
        /// </summary>
        public StandardOptionData StandardOptInformation
        {
            get
            {
                return m_standardOptionData;
            }
            set
            {
                m_standardOptionData = value;
            }
        }

        public object StandardOptionInformation { get; private set; }

        /// <summary>
        /// Setting Checked in code does not raise the radio buttons' Click events, so the check
        /// boxes are disabled here explicitly to match the initial general mode.
        /// </summary>
        private void CriteriaForm_Load(object sender, EventArgs e)
        {
            radioButtonAddToGeneral.Checked = true;
            radioButtonAddwCriteria.Checked = false;

            EnableCriteriaControls(false);
            // The text boxes are filled even though they start disabled, so ticking a criterion
            // shows the current value ready to submit or edit.
            c1TextBoxCatalogCode.Text = StandardOptInformation.CatalogCode;
            c1TextBoxMfg.Text = StandardOptInformation.EnterpriseCode;
            c1TextBoxPartNumber.Text = StandardOptInformation.PartNumber;
            c1TextBoxTag1.Text = StandardOptInformation.Tag1;
            c1TextBoxTag2.Text = StandardOptInformation.Tag2;
            c1TextBoxTag3.Text = StandardOptInformation.Tag3;
            c1TextBoxTag4.Text = StandardOptInformation.Tag4;
            c1TextBoxTag5.Text = StandardOptInformation.Tag5;
            BackgroundColor = SystemColors.Control;
        }
        
        #region EnableCriteriaControls
        /// <summary>
        /// Toggles only the check boxes. Their Checked state and the enabled state of their text
        /// boxes are left as they are, so ticks made in criteria mode are still there after
        /// switching to general and back.
        /// </summary>
        private void EnableCriteriaControls(bool enable)
        {
            checkBoxMfg.Enabled = enable;
            checkBoxCatCode.Enabled = enable;
            checkBoxPartNumber.Enabled = enable;
            checkBoxTag1.Enabled = enable;
            checkBoxTag2.Enabled = enable;
            checkBoxTag3.Enabled = enable;
            checkBoxTag4.Enabled = enable;
            checkBoxTag5.Enabled = enable;
        }
        #endregion

        #region LoadControlWithList
        /// <summary>
        /// Replaces the combo box items with the non-empty strings of in_values, in order; for
        /// example, {"A", "", "B"} yields the items A and B. A null list throws on Count.
        /// </summary>
        private void LoadControlWithList(C1.Win.Input.C1ComboBox inputControl, List<string> in_values)
        {
            inputControl.Items.Clear();
            // Clearing Text after clearing Items leaves the box with no visible selection.
            inputControl.Text = ""; // Added so nothing is preselected
            inputControl.AutoCompleteMode = AutoCompleteMode.None;
            inputControl.AutoCompleteSource = AutoCompleteSource.None;
            for (int n = 0; n < in_values.Count; n++)
            {
                // Avoid loading empty strings
                if (in_values[n] != "")
                {
                    inputControl.Items.Add(in_values[n]);
                }
            }
        }
        #endregion

        private void radioButtonAddwCriteria_Click(object sender, EventArgs e)
        {
            EnableCriteriaControls(true);
        }

        private void radioButtonAddToGeneral_Click(object sender, EventArgs e)
        {
            EnableCriteriaControls(false);
        }

        #region Apply_Click_NEW
        /// <summary>
        /// Variant of Apply that makes one separate StandardOptionsTable and one AddOptions call
        /// per ticked criterion. For example, ticking Tag2 and MFG sends two tables, one with only
        /// Tag2 set and one with only EnterpriseCode set, each with the full OptionsToAdd list.
        /// </summary>
        private void Apply_Click_NEW(object sender, EventArgs e)
        {

            Form1 standardOptForm = new Form1();
            StandardOptionsTable standardOptionsTable = new StandardOptionsTable();
            // In general mode the table carries only Form1.generalApplication as its part number.
            if (radioButtonAddToGeneral.Checked == true)
            {
                standardOptionsTable.PartNumber = Form1.generalApplication;
                standardOptForm.AddOptions(standardOptionsTable, StandardOptInformation.OptionsToAdd);

            }

            // The two radio buttons share the group box, so at most one of these branches runs.
            if (radioButtonAddwCriteria.Checked == true)
            {
                if (checkBoxPartNumber.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.PartNumber = c1TextBoxPartNumber.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }
                if (checkBoxCatCode.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.CatalogCode = c1TextBoxCatalogCode.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }
                if (checkBoxMfg.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.EnterpriseCode = c1TextBoxMfg.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }

                if (checkBoxTag1.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.Tag1 = c1TextBoxTag1.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }
                if (checkBoxTag2.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.Tag2 = c1TextBoxTag2.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }
                if (checkBoxTag3.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.Tag3 = c1TextBoxTag3.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }
                if (checkBoxTag4.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.Tag4 = c1TextBoxTag4.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }
                if (checkBoxTag5.Checked == true)
                {
                    StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                    criteriaOptionsTable.Tag5 = c1TextBoxTag5.Text;
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                }
            }
            // The form closes whatever was ticked, including when criteria mode has nothing ticked
            // and no AddOptions call is made.
            Close();
        }
        #endregion

        /// <summary>
        /// Designer sets DialogResult.Cancel on this button, so callers using ShowDialog see
        /// Cancel.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            // Just close the Form without adding any options
            Close(); 
        }

        #region Apply_Click (working)
        /// <summary>
        /// Apply handler wired in the designer: every ticked criterion goes into one combined
        /// StandardOptionsTable, and AddOptions is called at most once. For example, criteria mode
        /// with Tag2 and MFG ticked gives one table with PartNumber "", Tag2 and EnterpriseCode
        /// set.
        /// </summary>
        private void Apply_Click(object sender, EventArgs e)
        {

            // BEGIN TKT #48074 - Handle Exceptions
            try
            {
                // END TKT #48074 - Handle Exceptions
            

                StandardOptionsTable criteriaOptionsTable = new StandardOptionsTable();
                // Initialize this var to false so we can check to see if any criteria fields were checked!
                bool criteriaFieldExists = false;

                // PartNumber always gets a value: the general marker in general mode, otherwise an
                // empty string that only a ticked part-number box replaces.
                if (radioButtonAddToGeneral.Checked == true)
                {
                    criteriaOptionsTable.PartNumber = Form1.generalApplication;
                }
                else
                {
                    criteriaOptionsTable.PartNumber = "";
                }

                // Check boxes are read only in criteria mode; any that were ticked before
                // switching back to general are ignored.
                if (radioButtonAddwCriteria.Checked == true)
                {
                    if (checkBoxTag1.Checked == true)
                    {
                        criteriaOptionsTable.Tag1 = c1TextBoxTag1.Text;
                    }
                    if (checkBoxTag2.Checked == true)
                    {
                        criteriaOptionsTable.Tag2 = c1TextBoxTag2.Text;
                    }
                    if (checkBoxTag3.Checked == true)
                    {
                        criteriaOptionsTable.Tag3 = c1TextBoxTag3.Text;
                    }
                    if (checkBoxTag4.Checked == true)
                    {
                        criteriaOptionsTable.Tag4 = c1TextBoxTag4.Text;
                    }
                    if (checkBoxTag5.Checked == true)
                    {
                        criteriaOptionsTable.Tag5 = c1TextBoxTag5.Text;
                    }
                    if (checkBoxCatCode.Checked == true)
                    {
                        criteriaOptionsTable.CatalogCode = c1TextBoxCatalogCode.Text;
                    }
                    if (checkBoxMfg.Checked == true)
                    {
                        criteriaOptionsTable.EnterpriseCode = c1TextBoxMfg.Text;
                    }
                    if (checkBoxPartNumber.Checked == true)
                    {
                        criteriaOptionsTable.PartNumber = c1TextBoxPartNumber.Text;
                    }

                    // Now check if any option fields were selected!
                    if (checkBoxPartNumber.Checked == true ||
                        checkBoxMfg.Checked == true ||
                        checkBoxCatCode.Checked == true ||
                        checkBoxTag1.Checked == true ||
                        checkBoxTag2.Checked == true ||
                        checkBoxTag3.Checked == true ||
                        checkBoxTag4.Checked == true ||
                        checkBoxTag5.Checked == true)
                    {
                        // Recomputes the same checks as the assignments above; the flag stays
                        // false in general mode, where it is not consulted.
                        criteriaFieldExists = true;
                    }

                    else
                    {
                        criteriaFieldExists = false;
                    }
                }

                // Criteria mode with nothing ticked skips AddOptions, so no empty-criteria table
                // is submitted; the form still closes below.
                if ((radioButtonAddwCriteria.Checked == true && criteriaFieldExists == true) || radioButtonAddToGeneral.Checked == true)
                {
                    // Show hour glass cursor
                    Cursor = Cursors.WaitCursor;
                    // A fresh Form1 is created for each submit; this dialog keeps no reference to
                    // it after the call.
                    Form1 standardOptForm = new Form1();
                    standardOptForm.AddOptions(criteriaOptionsTable, StandardOptInformation.OptionsToAdd);
                    
                    // Restore the default cursor
                    Cursor = Cursors.Default;
                }
                // Skipped if AddOptions throws, so on failure the dialog stays open.
                Close();

                // BEGIN TKT #48074 - Handle Exceptions
            }
            catch (Exception)
            {
                // Restore the default cursor
                Cursor = Cursors.Default;
                // The wait cursor is reset before the original exception is rethrown with its
                // stack trace to whatever raised the click.
                throw;
            }
            // END TKT #48074 - Handle Exceptions
        }
        #endregion

        /// <summary>
        /// Keeps the part-number text box editable only while its box is ticked; the cast is valid
        /// because only checkBoxPartNumber uses this handler.
        /// </summary>
        private void checkBoxPartNumber_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            c1TextBoxPartNumber.Enabled = checkBox.Checked;
        }

        /// <summary>
        /// Same pattern as the part-number handler, for the catalog code text box.
        /// </summary>
        private void checkBoxCatCode_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            c1TextBoxCatalogCode.Enabled = checkBox.Checked;
        }

        /// <summary>
        /// Same pattern again, for the manufacturer text box, which Apply sends as EnterpriseCode.
        /// </summary>
        private void checkBoxMfg_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            c1TextBoxMfg.Enabled = checkBox.Checked;
        }


        /// <summary>
        /// Shared by all five tag check boxes; it picks the text box by the sender's Name string.
        /// </summary>
        private void TagCheckChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            // These cases must match the Name values set in the designer. A renamed check box
            // falls to the default case and its text box stays disabled.
            switch (checkBox.Name)
            {
                case "checkBoxTag1":
                    {
                        c1TextBoxTag1.Enabled = checkBox.Checked;
                        break;
                    }
                case "checkBoxTag2":
                    {
                        c1TextBoxTag2.Enabled = checkBox.Checked;
                        break;
                    }
                case "checkBoxTag3":
                    {
                        c1TextBoxTag3.Enabled = checkBox.Checked;
                        break;
                    }
                case "checkBoxTag4":
                    {
                        c1TextBoxTag4.Enabled = checkBox.Checked;
                        break;
                    }
                case "checkBoxTag5":
                    {
                        c1TextBoxTag5.Enabled = checkBox.Checked;
                        break;
                    }
                // Any other sender is ignored and no text box changes.
                default:
                    {
                        break;
                    }
            }
        }
    }

}
