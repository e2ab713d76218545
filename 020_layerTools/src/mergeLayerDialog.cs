using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static layerTools.Methods;

namespace layerTools
{
    /// <summary>
    /// Merges the layers chosen in listEntitiesOnLayerForm (a comma string) into the layer picked
    /// here: every entity on them, in every block, moves to that layer. The list holds the other
    /// layers (with their counts when entityCount, xref layers only when xref).
    /// </summary>
    public class mergeLayerDialog : Form
    {
        private ListBox lstBxMergeTo;
        private Label lblMergeTo;
        private Button btnOK;
        private Button btnCancel;
        private string[] layersToMerge;

        public mergeLayerDialog(Size size, Point location, bool entityCount, string layersSelected, bool xref)
        {
            InitializeComponent();
            this.Size = size;
            this.Location = location;

            layersToMerge = commaStrToArray(layersSelected).Where(l => l != null && l.Length > 0).ToArray();
            lblMergeTo.Text = "Merge " + string.Join(", ", layersToMerge) + " to layer:";
            string[] layerNames = allLayerNames(true, null).Where(l => !layersToMerge.Contains(l) && (xref || !l.Contains("|"))).ToArray();
            if (entityCount) layerNames = namesPlusCounts(layerNames, xref);
            foreach (string layerName in layerNames) lstBxMergeTo.Items.Add(layerName);
        }

        private void InitializeComponent()
        {
            this.lblMergeTo = new Label();
            this.lstBxMergeTo = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblMergeTo.Dock = DockStyle.Top;
            this.lblMergeTo.Name = "lblMergeTo";
            this.lblMergeTo.Height = 20;
            this.lstBxMergeTo.Dock = DockStyle.Fill;
            this.lstBxMergeTo.HorizontalScrollbar = true;
            this.lstBxMergeTo.Name = "lstBxMergeTo";
            this.lstBxMergeTo.DoubleClick += new EventHandler(this.btnOK_Click);
            this.btnOK.Dock = DockStyle.Bottom;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "Merge";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Dock = DockStyle.Bottom;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.Controls.Add(this.lstBxMergeTo);
            this.Controls.Add(this.lblMergeTo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "mergeLayerDialog";
            this.ShowInTaskbar = false;
            this.Text = "Merge Layers";
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string layerName = lstBxMergeTo.Text;
            if (layerName.Length == 0) return;
            if (layerName.Contains(Methods.countsSuffix)) layerName = layerName.Substring(0, layerName.LastIndexOf(Methods.countsSuffix));
            foreach (string layerToMerge in layersToMerge) changeBlocksEntityLayerTo(layerToMerge, layerName);
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
