/*
 * A window holding a single read-only RichTextBox, with layout and sizing taken from the form's
 * resources; callers put the text into the public richTextBox1.
 */
using Mitavan.Lib;
using Mitavan.Lib.UI;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public class FIleVewerForm : Form
    {
        public System.Windows.Forms.RichTextBox richTextBox1;

        private System.ComponentModel.IContainer components = null;

        public FIleVewerForm()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FIleVewerForm));
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            // 
            // FIleVewerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox1);
            this.Name = "FIleVewerForm";
            this.ResumeLayout(false);

        }
    }
}
