using System;
using System.Windows.Forms;
using EnterpriseManagerControl.v8;



namespace prideRa
{
    public partial class CPATForm : Form
    {
        public CPATForm()
        {
            this.InitializeComponent();
        }

        private void CPATForm_Load(object sender, EventArgs e)
        {
            
            catalogReaderControl1.MfcInformationDataChanged += MfcInformationDataChanged;
            catalogReaderControl1.XmlFileGenerated += XMLFileGenerated;
            catalogReaderControl1.InitializeControl(CatalogReaderControl.CallingApplicationEnum.PDS, true);

            string responseFromLink = catalogReaderControl1.GetServerInformation();


        }

        public static void MfcInformationDataChanged(object sender, EventArgs args)
        {
            CatalogReaderControl.MfcInformationDataChangedEventArgs e = (CatalogReaderControl.MfcInformationDataChangedEventArgs)args;
            if (e != null)
            {
                if (e.mfgInformation != null) CatalogPaletteControl.mfgInfoReturned = e.mfgInformation;
            }
        }
        private void XMLFileGenerated(object sender, EventArgs args)
        {
            CatalogPaletteControl.ReadXMLFile();
            CatalogPaletteControl.Inserted = true;
            CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);

            this.Close();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
