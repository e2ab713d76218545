/*
 * Shows progress, elapsed time and a linear estimate of time remaining for a loop run on the UI
 * thread. Callers run Start with the item count, then Increment once per item, then End. Start
 * stores the start time and count in static fields, so every instance of the control shares them.
 * Each call sleeps briefly and pumps window messages so the labels repaint mid-loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace psCommon
{
    public class progressBar : UserControl
    {
        private static DateTime now;
        private static int max;
        /// <summary>
        /// Stripped from both ends of TimeSpan strings, so "00:00:03.5000000" shortens to "3.5".
        /// </summary>
        private static char[] charsToTrim = {'0',':' };
        private System.Windows.Forms.TextBox txtBxEndTime;
        private System.Windows.Forms.TextBox txtBxStartTime;
        private System.Windows.Forms.TextBox txtBxRunningTime;
        private System.Windows.Forms.ProgressBar prgrssBr;

        public progressBar()
        {
            InitializeComponent();
        }

        public void Increment()
        {
            TimeSpan tsRunTime= System.DateTime.Now - now;
            string sTsRunTime = tsRunTime.ToString().TrimEnd(charsToTrim).TrimStart(charsToTrim);
            // Past one second only one decimal is kept, so "3.1234567" becomes "3.1". Below one
            // second the fraction stays whole, and the next step adds a leading zero, turning ".5"
            // into "0.5".
            if (tsRunTime > new TimeSpan(0, 0, 1) && sTsRunTime.Contains('.')) sTsRunTime = sTsRunTime.Substring(0, sTsRunTime.IndexOf('.') + 2);
            if (sTsRunTime.Length == 0 || sTsRunTime.Substring(0,1) == ".") sTsRunTime = "0" + sTsRunTime;
            // Shows the count before this call's step, so the first call reads "0 of N".
            txtBxRunningTime.Text = String.Format("{0} of {1} Running time: {2}", prgrssBr.Value.ToString(), max.ToString(), sTsRunTime);

            if (prgrssBr.Value< prgrssBr.Maximum) prgrssBr.Value++;

            // The average per item is the elapsed time divided by the updated Value. Start needs a
            // count of at least one, or Value stays 0 here and the division throws. Example: 6 s
            // after 3 of 10 items gives 2 s per item and 7 × 2 = 14 s remaining.
            TimeSpan tsRunOne = new TimeSpan(tsRunTime.Ticks / prgrssBr.Value);
            TimeSpan tsEndTime = new TimeSpan((max - prgrssBr.Value) * (tsRunOne.Ticks));
            string sEndTime = tsEndTime.ToString().TrimEnd(charsToTrim).TrimStart(charsToTrim);
            if (sEndTime.Contains('.')) sEndTime = sEndTime.Substring(0, sEndTime.IndexOf('.') + 2);
            // An all-zero remaining time trims to nothing, so it shows "0.0".
            if (sEndTime.Length == 0) sEndTime = "0.0";
            if (sEndTime.Substring(0, 1) == ".") sEndTime = "0" + sEndTime;
            txtBxEndTime.Text = String.Format("Time remaining: {0}", sEndTime);
            Thread.Sleep(5);
            Application.DoEvents();
        }

        public void Start(int _max)
        {
            txtBxStartTime.Visible = true;
            txtBxRunningTime.Visible = true;
            txtBxEndTime.Visible = true;
            prgrssBr.Visible = true;
            max = _max;
            now = System.DateTime.Now;

            string sNow = now.TimeOfDay.ToString().TrimEnd(charsToTrim);
            if (sNow.Contains('.')) sNow = sNow.Substring(0, sNow.IndexOf('.'));
            txtBxStartTime.Text = String.Format("Start time: {0}", sNow);
            prgrssBr.Maximum = max;
            prgrssBr.Value = 0;
            Thread.Sleep(5);
            Application.DoEvents();
        }

        public void End()
        {
            prgrssBr.Hide();

            txtBxStartTime.Text = "Start Time";
            txtBxStartTime.Hide();

            txtBxRunningTime.Text = "Running Time";
            txtBxRunningTime.Hide();

            txtBxEndTime.Text = "End Time";
            txtBxEndTime.Hide();
            Thread.Sleep(5);
            Application.DoEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        private void InitializeComponent()
        {
            this.txtBxEndTime = new System.Windows.Forms.TextBox();
            this.txtBxStartTime = new System.Windows.Forms.TextBox();
            this.txtBxRunningTime = new System.Windows.Forms.TextBox();
            this.prgrssBr = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // txtBxEndTime
            // 
            this.txtBxEndTime.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.txtBxEndTime.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxEndTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxEndTime.Location = new System.Drawing.Point(305, 4);
            this.txtBxEndTime.Name = "txtBxEndTime";
            this.txtBxEndTime.Size = new System.Drawing.Size(133, 13);
            this.txtBxEndTime.TabIndex = 41;
            this.txtBxEndTime.Text = "End Time";
            this.txtBxEndTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtBxStartTime
            // 
            this.txtBxStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtBxStartTime.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxStartTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxStartTime.Location = new System.Drawing.Point(3, 4);
            this.txtBxStartTime.Name = "txtBxStartTime";
            this.txtBxStartTime.Size = new System.Drawing.Size(111, 13);
            this.txtBxStartTime.TabIndex = 42;
            this.txtBxStartTime.Text = "Start Time";
            // 
            // txtBxRunningTime
            // 
            this.txtBxRunningTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxRunningTime.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxRunningTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxRunningTime.Location = new System.Drawing.Point(120, 4);
            this.txtBxRunningTime.Name = "txtBxRunningTime";
            this.txtBxRunningTime.Size = new System.Drawing.Size(179, 13);
            this.txtBxRunningTime.TabIndex = 43;
            this.txtBxRunningTime.Text = "Running Time";
            this.txtBxRunningTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // prgrssBr
            // 
            this.prgrssBr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.prgrssBr.Location = new System.Drawing.Point(0, 23);
            this.prgrssBr.Name = "prgrssBr";
            this.prgrssBr.Size = new System.Drawing.Size(441, 23);
            this.prgrssBr.TabIndex = 40;
            // 
            // progressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtBxEndTime);
            this.Controls.Add(this.txtBxStartTime);
            this.Controls.Add(this.txtBxRunningTime);
            this.Controls.Add(this.prgrssBr);
            this.Name = "progressBar";
            this.Size = new System.Drawing.Size(441, 46);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
