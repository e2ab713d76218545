/*
 * psAttributeModifier's dialog: one row per kind of project-symbol attribute (part number,
 * enterprise, catalog, ... connection 4) with its height, width factor and invisibility, filled from
 * the first symbol of PsAttributeModifier.pss. Apply writes the rows to the matching attributes of
 * every symbol in pss; Cancel makes the command undo back to its mark.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using AcM = psAcCommon.Methods;

namespace prideRa
{
    public class psAttributeModifierForm : System.Windows.Forms.Form
    {
        private static readonly string[] kinds = { "Part Number", "Enterprise Code", "Catalog Code", "Quantity", "Options", "Description", "Tag 1", "Tag 2", "Tag 3", "Tag 4", "Tag 5", "IText 1", "IText 2", "IText 3", "IText 4", "IText 5", "IText 6", "Conn 1", "Conn 2", "Conn 3", "Conn 4" };
        private static string[][] Tags()
        {
            return new[] { AcM.attDefsPartNum, AcM.attDefsEnterpriseCode, AcM.attDefsCatalogCode, AcM.attDefsQty, AcM.attDefsOptions, AcM.attDefsDescrip, AcM.attDefsTag1, AcM.attDefsTag2, AcM.attDefsTag3, AcM.attDefsTag4, AcM.attDefsTag5, AcM.attDefsIText, AcM.attDefsIText2, AcM.attDefsIText3, AcM.attDefsIText4, AcM.attDefsIText5, AcM.attDefsIText6, AcM.attDefsConn1, AcM.attDefsConn2, AcM.attDefsConn3, AcM.attDefsConn4 };
        }

        public System.Windows.Forms.DataGridView dgvAttributes;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;

        public psAttributeModifierForm()
        {
            InitializeComponent();
            string[][] tags = Tags();
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockReference first = PsAttributeModifier.pss != null && PsAttributeModifier.pss.Count > 0 ? tr.GetObject(PsAttributeModifier.pss.Item(0).id, OpenMode.ForRead) as BlockReference : null;
                for (int i = 0; i < kinds.Length; i++)
                {
                    AttributeReference att = first == null ? null : first.AttributeCollection.Cast<ObjectId>().Select(id => (AttributeReference)tr.GetObject(id, OpenMode.ForRead)).FirstOrDefault(a => tags[i].Contains(a.Tag));
                    if (att != null) dgvAttributes.Rows.Add(kinds[i], att.Height, att.WidthFactor, att.Invisible);
                }
                tr.Commit();
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            string[][] tags = Tags();
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                for (int s = 0; s < PsAttributeModifier.pss.Count; s++)
                {
                    BlockReference br = tr.GetObject(PsAttributeModifier.pss.Item(s).id, OpenMode.ForRead) as BlockReference;
                    if (br == null) continue;
                    foreach (ObjectId id in br.AttributeCollection)
                    {
                        AttributeReference att = (AttributeReference)tr.GetObject(id, OpenMode.ForWrite);
                        foreach (DataGridViewRow row in dgvAttributes.Rows)
                        {
                            if (!tags[Array.IndexOf(kinds, row.Cells[0].Value.ToString())].Contains(att.Tag)) continue;
                            att.Height = Convert.ToDouble(row.Cells[1].Value);
                            att.WidthFactor = Convert.ToDouble(row.Cells[2].Value);
                            att.Invisible = Convert.ToBoolean(row.Cells[3].Value);
                        }
                    }
                }
                tr.Commit();
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            dgvAttributes = new DataGridView();
            btnApply = new Button();
            btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvAttributes).BeginInit();
            SuspendLayout();
            dgvAttributes.AllowUserToAddRows = false;
            dgvAttributes.RowHeadersVisible = false;
            dgvAttributes.Columns.Add(new DataGridViewTextBoxColumn { Name = "Attribute", HeaderText = "Attribute", ReadOnly = true });
            dgvAttributes.Columns.Add(new DataGridViewTextBoxColumn { Name = "Height", HeaderText = "Height" });
            dgvAttributes.Columns.Add(new DataGridViewTextBoxColumn { Name = "WidthFactor", HeaderText = "Width Factor" });
            dgvAttributes.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Invisible", HeaderText = "Invisible" });
            dgvAttributes.Location = new Point(12, 12);
            dgvAttributes.Name = "dgvAttributes";
            dgvAttributes.Size = new Size(420, 300);
            btnApply.Location = new Point(276, 320);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(75, 23);
            btnApply.Text = "Apply";
            btnApply.Click += btnApply_Click;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(357, 320);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(444, 355);
            Controls.Add(dgvAttributes);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "psAttributeModifierForm";
            Text = "Ps Attribute Modifier";
            ((System.ComponentModel.ISupportInitialize)dgvAttributes).EndInit();
            ResumeLayout(false);
        }
    }
}
