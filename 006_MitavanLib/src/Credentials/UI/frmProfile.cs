using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials.UI
{
    /// <summary>
    /// The drop-down under the ribbon's login button: the user's photo, name, e-mail and software, "Refresh notifications" and "Sign out".
    /// </summary>
    public class frmProfile : Form
    {
        public event EventHandler OnLogout;
        public event EventHandler OnRefreshNotifications;

        private PictureBox picUser;
        private Label lblName;
        private Label lblEmail;
        private Label lblSoftware;
        private Button btnRefresh;
        private Button btnLogout;

        public frmProfile()
        {
            InitializeComponent();
        }

        public void LoadProfile(Login mylogin)
        {
            lblName.Text = mylogin.FirstName + " " + mylogin.LastName;
            lblEmail.Text = mylogin.Email;
            lblSoftware.Text = mylogin.SoftwareDisplayName;
            picUser.Image = mylogin.UserPhoto;
        }

        public void LoadProfile(string softwarename, string email, Image photo)
        {
            lblName.Text = email;
            lblEmail.Text = email;
            lblSoftware.Text = softwarename;
            picUser.Image = photo ?? Properties.Resources.nouser;
        }

        private void InitializeComponent()
        {
            picUser = new PictureBox { Name = "picUser", Location = new Point(10, 10), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom };
            lblName = new Label { Name = "lblName", Location = new Point(84, 10), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            lblEmail = new Label { Name = "lblEmail", Location = new Point(84, 32), AutoSize = true };
            lblSoftware = new Label { Name = "lblSoftware", Location = new Point(84, 54), AutoSize = true };
            btnRefresh = new Button { Name = "btnRefresh", Text = "Refresh notifications", Location = new Point(10, 86), Width = 150 };
            btnLogout = new Button { Name = "btnLogout", Text = "Sign out", Location = new Point(170, 86), Width = 110 };
            btnRefresh.Click += (s, e) => OnRefreshNotifications?.Invoke(this, EventArgs.Empty);
            btnLogout.Click += (s, e) => { Hide(); OnLogout?.Invoke(this, EventArgs.Empty); };
            Controls.AddRange(new Control[] { picUser, lblName, lblEmail, lblSoftware, btnRefresh, btnLogout });
            ClientSize = new Size(290, 120);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Name = "frmProfile";
        }
    }
}
