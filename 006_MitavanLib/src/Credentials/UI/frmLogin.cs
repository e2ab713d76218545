using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials.UI
{
    /// <summary>
    /// The sign-in dialog: e-mail and password, "Sign in", the single-sign-on link and a status line.
    /// MCOverlord wires the buttons and closes it with OK once the login is valid.
    /// </summary>
    public class frmLogin : Form
    {
        public TextBox txtUN;
        public TextBox txtPW;
        public Button btnSignin;
        public LinkLabel lnkSSO;
        public Label lblStatus;
        private Label lblUN;
        private Label lblPW;

        public frmLogin()
        {
            InitializeComponent();
        }

        public void SetBusy(bool busy)
        {
            btnSignin.Enabled = !busy;
            lnkSSO.Enabled = !busy;
            txtUN.Enabled = !busy;
            txtPW.Enabled = !busy;
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
        }

        public void SetStatus(string status)
        {
            lblStatus.Text = status;
            lblStatus.Visible = true;
        }

        public void HideStatus()
        {
            lblStatus.Visible = false;
        }

        private void InitializeComponent()
        {
            lblUN = new Label { Name = "lblUN", Text = "Email", Location = new Point(20, 20), AutoSize = true };
            txtUN = new TextBox { Name = "txtUN", Location = new Point(20, 40), Width = 280 };
            lblPW = new Label { Name = "lblPW", Text = "Password", Location = new Point(20, 72), AutoSize = true };
            txtPW = new TextBox { Name = "txtPW", Location = new Point(20, 92), Width = 280, UseSystemPasswordChar = true };
            btnSignin = new Button { Name = "btnSignin", Text = "Sign in", Location = new Point(20, 128), Width = 280 };
            lnkSSO = new LinkLabel { Name = "lnkSSO", Text = "Sign in with single sign-on", Location = new Point(20, 162), AutoSize = true };
            lblStatus = new Label { Name = "lblStatus", Location = new Point(20, 190), Size = new Size(280, 40), Visible = false };
            Controls.AddRange(new Control[] { lblUN, txtUN, lblPW, txtPW, btnSignin, lnkSSO, lblStatus });
            AcceptButton = btnSignin;
            ClientSize = new Size(320, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmLogin";
            Text = "Sign in";
        }
    }
}
