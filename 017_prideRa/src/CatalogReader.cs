/*
 * Lets the user pick a part from a catalog reader and hands the result to insertPn for insertion.
 * catalogReaderMethod saves ORTHOMODE on CatalogPaletteControl, calls CatReader and, if a result
 * comes back, fills insertPn's static fields, updates the recent part number list and inserts the
 * part, with cursor part info switched off until the end. CatalogReaderControlForm hosts a catalog
 * reader control. When that control generates XML, the form has CatalogPaletteControl read it and
 * rebuild blockData, then closes.
 */
using System;
using System.Windows.Forms;

namespace prideRa
{
    public class CatalogReader
    {
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public static void catalogReaderMethod()
        {
            CatalogPaletteControl.UserOrtho = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("ORTHOMODE");
            // A null result skips every step below, so insertPn and the cursor part info are left
            // as they were.
            string[] results = psAcCommon.CatalogReader.CatReader("");

            if (results != null)
            {
                psCursorPartInfo.psCursorInfoOff();

                // Indexes 0 to 3 are read, so a non-null result needs at least four entries: part
                // number, catalog code, options and enterprise catalog.
                string returnedPartNumber = results[0];

                // Clears the cross reference values and resets the insert flags, so this insertion
                // does not inherit state from an earlier run.
                insertPn.crossRefValues = null;
                insertPn.fPartNum = returnedPartNumber;
                insertPn.fCatalogCode = results[1];
                insertPn.fOptions = results[2];
                insertPn.fEnterpriseCatalog = results[3];
                insertPn.repeat = true;
                insertPn.skipInserting = false;
                insertPn.skipRotating = false;
                insertPn.hideBlock = false;

                if (Common.valid.str(returnedPartNumber))
                {
                    // Saves the stored recent part numbers back under cmboxPartNumber with this
                    // part number added, before the insert starts.
                    string[] recentList = Common.Methods.readLast50(OemPn.regFolder, "cmboxPartNumber");
                    Common.Methods.saveLast50(OemPn.regFolder, "cmboxPartNumber", insertPn.fPartNum, recentList);
                    insertPn.insertPnMethod(false);
                }

                // Runs only when insertPn's part number and catalog code are both empty once the
                // insert step has finished.
                if (string.IsNullOrEmpty(insertPn.fPartNum) && string.IsNullOrEmpty(insertPn.fCatalogCode))
                {
                    insertPn.SetSnap();
                }

                insertPn.SaveSnap();

                psCursorPartInfo.psCursorInfoOn();
            }
        }
    }

    public class CatalogReaderControlForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public EnterpriseManagerControl.v8.CatalogReaderControl catalogReaderControl1;

        public CatalogReaderControlForm()
        {
            InitializeComponent();
        }

        private void CatalogReaderControlForm_Load(object sender, EventArgs e)
        {
            // Both handlers are attached before InitializeControl, so they are in place whenever
            // the control raises its events.
            catalogReaderControl1.MfcInformationDataChanged += new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
            catalogReaderControl1.XmlFileGenerated += new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.XmlGeneratedEventArgs>(XMLFileGenerated);

            catalogReaderControl1.InitializeControl(EnterpriseManagerControl.v8.CatalogReaderControl.CallingApplicationEnum.AutoCAD, true);
    
            string serverInformation = catalogReaderControl1.GetServerInformation();
        }

        public void MfcInformationDataChanged(object sender, EventArgs args)
        {
            EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs mfcInformationDataChangedEventArgs = (EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs)args;
        }

        public void XMLFileGenerated(object sender, EventArgs args)
        {
            // Order matters here: the XML is read first, then blockData is converted to cross
            // references, and only then is the form closed.
            CatalogPaletteControl.ReadXMLFile();
            CatalogPaletteControl.Inserted = true;
            CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatalogReaderControlForm));
            this.catalogReaderControl1 = new EnterpriseManagerControl.v8.CatalogReaderControl();
            this.SuspendLayout();
            // 
            // catalogReaderControl1
            // 
            this.catalogReaderControl1.AutoOption = false;
            this.catalogReaderControl1.CallingApplication = EnterpriseManagerControl.v8.CatalogReaderControl.CallingApplicationEnum.AutoCAD;
            this.catalogReaderControl1.CurrentPart = null;
            this.catalogReaderControl1.DraggedItem = null;
            this.catalogReaderControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.catalogReaderControl1.ForceAcceptSelection = false;
            this.catalogReaderControl1.GenerateXMLOutput = false;
            this.catalogReaderControl1.Location = new System.Drawing.Point(12, 12);
            this.catalogReaderControl1.Name = "catalogReaderControl1";
            this.catalogReaderControl1.OptionGroupsToProcess = ((System.Collections.Generic.LinkedList<string>)(resources.GetObject("catalogReaderControl1.OptionGroupsToProcess")));
            this.catalogReaderControl1.OptionPartOnDragOperation = false;
            this.catalogReaderControl1.OptionsProcessed = ((System.Collections.Generic.Stack<EnterpriseManagerControl.v8.ProcessedOption>)(resources.GetObject("catalogReaderControl1.OptionsProcessed")));
            this.catalogReaderControl1.OriginalOptionGroupList = null;
            this.catalogReaderControl1.PerformingF2Operation = false;
            this.catalogReaderControl1.PreviousPart = null;
            this.catalogReaderControl1.Size = new System.Drawing.Size(305, 690);
            this.catalogReaderControl1.StandardOptioning = false;
            this.catalogReaderControl1.TabIndex = 0;
            this.catalogReaderControl1.TestingCatalogData = null;

            // 
            // CatalogReaderControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(335, 699);
            this.Controls.Add(this.catalogReaderControl1);
            this.Name = "CatalogReaderControlForm";
            this.Text = "CatalogReaderControlForm";
            this.Load += new System.EventHandler(this.CatalogReaderControlForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
