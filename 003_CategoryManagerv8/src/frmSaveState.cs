using System.Drawing;
using System.Windows.Forms;

namespace CategoryManager.v8
{
    // Asks for the name of a view.
    public class frmSaveState : Form
    {
        public TextBox TextBox1;
        internal Button btnOK;
        internal Button btnCancel;

        public frmSaveState()
        {
            TextBox1 = new TextBox { Name = "TextBox1", Location = new Point(12, 12), Size = new Size(260, 20) };
            btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 42) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 42) };
            Controls.AddRange(new Control[] { TextBox1, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 76);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Save View As";
        }
    }
}
