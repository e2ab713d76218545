/*
 * Runs the part number dialog. Load prepares the catalog reader control and fills the recent part
 * number and manufacturer lists. Place searches the enterprise catalog for the typed number, and
 * the reader button takes a part picked in the catalog reader and records it as recent. Results
 * reach the caller only through insertPn's static fields, which Cancel empties.
 */
using System.Linq;
using System.Windows.Forms;
using static Common.Methods;
using EnterpriseManagerControl.v8;
using psAcCommon;

namespace prideRa
{
  public partial class oemPnForm : Form
  {
    public static bool dev = true;
    /// <summary>
    /// Static, so it survives between dialog instances; it is set to the manufacturer combo index
    /// minus one.
    /// </summary>
    public static int indexActiveManuf = 0;
    private CatalogReaderControlForm catalogReaderControlForm;
    public oemPnForm()
    {
      InitializeComponent();
    }
    private void oemPnForm_Load(object sender, System.EventArgs e)
    {
      catalogReaderControlForm = new CatalogReaderControlForm();
      catalogReaderControlForm.catalogReaderControl1.XmlFileGenerated += catalogReaderControlForm.XMLFileGenerated;
      //Run with parts api true to use parts api as opposed to localSearch
      catalogReaderControlForm.catalogReaderControl1.InitializeControl(CatalogReaderControl.CallingApplicationEnum.AutoCAD, true);

      Methods.loadPartNumbers(cmboxPartNumber);
      Methods.loadManufactures(cmboxManufacture);
      txtBxVersion.Text = OemPn.version;

      // With no manufacturers loaded there is nothing to search, so the dialog closes straight
      // after loading.
      if (cmboxManufacture.Items.Count == 0) this.Close();
    }
    private void btnPlace_Click(object sender, System.EventArgs e)
    {
      // Hooks the reader form's handler before the search so the data-changed event raised during
      // SearchForParts reaches it.
      catalogReaderControlForm.catalogReaderControl1.MfcInformationDataChanged -= this.catalogReaderControlForm.MfcInformationDataChanged;
      catalogReaderControlForm.catalogReaderControl1.MfcInformationDataChanged += this.catalogReaderControlForm.MfcInformationDataChanged;
      EnterpriseManagerControl.v8.ManufactureInformation manufactureInformationRequest = new EnterpriseManagerControl.v8.ManufactureInformation();
      manufactureInformationRequest.Code = "";
      manufactureInformationRequest.CatalogInfo.Code = "";
      manufactureInformationRequest.PartInformation.Name = cmboxPartNumber.Text.ToString();
      bool searchForPartsResult = catalogReaderControlForm.catalogReaderControl1.SearchForParts(manufactureInformationRequest, true);
      Methods.ReadXmlFile();
      string[] results = Methods.runPartNumber(cmboxPartNumber);

      //If we have a result close otherswise leave open
      if (results != null && results.Count() > 0) this.Close();
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      // Emptying both fields makes the caller's check fail, so nothing is placed.
      insertPn.fPartNum = null;
      insertPn.fCatalogCode = null;
      this.Close();
    }

    private void btnClear_Click(object sender, System.EventArgs e)
    {
      cmboxPartNumber.Items.Clear();
      cmboxPartNumber.Text = "";
      var psKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(OemPn.regFolder, true);
      // Opens the key writable, creating it if absent, then clears the entries under the same
      // cmboxPartNumber name that the recent list is saved under.
      if (psKey == null) psKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(OemPn.regFolder);
      if (psKey != null) Common.Methods.deleteRegistrySubKeys(psKey, "cmboxPartNumber");
      psKey?.Close();
    }

    private void btnCatalogReader_Click(object sender, System.EventArgs e)
    {
      string[] psReturnArray = psAcCommon.CatalogReader.CatReader("");
      if (psReturnArray != null)
      {
        string fPartNum = psReturnArray[0];
        // Fields are filled in the reader's return order; cross-reference values from an earlier
        // part are cleared.
        insertPn.crossRefValues = null;
        insertPn.fPartNum = fPartNum;
        insertPn.fCatalogCode = psReturnArray[1];
        insertPn.fOptions = psReturnArray[2];
        insertPn.fEnterpriseCatalog = psReturnArray[3];

        //Save to recently used
        if (Common.valid.str(fPartNum))
        {
          // Passes up to 10 distinct existing entries along with the new number; with 15 items
          // only the first 10 distinct are copied and the array's tail stays null.
          string[] last50NameArray = new string[cmboxPartNumber.Items.Count];
          var addedToArray = 0;
          foreach (string item in cmboxPartNumber.Items)
          {
            //If we already have the file saved we don't need to save it again
            if (!last50NameArray.Contains(item))
            {
              last50NameArray[addedToArray] = item;
              addedToArray++;
            }
            if (addedToArray == 10)
            {
              break;
            }
          }

          Common.Methods.saveLast50(OemPn.regFolder, "cmboxPartNumber", insertPn.fPartNum, last50NameArray);
          this.Close();
        }
      }
    }

    private void btnSetEnterprise_Click(object sender, System.EventArgs e)
    {
      this.Hide();
      psAcCommon.CatalogReader.setEnterprise();
      this.Text = "Enter " + psCommon.Methods.getPsActiveEnterpriseName() + " Part Number";
      this.Show();
    }

    public void cmboxManufacture_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      int activeIndex = cmboxManufacture.SelectedIndex;
      indexActiveManuf = activeIndex - 1;
    }

    private void cmboxPartNumber_MouseDown(object sender, MouseEventArgs e)
    {
    }
  }
}
