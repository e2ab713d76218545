using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.UI
{
    /// <summary>
    /// Report of a problem with a part's symbol: enterprise, catalogue and part number, the kind of issue, e-mail and comments;
    /// "Send" (OK) submits it.
    /// </summary>
    public class frmSymbolChangeRequest : Form
    {
        public TextBox txtMFG;
        public TextBox txtCAT;
        public TextBox txtPN;
        public TextBox txtEmail;
        public TextBox txtComments;
        public ComboBox cboIssue;
        private Button btnSend;
        private Button btnCancel;

        public frmSymbolChangeRequest()
        {
            int y = 12;
            TextBox Field(string name, string label)
            {
                Controls.Add(new Label { Text = label, Location = new Point(12, y + 3), AutoSize = true });
                var box = new TextBox { Name = name, Location = new Point(110, y), Width = 290 };
                Controls.Add(box);
                y += 28;
                return box;
            }
            txtMFG = Field("txtMFG", "Enterprise");
            txtCAT = Field("txtCAT", "Catalog");
            txtPN = Field("txtPN", "Part number");
            txtEmail = Field("txtEmail", "Email");
            Controls.Add(new Label { Text = "Issue", Location = new Point(12, y + 3), AutoSize = true });
            cboIssue = new ComboBox { Name = "cboIssue", Location = new Point(110, y), Width = 290, DropDownStyle = ComboBoxStyle.DropDownList };
            cboIssue.Items.AddRange(new object[] { "Wrong symbol", "Missing symbol", "Wrong size", "Other" });
            cboIssue.SelectedIndex = 0;
            Controls.Add(cboIssue);
            y += 28;
            txtComments = new TextBox { Name = "txtComments", Location = new Point(12, y), Size = new Size(388, 60), Multiline = true, Text = "What were you doing before this issue occurred?" };
            Controls.Add(txtComments);
            y += 68;
            btnSend = new Button { Name = "btnSend", Text = "Send", Location = new Point(244, y), DialogResult = DialogResult.OK };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(325, y), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnSend, btnCancel });
            AcceptButton = btnSend;
            CancelButton = btnCancel;
            ClientSize = new Size(412, y + 36);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmSymbolChangeRequest";
            Text = "Symbol Change Request";
        }
    }
}
