/*
 * PN dialog: type a part number and Place searches the catalog reader for it. A found part comes
 * back through the control's MfcInformationDataChanged event, which starts the insertion (InsBlk);
 * MfcInformationDataChanged1 keeps the part found last. The catalog palette is made, hidden, when
 * it does not exist yet, since the search runs through its control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EnterpriseManagerControl.v8;

namespace prideRa
{
    public class PartPlaceForm : System.Windows.Forms.Form
    {
        public static ManufactureInformation placedPart;

        private System.Windows.Forms.Label lblPartNumber;
        public System.Windows.Forms.TextBox txtPartNumber;
        private System.Windows.Forms.Button btnPlace;
        private System.Windows.Forms.Button btnCancel;

        public PartPlaceForm()
        {
            InitializeComponent();
            txtPartNumber.Text = Common.Methods.readLast(OemPn.regFolder, "txtPartNumber");
        }

        public static void MfcInformationDataChanged1(object sender, EventArgs args)
        {
            CatalogReaderControl.MfcInformationDataChangedEventArgs e = args as CatalogReaderControl.MfcInformationDataChangedEventArgs;
            if (e != null && e.mfgInformation != null) placedPart = e.mfgInformation;
        }

        private void btnPlace_Click(object sender, EventArgs e)
        {
            string partNumber = txtPartNumber.Text.Trim();
            if (!Common.valid.str(partNumber)) return;

            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= MfcInformationDataChanged1;
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += MfcInformationDataChanged1;

            ManufactureInformation mfcInfo = new ManufactureInformation();
            mfcInfo.Code = "";
            mfcInfo.CatalogInfo.Code = "";
            mfcInfo.PartInformation.Name = partNumber;
            insertPn.skipInserting = false;
            if (!CatalogPaletteControl.catalogReaderControl1.SearchForParts(mfcInfo, true))
            {
                MessageBox.Show("Part is not found");
                txtPartNumber.Focus();
                txtPartNumber.SelectAll();
                return;
            }
            Common.Methods.saveLast(OemPn.regFolder, "txtPartNumber", partNumber);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblPartNumber = new Label();
            txtPartNumber = new TextBox();
            btnPlace = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblPartNumber.AutoSize = true;
            lblPartNumber.Location = new Point(12, 15);
            lblPartNumber.Name = "lblPartNumber";
            lblPartNumber.Text = "Part Number:";
            txtPartNumber.Location = new Point(90, 12);
            txtPartNumber.Name = "txtPartNumber";
            txtPartNumber.Size = new Size(182, 20);
            txtPartNumber.TabIndex = 0;
            btnPlace.Location = new Point(116, 44);
            btnPlace.Name = "btnPlace";
            btnPlace.Size = new Size(75, 23);
            btnPlace.TabIndex = 1;
            btnPlace.Text = "Place";
            btnPlace.Click += btnPlace_Click;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(197, 44);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            AcceptButton = btnPlace;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 79);
            Controls.Add(lblPartNumber);
            Controls.Add(txtPartNumber);
            Controls.Add(btnPlace);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PartPlaceForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Place Part Number";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
