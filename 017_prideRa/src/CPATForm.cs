/*
 * Builds the form's one catalog reader control, kept in a static field each new form overwrites,
 * and hooks the Load handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EnterpriseManagerControl.v8;

namespace prideRa

{
    public partial class CPATForm : Form
    {
        public static CatalogReaderControl catalogReaderControl1;
        private System.ComponentModel.IContainer components = null;

        public void InitializeComponent()
        { 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPATForm));
            catalogReaderControl1 = new CatalogReaderControl();
            this.SuspendLayout();
            // 
            // catalogReaderControl1
            // 
            catalogReaderControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            catalogReaderControl1.AutoOption = false;
            catalogReaderControl1.CallingApplication = CatalogReaderControl.CallingApplicationEnum.PDS;
            catalogReaderControl1.CurrentPart = null;
            catalogReaderControl1.DraggedItem = null;
            catalogReaderControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            catalogReaderControl1.ForceAcceptSelection = false;
            catalogReaderControl1.GenerateXMLOutput = false;
            catalogReaderControl1.Location = new System.Drawing.Point(12, 5);
            catalogReaderControl1.Name = "catalogReaderControl1";
            catalogReaderControl1.OptionGroupsToProcess = ((System.Collections.Generic.LinkedList<string>)(resources.GetObject("catalogReaderControl1.OptionGroupsToProcess")));
            catalogReaderControl1.OptionPartOnDragOperation = false;
            catalogReaderControl1.OptionsProcessed = ((System.Collections.Generic.Stack<EnterpriseManagerControl.v8.ProcessedOption>)(resources.GetObject("catalogReaderControl1.OptionsProcessed")));
            catalogReaderControl1.OriginalOptionGroupList = null;
            catalogReaderControl1.PerformingF2Operation = false;
            catalogReaderControl1.PreviousPart = null;
            catalogReaderControl1.Size = new System.Drawing.Size(341, 693);
            catalogReaderControl1.StandardOptioning = false;
            catalogReaderControl1.TabIndex = 0;
            catalogReaderControl1.TestingCatalogData = null;
            // 
            // CPATForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(369, 702);
            this.Controls.Add(catalogReaderControl1);
            this.Name = "CPATForm";
            this.Text = "CPATForm";
            this.Load += new System.EventHandler(this.CPATForm_Load);
            this.ResumeLayout(false);
        }
    }
}
