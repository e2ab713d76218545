/*
 * SifOut dialog: takes off the project symbols of a selection into a .sif file, one entry per
 * part number, catalog, options and tags, with the count as its quantity. The entries are written
 * in the form SIFTODWG reads back: PN=, PD=, MC= (catalog code), QT=, TG=, GC=, T3=-T5=, then
 * one ON= line per option code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using psAcCommon;

namespace prideRa
{
    public class SifTakeOff : System.Windows.Forms.Form
    {
        private readonly ObjectId[] selectedIds;

        private System.Windows.Forms.Label lblFileName;
        public System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public SifTakeOff(PromptSelectionResult selection)
        {
            selectedIds = selection.Value.GetObjectIds();
            InitializeComponent();
        }

        // The selected symbols' take-off lines.
        public List<string> TakeOffLines()
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var entries = new List<KeyValuePair<string[], int>>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in selectedIds)
                {
                    if (!(tr.GetObject(id, OpenMode.ForRead) is BlockReference)) continue;
                    psSymbol ps = getPsSymbolMethods.getPsSymbol_Lite(id, db, tr);
                    if (ps == null || !Common.valid.str(ps.partNumber)) continue;
                    string[] key = { ps.partNumber, ps.description ?? "", ps.catalogCode ?? "", ps.options ?? "", ps.tag1 ?? "", ps.tag2 ?? "", ps.tag3 ?? "", ps.tag4 ?? "", ps.tag5 ?? "" };
                    int at = entries.FindIndex(p => p.Key.SequenceEqual(key));
                    if (at < 0) entries.Add(new KeyValuePair<string[], int>(key, 1));
                    else entries[at] = new KeyValuePair<string[], int>(key, entries[at].Value + 1);
                }
                tr.Commit();
            }

            var lines = new List<string>();
            foreach (var entry in entries)
            {
                string[] k = entry.Key;
                lines.Add("PN=" + k[0]);
                lines.Add("PD=" + k[1]);
                lines.Add("MC=" + k[2]);
                lines.Add("QT=" + entry.Value);
                string[] tagKeys = { "TG=", "GC=", "T3=", "T4=", "T5=" };
                for (int i = 0; i < tagKeys.Length; i++)
                    if (Common.valid.str(k[4 + i])) lines.Add(tagKeys[i] + k[4 + i]);
                foreach (string code in k[3].Split('\\'))
                    if (code.Trim() != "" && code.Trim() != ",") lines.Add("ON=" + code);
            }
            return lines;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "SIF files (*.sif)|*.sif";
                sfd.DefaultExt = "sif";
                if (sfd.ShowDialog() == DialogResult.OK) txtFileName.Text = sfd.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!Common.valid.str(txtFileName.Text))
            {
                MessageBox.Show("Please select the file to write");
                return;
            }
            List<string> lines = TakeOffLines();
            File.WriteAllLines(txtFileName.Text, lines);
            MessageBox.Show(string.Format("{0} part(s) written to {1}", lines.Count(l => l.StartsWith("PN=")), txtFileName.Text));
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblFileName = new Label();
            txtFileName = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblFileName.AutoSize = true;
            lblFileName.Location = new Point(12, 15);
            lblFileName.Name = "lblFileName";
            lblFileName.Text = "SIF File:";
            txtFileName.Location = new Point(70, 12);
            txtFileName.Name = "txtFileName";
            txtFileName.Size = new Size(250, 20);
            txtFileName.TabIndex = 0;
            btnBrowse.Location = new Point(326, 10);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(75, 23);
            btnBrowse.TabIndex = 1;
            btnBrowse.Text = "Browse...";
            btnBrowse.Click += btnBrowse_Click;
            btnOK.Location = new Point(245, 44);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(326, 44);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(413, 79);
            Controls.Add(lblFileName);
            Controls.Add(txtFileName);
            Controls.Add(btnBrowse);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SifTakeOff";
            StartPosition = FormStartPosition.CenterParent;
            Text = "SIF Take Off";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
