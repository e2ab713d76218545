namespace PartPreview.UI
{
    public class frmAbout : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.Panel Panel1;
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.PictureBox PictureBox1;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.LinkLabel LinkLabel1;
        internal System.Windows.Forms.Panel Panel2;
        internal System.Windows.Forms.PictureBox PictureBox2;

        private void frmAbout_Load(object sender, System.EventArgs e)
        {
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void LinkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix) Mitavan.Lib.Utilities.StartProcess("http://www.devdept.com"); else // Mono's shell execute opens nothing on Linux
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.devdept.com") { UseShellExecute = true });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components is not null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        public frmAbout() : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Panel1 = new System.Windows.Forms.Panel();
            Button1 = new System.Windows.Forms.Button();
            Label2 = new System.Windows.Forms.Label();
            Label1 = new System.Windows.Forms.Label();
            Label3 = new System.Windows.Forms.Label();
            LinkLabel1 = new System.Windows.Forms.LinkLabel();
            Panel2 = new System.Windows.Forms.Panel();
            PictureBox2 = new System.Windows.Forms.PictureBox();
            PictureBox1 = new System.Windows.Forms.PictureBox();
            Panel1.SuspendLayout();
            Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // Panel1
            // 
            Panel1.BackColor = System.Drawing.Color.FromArgb((int)(System.Convert.ToInt32(System.Convert.ToByte(64))), (int)(System.Convert.ToInt32(System.Convert.ToByte(64))), (int)(System.Convert.ToInt32(System.Convert.ToByte(64))));
            Panel1.Controls.Add(Button1);
            Panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            Panel1.Location = new System.Drawing.Point(0, 245);
            Panel1.Name = "Panel1";
            Panel1.Size = new System.Drawing.Size(315, 54);
            Panel1.TabIndex = 8;
            // 
            // Button1
            // 
            Button1.Location = new System.Drawing.Point(120, 16);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(75, 23);
            Button1.TabIndex = 1;
            Button1.Text = "Close";
            Button1.UseVisualStyleBackColor = true;
            Button1.Click += Button1_Click;
            // 
            // Label2
            // 
            Label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            Label2.Location = new System.Drawing.Point(82, 123);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(150, 22);
            Label2.TabIndex = 7;
            Label2.Text = "Version: 1.0.0.0";
            Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label1
            // 
            Label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            Label1.AutoSize = true;
            Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            Label1.Location = new System.Drawing.Point(100, 99);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(114, 24);
            Label1.TabIndex = 6;
            Label1.Text = "Part Preview";
            Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.BackColor = System.Drawing.Color.Transparent;
            Label3.Location = new System.Drawing.Point(89, 17);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(204, 26);
            Label3.TabIndex = 9;
            Label3.Text = "This product includes software developed\r\nby devDept Software S.r.l.";
            Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LinkLabel1
            // 
            LinkLabel1.AutoSize = true;
            LinkLabel1.BackColor = System.Drawing.Color.Transparent;
            LinkLabel1.Location = new System.Drawing.Point(143, 48);
            LinkLabel1.Name = "LinkLabel1";
            LinkLabel1.Size = new System.Drawing.Size(96, 13);
            LinkLabel1.TabIndex = 10;
            LinkLabel1.TabStop = true;
            LinkLabel1.Text = "www.devdept.com";
            LinkLabel1.LinkClicked += LinkLabel1_LinkClicked;
            // 
            // Panel2
            // 
            Panel2.BackColor = System.Drawing.Color.LightGray;
            Panel2.Controls.Add(PictureBox2);
            Panel2.Controls.Add(Label3);
            Panel2.Controls.Add(LinkLabel1);
            Panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            Panel2.Location = new System.Drawing.Point(0, 163);
            Panel2.Name = "Panel2";
            Panel2.Size = new System.Drawing.Size(315, 82);
            Panel2.TabIndex = 11;
            // 
            // PictureBox2
            // 
            PictureBox2.Image = Properties.Resources.devdept;
            PictureBox2.Location = new System.Drawing.Point(20, 16);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new System.Drawing.Size(50, 50);
            PictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PictureBox2.TabIndex = 11;
            PictureBox2.TabStop = false;
            // 
            // PictureBox1
            // 
            PictureBox1.Image = Properties.Resources.MITAVAN_Company_rgb;
            PictureBox1.Location = new System.Drawing.Point(12, 19);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new System.Drawing.Size(291, 68);
            PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            PictureBox1.TabIndex = 5;
            PictureBox1.TabStop = false;
            // 
            // frmAbout
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(315, 299);
            Controls.Add(Panel2);
            Controls.Add(Panel1);
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(PictureBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "About";
            Panel1.ResumeLayout(false);
            Panel2.ResumeLayout(false);
            Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            Load += frmAbout_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
