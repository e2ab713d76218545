/*
 * Builds a small fixed-layout dialog in code: a layer name box, a color swatch with a pick button,
 * a linetype label with a pick button, a yes/no plottable choice, and Cancel and Draw buttons.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using layerTools;
using Microsoft.Win32;

namespace dordeLin
{
	public class LayerCreateModifyForm : Form
	{
		public LayerCreateModifyForm()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			// Frees the component container only on an explicit dispose, then lets the base class
			// release the controls.
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerCreateModifyForm));
			lblHeight = new Label();
			txtBxVersion = new TextBox();
			chkbxAllowTooltips = new CheckBox();
			btnApply = new Button();
			btnCancel = new Button();
			txtBxName = new TextBox();
			pctrBxColor = new PictureBox();
			btnColor = new Button();
			lblColor = new Label();
			lblLinetype = new Label();
			lblLinetypeValue = new Label();
			lblPlottable = new Label();
			btnLinetype = new Button();
			pnlPlottable = new Panel();
			rdBtnNo = new RadioButton();
			rdBtnYes = new RadioButton();
			((System.ComponentModel.ISupportInitialize)pctrBxColor).BeginInit();
			pnlPlottable.SuspendLayout();
			SuspendLayout();
			// 
			// lblHeight
			// 
			lblHeight.AutoSize = true;
			lblHeight.Location = new System.Drawing.Point(12, 17);
			lblHeight.Name = "lblHeight";
			lblHeight.Size = new System.Drawing.Size(35, 13);
			lblHeight.TabIndex = 57;
			lblHeight.Text = "Name";
			// 
			// txtBxVersion
			// 
			txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
			txtBxVersion.BorderStyle = BorderStyle.None;
			txtBxVersion.Location = new System.Drawing.Point(128, 180);
			txtBxVersion.Name = "txtBxVersion";
			txtBxVersion.Size = new System.Drawing.Size(100, 13);
			txtBxVersion.TabIndex = 56;
			txtBxVersion.TabStop = false;
			// 
			// chkbxAllowTooltips
			// 
			chkbxAllowTooltips.AutoSize = true;
			chkbxAllowTooltips.Location = new System.Drawing.Point(11, 179);
			chkbxAllowTooltips.Name = "chkbxAllowTooltips";
			chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
			chkbxAllowTooltips.TabIndex = 55;
			chkbxAllowTooltips.TabStop = false;
			chkbxAllowTooltips.Text = "Allow Tooltips";
			chkbxAllowTooltips.UseVisualStyleBackColor = true;
			chkbxAllowTooltips.Visible = false;
			// 
			// btnApply
			// 
			btnApply.Image = Properties.Resources.CheckMarkGreen32;
			btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btnApply.Location = new System.Drawing.Point(142, 133);
			btnApply.Margin = new Padding(0);
			btnApply.Name = "btnApply";
			btnApply.Size = new System.Drawing.Size(86, 40);
			btnApply.TabIndex = 4;
			btnApply.Text = "Draw";
			btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnApply.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Image = Properties.Resources.RedXMark32;
			btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btnCancel.Location = new System.Drawing.Point(11, 133);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(86, 40);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// txtBxName
			// 
			txtBxName.Location = new System.Drawing.Point(69, 14);
			txtBxName.Name = "txtBxName";
			txtBxName.Size = new System.Drawing.Size(159, 20);
			txtBxName.TabIndex = 0;
			// 
			// pctrBxColor
			// 
			pctrBxColor.BackColor = System.Drawing.Color.Red;
			pctrBxColor.Location = new System.Drawing.Point(69, 43);
			pctrBxColor.Name = "pctrBxColor";
			pctrBxColor.Size = new System.Drawing.Size(61, 24);
			pctrBxColor.TabIndex = 59;
			pctrBxColor.TabStop = false;
			// 
			// btnColor
			// 
			btnColor.Location = new System.Drawing.Point(142, 43);
			btnColor.Name = "btnColor";
			btnColor.Size = new System.Drawing.Size(86, 24);
			btnColor.TabIndex = 1;
			btnColor.Text = "Pick Color";
			btnColor.UseVisualStyleBackColor = true;
			// 
			// lblColor
			// 
			lblColor.AutoSize = true;
			lblColor.Location = new System.Drawing.Point(12, 54);
			lblColor.Name = "lblColor";
			lblColor.Size = new System.Drawing.Size(31, 13);
			lblColor.TabIndex = 61;
			lblColor.Text = "Color";
			// 
			// lblLinetype
			// 
			lblLinetype.AutoSize = true;
			lblLinetype.Location = new System.Drawing.Point(12, 79);
			lblLinetype.Name = "lblLinetype";
			lblLinetype.Size = new System.Drawing.Size(47, 13);
			lblLinetype.TabIndex = 62;
			lblLinetype.Text = "Linetype";
			// 
			// lblLinetypeValue
			// 
			lblLinetypeValue.AutoSize = true;
			lblLinetypeValue.Location = new System.Drawing.Point(66, 79);
			lblLinetypeValue.Name = "lblLinetypeValue";
			lblLinetypeValue.Size = new System.Drawing.Size(54, 13);
			lblLinetypeValue.TabIndex = 63;
			lblLinetypeValue.Text = "Continous";
			// 
			// lblPlottable
			// 
			lblPlottable.AutoSize = true;
			lblPlottable.Location = new System.Drawing.Point(11, 108);
			lblPlottable.Name = "lblPlottable";
			lblPlottable.Size = new System.Drawing.Size(48, 13);
			lblPlottable.TabIndex = 64;
			lblPlottable.Text = "Plottable";
			// 
			// btnLinetype
			// 
			btnLinetype.Location = new System.Drawing.Point(142, 73);
			btnLinetype.Name = "btnLinetype";
			btnLinetype.Size = new System.Drawing.Size(86, 24);
			btnLinetype.TabIndex = 2;
			btnLinetype.Text = "Pick Linetype";
			btnLinetype.UseVisualStyleBackColor = true;
			// 
			// pnlPlottable
			// 
			pnlPlottable.Controls.Add(rdBtnNo);
			pnlPlottable.Controls.Add(rdBtnYes);
			pnlPlottable.Location = new System.Drawing.Point(69, 103);
			pnlPlottable.Name = "pnlPlottable";
			pnlPlottable.Size = new System.Drawing.Size(159, 24);
			pnlPlottable.TabIndex = 67;
			// 
			// rdBtnNo
			// 
			rdBtnNo.AutoSize = true;
			rdBtnNo.Location = new System.Drawing.Point(117, 3);
			rdBtnNo.Name = "rdBtnNo";
			rdBtnNo.RightToLeft = RightToLeft.Yes;
			rdBtnNo.Size = new System.Drawing.Size(39, 17);
			rdBtnNo.TabIndex = 1;
			rdBtnNo.TabStop = true;
			rdBtnNo.Text = "No";
			rdBtnNo.UseVisualStyleBackColor = true;
			// 
			// rdBtnYes
			// 
			rdBtnYes.AutoSize = true;
			rdBtnYes.Location = new System.Drawing.Point(3, 3);
			rdBtnYes.Name = "rdBtnYes";
			rdBtnYes.Size = new System.Drawing.Size(43, 17);
			rdBtnYes.TabIndex = 0;
			rdBtnYes.TabStop = true;
			rdBtnYes.Text = "Yes";
			rdBtnYes.UseVisualStyleBackColor = true;
			// 
			// LayerCreateModifyForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new System.Drawing.Size(240, 203);
			Controls.Add(pnlPlottable);
			Controls.Add(btnLinetype);
			Controls.Add(lblPlottable);
			Controls.Add(lblLinetypeValue);
			Controls.Add(lblLinetype);
			Controls.Add(lblColor);
			Controls.Add(btnColor);
			Controls.Add(pctrBxColor);
			Controls.Add(txtBxName);
			Controls.Add(lblHeight);
			Controls.Add(txtBxVersion);
			Controls.Add(chkbxAllowTooltips);
			Controls.Add(btnApply);
			Controls.Add(btnCancel);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "LayerCreateModifyForm";
			Text = "Create Layer";
			((System.ComponentModel.ISupportInitialize)pctrBxColor).EndInit();
			pnlPlottable.ResumeLayout(false);
			pnlPlottable.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}
		private Label lblHeight;
		private TextBox txtBxVersion;
		private CheckBox chkbxAllowTooltips;
		private Button btnApply;
		private Button btnCancel;
		private TextBox txtBxName;
		private PictureBox pctrBxColor;
		private Button btnColor;
		private Label lblColor;
		private Label lblLinetype;
		private Label lblLinetypeValue;
		private Label lblPlottable;
		private Button btnLinetype;
		/// <summary>
		/// Both radio buttons sit in this panel, so they form their own group and checking one
		/// clears the other.
		/// </summary>
		private Panel pnlPlottable;
		private RadioButton rdBtnYes;
		private RadioButton rdBtnNo;
		private System.ComponentModel.IContainer components = null;
	}
}
