/*
 * Asks for a folder name and creates that subdirectory under the directory path stored in the
 * given tree node's Tag. The text box shows the sNewGroup setting as gray placeholder text, which
 * is cleared when the box is entered or clicked, and every text change re-checks whether Apply is
 * enabled. On Apply, the dialog either creates the folder and closes, reports the failure and
 * stays open, or shows an error and closes when no node was given.
 */
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Windows.Forms;

using Common;
using System.Drawing;



namespace prideRa {
    public class makeTypicalNewGroup: System.Windows.Forms.Form {
        private System.Windows.Forms.Label lblGroupName;
        private System.Windows.Forms.TextBox txtBxNewGroupName;
        private System.Windows.Forms.Button btnApply;

        /// <summary>
        /// Placeholder value; a name equal to it is never accepted as a folder name.
        /// </summary>
        string sNewGroup = prideRa.Properties.Settings.Default.sNewGroup;

        /// <summary>
        /// Tree node whose Tag holds the parent directory path; a null node makes Apply show an
        /// error and close.
        /// </summary>
        System.Windows.Forms.TreeNode tn = null;

        private System.ComponentModel.IContainer components = null;


        // constructor of the class
        public makeTypicalNewGroup(System.Windows.Forms.TreeNode _tn) {
            tn = _tn;
            // Must run before updateApplyButton, which reads the text box and sets btnApply, both
            // created here.
            InitializeComponent();
            updateApplyButton();
        }
        private void btnApply_Click(object sender, EventArgs e) {
            if (this.txtBxNewGroupName.Text != this.sNewGroup && tn != null) {
                try {
                    // Tag is taken as the path; a null Tag makes ToString throw, and the catch
                    // reports that like any other creation failure.
                    System.IO.DirectoryInfo di = new DirectoryInfo(tn.Tag.ToString());
                    di.CreateSubdirectory(this.txtBxNewGroupName.Text);
                } catch (Exception ex) {
                    MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                    MessageBox.Show(String.Format("The folder could not be created: {0}", ex.Message));
                    // Returning skips Close, so the user can correct the name and try again.
                    return;
                }
                this.Close();
            } else if (this.txtBxNewGroupName.Text == this.sNewGroup) {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(String.Format("Folder cannot be: {0}", this.sNewGroup));
            } else {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show("There is an error with the folder selected.");
                this.Close();
            }
        }

        private void txtBxNewGroupName_Click(object sender, EventArgs e) {
            if (this.txtBxNewGroupName.Text == this.sNewGroup) {
                this.txtBxNewGroupName.Text = "";
                this.txtBxNewGroupName.ForeColor = Color.Black;
            } else if (this.txtBxNewGroupName.Text == "" && this.txtBxNewGroupName.Focused == false) {
                this.txtBxNewGroupName.Text = this.sNewGroup;
                this.txtBxNewGroupName.ForeColor = Color.Gray;
            }
        }

        private void txtBxNewGroupName_Enter(object sender, EventArgs e) {
            if (this.txtBxNewGroupName.Text == this.sNewGroup) {
                this.txtBxNewGroupName.Text = "";
                this.txtBxNewGroupName.ForeColor = Color.Black;
            }
        }

        private void txtBxNewGroupName_TextChanged(object sender, EventArgs e) {
            updateApplyButton();
        }
        /// <summary>
        /// True only when valid.str accepts the text and it differs from the placeholder, so
        /// leaving the placeholder in place keeps Apply disabled.
        /// </summary>
        private bool shouldApplyBeEnabled() {
            if (valid.str(this.txtBxNewGroupName.Text) && this.txtBxNewGroupName.Text != this.sNewGroup)
                return true;
            else
                return false;
        }
        private void updateApplyButton() {
            this.btnApply.Enabled = shouldApplyBeEnabled();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            lblGroupName = new System.Windows.Forms.Label();
            txtBxNewGroupName = new System.Windows.Forms.TextBox();
            btnApply = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // lblGroupName
            // 
            lblGroupName.AutoSize = true;
            lblGroupName.Location = new Point(12, 9);
            lblGroupName.Name = "lblGroupName";
            lblGroupName.Size = new Size(92, 13);
            lblGroupName.TabIndex = 0;
            lblGroupName.Text = "New Group Name";
            // 
            // txtBxNewGroupName
            // 
            txtBxNewGroupName.ForeColor = SystemColors.GrayText;
            this.txtBxNewGroupName.Location = new Point(15, 25);
            txtBxNewGroupName.Name = "txtBxNewGroupName";
            this.txtBxNewGroupName.Size = new Size(257, 20);
            this.txtBxNewGroupName.TabIndex = 0;
            this.txtBxNewGroupName.Text = "Enter new group name here.";
            txtBxNewGroupName.Click += new EventHandler(txtBxNewGroupName_Click);
            txtBxNewGroupName.TextChanged += new EventHandler(txtBxNewGroupName_TextChanged);
            txtBxNewGroupName.Enter += new EventHandler(txtBxNewGroupName_Enter);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Image = Properties.Resources.Apply;
            this.btnApply.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(161, 48);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(111, 40);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Make Group";
            this.btnApply.TextAlign = ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(btnApply_Click);
            // 
            // makeTypicalNewGroup
            // 
            AcceptButton = btnApply;

            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(284, 102);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.txtBxNewGroupName);
            this.Controls.Add(lblGroupName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 141);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 141);
            this.Name = "makeTypicalNewGroup";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Make Typical New Group";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
