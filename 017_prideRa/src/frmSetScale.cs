/*
 * Small modal dialog that edits one insertion-scale number kept in a settings file under
 * PSInsertionScale and PSPlace. On Load it reads the stored value into a one-decimal spinner,
 * falling back to 1.0 when the entry is empty. Set, or Enter through AcceptButton, writes the
 * spinner value back and closes with OK. Cancel, or Escape through CancelButton, closes without
 * writing anything.
 */
namespace prideRa
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// This class extends System.Windows.Forms.Form.
    /// </summary>
    public class frmSetScale : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        /// <summary>
        /// The label1.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the frmSetScale class.
        /// </summary>
        public frmSetScale()
        {
            this.InitializeComponent();
        }

        //----------------------------------------------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// The frmSetScale_Load.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void frmSetScale_Load(object sender, System.EventArgs e)
        {
           string currentScale = Mitavan.Lib.INI.Read(psCommon.Methods.psPlaceAPathFilename, "PSInsertionScale", "PSPlace");
            // Only an empty string falls back to 1.0; whitespace or any other text goes straight
            // to parsing.
            if (currentScale == "")
            {
                currentScale = 1.0m.ToString();
            }   

            // Convert.ToDecimal uses the current culture, so non-numeric text throws
            // FormatException. A value outside the spinner's default range of 0 to 100 throws
            // ArgumentOutOfRangeException.
            numericUpDown1.Value = Convert.ToDecimal(currentScale);
        }

        //----------------------------------------------------------------------------------------------------------------------------------------------------
        //----------------------------------------------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// The btnSet_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void btnSet_Click(object sender, System.EventArgs e)
        {
            
            // Decimal ToString also uses the current culture, for example "1.5" or "1,5", which
            // matches what Load parses on the same machine.
            Mitavan.Lib.INI.Write(psCommon.Methods.psPlaceAPathFilename, "PSInsertionScale", this.numericUpDown1.Value.ToString(), "PSPlace");
        
            // Setting DialogResult closes the modal form, so the caller sees OK only after the
            // write has run.
            this.DialogResult = DialogResult.OK;
        }

        //----------------------------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The Dispose.
        /// </summary>
        /// <param name="disposing">The disposing<see cref="bool"/>.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on the managed path, and the base form is
            // always disposed.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// The InitializeComponent.
        /// </summary>
        private void InitializeComponent() 
        {
            btnSet = new Button();
            btnCancel = new Button();
            numericUpDown1 = new NumericUpDown();
            label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).BeginInit();
            SuspendLayout();
            // 
            // btnSet
            // 
            btnSet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSet.Location = new Point(97, 47);
            btnSet.Name = "btnSet";
            btnSet.Size = new Size(75, 23);
            btnSet.TabIndex = 0;
            btnSet.Text = "Set";
            btnSet.UseVisualStyleBackColor = true;
            btnSet.Click += btnSet_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(12, 47);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // numericUpDown1
            // 
            numericUpDown1.DecimalPlaces = 1;
            numericUpDown1.Location = new Point(52, 14);
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(120, 20);
            numericUpDown1.TabIndex = 2;
            numericUpDown1.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 16);
            label1.Name = "label1";
            label1.Size = new Size(37, 13);
            label1.TabIndex = 3;
            label1.Text = "Scale:";
            // 
            // frmSetScale
            // 
            AcceptButton = btnSet;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new Size(184, 82);
            Controls.Add(label1);
            Controls.Add(numericUpDown1);
            Controls.Add(btnCancel);
            Controls.Add(btnSet);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmSetScale";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Scale";
            TopMost = true;
            Load += frmSetScale_Load;
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
