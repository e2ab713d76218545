/*
 * uText's dialog: three lists choose which symbol value (UText.attTags: part number, enterprise,
 * catalog, option string, tags, or blank) goes into each of the three user-text attributes. OK
 * stores the choices in UText.uTextAttTag1-3; Cancel leaves them at -1 so the command stops.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace prideRa
{
    public class uTextForm : System.Windows.Forms.Form
    {
        public System.Windows.Forms.ComboBox cmbxUText1;
        public System.Windows.Forms.ComboBox cmbxUText2;
        public System.Windows.Forms.ComboBox cmbxUText3;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public uTextForm()
        {
            InitializeComponent();
            UText.uTextAttTag1 = UText.uTextAttTag2 = UText.uTextAttTag3 = -1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UText.uTextAttTag1 = cmbxUText1.SelectedIndex;
            UText.uTextAttTag2 = cmbxUText2.SelectedIndex;
            UText.uTextAttTag3 = cmbxUText3.SelectedIndex;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ComboBox[] boxes = { cmbxUText1 = new ComboBox(), cmbxUText2 = new ComboBox(), cmbxUText3 = new ComboBox() };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + 30 * i), Text = "User Text " + (i + 1) + ":" });
                boxes[i].DropDownStyle = ComboBoxStyle.DropDownList;
                boxes[i].Items.AddRange(UText.attTags);
                boxes[i].SelectedIndex = UText.attTags.Length - 1;
                boxes[i].Location = new Point(100, 12 + 30 * i);
                boxes[i].Name = "cmbxUText" + (i + 1);
                boxes[i].Size = new Size(170, 21);
                Controls.Add(boxes[i]);
            }
            btnOK = new Button { Location = new Point(114, 105), Name = "btnOK", Size = new Size(75, 23), Text = "OK" };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(195, 105), Name = "btnCancel", Size = new Size(75, 23), Text = "Cancel" };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "uTextForm";
            Text = UText.title;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
