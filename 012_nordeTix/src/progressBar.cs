/*
 * An always-on-top tool window with a single docked progress bar. The caller builds it with a
 * title and a step count, shows it, and then calls Increment once per step.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace nordeTix
{
    public class progressBar : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer;
        private System.ComponentModel.IContainer components = null;
        public progressBar(string title, int max)
        {
            InitializeComponent();
            if (Common.valid.str(title)) this.Text = title; else this.Text = "";
            // A zero or negative count becomes 1, so the bar always has a range.
            if (max > 0) progressBar1.Maximum = max; else progressBar1.Maximum = 1;
        }

        public void Increment()
        {
            // Setting Value above Maximum throws ArgumentOutOfRangeException, so calls beyond the
            // count are ignored.
            if (progressBar1.Value < progressBar1.Maximum) progressBar1.Value++;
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
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar1.Location = new System.Drawing.Point(0, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(294, 26);
            this.progressBar1.TabIndex = 0;
            this.timer.Enabled = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 26);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "progressBar";
            this.ShowIcon = false;
            this.Text = "Enter your title here";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

    }
}
