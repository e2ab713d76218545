namespace dordeLin
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for one wall height: the suggested heights first, then the last five and the defaults
    /// </summary>
    public class WallHeightForm : Form
    {
        private IContainer components = null;

        private ComboBox cmbbxHeight;
        private Label lblHeight;
        private Button btnApply;
        private Button btnCancel;

        public double wallHeight = 0.0;

        public WallHeightForm(double[] suggested)
        {
            InitializeComponent();
            Methods.loadWallHeights(Wall.regFolder, cmbbxHeight, suggested);
            if (suggested != null && suggested.Length > 0 && suggested[0] > 0)
                cmbbxHeight.SelectedIndex = 0;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (Methods.validateValue(cmbbxHeight.Text, "wall height"))
            {
                wallHeight = Methods.saveWallHeights(Wall.regFolder, cmbbxHeight);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.cmbbxHeight = new ComboBox();
            this.lblHeight = new Label();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cmbbxHeight
            // 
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
            this.lblHeight.Text = "Wall Height";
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
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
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
            // WallHeightForm
            // 
            this.AcceptButton = this.btnApply;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(252, 280);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WallHeightForm";
            this.Text = "Wall Height";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
