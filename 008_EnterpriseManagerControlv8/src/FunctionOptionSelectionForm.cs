/*
 * A fixed-size dialog that lists items in a ListBox. When OK is clicked or an item is
 * double-clicked, it copies the selection into public fields that the caller reads after the
 * dialog closes. Callers fill listBoxFunctionItems themselves after construction, because the
 * constructor clears it. A tooltip follows the mouse and shows the full text of the item under it,
 * which helps when names are wider than the list.
 */
using Mitavan.Lib;
using Mitavan.Lib.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public class FunctionOptionSelectionForm : DefaultForm
    {
        /// <summary>
        /// These fields keep their defaults, empty text and index 0, when OK is pressed with
        /// nothing selected.
        /// </summary>
        public string SelectedItem = "";
      
        public int SelectedIndex = 0;
        public KeyValuePair<string, PartInformation> SelectedItemObject;

        private System.Windows.Forms.Button button1;
        readonly ToolTip functionItemToolTip = new ToolTip();
        /// <summary>
        /// Index of the item whose text the tooltip currently shows; -1 means none. Moving within
        /// the same item therefore skips resetting the tooltip.
        /// </summary>
        private int lastTooltipIndex = -1;
        public System.Windows.Forms.ListBox listBoxFunctionItems;
        private C1.Win.Themes.C1ThemeController c1ThemeController1;

        private System.ComponentModel.IContainer components = null;
        public FunctionOptionSelectionForm()
        {
            InitializeComponent();
            listBoxFunctionItems.Items.Clear();
            BackgroundColor = SystemColors.Control;

            functionItemToolTip.ShowAlways = true;
            listBoxFunctionItems.MouseMove += listBoxFunctionItems_MouseMove;
            listBoxFunctionItems.MouseLeave += listBoxFunctionItems_MouseLeave;
        }

        /// <summary>
        /// Runs before the button's OK DialogResult closes the form. Items must be
        /// KeyValuePair&lt;string, PartInformation&gt;. If nothing is selected or the item is
        /// another type, the exception is logged and the form still closes with OK. Text and index
        /// may already be set when the cast fails.
        /// </summary>
        void button1_Click(object sender, EventArgs e)
        {
            try
            {
                SelectedItem = listBoxFunctionItems.SelectedItem.ToString();
                SelectedIndex = listBoxFunctionItems.SelectedIndex;
                SelectedItemObject = (KeyValuePair<string, PartInformation>)listBoxFunctionItems.SelectedItem;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems processing selection for funcational option. " + ex.ToString());
            }
        }

        /// <summary>
        /// Double-click goes through the OK button, so both routes store the selection and close
        /// the form the same way.
        /// </summary>
        private void listBoxFunctionItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            button1.PerformClick();
        }
        private void listBoxFunctionItems_MouseMove(object sender, MouseEventArgs e)
        {
            int index = listBoxFunctionItems.IndexFromPoint(e.Location);

            // IndexFromPoint gives -1 when the pointer is off an item. The tooltip is then cleared
            // once, not on every mouse move.
            if (index < 0 || index >= listBoxFunctionItems.Items.Count)
            {
                if (lastTooltipIndex != -1)
                {
                    functionItemToolTip.SetToolTip(listBoxFunctionItems, string.Empty);
                    lastTooltipIndex = -1;
                }
            }
            else
            {
                // Check if the tooltip already corresponds to this index.
                if (index == lastTooltipIndex)
                {
                    return;
                }

                string text = listBoxFunctionItems.GetItemText(listBoxFunctionItems.Items[index]);
                functionItemToolTip.SetToolTip(listBoxFunctionItems, text);
                lastTooltipIndex = index;
            }
        }
        private void listBoxFunctionItems_MouseLeave(object sender, EventArgs e)
        {
            // Remove tooltip when the mouse leaves the control
            functionItemToolTip.SetToolTip(listBoxFunctionItems, string.Empty);
            lastTooltipIndex = -1; // reset tracking
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing) functionItemToolTip.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxFunctionItems = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.c1ThemeController1 = new C1.Win.Themes.C1ThemeController();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxFunctionItems
            // 
            this.listBoxFunctionItems.FormattingEnabled = true;
            this.listBoxFunctionItems.HorizontalScrollbar = true;
            this.listBoxFunctionItems.Location = new System.Drawing.Point(5, 2);
            this.listBoxFunctionItems.Name = "listBoxFunctionItems";
            this.listBoxFunctionItems.Size = new System.Drawing.Size(217, 134);
            this.listBoxFunctionItems.TabIndex = 0;
            this.listBoxFunctionItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxFunctionItems_MouseDoubleClick);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(147, 142);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FunctionOptionSelectionForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(226, 169);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listBoxFunctionItems);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FunctionOptionSelectionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "3D Graphic Option";
            this.c1ThemeController1.SetTheme(this, "(default)");
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
            this.ResumeLayout(false);

        }
    }

}
