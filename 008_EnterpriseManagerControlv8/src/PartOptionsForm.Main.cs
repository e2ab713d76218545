/*
 * The part options dialog's main part: the designer's control fields, the constructor and Load, the
 * state of multi-graphic downloads and of the replay of incoming options in the previewer, and the
 * paging of long available-option lists.
 */
using Mitavan.Lib;
using Mitavan.Lib.UI;
using EnterpriseManagerControl.v8.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public partial class PartOptionsForm : DefaultForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button nextRecordButton;
        private System.Windows.Forms.Button redoButton;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.GroupBox availableoptionGroupBox;
        private System.Windows.Forms.TextBox textBoxFilter;
        private System.Windows.Forms.Button buttonClearFilter;
        private System.Windows.Forms.DataGridViewTextBoxColumn OptionDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn PO;
        private System.Windows.Forms.DataGridViewTextBoxColumn SO;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox selectedoptiongroupBox;
        private System.Windows.Forms.DataGridViewImageColumn SelectedSwatch;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectedPrompt;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectedOptionCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectedOptDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectedOptionPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectedPO;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectedSO;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripForSelectedOptionsGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripModifyOption;
        private System.Windows.Forms.GroupBox PriceInformationGroupBox;
        private System.Windows.Forms.Label basePricelabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label partDescriptionLabel;
        private System.Windows.Forms.Label partNumberLabel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBoxStandardOptions;
        private System.Windows.Forms.Button editStandardOptionsButton;
        private System.Windows.Forms.Button buttonAddSelected;
        private System.Windows.Forms.Button buttonAddAll;
        private System.Windows.Forms.Button changeSingleOptionButton;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAutoOption;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonStandardOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabelZone;
        private C1.Win.SuperTooltip.C1SuperTooltip c1SuperTooltip1;

        public const string blankSwatchName = "BlankImage";
        private const string NoSwatchAvailable = "No swatch available";
        private const string UnselectedOptionDescription = "UNSELECTED"; // the word optionsContainsMissingInformation looks for

        public string fenvalorPartXMLFile { get; set; }

        private readonly ImageList swatchList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(128, 128) };
        private readonly ImageList thumbNailList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(24, 24) };
        private readonly BlockDownloader downLoader = new BlockDownloader();

        // multi-graphics: the option's graphic information, the MGTR of the last one (the next option's MGTN),
        // the block lists being fetched, the 3D build-up parts, and the layers whose materials were replaced
        private MultiGraphicInformation globalMultigraphicInfo = null;
        private string Mgtr2MtgnReference = "";
        private List<KeyValuePair<string, string>> partsListForMultiGraphics2D = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> partsListForMultiGraphics3D = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_dxf3DBuildUpPartsListing = new List<KeyValuePair<string, string>>();
        private readonly Stack LayerAndMaterialStack = new Stack();
        private bool ProcessingMultiGraphicParts = false;
        private bool BaseMultiGraphicExist = false;

        // replay of incoming options in the previewer
        private int m_pendingReplayMultiGraphicDownloads = 0;
        private int m_pendingReplayPreviewLoads = 0;
        private bool m_replayingIncomingOptionsInPreview = false;
        private bool m_incomingOptionsPreviewReplayApplied = false;

        // paging of the available options
        private List<PartOptions> m_currentAvailablePartOptions = new List<PartOptions>();
        private readonly List<PartOptions> m_pendingAvailablePartOptions = new List<PartOptions>();
        private int m_nextPendingAvailableOptionIndex = 0;
        private bool m_useAvailableOptionsPaging = false;

        public PartOptionsForm()
        {
            InitializeComponent();

            theApplication = CatalogReaderControl.theMainControl;
            availableSwatchCollection = new Dictionary<string, ImageData>();

            downLoader.OpenBlockFinished += DownLoader_OpenBlockFinished;
            downLoader.OpenBlockError += DownloadBlockError;
            optionsPartPreviewControl.OpenDXF_Complete += optionsPartPreviewControl_OpenDXF_Complete;
            optionsPartPreviewControl.GetImageFile_Complete += optionsPartPreviewControl_GetImageFile_Complete;
            optionsPartPreviewControl.GetImageFile_Error += optionsPartPreviewControl_GetImageFile_Error;
            availableOptiondataGridView.Scroll += availableOptiondataGridView_Scroll;
            availableOptiondataGridView.CellPainting += availableOptiondataGridView_CellPainting;
            textBoxFilter.TextChanged += buttonFilterOptions_Click;
        }

        private void PartOptionsForm_Load(object sender, EventArgs e)
        {
            try
            {
                RestoreFormPositioning();
                mfgInfo = theApplication.mfgInfo;
                m_availableOptionCollection = new AvailableOptionCollection { EnterpriseCode = mfgInfo.Code, EnterpriseId = mfgInfo.ID, CatalogCode = mfgInfo.CatalogInfo.Code,
                    CatalogId = mfgInfo.CatalogInfo.ID, PartNumber = mfgInfo.PartInformation.Name };

                if (Settings.Default.AutoOption)
                {
                    toolStripButtonAutoOption.Checked = true;
                    toolStripButtonAutoOption.Image = Properties.Resources.AutoRepeat;
                }
                if (Settings.Default.StandardOptioning)
                    StandardOptionButtonOn();

                ResetReplayIncomingOptionsState(ShouldReplayIncomingOptionsInPreview());
                backupbutton.Enabled = false;
                upchargelabel.Text = "0.00";

                if (OptionsProvided)
                {
                    ProcessIncomingOptions();
                    if (mfgInfo.PartInformation.PriceLine == 1 && mfgInfo.PartInformation.OptionsComplete == 1)
                        BeginInvoke(new Action(() => acceptButton_Click(null, null))); // price line: accept the complete part once shown
                }
                else if (processingFenvalor)
                {
                    List<List<PartOptions>> fenvalorOptionsList = GetFenvalorDefaultPartFeatures(fenvalorXmlDocument, true);
                    if (fenvalorOptionsList != null && fenvalorOptionsList.Count > 0)
                        DisplayOptions(fenvalorOptionsList[0]);
                    else
                        DisplayOptions(null);
                }
                else
                {
                    DisplayOptions(null);
                }

                if (!theApplication.disablePartPreviewer && mfgInfo.PartInformation.PriceLine == 0)
                    DownloadBlockInformation();
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems loading the part options form. " + ex.ToString());
            }
        }

        // The main block arrives alone; option blocks (multi-graphics) arrive as a list and are added to the preview.
        // The 3D ones are kept as the option's build-up parts (Back takes them out of the preview again; the export lists them).
        private void DownLoader_OpenBlockFinished(ArrayList dxffiles)
        {
            if (!ProcessingMultiGraphicParts)
            {
                if (dxffiles.Count > 0)
                    DownloadBlockFinished((string)dxffiles[0]);
                return;
            }

            foreach (string dxffile in dxffiles)
            {
                KeyValuePair<string, string> part3D = partsListForMultiGraphics3D.Find(p => string.Equals(p.Key, System.IO.Path.GetFileNameWithoutExtension(dxffile), StringComparison.OrdinalIgnoreCase));
                if (part3D.Key != null && dxffile.StartsWith(BlockDownloader.GetTempFolder(true)))
                    m_dxf3DBuildUpPartsListing.Add(new KeyValuePair<string, string>(dxffile, part3D.Value));
                if (m_replayingIncomingOptionsInPreview)
                    m_pendingReplayPreviewLoads++;
                optionsPartPreviewControl.OpenDXF(mfgInfo.Name, mfgInfo.PartInformation.Name, mfgInfo.CatalogInfo.Code, dxffile, true, dxffile.Replace(".dxf", ".png"));
            }
            if (m_pendingReplayMultiGraphicDownloads > 0)
                m_pendingReplayMultiGraphicDownloads--;
            ProcessingMultiGraphicParts = false;
        }

        private void ResetAvailableOptionsPagingState()
        {
            m_useAvailableOptionsPaging = false;
            m_pendingAvailablePartOptions.Clear();
            m_nextPendingAvailableOptionIndex = 0;
        }

        private void ReloadAvailableOptionsWithPaging(List<PartOptions> in_options)
        {
            availableOptiondataGridView.Rows.Clear();
            ResetAvailableOptionsPagingState();
            m_useAvailableOptionsPaging = in_options.Count > AvailableOptionsPageSize;
            bool skipSwatchPreload = in_options.Count > SwatchPreloadThreshold;
            for (int i = 0; i < in_options.Count; i++)
            {
                if (i < AvailableOptionsPageSize)
                    availableOptiondataGridView.Rows.Add(CreateAvailableOptionGridRow(in_options[i], skipSwatchPreload));
                else
                    m_pendingAvailablePartOptions.Add(in_options[i]);
            }
        }

        /// <summary>
        /// Adds the next page of pending options once the grid is scrolled to its last rows (or always, when forced).
        /// Returns whether rows were added.
        /// </summary>
        private bool LoadNextAvailableOptionsPage(bool in_force)
        {
            if (!m_useAvailableOptionsPaging || m_nextPendingAvailableOptionIndex >= m_pendingAvailablePartOptions.Count)
                return false;

            int lastShown = availableOptiondataGridView.FirstDisplayedScrollingRowIndex + availableOptiondataGridView.DisplayedRowCount(true);
            if (!in_force && lastShown < availableOptiondataGridView.Rows.Count - 1)
                return false;

            int end = Math.Min(m_nextPendingAvailableOptionIndex + AvailableOptionsPageSize, m_pendingAvailablePartOptions.Count);
            bool skipSwatchPreload = m_currentAvailablePartOptions.Count > SwatchPreloadThreshold;
            for (; m_nextPendingAvailableOptionIndex < end; m_nextPendingAvailableOptionIndex++)
                availableOptiondataGridView.Rows.Add(CreateAvailableOptionGridRow(m_pendingAvailablePartOptions[m_nextPendingAvailableOptionIndex], skipSwatchPreload));
            return true;
        }

        private static bool MatchesPriceComparison(double in_price, string in_operator, double in_value)
        {
            switch (in_operator)
            {
                case "<": return in_price < in_value;
                case ">": return in_price > in_value;
                case "<=": return in_price <= in_value;
                case ">=": return in_price >= in_value;
            }
            return false;
        }

        private void ResetList()
        {
            availableOptiondataGridView.Rows.Clear();
            ResetAvailableOptionsPagingState();
            m_currentAvailablePartOptions.Clear();
        }

        private void ResetImageList()
        {
            swatchList.Images.Clear();
            thumbNailList.Images.Clear();
            availableSwatchCollection.Clear();
        }
    }
}
