using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials.UI
{
    /// <summary>
    /// Picks one of the company's data servers; its data folder shows in txtData, which the caller saves as the data path on OK.
    /// </summary>
    public class frmCompanyServers : Form
    {
        public ComboBox cboServers;
        public TextBox txtData;
        private Button btnOK;
        private Button btnCancel;

        public frmCompanyServers()
        {
            cboServers = new ComboBox { Name = "cboServers", Location = new Point(12, 12), Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
            txtData = new TextBox { Name = "txtData", Location = new Point(12, 44), Width = 300 };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(156, 78), DialogResult = DialogResult.OK };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(237, 78), DialogResult = DialogResult.Cancel };
            cboServers.SelectedIndexChanged += (s, e) =>
            {
                if (cboServers.SelectedItem is System.Data.DataRowView row && row.Row.Table.Columns.Contains("DataPath"))
                    txtData.Text = row["DataPath"].ToString();
            };
            Controls.AddRange(new Control[] { cboServers, txtData, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 112);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmCompanyServers";
            Text = "Company Servers";
        }
    }
}
