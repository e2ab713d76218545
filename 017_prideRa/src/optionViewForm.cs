/*
 * optionView's dialog on the symbol OptionView.ps: its five tags, six IText values, option string,
 * rotation (degrees) and scale. OK hands back what changed: OptionView.newTagValues/updateTags,
 * newITextValues/updateIText, updatedOptionsValues/updateOptions, newRotation (radians) and newScale.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace prideRa
{
    public class optionViewForm : System.Windows.Forms.Form
    {
        public static string updatedOptionsValues = "";

        public System.Windows.Forms.TextBox[] txtbxTags = new TextBox[5];
        public System.Windows.Forms.TextBox[] txtbxITexts = new TextBox[6];
        public System.Windows.Forms.TextBox txtbxOptions;
        public System.Windows.Forms.TextBox txtbxRotation;
        public System.Windows.Forms.TextBox txtbxScale;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private string[] Tags() { var p = OptionView.ps; return new[] { p.tag1, p.tag2, p.tag3, p.tag4, p.tag5 }.Select(s => s ?? "").ToArray(); }
        private string[] ITexts() { var p = OptionView.ps; return new[] { p.iText1, p.iText2, p.iText3, p.iText4, p.iText5, p.iText6 }.Select(s => s ?? "").ToArray(); }

        public optionViewForm()
        {
            InitializeComponent();
            string[] tags = Tags(), itexts = ITexts();
            for (int i = 0; i < 5; i++) txtbxTags[i].Text = tags[i];
            for (int i = 0; i < 6; i++) txtbxITexts[i].Text = itexts[i];
            txtbxOptions.Text = OptionView.ps.options ?? "";
            txtbxRotation.Text = (OptionView.ps.rotation * 180 / Math.PI).ToString("0.##", CultureInfo.InvariantCulture);
            txtbxScale.Text = OptionView.ps.scale.X.ToString("0.####", CultureInfo.InvariantCulture);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(txtbxRotation.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double degrees)
                || !double.TryParse(txtbxScale.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double scale) || scale <= 0)
            {
                MessageBox.Show("Rotation and scale must be numbers, the scale above 0.", OptionView.title);
                return;
            }
            OptionView.newTagValues = txtbxTags.Select(t => t.Text).ToArray();
            OptionView.updateTags = !OptionView.newTagValues.SequenceEqual(Tags());
            OptionView.newITextValues = txtbxITexts.Select(t => t.Text).ToArray();
            OptionView.updateIText = !OptionView.newITextValues.SequenceEqual(ITexts());
            OptionView.updateOptions = txtbxOptions.Text != (OptionView.ps.options ?? "");
            updatedOptionsValues = OptionView.updateOptions ? txtbxOptions.Text : "";
            OptionView.newRotation = degrees * Math.PI / 180;
            OptionView.newScale = scale;
            DialogResult = DialogResult.OK;
        }

        private TextBox Row(string label, int row)
        {
            Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + 26 * row), Text = label });
            var t = new TextBox { Location = new Point(100, 12 + 26 * row), Size = new Size(220, 20), Name = "txtbx" + label.Replace(" ", "") };
            Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            int r = 0;
            for (int i = 0; i < 5; i++) txtbxTags[i] = Row("Tag " + (i + 1), r++);
            for (int i = 0; i < 6; i++) txtbxITexts[i] = Row("IText " + (i + 1), r++);
            txtbxOptions = Row("Options", r++);
            txtbxRotation = Row("Rotation", r++);
            txtbxScale = Row("Scale", r++);
            btnOK = new Button { Location = new Point(164, 12 + 26 * r), Name = "btnOK", Size = new Size(75, 23), Text = "OK" };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(245, 12 + 26 * r), Name = "btnCancel", Size = new Size(75, 23), Text = "Cancel" };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(334, 50 + 26 * r);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "optionViewForm";
            Text = OptionView.title + " " + OptionView.version;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
