using Mitavan.Lib;
using Microsoft.VisualBasic;
using PartPreview;
using StandardOptionsLibrary;
using System;
using System.IO;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public partial class CatalogReaderControl : UserControl
    {
        private void clearAutoCompleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings.Default.SearchHistoryList = new System.Collections.Specialized.StringCollection();
                Properties.Settings.Default.SearchDescHistoryList = new System.Collections.Specialized.StringCollection();
                Properties.Settings.Default.Save();
                // Clear comboBox literlay in UI
                UpatePartSearchComboBoxWithHistory("Search Part Number", 0);
                UpatePartSearchComboBoxWithHistory("Search Part Description", 1);
            }
            catch (Exception ex) { Global.logger.Error("Problems resetting autocomplete history. " + ex.ToString()); }
        }  
        private void toolStripMenuItemAutoOption_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItemAutoOption.Checked)
            {
                toolStripMenuItemAutoOption.Checked = false;
                Properties.Settings.Default.AutoOption = false;
            }
            else
            {
                toolStripMenuItemAutoOption.Checked = true;
                Properties.Settings.Default.AutoOption = true;
            }

            this.AutoOption = Properties.Settings.Default.AutoOption;
            Properties.Settings.Default.Save();
        }

        public void ToggleAutoOption()
        {
            toolStripMenuItemAutoOption_Click(null, null);
        }

        private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (!m_UserControlLoaded)
                return;
            if (this.comboBox1.SelectedIndex == 0)
            {
                this.SearchByPart();

                this.ResetPartSearchBox();
            }
            if (this.comboBox1.SelectedIndex == 1)
            {
                this.SearchByDescription();

                this.ResetPartSearchBox();
            }
        }

        private void standardOptioningToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (standardOptioningToolStripMenuItem.Checked)
            {
                standardOptioningToolStripMenuItem.Checked = false;
                Properties.Settings.Default.StandardOptioning = false;
                Global.logger.Info("Standard Optioning turned off.");
            }
            else
            {
                standardOptioningToolStripMenuItem.Checked = true;
                Properties.Settings.Default.StandardOptioning = true;
                Global.logger.Info("Standard Optioning turned on.");
            }

            this.StandardOptioning = Properties.Settings.Default.StandardOptioning;
            Properties.Settings.Default.Save();
        }

        public void ToggleStandardOptioning()
        {
            standardOptioningToolStripMenuItem_Click(null, null);
        }

        private void editStandardOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_standardOptionsDataForm.ShowDialog();
                m_standardOptionsDataTable = m_standardOptionsDataForm.GetStandardOptionTable();
            }
            catch (Exception ex) { Global.logger.Error("Problems launching standard options form. " + ex.ToString()); }
        }

        public void ShowPartOptionsAfterDoubleClick(bool show = true )
        {
            try
            {
                Properties.Settings.Default.ShowOptionInformation = show;
                Properties.Settings.Default.Save();
            } catch (Exception ex)
            {
                Global.logger.Error("Problems toggling show option information." + ex.ToString());
            }
        }

        public bool isShowPartOptionsDialogEnabled()
        {
            return Properties.Settings.Default.ShowOptionInformation;
        }

        private void EnterpriseTreeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Launch dialog when Enter is pressed on a selected element
            if(this.EnterpriseTreeView.SelectedNode != null)
            {
                if('\r' == e.KeyChar)
                {
                    EnterpriseTreeView_DoubleClick(sender, e);
                }
            }
        }

        private void contextMenuStripForBrowseView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.contextMenuStripForBrowseView.Visible = true;
        }

        private void ViewlogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            viewCatalogReaderLog(sender, e);
        }

        private void exportedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                String mfgExportFile = Utilities.GetMFGExportFile(CallingApplication);
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                if(!File.Exists(mfgExportFile))
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    Global.logger.Error("Export file does not exist." + mfgExportFile);
                    return;
                }

                Utilities.LaunchApplication("Notepad.exe", mfgExportFile);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception) { Global.logger.Error("Problems loading export file for viewing."); }
        }

        private void toolStripMenuItemCollapseTree_Click(object sender, EventArgs e)
        {
            try
            {
                EnterpriseTreeView.CollapseAll();
            }
            catch (Exception ex) { Global.logger.Error("Problems collapsing browsing tree. " + ex.ToString()); }
        }

        private void toolStripMenuItemCollapseSelected_Click(object sender, EventArgs e)
        {
            try
            {
                if (EnterpriseTreeView.SelectedNode.Level == 0 || EnterpriseTreeView.SelectedNode.Level == 1)
                {
                    EnterpriseTreeView.SelectedNode.Collapse();
                }
            }
            catch (Exception ex2) { Global.logger.Error("Problems collapsing browsing tree. " + ex2.ToString()); }
        }

        private void toolStripMenuExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                EnterpriseTreeView.ExpandAll();
            }
            catch (Exception ex) { Global.logger.Error("Problems expanding browsing tree. " + ex.ToString()); }            
        }

        private void partsearchComboBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                delayTimer.Stop();
                delayTimer.Start();
            }
            catch (Exception ex) { Global.logger.Error("Problems with part search operation. " + ex.ToString()); }

        }

        private void toolStripExpandAllCustomTree_Click(object sender, EventArgs e)
        {
            try
            {
                CustomCatalogTreeView.ExpandAll();
            }
            catch (Exception ex) { Global.logger.Error("Problems expanding tree. " + ex.ToString()); }
        }

        private void toolStripCollapseAllCustomTree_Click(object sender, EventArgs e)
        {
            try
            {
                CustomCatalogTreeView.CollapseAll();
            }
            catch (Exception ex) { Global.logger.Error("Problems collapsing tree. " + ex.ToString()); }
        }

        private void refreshCustomCatalogTreeView_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                LoadCustomCatalogDataInformation();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems reloading Custom Catalog information. " + ex.ToString());
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void toolStripStatusLabelActiveCatalogRefresh_Click(object sender, EventArgs e)
        {
            if (!m_UseActiveCatalogFileWatcher)
                return;

            ApplyPendingActiveCatalogRefresh("status strip click");
        }

        private void toolStripCustomCatalogLocation_Click(object sender, EventArgs e)
        {
            try
            {
                CustomCatalogLocationForm customCatalogLocationForm = new CustomCatalogLocationForm();
                DialogResult dialogResult = customCatalogLocationForm.ShowDialog();
                customCatalogLocationForm.Dispose();

                if(dialogResult == DialogResult.OK)
                {
                    refreshCustomCatalogTreeView_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with custom catalog location operation. " + ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
