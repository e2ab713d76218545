/*
 * Asks the user for a special (custom text) option: shows the option's prompt and takes the option
 * code and description the user types. The caller reads OptionCodeText and OptionDescriptionText
 * after OK.
 */
using Mitavan.Lib.UI;
using System.Drawing;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public class SpecialInformationForm : DefaultForm
    {
        private Label promptLabel;
        private TextBox optionCodeTextBox;
        private TextBox optionDescriptionTextBox;
        private Button okButton;
        private Button cancelButton;

        public SpecialInformationForm()
        {
            InitializeComponent();
            BackgroundColor = SystemColors.Control;
        }

        public string PromptText
        {
            get => promptLabel.Text;
            set => promptLabel.Text = value;
        }

        public string OptionCodeText => optionCodeTextBox.Text;

        public string OptionDescriptionText => optionDescriptionTextBox.Text;

        private void InitializeComponent()
        {
            promptLabel = new Label { Location = new Point(12, 12), Size = new Size(360, 30), Name = "promptLabel" };
            var codeLabel = new Label { Text = "Option code:", Location = new Point(12, 50), Size = new Size(100, 20) };
            optionCodeTextBox = new TextBox { Location = new Point(120, 48), Size = new Size(252, 20), Name = "optionCodeTextBox" };
            var descLabel = new Label { Text = "Description:", Location = new Point(12, 80), Size = new Size(100, 20) };
            optionDescriptionTextBox = new TextBox { Location = new Point(120, 78), Size = new Size(252, 20), Name = "optionDescriptionTextBox" };
            okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 112), Name = "okButton" };
            cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 112), Name = "cancelButton" };
            Controls.AddRange(new Control[] { promptLabel, codeLabel, optionCodeTextBox, descLabel, optionDescriptionTextBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(384, 146);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Name = "SpecialInformationForm";
            Text = "Special Option";
        }
    }
}
