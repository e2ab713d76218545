/*
 * NumInc's dialog: the text to place (prefix, middle, suffix, which of them count up, the step),
 * the border drawn around each number (none, circle, rectangle, polygon, slot; sides, layer,
 * offset or fixed size) and the text's layer, style, justification and height. GetFormData hands
 * the choices to NumIncrement as a NumIncObj.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace prideRa.Numinc
{
    public class NumInc : System.Windows.Forms.Form
    {
        public TextBox txtPrefix, txtMiddle, txtSuffix, txtIncrement, txtPolygonSides, txtBorderOffset, txtFixedWidth, txtFixedHeight, txtTextHeight;
        public CheckBox chkPrefix, chkMiddle, chkSuffix, chkBorderOffset, chkFixedSize, chkHeightByStyle;
        public ComboBox cmbBorder, cmbBorderLayer, cmbTextLayer, cmbTextStyle, cmbAlignment;
        private Button btnOK, btnCancel;
        private int row;

        public NumInc()
        {
            InitializeComponent();
        }

        private static double Num(TextBox t) { return double.TryParse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0; }

        public NumIncObj GetFormData()
        {
            return new NumIncObj
            {
                Prefix = txtPrefix.Text, Middle = txtMiddle.Text, Suffix = txtSuffix.Text,
                Increment = (int)Num(txtIncrement),
                PrefixIncrement = chkPrefix.Checked, MiddleIncrement = chkMiddle.Checked, SuffixIncrement = chkSuffix.Checked,
                BorderOption = (BorderType)Enum.Parse(typeof(BorderType), cmbBorder.Text),
                IsBorderNeeded = cmbBorder.Text != BorderType.None.ToString(),
                PolygonSides = (int)Num(txtPolygonSides),
                BorderLayer = cmbBorderLayer.Text,
                BorderOffset = Num(txtBorderOffset), IsBorderOffsetRequired = chkBorderOffset.Checked,
                BorderFixedWidth = Num(txtFixedWidth), BorderFixedHeight = Num(txtFixedHeight), IsBorderOfFixedWidth = chkFixedSize.Checked,
                TextLayer = cmbTextLayer.Text, TextStyle = cmbTextStyle.Text, TextAlignment = cmbAlignment.Text,
                IsTextHeightByStyle = chkHeightByStyle.Checked, TextHeight = Num(txtTextHeight)
            };
        }

        private T Add<T>(string label, T control, string text = null) where T : Control
        {
            Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + 26 * row), Text = label });
            control.Location = new Point(130, 12 + 26 * row++);
            control.Size = new Size(160, 20);
            control.Name = label.Replace(" ", "");
            if (text != null) control.Text = text;
            Controls.Add(control);
            return control;
        }

        private ComboBox List(string label, object[] items, string selected)
        {
            ComboBox c = Add(label, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            c.Items.AddRange(items);
            c.SelectedItem = selected;
            if (c.SelectedIndex < 0 && c.Items.Count > 0) c.SelectedIndex = 0;
            return c;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            txtPrefix = Add("Prefix", new TextBox());
            chkPrefix = Add("Increment prefix", new CheckBox());
            txtMiddle = Add("Middle", new TextBox(), "1");
            chkMiddle = Add("Increment middle", new CheckBox { Checked = true });
            txtSuffix = Add("Suffix", new TextBox());
            chkSuffix = Add("Increment suffix", new CheckBox());
            txtIncrement = Add("Increment", new TextBox(), "1");
            cmbBorder = List("Border", Enum.GetNames(typeof(BorderType)), BorderType.None.ToString());
            txtPolygonSides = Add("Polygon sides", new TextBox(), "6");
            string[] layers = StandardFunctions.GetLayerNames().ToArray();
            cmbBorderLayer = List("Border layer", layers, "0");
            chkBorderOffset = Add("Border offset", new CheckBox { Checked = true });
            txtBorderOffset = Add("Offset", new TextBox(), "0.1");
            chkFixedSize = Add("Fixed size", new CheckBox());
            txtFixedWidth = Add("Fixed width", new TextBox(), "0");
            txtFixedHeight = Add("Fixed height", new TextBox(), "0");
            cmbTextLayer = List("Text layer", layers, "0");
            cmbTextStyle = List("Text style", StandardFunctions.GetTextStyles().ToArray(), "Standard");
            cmbAlignment = List("Justification", new object[] { "Left", "Center", "Right", "Middle", "Top-Left", "Top-Center", "Top-Right", "Middle-Left", "Middle-Center", "Middle-Right", "Bottom-Left", "Bottom-Center", "Bottom-Right" }, "Middle-Center");
            chkHeightByStyle = Add("Height by style", new CheckBox());
            txtTextHeight = Add("Text height", new TextBox(), "0.2");
            btnOK = new Button { DialogResult = DialogResult.OK, Location = new Point(134, 12 + 26 * row), Name = "btnOK", Size = new Size(75, 23), Text = "OK" };
            btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(215, 12 + 26 * row), Name = "btnCancel", Size = new Size(75, 23), Text = "Cancel" };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(304, 50 + 26 * row);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "NumInc";
            Text = "Number Increment";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
