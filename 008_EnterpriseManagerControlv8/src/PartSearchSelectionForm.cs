/*
 * Lists the parts a part-number search found in several catalogs, so the user picks the one to use.
 * The caller sets Datasource (the search result table) and PartNameLabel, then shows the dialog, or
 * with a single result calls InitializeDataSourceWithResults and ProcessOnlyPart. PartSelected holds
 * the chosen part as a ManufactureInformation with its catalog and part information.
 */
using Mitavan.Lib.UI;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public class PartSearchSelectionForm : DefaultForm
    {
        private readonly CatalogReaderControl theApplication;
        private ListView partsListView;
        private Label partLabel;
        private Button okButton;
        private Button cancelButton;

        public PartSearchSelectionForm(CatalogReaderControl in_application)
        {
            theApplication = in_application;
            InitializeComponent();
            BackgroundColor = SystemColors.Control;
        }

        public DataTable Datasource { get; set; }

        public string PartNameLabel
        {
            get => partLabel.Text;
            set => partLabel.Text = value;
        }

        public ManufactureInformation PartSelected { get; private set; }

        public void InitializeDataSourceWithResults()
        {
            partsListView.Items.Clear();
            if (Datasource == null)
                return;
            foreach (DataRow row in Datasource.Rows)
            {
                ManufactureInformation mfgInfo = theApplication.catalogs.ConvertToMfgInformation(row);
                mfgInfo.CatalogInfo = theApplication.catalogs.ConvertToCatalogInformation(row);
                mfgInfo.PartInformation = theApplication.catalogs.ConvertToPartInformation(row);

                ListViewItem item = new ListViewItem(new string[]
                {
                    mfgInfo.PartInformation.Name,
                    mfgInfo.PartInformation.Description,
                    mfgInfo.Name,
                    mfgInfo.CatalogInfo.Code,
                    mfgInfo.CatalogInfo.Version
                });
                item.Tag = mfgInfo;
                partsListView.Items.Add(item);
            }
            if (partsListView.Items.Count > 0)
                partsListView.Items[0].Selected = true;
        }

        public void ProcessOnlyPart()
        {
            if (partsListView.Items.Count > 0)
                PartSelected = (ManufactureInformation)partsListView.Items[0].Tag;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeDataSourceWithResults();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (partsListView.SelectedItems.Count == 0)
            {
                DialogResult = DialogResult.None;
                return;
            }
            PartSelected = (ManufactureInformation)partsListView.SelectedItems[0].Tag;
        }

        private void InitializeComponent()
        {
            partLabel = new Label { Dock = DockStyle.Top, Height = 24, Name = "partLabel" };
            partsListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Name = "partsListView" };
            partsListView.Columns.Add("Part", 120);
            partsListView.Columns.Add("Description", 220);
            partsListView.Columns.Add("Manufacturer", 120);
            partsListView.Columns.Add("Catalog", 80);
            partsListView.Columns.Add("Version", 60);
            partsListView.DoubleClick += (s, e) => okButton.PerformClick();
            okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "okButton", Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            okButton.Click += okButton_Click;
            cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "cancelButton", Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            Controls.Add(partsListView);
            Controls.Add(buttons);
            Controls.Add(partLabel);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(620, 300);
            StartPosition = FormStartPosition.CenterParent;
            Name = "PartSearchSelectionForm";
            Text = "Select Part";
        }
    }
}
