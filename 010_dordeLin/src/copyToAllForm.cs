/*
 * Copies one layer entry's colour and linetype onto every entry in the layer list. The dialog
 * shows each layerUC in LayersSetArchForm.allUCs by its label text, and the user picks one as the
 * source. Double-clicking the list, clicking OK or pressing Enter (the AcceptButton) all run the
 * same apply step. Cancel or Escape closes the dialog without changes. The form reads the static
 * allUCs list directly, so that list must be filled before the form is built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dordeLin
{
	public class copyToAllForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListBox lstBxTypes;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public copyToAllForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // List positions mirror the order of allUCs, and apply relies on this to map
            // SelectedIndex back to a control; if allUCs is empty, setting SelectedIndex to 0
            // throws ArgumentOutOfRangeException.
            foreach (layerUC item in LayersSetArchForm.allUCs)
                lstBxTypes.Items.Add(item.lblContent.Text);
            lstBxTypes.SelectedIndex = 0;
		}

        private void lstBxTypes_DoubleClick(object sender, EventArgs e)
        {
            apply();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            apply();
        }

        private void apply()
        {
            // The source entry is also in the loop below, so it is rewritten with its own current
            // values.
            layerUC luDestination = LayersSetArchForm.allUCs[lstBxTypes.SelectedIndex];
            Autodesk.AutoCAD.DatabaseServices.LayerTableRecord ltr = layerTools.Methods.getLayer(luDestination.cmbBxLayerName.Text);
            foreach (layerUC lu in LayersSetArchForm.allUCs)
            {
                // The colour is passed as strings: the colour method, the colour index and the R,
                // G and B bytes of ColorValue, all taken from the source's clr.
                LayersSetArchForm.setColor(
                    lu,
                    ltr,
                    luDestination.clr.ColorMethod.ToString(),
                    luDestination.clr.ColorIndex.ToString(),
                    luDestination.clr.ColorValue.R.ToString(),
                    luDestination.clr.ColorValue.G.ToString(),
                    luDestination.clr.ColorValue.B.ToString()
                );
                LayersSetArchForm.setLinetype(lu, luDestination.ltr.Name.ToString());
            }
            // Closes after a single copy; because no DialogResult is set, a modal caller sees
            // Cancel.
            Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstBxTypes = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(101, 123);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 26;
            this.btnApply.Text = "OK";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 123);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lstBxTypes
            // 
            this.lstBxTypes.FormattingEnabled = true;
            this.lstBxTypes.Location = new System.Drawing.Point(12, 12);
            this.lstBxTypes.Name = "lstBxTypes";
            this.lstBxTypes.Size = new System.Drawing.Size(175, 108);
            this.lstBxTypes.TabIndex = 27;
            this.lstBxTypes.DoubleClick += new System.EventHandler(this.lstBxTypes_DoubleClick);
            // 
            // copyToAllForm
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(198, 173);
            this.Controls.Add(this.lstBxTypes);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(214, 209);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(214, 209);
            this.Name = "copyToAllForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "copyToAllForm";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
