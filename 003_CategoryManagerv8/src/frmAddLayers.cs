using System.Drawing;
using System.Windows.Forms;

namespace CategoryManager.v8
{
    // Takes layer names, one a line.
    public class frmAddLayers : Form
    {
        public TextBox TextBox1;
        internal Button btnOK;
        internal Button btnCancel;

        public frmAddLayers()
        {
            TextBox1 = new TextBox { Name = "TextBox1", Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 12), Size = new Size(260, 200) };
            btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 222) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 222) };
            Controls.AddRange(new Control[] { TextBox1, btnOK, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(284, 256);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add Layers";
        }
    }
}
