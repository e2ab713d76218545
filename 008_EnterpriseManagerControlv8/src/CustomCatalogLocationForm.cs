/*
 * A dialog for choosing the custom catalog folder. On load, the text box shows
 * Utilities.GetCustomCatalogFolder. Browse saves the picked folder to Settings at once, Default
 * only fills the box with Utilities.GetDefaultCustomCatalogFolder, and Save writes whatever the
 * box holds and closes the form with OK. Closing the window after Browse still leaves the browsed
 * path saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mitavan.Lib.UI;
using Mitavan.Lib;

namespace EnterpriseManagerControl.v8
{
    using EnterpriseManagerControl.v8.Properties;

    public class CustomCatalogLocationForm : DefaultForm
    {
        private System.Windows.Forms.Button DefaultLocationButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.TextBox locationTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button changeLocationButton;
        private C1.Win.Themes.C1ThemeController c1ThemeController1;
        private System.ComponentModel.IContainer components = null;

        #region Private Methods

        public CustomCatalogLocationForm()
        {
            InitializeComponent();
            BackgroundColor = SystemColors.Control;
        }

        /// <summary>
        /// A cancelled folder dialog changes nothing. An accepted one updates the box, saves the
        /// setting and logs the path.
        /// </summary>
        void changeLocationButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                DialogResult res = dlg.ShowDialog();

                if (res == DialogResult.OK)
                {
                    String folderPath = dlg.SelectedPath;
                    locationTextBox.Text = folderPath;
                    Settings.Default.CustomCatalogPath = folderPath;
                    Settings.Default.Save();
                    Global.logger.Info("Custom Catalog Path = " + folderPath);
                }
                }

            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with selecting custom catalog folder location. " + ex.ToString());
            }
        }

        /// <summary>
        /// Saves the text exactly as typed, with no check that it names a folder or is non-empty.
        /// The button's OK DialogResult closes the form after this runs.
        /// </summary>
        void SaveButton_Click(object sender, EventArgs e)
        {
            try 
            {
                var path = locationTextBox.Text;
                Settings.Default.CustomCatalogPath = path;
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems saving Custom catalog location. " + ex.ToString());
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Changes the text box only; the default path reaches Settings only if Save is pressed
        /// next.
        /// </summary>
        void DefaultLocationButton_Click(object sender, EventArgs e)
        {
            locationTextBox.Text = Utilities.GetDefaultCustomCatalogFolder();
        }
        #endregion 

        /// <summary>
        /// Shows the currently configured folder, so opening the dialog and pressing Save without
        /// edits writes that same path back.
        /// </summary>
        private void CustomCatalogLocationForm_Load(object sender, EventArgs e)
        {
            locationTextBox.Text = Utilities.GetCustomCatalogFolder();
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
            this.DefaultLocationButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.locationTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.changeLocationButton = new System.Windows.Forms.Button();
            this.c1ThemeController1 = new C1.Win.Themes.C1ThemeController();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
            this.SuspendLayout();
            // 
            // DefaultLocationButton
            // 
            this.DefaultLocationButton.Location = new System.Drawing.Point(271, 56);
            this.DefaultLocationButton.Name = "DefaultLocationButton";
            this.DefaultLocationButton.Size = new System.Drawing.Size(85, 23);
            this.DefaultLocationButton.TabIndex = 1;
            this.DefaultLocationButton.Text = "Default";
            this.DefaultLocationButton.UseVisualStyleBackColor = true;
            this.DefaultLocationButton.Click += new System.EventHandler(this.DefaultLocationButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveButton.Location = new System.Drawing.Point(362, 56);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(85, 23);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // locationTextBox
            // 
            this.locationTextBox.Location = new System.Drawing.Point(10, 23);
            this.locationTextBox.Name = "locationTextBox";
            this.locationTextBox.Size = new System.Drawing.Size(346, 20);
            this.locationTextBox.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Location:";
            // 
            // changeLocationButton
            // 
            this.changeLocationButton.Location = new System.Drawing.Point(362, 22);
            this.changeLocationButton.Name = "changeLocationButton";
            this.changeLocationButton.Size = new System.Drawing.Size(85, 23);
            this.changeLocationButton.TabIndex = 2;
            this.changeLocationButton.Text = "Browse ...";
            this.changeLocationButton.UseVisualStyleBackColor = true;
            this.changeLocationButton.Click += new System.EventHandler(this.changeLocationButton_Click);
            // 
            // CustomCatalogLocationForm
            // 
            this.AcceptButton = this.SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(459, 91);
            this.Controls.Add(this.changeLocationButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.locationTextBox);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.DefaultLocationButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomCatalogLocationForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Custom Catalog Location";
            this.c1ThemeController1.SetTheme(this, "(default)");
            this.Load += new System.EventHandler(this.CustomCatalogLocationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
