/*
 * EQC's result dialog: the priced symbols in a grid (bound by LoadXDataToPS.SelectXData through
 * GetView) with the total list price below. Update writes the grid's edits back to the spec file and
 * the symbols' attributes (LoadXDataToPS.UpdateDataGridView).
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace prideRa
{
    public class DisplayFromDB : System.Windows.Forms.Form
    {
        private System.Windows.Forms.DataGridView dgvItems;
        private System.Windows.Forms.Label lblTotalListPrice;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnClose;

        public DisplayFromDB()
        {
            InitializeComponent();
        }

        public DataGridView GetView()
        {
            return dgvItems;
        }

        public void TotalListPrice(double total)
        {
            lblTotalListPrice.Text = "Total List Price: " + total.ToString("N2", CultureInfo.CurrentCulture);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            LoadXDataToPS.UpdateDataGridView();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            dgvItems = new DataGridView();
            lblTotalListPrice = new Label();
            btnUpdate = new Button();
            btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvItems).BeginInit();
            SuspendLayout();
            dgvItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvItems.Location = new Point(12, 12);
            dgvItems.Name = "dgvItems";
            dgvItems.Size = new Size(760, 380);
            dgvItems.TabIndex = 0;
            lblTotalListPrice.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblTotalListPrice.AutoSize = true;
            lblTotalListPrice.Location = new Point(12, 405);
            lblTotalListPrice.Name = "lblTotalListPrice";
            lblTotalListPrice.Text = "Total List Price: 0.00";
            btnUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnUpdate.Location = new Point(616, 400);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new Size(75, 23);
            btnUpdate.TabIndex = 1;
            btnUpdate.Text = "Update";
            btnUpdate.Click += btnUpdate_Click;
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(697, 400);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 2;
            btnClose.Text = "Close";
            CancelButton = btnClose;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(784, 435);
            Controls.Add(dgvItems);
            Controls.Add(lblTotalListPrice);
            Controls.Add(btnUpdate);
            Controls.Add(btnClose);
            Name = "DisplayFromDB";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Equipment Cost";
            ((System.ComponentModel.ISupportInitialize)dgvItems).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
