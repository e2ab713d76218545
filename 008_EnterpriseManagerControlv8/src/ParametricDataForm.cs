/*
 * Collects one decimal value from a bounded range in a fixed, top-most modal dialog. Callers set
 * the range with SetParameters, optionally set PromptText and a starting Value, then show the
 * dialog and read Value when it returns OK. The NumericUpDown holds all of the state, and the
 * read-only text boxes only echo the bounds. OK and Cancel close the dialog through their
 * DialogResult settings.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mitavan.Lib.UI;

#endregion

namespace EnterpriseManagerControl.v8
{
    /// <summary>
    /// Prompts for a single numeric value within a given range.
    /// </summary>
    public class ParametricDataForm : DefaultForm
    {
        private Label optionPromptLabel;
        private Button okButton;
        private Button cancelButton;
        private C1.Win.Themes.C1ThemeController c1ThemeController1;
        private NumericUpDown numericUpDown1;
        private Label minlabel;
        private Label maxlabel;
        private Label incrementlabel;
        private TextBox mintextBox;
        private TextBox maxtextBox;
        private TextBox incrementTextBox;
        private GroupBox groupBox1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ParametricDataForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // This default range of 0 to 100 with a 0.0001 step applies until SetParameters
            // replaces it.
            numericUpDown1.Minimum = 0;
            numericUpDown1.Maximum = 100;
            numericUpDown1.Increment = 0.0001m;


        }

        /// <summary>
        /// Call this before setting Value, because NumericUpDown pulls its current value into any
        /// new Minimum and Maximum.
        /// </summary>
        public void SetParameters(decimal min, decimal max, decimal increment)
        {
            numericUpDown1.Minimum = min;
            numericUpDown1.Maximum = max;
            numericUpDown1.Increment = increment;
            // The display precision comes from Utilities.GetDecimalPlaces applied to the step.
            numericUpDown1.DecimalPlaces = Utilities.GetDecimalPlaces(increment);


            // These read-only boxes show the bounds as decimal.ToString formats them in the
            // current culture.
            mintextBox.Text = min.ToString();
            maxtextBox.Text = max.ToString();
            incrementTextBox.Text = increment.ToString();

        }

        public string PromptText
        {
            get { return optionPromptLabel.Text; }
            set { optionPromptLabel.Text = value; }
        }

        /// <summary>
        /// NumericUpDown rejects a value outside Minimum and Maximum with an
        /// ArgumentOutOfRangeException, so set the range first.
        /// </summary>
        public decimal Value
        {
            get { return numericUpDown1.Value; }
            set { numericUpDown1.Value = value; }
        }

        /// <summary>
        /// Checks the current value against the control's bounds, and only shows a message when the
        /// check fails.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            if (numericUpDown1.Value >= numericUpDown1.Minimum && numericUpDown1.Value <= numericUpDown1.Maximum)
            {
                this.PromptText = this.optionPromptLabel.Text;
                this.Value = numericUpDown1.Value;
            }
            else
            {
                MessageBox.Show("Value entered is out of range.");
            }
        }

        /// <summary>
        /// A value outside the bounds triggers a warning and a reset to Minimum, which raises this
        /// event again and then passes the check.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {

            var nud = sender as NumericUpDown;
            if (nud != null)
            {
                if (nud.Value < numericUpDown1.Minimum || nud.Value > numericUpDown1.Maximum)
                {
                    string newmsg = string.Format("Value must be between {0} and {1}.", numericUpDown1.Minimum, numericUpDown1.Maximum);
                    MessageBox.Show(newmsg);
                    nud.Value = numericUpDown1.Minimum;
                }


            }
        }

        private void ParametricDataForm_Load(object sender, EventArgs e)
        {
            this.BackgroundColor = System.Drawing.SystemColors.Control;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With ControlBox off, OK and Cancel are the only buttons that close the dialog, and
        /// AcceptButton makes the Enter key act as OK.
        /// </summary>
        private void InitializeComponent()
        {
            optionPromptLabel = new System.Windows.Forms.Label();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            mintextBox = new System.Windows.Forms.TextBox();
            maxtextBox = new System.Windows.Forms.TextBox();
            incrementTextBox = new System.Windows.Forms.TextBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            maxlabel = new System.Windows.Forms.Label();
            minlabel = new System.Windows.Forms.Label();
            incrementlabel = new System.Windows.Forms.Label();
            c1ThemeController1 = new C1.Win.Themes.C1ThemeController();
            ((System.ComponentModel.ISupportInitialize)c1ThemeController1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // optionPromptLabel
            // 
            optionPromptLabel.AutoSize = true;
            optionPromptLabel.Location = new System.Drawing.Point(16, 14);
            optionPromptLabel.Name = "optionPromptLabel";
            optionPromptLabel.Size = new System.Drawing.Size(68, 15);
            optionPromptLabel.TabIndex = 0;
            optionPromptLabel.Text = "Enter Value:";
            // 
            // okButton
            // 
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Location = new System.Drawing.Point(134, 115);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(215, 115);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // numericUpDown1
            // 
            numericUpDown1.Location = new System.Drawing.Point(158, 12);
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new System.Drawing.Size(132, 23);
            numericUpDown1.TabIndex = 7;
            numericUpDown1.ValueChanged += this.numericUpDown1_ValueChanged;
            // 
            // mintextBox
            // 
            mintextBox.Location = new System.Drawing.Point(81, 19);
            mintextBox.Name = "mintextBox";
            mintextBox.ReadOnly = true;
            mintextBox.Size = new System.Drawing.Size(52, 23);
            mintextBox.TabIndex = 12;
            // 
            // maxtextBox
            // 
            maxtextBox.Location = new System.Drawing.Point(209, 19);
            maxtextBox.Name = "maxtextBox";
            maxtextBox.ReadOnly = true;
            maxtextBox.Size = new System.Drawing.Size(52, 23);
            maxtextBox.TabIndex = 13;
            // 
            // incrementTextBox
            // 
            incrementTextBox.Location = new System.Drawing.Point(81, 45);
            incrementTextBox.Name = "incrementTextBox";
            incrementTextBox.ReadOnly = true;
            incrementTextBox.Size = new System.Drawing.Size(52, 23);
            incrementTextBox.TabIndex = 14;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(mintextBox);
            groupBox1.Controls.Add(maxlabel);
            groupBox1.Controls.Add(incrementTextBox);
            groupBox1.Controls.Add(maxtextBox);
            groupBox1.Controls.Add(minlabel);
            groupBox1.Controls.Add(incrementlabel);
            groupBox1.Location = new System.Drawing.Point(16, 38);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(274, 72);
            groupBox1.TabIndex = 15;
            groupBox1.TabStop = false;
            groupBox1.Text = "Units in Inches";
            // 
            // maxlabel
            // 
            maxlabel.AutoSize = true;
            maxlabel.Location = new System.Drawing.Point(138, 23);
            maxlabel.Name = "maxlabel";
            maxlabel.Size = new System.Drawing.Size(64, 15);
            maxlabel.TabIndex = 9;
            maxlabel.Text = "Maximum:";
            // 
            // minlabel
            // 
            minlabel.AutoSize = true;
            minlabel.Location = new System.Drawing.Point(14, 23);
            minlabel.Name = "minlabel";
            minlabel.Size = new System.Drawing.Size(63, 15);
            minlabel.TabIndex = 8;
            minlabel.Text = "Minimum:";
            // 
            // incrementlabel
            // 
            incrementlabel.AutoSize = true;
            incrementlabel.Location = new System.Drawing.Point(14, 49);
            incrementlabel.Name = "incrementlabel";
            incrementlabel.Size = new System.Drawing.Size(64, 15);
            incrementlabel.TabIndex = 10;
            incrementlabel.Text = "Increment:";
            // 
            // c1ThemeController1
            // 
            c1ThemeController1.SetTheme(this, "(default)");
            // 
            // ParametricDataForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(299, 143);
            ControlBox = false;
            Controls.Add(groupBox1);
            Controls.Add(numericUpDown1);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(optionPromptLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ParametricDataForm";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Additional Information Required";
            TopMost = true;
            Load += new System.EventHandler(ParametricDataForm_Load);
            ((System.ComponentModel.ISupportInitialize)c1ThemeController1).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
