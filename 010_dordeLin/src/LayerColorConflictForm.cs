/*
 * Two fixed-size dialogs. LayerColorConflictForm shows a notice with two choice buttons, and its
 * Standard button carries DialogResult.Cancel. LayerCreate collects a layer name, color and
 * linetype. On OK it creates the layer if it isn't found, or modifies the existing one, then sets
 * apply so the caller can tell OK from cancel once the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Color = Autodesk.AutoCAD.Colors.Color;

namespace dordeLin
{
	public class LayerColorConflictForm : Form
	{
		private Button btnLayer;
		private Button btnStandard;
		private TextBox txtBxName;
		private System.ComponentModel.IContainer components = null;
		public LayerColorConflictForm()
		{
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerColorConflictForm));
			this.btnLayer = new Button();
			this.btnStandard = new Button();
			this.txtBxName = new TextBox();
			this.SuspendLayout();
			// 
			// btnLayer
			// 
			this.btnLayer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnLayer.FlatStyle = FlatStyle.Flat;
			this.btnLayer.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnLayer.Location = new System.Drawing.Point(132, 83);
			this.btnLayer.Margin = new Padding(0);
			this.btnLayer.Name = "btnLayer";
			this.btnLayer.Size = new System.Drawing.Size(112, 50);
			this.btnLayer.TabIndex = 1;
			this.btnLayer.TextAlign = ContentAlignment.MiddleRight;
			this.btnLayer.UseVisualStyleBackColor = true;
			// 
			// btnStandard
			// 
			this.btnStandard.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnStandard.BackColor = System.Drawing.Color.Lime;
			this.btnStandard.DialogResult = DialogResult.Cancel;
			this.btnStandard.FlatStyle = FlatStyle.Flat;
			this.btnStandard.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnStandard.Location = new System.Drawing.Point(12, 83);
			this.btnStandard.Name = "btnStandard";
			this.btnStandard.Size = new System.Drawing.Size(112, 50);
			this.btnStandard.TabIndex = 0;
			this.btnStandard.TextAlign = ContentAlignment.MiddleRight;
			this.btnStandard.UseVisualStyleBackColor = false;
			// 
			// txtBxName
			// 
			this.txtBxName.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtBxName.BackColor = SystemColors.MenuBar;
			this.txtBxName.Location = new System.Drawing.Point(12, 12);
			this.txtBxName.Multiline = true;
			this.txtBxName.Name = "txtBxName";
			this.txtBxName.Size = new System.Drawing.Size(232, 65);
			this.txtBxName.TabIndex = 59;
			this.txtBxName.TabStop = false;
			this.txtBxName.Text = "The Color of Layer XXX in this drawing does not match your saved Standard color for it.  Select which color to use as the Standard.";
			this.txtBxName.TextAlign = HorizontalAlignment.Center;
			// 
			// LayerColorConflictForm
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(256, 144);
			this.Controls.Add(this.txtBxName);
			this.Controls.Add(this.btnLayer);
			this.Controls.Add(this.btnStandard);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(272, 180);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(272, 180);
			this.Name = "LayerColorConflictForm";
			this.Text = "Layer Color Conflict";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
	public class LayerCreate : Form
	{
		public Button btnLinetype;
		public Button btnColor;
		/// <summary>
		/// These defaults, ACI 1 and Continuous, match what Load shows on the buttons. The color
		/// and linetype buttons replace them through the nordeTix helpers.
		/// </summary>
		public Color clr = Color.FromColorIndex(ColorMethod.ByAci, 1);
		public LinetypeTableRecord ltr = nordeTix.Linetypes.getLinetype("Continuous");
		/// <summary>
		/// Only btnApply_Click sets this true, and Load resets it to false, so read it after the
		/// dialog closes.
		/// </summary>
		public bool apply = false;

		private TextBox txtBxLayerName;
		private Button btnApply;
		private Button btnCancel;
		private System.ComponentModel.IContainer components = null;
		public LayerCreate()
		{
			InitializeComponent();
		}
		private void LayerCreate_Load(object sender, EventArgs e)
		{
			apply = false;
			setTextBoxBlank();
			nordeTix.aFormControls.setButtonColorText(btnColor, Color.FromColorIndex(ColorMethod.ByAci, 1));
			nordeTix.aFormControls.setButtonLinetypeText(btnLinetype, nordeTix.Linetypes.getLinetype("Continuous"));

		}
		/// <summary>
		/// Every click clears the text, including a name already typed, and restores the normal
		/// color after the placeholder's gray.
		/// </summary>
		private void txtBxLayerName_Click(object sender, EventArgs e)
		{
			txtBxLayerName.Text = "";
			txtBxLayerName.ForeColor = DefaultForeColor;
		}
		private void txtBxLayerName_TextChanged(object sender, EventArgs e)
		{
			// Any non-empty text enables OK, and that includes the placeholder text.
			btnApply.Enabled = txtBxLayerName.Text != "";
		}
		private void txtBxLayerName_Leave(object sender, EventArgs e)
		{
			if (txtBxLayerName.Text == "") setTextBoxBlank();
		}
		private void btnColor_Click(object sender, EventArgs e)
		{
			clr = nordeTix.aFormControls.colorButton(btnColor, clr);
		}
		private void btnLinetype_Click(object sender, EventArgs e)
		{
			ltr = nordeTix.aFormControls.linetypeButton(btnLinetype, ltr);
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void btnApply_Click(object sender, EventArgs e)
		{
			string nLyr = txtBxLayerName.Text;
			// This local ltr is the layer record and shadows the linetype field, which is why the
			// calls below use this.ltr for the linetype.
			LayerTableRecord ltr = layerTools.Methods.getLayer(nLyr);
			if (ltr == null)
				layerTools.Methods.createLayer(nLyr, clr, this.ltr, "");
			else layerTools.Methods.modifyLayer(nLyr, clr, this.ltr, "");
			apply = true;
			Close();
		}
		private void setTextBoxBlank()
		{
			txtBxLayerName.Text = "Enter new layer name";
			txtBxLayerName.ForeColor = System.Drawing.Color.DimGray;
			// This must come after the Text assignment. Setting the placeholder raises
			// TextChanged, which enables OK because the text isn't empty.
			btnApply.Enabled = false;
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
			this.btnLinetype = new Button();
			this.btnColor = new Button();
			this.txtBxLayerName = new TextBox();
			this.btnApply = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// btnLinetype
			// 
			this.btnLinetype.Location = new System.Drawing.Point(12, 69);
			this.btnLinetype.Name = "btnLinetype";
			this.btnLinetype.Size = new System.Drawing.Size(178, 24);
			this.btnLinetype.TabIndex = 96;
			this.btnLinetype.Text = "linetype";
			this.btnLinetype.UseVisualStyleBackColor = true;
			this.btnLinetype.Click += new EventHandler(this.btnLinetype_Click);
			// 
			// btnColor
			// 
			this.btnColor.Location = new System.Drawing.Point(12, 39);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(178, 24);
			this.btnColor.TabIndex = 95;
			this.btnColor.Text = "color";
			this.btnColor.UseVisualStyleBackColor = true;
			this.btnColor.Click += new EventHandler(this.btnColor_Click);
			// 
			// txtBxLayerName
			// 
			this.txtBxLayerName.ForeColor = SystemColors.ScrollBar;
			this.txtBxLayerName.Location = new System.Drawing.Point(12, 12);
			this.txtBxLayerName.MaximumSize = new System.Drawing.Size(178, 20);
			this.txtBxLayerName.MinimumSize = new System.Drawing.Size(178, 20);
			this.txtBxLayerName.Name = "txtBxLayerName";
			this.txtBxLayerName.Size = new System.Drawing.Size(178, 20);
			this.txtBxLayerName.TabIndex = 99;
			this.txtBxLayerName.Text = "Enter new layer name";
			this.txtBxLayerName.TextChanged += new EventHandler(this.txtBxLayerName_TextChanged);
			this.txtBxLayerName.Click += new EventHandler(this.txtBxLayerName_Click);
			this.txtBxLayerName.Leave += new EventHandler(this.txtBxLayerName_Leave);
			// 
			// btnApply
			// 
			this.btnApply.Enabled = false;
			this.btnApply.Image = dordeLin.Properties.Resources.CheckMarkGreen32;
			this.btnApply.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnApply.Location = new System.Drawing.Point(104, 102);
			this.btnApply.Margin = new Padding(0);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(86, 40);
			this.btnApply.TabIndex = 101;
			this.btnApply.Text = "OK";
			this.btnApply.TextAlign = ContentAlignment.MiddleRight;
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Image = dordeLin.Properties.Resources.RedXMark32;
			this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnCancel.Location = new System.Drawing.Point(15, 102);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(86, 40);
			this.btnCancel.TabIndex = 100;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// LayerCreate
			// 
			this.AcceptButton = this.btnApply;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(204, 158);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtBxLayerName);
			this.Controls.Add(this.btnLinetype);
			this.Controls.Add(this.btnColor);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(220, 194);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(220, 194);
			this.Name = "LayerCreate";
			this.ShowIcon = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.Text = "Create New Layer";
			this.Load += new EventHandler(this.LayerCreate_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
