/*
 * Builds a fixed-size dialog for picking a door height from a list that is always shown, with
 * Cancel and Apply buttons, a borderless read-only-looking version box and a hidden tooltip
 * checkbox; only Cancel closes with a DialogResult.
 */
namespace dordeLin
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class DoorHeightForm : Form
    {
        private IContainer components = null;

        private ComboBox cmbbxHeight;
        private Label lblHeight;
        private TextBox txtBxVersion;
        private CheckBox chkbxAllowTooltips;
        private Button btnApply;
        private Button btnCancel;

        public DoorHeightForm()
        {
            InitializeComponent();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InitializeComponent never assigns components, so this check keeps Dispose from
                // failing on null.
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DoorHeightForm));
            this.cmbbxHeight = new ComboBox();
            this.lblHeight = new Label();
            this.txtBxVersion = new TextBox();
            this.chkbxAllowTooltips = new CheckBox();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbbxHeight.DropDownHeight = 600;
            this.cmbbxHeight.DropDownStyle = ComboBoxStyle.Simple;
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.IntegralHeight = false;
            this.cmbbxHeight.Location = new Point(98, 9);
            this.cmbbxHeight.MaxDropDownItems = 10;
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new Size(139, 210);
            this.cmbbxHeight.TabIndex = 0;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new Point(12, 14);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new Size(64, 13);
            this.lblHeight.TabIndex = 57;
            this.lblHeight.Text = "Door Height";
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = SystemColors.Control;
            this.txtBxVersion.BorderStyle = BorderStyle.None;
            this.txtBxVersion.Location = new Point(137, 275);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new Size(100, 13);
            this.txtBxVersion.TabIndex = 56;
            this.txtBxVersion.TabStop = false;
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new Point(12, 271);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 55;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            //
            // btnApply
            //
            this.btnApply.Image = dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnApply.Location = new Point(151, 225);
            this.btnApply.Margin = new Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(86, 40);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.TextAlign = ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Image = dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(12, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(86, 40);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DoorHeightForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(252, 300);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoorHeightForm";
            this.Text = "Door Height";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
