/*
 * Shows one existing path beside an editable new path and lets the user pick the new folder by
 * browsing. OK is enabled only while the new path passes valid.str and names an existing
 * directory; this is checked in the constructor, after each browse and on OK. The result goes back
 * through the static newPath field, which OK sets to the text box value and Cancel sets to null.
 * Both buttons set cont to false before hiding the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Common;
using System.IO;

namespace prideRa
{
    public class updateTypePathsIndividualForm : Form
    {
        //variables to be returned
        public static string newPath;
        /// <summary>
        /// These are static, so callers read them after the form hides, and they keep their values
        /// across instances.
        /// </summary>
        public static bool cont = true;

        private System.Windows.Forms.Button btnNewPathBrowse;
        private System.Windows.Forms.Label lblNewPath;
        private System.Windows.Forms.TextBox txtBxNewPath;
        private System.Windows.Forms.Label lblExistingPath;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtBxExistingPath;
        private System.Windows.Forms.FolderBrowserDialog fldrBrwsrNewPath;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The newPath parameter only fills the text box; the static field stays untouched until a
        /// button is pressed.
        /// </summary>
        public updateTypePathsIndividualForm(string existingPath, string newPath)
        {
            InitializeComponent();
            txtBxExistingPath.Text = existingPath;
            txtBxNewPath.Text = newPath;

            if (areValuesValid())
                this.acceptEnable();
            else
                this.acceptDisable();
        }

        private void btnNewPathBrowse_Click(object sender, EventArgs e)
        {
            // The browser starts in the current folder only when that folder exists.
            if (valid.str(txtBxNewPath.Text) == true && System.IO.Directory.Exists(txtBxNewPath.Text) == true)
                fldrBrwsrNewPath.SelectedPath = txtBxNewPath.Text;

            System.Windows.Forms.DialogResult dr = fldrBrwsrNewPath.ShowDialog(this);

            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                string folderPath = fldrBrwsrNewPath.SelectedPath;
                if (valid.str(folderPath) == true)
                    this.txtBxNewPath.Text = folderPath;
            }
            // This check runs even when browsing is cancelled, because the text may have been
            // typed by hand; typing alone does not trigger it.
            if (areValuesValid())
                this.acceptEnable();
            else
                this.acceptDisable();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            newPath = null; // Ensures that main form will not write to block's attribute.
            cont = false;
            this.Hide();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!areValuesValid())
            {
                this.acceptDisable();
                return;
            }
            newPath = txtBxNewPath.Text;
            cont = false;
            this.Hide();
        }

        private void acceptDisable()
        {
            this.btnOK.Enabled = false;
            // Taking the browse button's colour removes the green from the disabled OK button.
            this.btnOK.BackColor = this.btnNewPathBrowse.BackColor;
        }

        private void acceptEnable()
        {
            this.btnOK.Enabled = true;
            this.btnOK.BackColor = System.Drawing.Color.DarkSeaGreen;
        }

        // Ensure that the path exists and represents a directory.
        private bool areValuesValid()
        {
            bool output = false;

            if (valid.str(txtBxNewPath.Text) == true && System.IO.Directory.Exists(txtBxNewPath.Text) == true)
                output = true;

            return output;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnNewPathBrowse = new System.Windows.Forms.Button();
            this.lblNewPath = new System.Windows.Forms.Label();
            this.txtBxNewPath = new System.Windows.Forms.TextBox();
            this.lblExistingPath = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtBxExistingPath = new System.Windows.Forms.TextBox();
            this.fldrBrwsrNewPath = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // btnNewPathBrowse
            // 
            this.btnNewPathBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewPathBrowse.Location = new System.Drawing.Point(282, 66);
            this.btnNewPathBrowse.Name = "btnNewPathBrowse";
            this.btnNewPathBrowse.Size = new System.Drawing.Size(21, 21);
            this.btnNewPathBrowse.TabIndex = 25;
            this.btnNewPathBrowse.Text = ">";
            this.btnNewPathBrowse.UseVisualStyleBackColor = true;
            this.btnNewPathBrowse.Click += new System.EventHandler(this.btnNewPathBrowse_Click);
            // 
            // lblNewPath
            // 
            this.lblNewPath.AutoSize = true;
            this.lblNewPath.Location = new System.Drawing.Point(12, 50);
            this.lblNewPath.Name = "lblNewPath";
            this.lblNewPath.Size = new System.Drawing.Size(54, 13);
            this.lblNewPath.TabIndex = 24;
            this.lblNewPath.Text = "New Path";
            // 
            // txtBxNewPath
            // 
            this.txtBxNewPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxNewPath.Location = new System.Drawing.Point(16, 67);
            this.txtBxNewPath.Name = "txtBxNewPath";
            this.txtBxNewPath.Size = new System.Drawing.Size(260, 20);
            this.txtBxNewPath.TabIndex = 23;
            // 
            // lblExistingPath
            // 
            this.lblExistingPath.AutoSize = true;
            this.lblExistingPath.Location = new System.Drawing.Point(13, 11);
            this.lblExistingPath.Name = "lblExistingPath";
            this.lblExistingPath.Size = new System.Drawing.Size(68, 13);
            this.lblExistingPath.TabIndex = 22;
            this.lblExistingPath.Text = "Existing Path";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.LightCoral;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(16, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 36);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.Location = new System.Drawing.Point(153, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(150, 36);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtBxExistingPath
            // 
            this.txtBxExistingPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxExistingPath.Enabled = false;
            this.txtBxExistingPath.Location = new System.Drawing.Point(16, 27);
            this.txtBxExistingPath.Name = "txtBxExistingPath";
            this.txtBxExistingPath.Size = new System.Drawing.Size(287, 20);
            this.txtBxExistingPath.TabIndex = 19;
            // 
            // updateTypePathsIndividualForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(314, 146);
            this.Controls.Add(this.btnNewPathBrowse);
            this.Controls.Add(this.lblNewPath);
            this.Controls.Add(this.txtBxNewPath);
            this.Controls.Add(this.lblExistingPath);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtBxExistingPath);
            this.MinimumSize = new System.Drawing.Size(330, 182);
            this.Name = "updateTypePathsIndividualForm";
            this.ShowIcon = false;
            this.Text = "updateTypePathsIndividualForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
