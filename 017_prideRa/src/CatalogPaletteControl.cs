/*
 * Hosts a catalog reader control in an AutoCAD palette and turns the part a user picks into block
 * references in the active drawing. Reader events and drops call ReadXMLFile, which copies the
 * parsed XML result into shared static fields and asks a block downloader for the 2D and 3D symbol
 * files; the downloader callbacks then record where those files landed. InsertBlock,
 * CombineMgBlock and CombineMgBlock2D3D read the same static fields: they import or build block
 * definitions, let the user place and rotate each reference with jigs, and fill attributes whose
 * tags match the attDefs arrays. A 100 ms timer tells single clicks, which start a drag, from
 * double clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EnterpriseManagerControl.v8;
using Common;
using psAcCommon;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.IO;
using nordeTix;
using Autodesk.AutoCAD.Windows;
using System.Collections;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using Timer = System.Windows.Forms.Timer;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.GraphicsInterface;
using blockTools;
using Autodesk.AutoCAD.EditorInput;
using Point3d = Autodesk.AutoCAD.Geometry.Point3d;
using Vector3d = Autodesk.AutoCAD.Geometry.Vector3d;


namespace prideRa
{
    public partial class CatalogPaletteControl : UserControl
    {
        /// <summary>
        /// Last manufacture record delivered by the reader's data-changed event.
        /// MfcInformationDataChanged replaces it on each event that carries a non-null record, and
        /// the drag-drop branch reads its error code.
        /// </summary>
        public static ManufactureInformation mfgInfoReturned = new ManufactureInformation();
        public static ManufactureInformation mfgInfoReturnedCopy = new ManufactureInformation();

        /// <summary>
        /// Part data shared by every routine in the class. ReadXMLFile fills most of these fields
        /// from ReadXML.blockInfoXML. XMLFileToCrossRef copies them into blockData, the
        /// combined-name code joins them into block names, and the insertion loops write them into
        /// matching attributes. The iText fields are read here but assigned elsewhere.
        /// </summary>
        public static string PartNumber = "";
        public static string ManufactureID = "";
        public static string Symbol2D = "";
        public static string Symbol3D = "";
        public static string EnterpriseCode = "";
        public static string CatalogCode = "";
        public static string iText = "";
        public static string iText2 = "";
        public static string iText3 = "";
        public static string iText4 = "";
        public static string iText5 = "";
        public static string iText6 = "";
        public static string Quantity = "";
        /// <summary>
        /// The verbatim literal holds backslash, comma, backslash. ReadXMLFile overwrites it with
        /// the XML option code. If the XML has no option code, Options can become null, and
        /// XMLFileToCrossRef stores "" in that case.
        /// </summary>
        public static string Options = @"\,\";
        /// <summary>
        /// Last underscore-separated segment of the names CombineMgBlock and CombineMgBlock2D3D
        /// give to the combined definition. It is not assigned in this class.
        /// </summary>
        public static string optionsMG = "";
        public static string PartDescription = "";
        /// <summary>
        /// Tracks downloader callbacks. OpenBlockFinished sets it to true when a file arrives in
        /// the 2D temp folder and back to false when one arrives in the 3D folder. A 3D arrival
        /// while it is still false sets Symbol2D to "nogra".
        /// </summary>
        public static bool temp = false;
        public static bool checkError = false;
        public static string tempPartNumber = "";
        /// <summary>
        /// Click timing state. The timer ticks every 100 ms, milliseconds adds up the elapsed
        /// ticks, isFirstClick marks that a press is waiting to be resolved, and isDoubleClick
        /// records a second press within the system double-click time.
        /// </summary>
        private Timer doubleClickTimer = new Timer();
        private int milliseconds = 0;
        private bool isFirstClick = true;
        private bool isDoubleClick = false;
        private System.ComponentModel.IContainer components = null;

        public static string folderPath;

        /// <summary>
        /// Placement option string read from the registry through psCommon.registry. The
        /// isPsPlacementOption helpers test it, and the combined-name code compares it directly
        /// with "2D", "3D" and "2D3D".
        /// </summary>
        public static string psPlacementOptionsValue;
        /// <summary>
        /// Full paths of the last 2D and 3D files that OpenBlockFinished saw. ReadXMLFile sets the
        /// FileInfo fields to null before each download round, so a new download result replaces
        /// stale values.
        /// </summary>
        public static string Dxf2DFilePath = "";
        public static string Dxf3DFilePath = "";
        public static FileInfo dxf2dFileInfo;
        public static FileInfo dxf3dFileInfo;
        /// <summary>
        /// Loop flag for all three insertion routines. While it stays true, each do-while pass
        /// commits one placed reference and starts another, so the loop ends only when a jig is
        /// cancelled or the block is missing. If it is false, exactly one pass runs.
        /// </summary>
        public static bool repeat = true;
        /// <summary>
        /// Set to true after an XML read or a confirmed rotation. InsertBlock resets it to false at
        /// the start of every placement pass.
        /// </summary>
        public static bool Inserted = true;
        /// <summary>
        /// Array of 18 slots built by XMLFileToCrossRef. Slots 0 to 13 hold the part fields and the
        /// rest stay null.
        /// </summary>
        public static string[] blockData = new string[0];
        public static double insertingDegrees = 0.00;
        public static Point3d point3D;
        public static Point3d mgpoint3D;

        /// <summary>
        /// Assigned to the ORTHOMODE system variable just before each rotation jig, so the rotation
        /// drag uses this stored ortho setting. It is set outside this class.
        /// </summary>
        public static object UserOrtho;

        /// <summary>
        /// Static so that the nested DragDropTarget and the static handlers can reach the reader
        /// without an instance. InitializeComponent assigns a new reader each time a palette
        /// control is built, so the latest instance wins.
        /// </summary>
        public static CatalogReaderControl catalogReaderControl1;

        /// <summary>
        /// Tag lists taken from psAcCommon.Methods when the class is first used. In the attribute
        /// loops, a placed attribute whose tag appears in one of these arrays gets the matching
        /// part field. The arrays are checked in a fixed else-if order, so a tag listed in two
        /// arrays takes the earlier field.
        /// </summary>
        public static string[] attDefsPartNum = psAcCommon.Methods.attDefsPartNum;
        public static string[] attDefsEnterpriseCode = psAcCommon.Methods.attDefsEnterpriseCode;
        public static string[] attDefsCatalogCode = psAcCommon.Methods.attDefsCatalogCode;
        public static string[] attDefsQty = psAcCommon.Methods.attDefsQty;
        public static string[] attDefsOptions = psAcCommon.Methods.attDefsOptions;
        public static string[] attDefsTag1 = psAcCommon.Methods.attDefsTag1;
        public static string[] attDefsTag2 = psAcCommon.Methods.attDefsTag2;
        public static string[] attDefsTag3 = psAcCommon.Methods.attDefsTag3;
        public static string[] attDefsTag4 = psAcCommon.Methods.attDefsTag4;
        public static string[] attDefsTag5 = psAcCommon.Methods.attDefsTag5;
        public static string[] attDefsDescrip = psAcCommon.Methods.attDefsDescrip;
        public static string[] attDefsIText = psAcCommon.Methods.attDefsIText;
        public static string[] attDefsIText2 = psAcCommon.Methods.attDefsIText2;
        public static string[] attDefsIText3 = psAcCommon.Methods.attDefsIText3;
        public static string[] attDefsIText4 = psAcCommon.Methods.attDefsIText4;
        public static string[] attDefsIText5 = psAcCommon.Methods.attDefsIText5;
        public static string[] attDefsIText6 = psAcCommon.Methods.attDefsIText6;
        public static string[] attDefsConn1 = psAcCommon.Methods.attDefsConn1;
        public static string[] attDefsConn2 = psAcCommon.Methods.attDefsConn2;
        public static string[] attDefsConn3 = psAcCommon.Methods.attDefsConn3;
        public static string[] attDefsConn4 = psAcCommon.Methods.attDefsConn4;

        /// <summary>
        /// Symbol file names for a multi-graphic part. ReadXMLFile walks them to request each file
        /// from the downloader. An empty array means the single Symbol2D or Symbol3D is used
        /// instead.
        /// </summary>
        public static string[] mgSymbol2D = new string[0];
        public static string[] mgSymbol3D = new string[0];
        public static string[] mgCoordinates = new string[0];
        /// <summary>
        /// Receives the FileInfo of every 2D file that OpenBlockFinished matches. Each callback
        /// adds one entry.
        /// </summary>
        public static List<FileInfo> fileInfos = new List<FileInfo>();

        public static int counterMgSymbols = 0;

        public static List<PartOptions> option = new List<PartOptions>();
        public static bool done = false;
        /// <summary>
        /// Holds entities exploded from the 2D pieces in CombineMgBlock. Both combine methods clear
        /// it on entry. After placement, each non-constant attribute definition in it becomes an
        /// attribute reference on the placed block.
        /// </summary>
        public static DBObjectCollection col = new DBObjectCollection();
        /// <summary>
        /// Per-piece layout for multi-graphic parts, kept separately for 2D and 3D. The combine
        /// methods import one DXF file and create one reference for each entry.
        /// </summary>
        public static List<BlockData> mgBlocksData = new List<BlockData>();
        public static List<BlockData> mgBlocksData2D = new List<BlockData>();
        public static List<BlockData> mgBlocksData3D = new List<BlockData>();
        /// <summary>
        /// One piece of a multi-graphic part. BlockName is both the DXF file name inside the temp
        /// folder and the block definition name. Angle is in degrees and is converted to radians
        /// when applied. Default3DHt raises the node base point in CombineMgBlock's 3D pass.
        /// </summary>
        public class BlockData
        {
            public string BlockName { get; set; }
            public Point3d InsertionPoint { get; set; }
            public double Angle { get; set; }
            public double Default3DHt { get; set; }
        }
        /// <summary>
        /// Folders the combine methods join with BlockName to find each DXF file. OpenBlockFinished
        /// sets them to the 2D and 3D temp subfolders according to the placement option.
        /// </summary>
        public static string mgBlockPath = "";
        public static string mgBlockPath2D = "";
        public static string mgBlockPath3D = "";

        /// <summary>
        /// The interval and the per-tick increment in doubleClickTimer_Tick must match. If the
        /// interval changes from 100, the value added to milliseconds must change with it, or the
        /// double-click window will be measured wrongly.
        /// </summary>
        public CatalogPaletteControl()
        {
            InitializeComponent();
            doubleClickTimer.Interval = 100;
            doubleClickTimer.Tick += doubleClickTimer_Tick;
        }

        /// <summary>
        /// Runs once when the control loads. It makes sure a fixed subfolder exists under the
        /// common application data folder, attaches this class's handlers to the reader, and then
        /// initializes the reader. Because the handlers are attached before InitializeControl, any
        /// data-changed or XML event raised from that point on is handled. The method ends with the
        /// one-time settings upgrade and first-use steps.
        /// </summary>
        private void CatalogPaletteControl_Load(object sender, EventArgs e)
        {
            string appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string myFolderPath = appdataPath + "\\LanleVel";

            if (!Directory.Exists(myFolderPath))
            {
                Directory.CreateDirectory(myFolderPath);
            }

            catalogReaderControl1.MfcInformationDataChanged +=
            new EventHandler<CatalogReaderControl.MfcInformationDataChangedEventArgs>(MfcInformationDataChanged);
            catalogReaderControl1.XmlFileGenerated += new EventHandler<CatalogReaderControl.XmlGeneratedEventArgs>(XMLFileGenerated);

            catalogReaderControl1.InitializeControl(CatalogReaderControl.CallingApplicationEnum.Configura2002, true);
			string mServerInformation=catalogReaderControl1.GetServerInformation();

            // Upgrade copies user settings from a previous settings store when one exists. The
            // isUpgraded flag is saved as true right after, so the copy happens only once per
            // settings file and does not overwrite values changed later.
            if (!prideRa.Properties.Settings.Default.isUpgraded)
            {
                prideRa.Properties.Settings.Default.Upgrade();
                prideRa.Properties.Settings.Default.isUpgraded = true;
                prideRa.Properties.Settings.Default.Save();
            }

            // The flag is cleared and saved before WriteINI runs. If writing the INI fails, this
            // block still does not run again on the next load.
            if (prideRa.Properties.Settings.Default.isFirstUse)
            {
                prideRa.Properties.Settings.Default.isFirstUse = false;
                prideRa.Properties.Settings.Default.Save();
                prideRa.ConfigurationWriter.WriteINI();
            }
        }

        /// <summary>
        /// Raised from MfcInformationDataChanged with the placement option that was just read,
        /// unless another tool's run flag blocks it. Subscribers start the placement from there.
        /// </summary>
        public static event BeginBlockInsertingEventHandler BeginBlockInserting;

        /// <summary>
        /// Handles a new selection from the reader. It stores the record, refreshes the placement
        /// option, and raises BeginBlockInserting unless another tool is running. It then reads the
        /// XML result and records the part number. The direct cast throws if args is another
        /// EventArgs type, so the null check only guards a null argument.
        /// </summary>
        public static void MfcInformationDataChanged(object sender, EventArgs args)
        {
            CatalogReaderControl.MfcInformationDataChangedEventArgs arg = (CatalogReaderControl.MfcInformationDataChangedEventArgs)args;

            if (arg != null)
            {
                if (arg.mfgInformation != null)
                {
                    mfgInfoReturned = arg.mfgInformation;

                    psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();

                    // The first clause is false only when both conversion flags are set. For
                    // example, convert2DTO3D true and convert3DTO2D false still gives true, so the
                    // event fires as long as every other tool flag is false.
                    if ((!prideRa.Convert2DTo3D.convert2DTO3D || !prideRa.Convert3DTo2D.convert3DTO2D) && !prideRa.replaceBlockForm.runReplaceBlock && !prideRa.zxfPnForm.runZXF && !prideRa.SifToDWG.runSifToDWG && !prideRa.PsReopt.runPsReopt && !prideRa.PsUpgradeDwg.runPsUpgradeDWG && !prideRa.LoadXDataToPS.runEQC && !prideRa.OptionCopy.runOptionCopy && !prideRa.OptionView.runOptionView)
                    {
                        BeginBlockInserting?.Invoke(sender, new BeginBlockInsertingEventArgs(psPlacementOptionsValue));

                    }

                    // In drag-drop mode an error code containing "ERROR" shows the message and
                    // returns before any XML is read. Otherwise the method marks the pending
                    // insertion, reads the XML, rebuilds blockData and records the part number.
                    // The plain branch below reads the XML and records the part number but leaves
                    // blockData unchanged.
                    if (prideRa.DragDropControl.runFromDD)
                    {
                        if (mfgInfoReturned != null)
                        {
                            if (mfgInfoReturned.ErrorInformation.Code.Contains(@"ERROR"))
                            {
                                System.Windows.Forms.MessageBox.Show(mfgInfoReturned.ErrorInformation.Message, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                prideRa.DragDropControl.makeInsertion = true;
                                CatalogPaletteControl.ReadXMLFile();
                                blockData = XMLFileToCrossRef(blockData);
                                SaveToRegFolder();
                                Inserted = true;
                            }
                        }
                    }
                    else
                    {
                        CatalogPaletteControl.ReadXMLFile();
                        SaveToRegFolder();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the reader reports a generated XML file. It repeats the drag-drop success
        /// path: read the XML into the static fields, mark Inserted, rebuild blockData, then add
        /// the part number to the recent list.
        /// </summary>
        private void XMLFileGenerated(object sender, EventArgs args)
        {
            ReadXMLFile();
            Inserted = true;
            blockData = XMLFileToCrossRef(blockData);
            SaveToRegFolder();
        }

        /// <summary>
        /// The incoming array is discarded and a new 18-slot array is returned. Slot order: 0
        /// enterprise, 1 part number, 2 and 3 the 2D and 3D symbols, 4 catalog, 5 options, 6 to 11
        /// iText to iText6, 12 quantity, 13 description. Slots 14 to 17 stay null. Options is the
        /// only field checked for null before ToString.
        /// </summary>
        public static string[] XMLFileToCrossRef(string[] values)
        {
            values = new string[18];
            values[0] = EnterpriseCode.ToString();
            values[1] = PartNumber.ToString();
            values[2] = Symbol2D.ToString();
            values[3] = Symbol3D.ToString();
            values[4] = CatalogCode.ToString();
            if (Options != null) values[5] = Options.ToString();
            else
                values[5] = "";
            values[6] = iText.ToString();
            values[7] = iText2.ToString();
            values[8] = iText3.ToString();
            values[9] = iText4.ToString();
            values[10] = iText5.ToString();
            values[11] = iText6.ToString();
            values[12] = Quantity.ToString();
            values[13] = PartDescription.ToString();

            return values;
        }

        /// <summary>
        /// The first press arms the timer. A later press counts as a double click only while the
        /// tick total is below the system double-click time. Because the total grows in 100 ms
        /// steps, with a 500 ms setting a second press 250 ms after the first sees 200 and is
        /// treated as a double click.
        /// </summary>
        public void catalogReaderControl1_MouseDown(object sender, MouseEventArgs e)
        {
            if (isFirstClick)
            {
                isFirstClick = false;
                Invalidate();
                doubleClickTimer.Start();
            }
            else
            {
                if (milliseconds < SystemInformation.DoubleClickTime)
                {
                    isDoubleClick = true;
                }
            }
        }

        /// <summary>
        /// Each tick adds 100. Once the total reaches the double-click time (five ticks for 500 ms)
        /// the timer stops. If no second press arrived, a copy drag of PartNumber starts from the
        /// reader. The state then resets, so a double click never starts a drag and a single click
        /// starts one after up to one double-click interval.
        /// </summary>
        private void doubleClickTimer_Tick(object sender, EventArgs e)
        {
            milliseconds += 100;
            if (milliseconds >= SystemInformation.DoubleClickTime)
            {
                doubleClickTimer.Stop();

                if (!isDoubleClick)
                {
                    catalogReaderControl1.DoDragDrop(PartNumber, System.Windows.Forms.DragDropEffects.Copy);
                }

                isFirstClick = true;
                isDoubleClick = false;
                milliseconds = 0;
            }
        }

        /// <summary>
        /// When the Windows Forms drag reports Drop, the drag is handed to AutoCAD's own DoDragDrop
        /// with a DragDropTarget. That target's OnDrop then handles the drop in the drawing.
        /// </summary>
        private void catalogReaderControl1_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.Action == DragAction.Drop)
            {
                // The string is only the data object given to AutoCAD's drag; OnDrop ignores it
                // and reads the reader's DraggedItem instead.
                Autodesk.AutoCAD.ApplicationServices.Application.DoDragDrop(this, "No Graphic Available", DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll,
                                    new CatalogPaletteControl.DragDropTarget());
            }
        }

        /// <summary>
        /// Drop target used by AutoCAD's drag. OnDrop acts only when the reader's DraggedItem is
        /// exactly a ManufactureInformation. The GetType comparison rejects subclasses. Any other
        /// item, or null, makes the drop do nothing.
        /// </summary>
        public class DragDropTarget : Autodesk.AutoCAD.Windows.DropTarget
        {
            public override void OnDrop(System.Windows.Forms.DragEventArgs e)
            {
                if (CatalogPaletteControl.catalogReaderControl1.DraggedItem != null)
                {
                    if (CatalogPaletteControl.catalogReaderControl1.DraggedItem.GetType() == typeof(ManufactureInformation))
                    {
                        ManufactureInformation mfg = (ManufactureInformation)CatalogPaletteControl.catalogReaderControl1.DraggedItem;
                        // Two more data-changed handlers are attached to the static reader on each
                        // qualifying drop. They run alongside the one added in
                        // CatalogPaletteControl_Load.
                        CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged +=
                                                                    new EventHandler
                                                                    <CatalogReaderControl.MfcInformationDataChangedEventArgs>
                                                                    (DragDropControl.MfcInformationDataChanged);
                        CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged +=
                                                                    new EventHandler
                                                                    <CatalogReaderControl.MfcInformationDataChangedEventArgs>
                                                                    (PartPlaceForm.MfcInformationDataChanged1);

                        // Only the manufacturer code, catalog code and part name are carried over
                        // from the dragged record. Catalog name, version and description are set
                        // to empty strings and the part ID to zero.
                        ManufactureInformation selectedMfgInfotoPlace = new ManufactureInformation();

                        selectedMfgInfotoPlace.Code = mfg.Code;
                        selectedMfgInfotoPlace.CatalogInfo.Code = mfg.CatalogInfo.Code;
                        selectedMfgInfotoPlace.CatalogInfo.Name = "";
                        selectedMfgInfotoPlace.CatalogInfo.Version = "";
                        selectedMfgInfotoPlace.PartInformation.ID = 0;
                        selectedMfgInfotoPlace.PartInformation.Name = mfg.PartInformation.Name;
                        selectedMfgInfotoPlace.PartInformation.Description = "";

                        // ReadXMLFile and XMLFileToCrossRef run whether or not PriceLine returns a
                        // record, so the static part fields reflect whatever ReadXML parses next.
                        ManufactureInformation mfgInfoRetVaL = CatalogPaletteControl.catalogReaderControl1.PriceLine(selectedMfgInfotoPlace, true, false);
                        CatalogPaletteControl.ReadXMLFile();
                        blockData = CatalogPaletteControl.XMLFileToCrossRef(blockData);
                        if (mfgInfoRetVaL != null)
                        {
                            // Insertion needs both a 2D and a 3D drawing name in the returned
                            // record. The computed block name only gates the call;
                            // Commands.InsertBlock takes no arguments.
                            if (!string.IsNullOrEmpty(mfgInfoRetVaL.PartInformation.Drawing2D) && !string.IsNullOrEmpty(mfgInfoRetVaL.PartInformation.Drawing3D))
                            {
                                string blockName = psAcCommon.psSymbolMethods.make2d3dBlockName(selectedMfgInfotoPlace.Code,
                                                                                mfgInfoRetVaL.CatalogInfo.Code,
                                                                                mfgInfoRetVaL.PartInformation.Drawing2D,
                                                                                mfgInfoRetVaL.PartInformation.Drawing3D);
                                if (blockName != null && blockName != "")
                                {
                                    Commands.InsertBlock();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the placement option, parses the XML through ReadXML, copies the parsed values
        /// into the static fields, then requests the 2D symbols and then the 3D symbols from a new
        /// block downloader. The fourth GetBlock argument is false for 2D requests and true for 3D
        /// requests. Results arrive through OpenBlockFinished and OpenBlockError, which are
        /// attached before any request is made.
        /// </summary>
        public static void ReadXMLFile()
        {
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
            ReadXML.ReadXMLFile();

            ManufactureID = ReadXML.blockInfoXML.ManufacturerId;
            EnterpriseCode = ReadXML.blockInfoXML.ManufacturerCode;
            PartNumber = ReadXML.blockInfoXML.PartName;
            PartDescription = ReadXML.blockInfoXML.PartDescription;
            Symbol2D = ReadXML.blockInfoXML.PartDrawing2D;
            Symbol3D = ReadXML.blockInfoXML.PartDrawing3D;
            CatalogCode = ReadXML.blockInfoXML.CatalogCode;
            Options = ReadXML.blockInfoXML.OptionCode;
            Quantity = ReadXML.blockInfoXML.PartQuantity;
            // Clears the previous round's file info so that only this round's OpenBlockFinished
            // callbacks fill it.
            dxf2dFileInfo = dxf3dFileInfo = null;

            Mitavan.Lib.BlockDownloader blockDownloader = new Mitavan.Lib.BlockDownloader();
            blockDownloader.OpenBlockFinished += new Mitavan.Lib.BlockDownloader.OpenBlockFinishedEventHandler(OpenBlockFinished);
            blockDownloader.OpenBlockError += new Mitavan.Lib.BlockDownloader.OpenBlockErrorEventHandler(OpenBlockError);

            // With a multi-graphic list and no single 2D symbol, each list entry is assigned to
            // Symbol2D in turn and requested. Symbol2D ends up as the last non-null entry. For
            // example, {"A","B"} requests A then B and leaves Symbol2D = "B". Otherwise the single
            // Symbol2D is requested when it is non-empty.
            if (mgSymbol2D.Length > 0 && Symbol2D.Length == 0)
            {
                if (mgSymbol2D[0] != null)
                {
                    // For enterprise code "HON", one extra request with the current Symbol2D is
                    // made before the list is walked.
                    if (EnterpriseCode == "HON")
                    {
                        blockDownloader.GetBlock(ManufactureID, Symbol2D, false, false);
                    }
                    for (int i = 0; i < mgSymbol2D.Length; i++)
                    {
                        Symbol2D = mgSymbol2D[i];
                        if (Symbol2D != "" && Symbol2D != null) blockDownloader.GetBlock(ManufactureID, Symbol2D, false, false);
                    }
                }
            }
            else
            {
                if (Symbol2D != "" && Symbol2D != null)
                {
                    blockDownloader.GetBlock(ManufactureID, Symbol2D, false, false);
                }
            }

            if (ReadXML.blockInfoXML.MultiGraphicInformationMGType != null)
            {
                // The MG type is split on commas and only its first field is tested. "1" enables
                // the extra requests; "2" enables them only when the enterprise code is not "HON".
                // With "2,4" and code "ABC" they run. Each list entry not equal to the current
                // Symbol2D is requested, so after the {"A","B"} example only "A" passes the test.
                if (ReadXML.blockInfoXML.MultiGraphicInformationMGType.Split(',')[0] == "1" || (ReadXML.blockInfoXML.MultiGraphicInformationMGType.Split(',')[0] == "2" && EnterpriseCode != "HON"))    //MG
                {
                    for (int i = 0; i < mgSymbol2D.Length; i++)
                    {
                        string Symbol2DMg = mgSymbol2D[i];
                        if (Symbol2DMg != "" && Symbol2DMg != null && Symbol2D != Symbol2DMg) blockDownloader.GetBlock(ManufactureID, Symbol2DMg, false, false);
                    }
                }
            }

            // Same selection as the 2D block above, applied to mgSymbol3D and Symbol3D, with the
            // fourth GetBlock argument set to true.
            if (mgSymbol3D.Length > 0 && Symbol3D.Length == 0)
            {
                if (mgSymbol3D[0] != null)
                {
                    if (EnterpriseCode == "HON") blockDownloader.GetBlock(ManufactureID, Symbol3D, false, false);
                    for (int i = 0; i < mgSymbol3D.Length; i++)
                    {
                        Symbol3D = mgSymbol3D[i];
                        if (Symbol3D != "" && Symbol3D != null) blockDownloader.GetBlock(ManufactureID, Symbol3D, false, true);
                    }
                }
            }
            else
            {
                if (Symbol3D != "" && Symbol3D != null) blockDownloader.GetBlock(ManufactureID, Symbol3D, false, true);
            }

            if (ReadXML.blockInfoXML.MultiGraphicInformationMGType != null)
            {
                // Same MG-type test as for 2D. List entries that differ from the final Symbol3D
                // are requested as 3D blocks.
                if (ReadXML.blockInfoXML.MultiGraphicInformationMGType.Split(',')[0] == "1" || (ReadXML.blockInfoXML.MultiGraphicInformationMGType.Split(',')[0] == "2" && EnterpriseCode != "HON"))    //MG
                {
                    for (int i = 0; i < mgSymbol3D.Length; i++)
                    {
                        string Symbol3DMg = mgSymbol3D[i];
                        if (Symbol3DMg != "" && Symbol3DMg != null && Symbol3D != Symbol3DMg) blockDownloader.GetBlock(ManufactureID, Symbol3DMg, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Downloader error callback. The code string is converted with Convert.ToInt64, so
        /// non-numeric text throws FormatException and a null string becomes 0. Codes 0 to 5 show
        /// "code - message" in a message box; any other number shows nothing.
        /// </summary>
        public static void OpenBlockError(string error_code, string error_msg)
        {
            switch (Convert.ToInt64(error_code))
            {
                case 0:
                    System.Windows.Forms.MessageBox.Show(error_code + " - " + error_msg);
                    break;
                case 1:
                    System.Windows.Forms.MessageBox.Show(error_code + " - " + error_msg);
                    break;
                case 2:
                    System.Windows.Forms.MessageBox.Show(error_code + " - " + error_msg);
                    break;
                case 3:
                    System.Windows.Forms.MessageBox.Show(error_code + " - " + error_msg);
                    break;
                case 4:
                    System.Windows.Forms.MessageBox.Show(error_code + " - " + error_msg);
                    break;
                case 5:
                    System.Windows.Forms.MessageBox.Show(error_code + " - " + error_msg);
                    break;
            }
        }

        /// <summary>
        /// Downloader success callback. It classifies the returned file by comparing its folder
        /// with the 2D and 3D temp subfolders and then records the path. It also sets the
        /// multi-graphic folders from the placement option before the comparison, so the combine
        /// methods look in the folders the downloader uses.
        /// </summary>
        public static void OpenBlockFinished(System.Collections.ArrayList dxf_files)
        {
            string pathFile = null;
            string folderPath2D = System.IO.Path.GetFullPath(System.IO.Path.GetTempPath() + "LanleVel Temp\\2D");
            string folderPath3D = System.IO.Path.GetFullPath(System.IO.Path.GetTempPath() + "LanleVel Temp\\3D");
            // The file list is joined with newlines. With one file the result is that path, so its
            // directory can equal one of the two full temp folder paths built above.
            string joinedF = string.Join("\n", dxf_files.ToArray(typeof(string)) as string[]);

            // The 2D folder is set for 2D and 2D3D placements, the 3D folder for 3D and 2D3D. A
            // folder stays at its previous value when the option excludes it.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                mgBlockPath2D = folderPath2D;
            }
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                mgBlockPath3D = folderPath3D;
            }

            // An empty list leaves pathFile null, so none of the three folder tests below match
            // and nothing is recorded.
            if (joinedF != "")
                if (joinedF != null)
                    pathFile = System.IO.Path.GetDirectoryName(joinedF);

            // Trace for a 2D file then a 3D file: the first call sets temp to true; the second
            // call sees temp true, skips the "nogra" assignment, records the 3D path and resets
            // temp. If only a 3D file arrives, temp is false, so Symbol2D becomes "nogra" before
            // the 3D path is recorded.
            if (folderPath2D == pathFile)
            {
                dxf2dFileInfo = new System.IO.FileInfo(joinedF);
                fileInfos.Add(dxf2dFileInfo);
                Dxf2DFilePath = joinedF;
                temp = true;
            }
            if (folderPath3D == pathFile && temp == false)
            {
                Symbol2D = "nogra";
            }

            if (folderPath3D == pathFile)
            {
                dxf3dFileInfo = new System.IO.FileInfo(joinedF);
                Dxf3DFilePath = joinedF;
                temp = false;
            }
        }

        /// <summary>
        /// Adds the current part number to a recent-parts list stored under OemPn.regFolder with
        /// the key "lstPartNumber". Nothing happens when Common.valid.str rejects PartNumber. The
        /// existing list is read, the part is appended, and saveLast50 receives both the new part
        /// and the full array.
        /// </summary>
        public static void SaveToRegFolder()
        {
            if (Common.valid.str(PartNumber))
            {
                List<string> myStringItems =
                    Common.Methods.readLast50(prideRa.OemPn.regFolder, "lstPartNumber").ToList();

                myStringItems.Add(PartNumber);

                Common.Methods.saveLast50(prideRa.OemPn.regFolder, "lstPartNumber", PartNumber, myStringItems.ToArray());
            }
        }

        /// <summary>
        /// Builds a multi-graphic part in three stages. Stage one imports every downloaded DXF
        /// piece as a definition and places a temporary reference per piece. Stage two clones those
        /// references into a definition named from the part fields and erases them. Stage three
        /// repeatedly places that definition with the placement and rotation jigs and fills its
        /// attributes. The document lock from the using declaration is held for the whole method.
        /// </summary>
        public static void CombineMgBlock()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using DocumentLock docLock = doc.LockDocument();
            List<string> listAD = new List<string>();
            List<ObjectId> attId = new List<ObjectId>();
            string newBlockName = "";
            string blockLayer = "";
            string blockName = "";
            bool mgVect = false;
            bool mgVect3d = false;
            col.Clear();
            Vector3d[] allNodes = null;

            // Each layer is created only for placements that include its view. The layer names are
            // read afterwards from psAcCommon.Layers.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) psAcCommon.Layers.createPs2dLayer();
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) psAcCommon.Layers.createPs3dLayer();

            Vector3d pointVect;
            string ps2DLayerName = null;
            string ps3DLayerName = null;

            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) ps2DLayerName = psAcCommon.Layers.ps2dLayerName;
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) ps3DLayerName = psAcCommon.Layers.ps3dLayerName;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                    {
                        BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                        foreach (BlockData blockD in mgBlocksData2D)
                        {
                            // BlockName is also the file name in the 2D folder. A missing file is
                            // skipped without a message, and that piece adds nothing to the
                            // combined block.
                            string path = mgBlockPath2D + @"\" + blockD.BlockName;
                            try
                            {
                                if (System.IO.File.Exists(path))
                                {
                                    // Each file is read into its own empty, document-less
                                    // database. db.Insert then adds or replaces a definition named
                                    // after the piece, and disposing newDb releases the side
                                    // database once the copy exists.
                                    using (Database newDb = new Database(false, true))
                                    {
                                        newDb.DxfIn(path, mgBlockPath2D + @"\log.txt");
                                        db.Insert(blockD.BlockName, newDb, true);
                                    }
                                    // Runs the BLOCKICON command for the piece name through
                                    // acedCmd. The "._" prefix asks for the built-in English
                                    // command name even if it has been redefined or localized.
                                    using (var actargs = new ResultBuffer())
                                    {
                                        actargs.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                                        actargs.Add(new TypedValue((int)LispDataType.Text, blockD.BlockName));
                                        nordeTix.Methods.acedCmd(actargs.UnmanagedObject);
                                    }

                                    using (BlockReference br = new BlockReference(blockD.InsertionPoint, bt[blockD.BlockName]))
                                    {
                                        DBObjectCollection objc = new DBObjectCollection();
                                        br.Explode(objc);

                                        // mgVect changes only after a piece is appended, so
                                        // exactly one branch runs per piece. The first piece adds
                                        // all exploded objects to col and records its attribute
                                        // tags. Later pieces add everything except attribute
                                        // definitions whose tag was already seen. If two pieces
                                        // both define PARTNO, only the first one's definition is
                                        // kept.
                                        if (mgVect)
                                        {
                                            foreach (DBObject o in objc)
                                            {
                                                AttributeDefinition ada = o as AttributeDefinition;
                                                if (ada != null && listAD.Contains(ada.Tag))
                                                {

                                                }
                                                else
                                                    col.Add(o);
                                            }
                                        }
                                        if (!mgVect)
                                        {
                                            foreach (DBObject o in objc)
                                            {
                                                AttributeDefinition ad = o as AttributeDefinition;
                                                if (ad != null)
                                                {
                                                    listAD.Add(ad.Tag);
                                                }
                                                col.Add(o);
                                            }
                                        }
                                        // Degrees are converted to radians for AutoCAD: an Angle
                                        // of 90 gives π/2, about 1.5708.
                                        br.Rotation = blockD.Angle * Math.PI / 180;
                                        BlockTableRecord cs = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                                        ObjectId brid = cs.AppendEntity(br);
                                        tr.AddNewlyCreatedDBObject(br, true);
                                        attId.Add(brid);
                                        // Snap nodes come only from the first imported 2D piece,
                                        // measured from its definition origin. That piece's name
                                        // is kept in blockName.
                                        if (!mgVect)
                                        {
                                            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[blockD.BlockName], OpenMode.ForRead);
                                            pointVect = new Vector3d(btr.Origin.X, btr.Origin.Y, btr.Origin.Z);

                                            allNodes = blockTools.Methods.getBlockReferenceNodeVectors(btr,
                                                                                  tr,
                                                                                  pointVect);
                                            mgVect = true;
                                            blockName = blockD.BlockName;
                                        }
                                    }
                                }
                            }

                            catch (Exception ex)
                            {
                                // Returning here disposes the transaction without Commit, so
                                // AutoCAD rolls back every definition and reference added earlier
                                // in this stage.
                                ed.WriteMessage(ex.Message);
                                return;
                            }
                        }
                    }

                    // Same import-and-place steps for 3D pieces, without exploding. For the first
                    // 3D piece the node base point is raised by Default3DHt: origin Z 0 with
                    // height 30 gives a Z of 30. With a 2D3D placement these nodes replace the 2D
                    // ones.
                    if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                    {
                        BlockTable bt3d = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                        foreach (BlockData blockD in mgBlocksData3D)
                        {
                            string path = mgBlockPath3D + @"\" + blockD.BlockName;
                            try
                            {
                                if (System.IO.File.Exists(path))
                                {
                                    using (Database newDb = new Database(false, true))
                                    {
                                        newDb.DxfIn(path, mgBlockPath3D + @"\log.txt");
                                        db.Insert(blockD.BlockName, newDb, true);
                                    }
                                    using (var actargs = new ResultBuffer())
                                    {
                                        actargs.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                                        actargs.Add(new TypedValue((int)LispDataType.Text, blockD.BlockName));
                                        nordeTix.Methods.acedCmd(actargs.UnmanagedObject);
                                    }
                                    using (BlockReference br = new BlockReference(blockD.InsertionPoint, bt3d[blockD.BlockName]))
                                    {
                                        br.Rotation = blockD.Angle * Math.PI / 180;
                                        BlockTableRecord cs = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                                        ObjectId brid = cs.AppendEntity(br);
                                        tr.AddNewlyCreatedDBObject(br, true);
                                        attId.Add(brid);
                                        if (!mgVect3d)
                                        {
                                            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt3d[blockD.BlockName], OpenMode.ForRead);
                                            pointVect = new Vector3d(btr.Origin.X, btr.Origin.Y, btr.Origin.Z + blockD.Default3DHt);

                                            allNodes = blockTools.Methods.getBlockReferenceNodeVectors(btr,
                                                                                  tr,
                                                                                  pointVect);
                                            mgVect3d = true;
                                            blockName = blockD.BlockName;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ed.WriteMessage(ex.Message);
                                return;
                            }
                        }
                    }
                    // One commit covers both the 2D and the 3D loops. An early return above leaves
                    // none of their changes in the drawing.
                    tr.Commit();
                }
            }
            catch (Exception ex)
            {
                // A failure outside the piece loops is only written to the command line, and
                // execution continues into stage two.
                ed.WriteMessage(ex.Message);
            }

            ObjectIdCollection on2d = new ObjectIdCollection();
            ObjectIdCollection on3d = new ObjectIdCollection();
            try
            {
                // Name examples for enterprise "ABC", catalog "CAT", part "P1" and optionsMG "X":
                // 2D gives "ABC_CAT_P1_X", 3D gives "ABC_CAT_P1_X_-3", and 2D3D gives
                // "ABC_CAT_P1_X_2D3D". Any other option value leaves the name empty.
                if (psPlacementOptionsValue == "2D")
                {
                    newBlockName = EnterpriseCode + "_" + CatalogCode
                        + "_" + PartNumber + "_" + optionsMG;
                }
                if (psPlacementOptionsValue == "3D")
                {
                    newBlockName = EnterpriseCode + "_" + CatalogCode
                                        + "_" + PartNumber + "_" + optionsMG + "_-3";
                }
                if (psPlacementOptionsValue == "2D3D")
                {
                    newBlockName = EnterpriseCode + "_" + CatalogCode
                                        + "_" + PartNumber + "_" + optionsMG + "_2D3D";
                }

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                    ObjectId[] objId = attId.ToArray();
                    ObjectId newBlockDefId = ObjectId.Null;

                    BlockTableRecord newBTR = new BlockTableRecord();

					// When a definition with this name already exists, newBlockDefId stays null.
					// The clone below is then skipped, the temporary references are still erased,
					// and stage three places the existing definition.
					if (!bt.Has(newBlockName))
                    {
                        newBTR.Name = newBlockName;
                        bt.Add(newBTR);
                        tr.AddNewlyCreatedDBObject(newBTR, true);
                        newBlockDefId = bt[newBlockName];
                    }

                    //Copy dxf block references into new block def
                    if (objId.Length != 0 && newBlockDefId != ObjectId.Null)
                    {
                        ObjectIdCollection idCol = new ObjectIdCollection(objId);
                        IdMapping mapping = new IdMapping();
                        // Copies the temporary references into the new definition, which is given
                        // as the owner. The piece definitions they point to already exist in db,
                        // so the cloned references point at them.
                        db.DeepCloneObjects(idCol, newBlockDefId, mapping, false);
                    }

                    //Erase dxf block
                    foreach (ObjectId erId in objId)
                    {
                        Entity entity = erId.GetObject(OpenMode.ForWrite, false) as Entity;
                        entity.Erase();
                    }
                    tr.Commit();

                }
            }
            catch (Exception ex)
            {
                ed.WriteMessage(ex.Message);
                return;
            }

            // Each pass places one reference of the combined definition at the origin and lets the
            // user move it. A missing definition writes a message and leaves the method.
            // Cancelling the jig erases that pass's reference, commits, and returns, which is how
            // the loop ends while repeat is true.
            do
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                    if (!bt.Has(newBlockName))
                    {
                        ed.WriteMessage("\nBlock not found.");
                        return;
                    }

                    //Insert block into dwg
                    Point3d pnt = new Point3d(0, 0, 0);
                    BlockReference br = new BlockReference(pnt, bt[newBlockName]);
                    BlockTableRecord cs = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    cs.AppendEntity(br);
                    tr.AddNewlyCreatedDBObject(br, true);
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[newBlockName], OpenMode.ForWrite);

                    // Attribute information for the new reference is collected so the block jig
                    // can move attributes with it. It stays null if the reference has no ObjectId.
                    Dictionary<ObjectId, AttInfo> attInfo = null;

                    //Update attributes of new block defs
                    if (!br.ObjectId.IsNull)
                    {
                        attInfo = Methods.getDictionaryAttributeInformation(tr,
                                                                            btr,
                                                                            br);
                    }

                    // SetSnap is called before the block jig runs and ResetSnap after a completed
                    // placement. The jig gets the node vectors collected during stage one.
                    using (new SysVarCache())
                    {
                        insertPn.SetSnap();
                        BlockJig insertEntity = new BlockJig(tr,
                                                             br,
                                                             attInfo,
                                                             allNodes);
                        // Multi-graphic XData is written to the reference before the jig runs, so
                        // it is present even on the pass that is cancelled and erased.
                        DBObject brXData = tr.GetObject(br.ObjectId, OpenMode.ForRead);
                        xData.SetXDataMultiGraph(brXData);
                        if (insertEntity.Run() != PromptStatus.OK)
                        {
                            insertEntity.Cleanup();
                            br.Erase();
                            tr.Commit();
                            return;
                        }
                        insertEntity.Cleanup();
                        insertPn.ResetSnap();
                    }

                    // Attribute references are built from the collected definitions after
                    // placement, using the reference's final BlockTransform so their positions
                    // follow it. Constant definitions are skipped because their text stays in the
                    // block definition.
                    foreach (DBObject o in col)
                    {
                        if (o is AttributeDefinition)
                        {
                            AttributeDefinition ad = o as AttributeDefinition;

                            if (!ad.Constant)
                            {
                                using (AttributeReference ar = new AttributeReference())
                                {
                                    ar.SetAttributeFromBlock(ad,
                                                            br.BlockTransform);

                                    br.AttributeCollection.AppendAttribute(ar);
                                }
                            }
                        }
                    }

                    // The rotation matrix is applied whether or not the rotate jig runs. It turns
                    // the reference by insertPn.rotationAngle minus the stored starting rotation,
                    // about the current UCS Z axis through the base point. A stored 0.5 rad and an
                    // angle of 2.0 rad give a 1.5 rad turn.
                    if (br != null)
                    {
                        DBObject brObj = tr.GetObject(br.ObjectId, OpenMode.ForRead);
                        Entity ent = brObj as Entity;

                        Point3d basePnt = insertPn.rotationBasePoint;

                        double startingRot = insertPn.GetStoredRotation(brObj);

                        Matrix3d curUCS = ed.CurrentUserCoordinateSystem;

                        if (ent != null)
                        {
                            // ORTHOMODE is set from UserOrtho just before the drag. A confirmed
                            // rotation cleans up the jig, disposes its entity and sets Inserted.
                            if (!insertPn.skipRotating)
                            {
                                Autodesk.AutoCAD.ApplicationServices.
                                Application.SetSystemVariable("ORTHOMODE", UserOrtho);
                                RotateJig rotJig = new RotateJig(ent, basePnt, startingRot, curUCS);
                                PromptResult pr = ed.Drag(rotJig);

                                if (pr.Status == PromptStatus.OK)
                                {
                                    rotJig.Cleanup();
                                    rotJig.GetEntity().Dispose();

                                    Inserted = true;
                                }
                            }

                            Matrix3d rot =
                            Matrix3d.Rotation
                                      (insertPn.rotationAngle - startingRot,
                                      curUCS.CoordinateSystem3d.Zaxis,
                                      basePnt);

                            ent.UpgradeOpen();
                            ent.TransformBy(rot);
                        }
                    }

                    // Fills each attribute whose tag appears in an attDefs array, trying the
                    // arrays in order: part number, enterprise, catalog, quantity, options,
                    // description, then iText to iText6. A field that fails valid.str leaves the
                    // attribute's default text in place.
                    foreach (ObjectId objId in br.AttributeCollection)
                    {
                        var attRef = tr.GetObject(objId, OpenMode.ForWrite) as AttributeReference;

                        if (attRef != null)
                        {
                            if (attDefsPartNum.Contains(attRef.Tag))
                            {
                                if (valid.str(PartNumber))
                                    attRef.TextString = PartNumber;
                            }

                            else if (attDefsEnterpriseCode.Contains(attRef.Tag))
                            {
                                if (valid.str(EnterpriseCode))
                                    attRef.TextString = EnterpriseCode;
                            }

                            else if (attDefsCatalogCode.Contains(attRef.Tag))
                            {
                                if (valid.str(CatalogCode))
                                    attRef.TextString = CatalogCode;
                            }

                            else if (attDefsQty.Contains(attRef.Tag))
                            {
                                if (valid.str(Quantity))
                                    attRef.TextString = Quantity;
                            }

                            else if (attDefsOptions.Contains(attRef.Tag))
                            {
                                if (valid.str(Options))
                                    attRef.TextString = Options;
                            }

                            else if (attDefsDescrip.Contains(attRef.Tag))
                            {
                                if (valid.str(PartDescription))
                                    attRef.TextString = PartDescription;
                            }

                            else if (attDefsIText.Contains(attRef.Tag))
                            {
                                if (valid.str(iText))
                                    attRef.TextString = iText;
                            }

                            else if (attDefsIText2.Contains(attRef.Tag))
                            {
                                if (valid.str(iText2))
                                    attRef.TextString = iText2;
                            }

                            else if (attDefsIText3.Contains(attRef.Tag))
                            {
                                if (valid.str(iText3))
                                    attRef.TextString = iText3;
                            }

                            else if (attDefsIText4.Contains(attRef.Tag))
                            {
                                if (valid.str(iText4))
                                    attRef.TextString = iText4;
                            }

                            else if (attDefsIText5.Contains(attRef.Tag))
                            {
                                if (valid.str(iText5))
                                    attRef.TextString = iText5;
                            }

                            else if (attDefsIText6.Contains(attRef.Tag))
                            {
                                if (valid.str(iText6))
                                    attRef.TextString = iText6;
                            }
                        }
                    }

                    tr.Commit();
                }
            } while (repeat == true);
        }

        /// <summary>
        /// Variant of CombineMgBlock that keeps 2D and 3D apart. The 2D pieces are cloned into a
        /// definition named after the first 2D piece and the 3D pieces into one named after the
        /// first 3D piece. Both then go into a combined definition that also holds copies of the 2D
        /// attribute definitions. Placement, rotation and attribute filling then loop as in
        /// CombineMgBlock. Unlike CombineMgBlock, there is no file-existence check, so a missing
        /// file raises an exception that returns through the catch.
        /// </summary>
        public static void CombineMgBlock2D3D()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using DocumentLock docLock = doc.LockDocument();
            List<string> listAD = new List<string>();
            List<ObjectId> attId = new List<ObjectId>();
            string newBlockName = "";
            string blockName = "";
            string blockName3d = "";
            bool mgVect = false;
            bool mgVect3d = false;
            ObjectId blockNameIdObjId = ObjectId.Null;
            ObjectId blockName3dIdObjId = ObjectId.Null;
            ObjectId[] objec2d = null;
            ObjectId[] objec3d = null;
            col.Clear();
            Vector3d[] allNodes = null;

            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) psAcCommon.Layers.createPs2dLayer();
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) psAcCommon.Layers.createPs3dLayer();

            Vector3d pointVect;
            string ps2DLayerName = null;
            string ps3DLayerName = null;

            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) ps2DLayerName = psAcCommon.Layers.ps2dLayerName;
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) ps3DLayerName = psAcCommon.Layers.ps3dLayerName;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                    {
                        BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                        // Each 2D piece is imported, registered with BLOCKICON and placed as a
                        // temporary reference. Exploded objects are not kept, and only the first
                        // piece supplies the snap nodes and blockName.
                        foreach (BlockData blockD in mgBlocksData2D)
                        {
                            string path = mgBlockPath2D + @"\" + blockD.BlockName;
                            try
                            {
                                using (Database newDb = new Database(false, true))
                                {
                                    newDb.DxfIn(path, mgBlockPath2D + @"\log.txt");
                                    db.Insert(blockD.BlockName, newDb, true);
                                }

                                using (var actargs = new ResultBuffer())
                                {
                                    actargs.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                                    actargs.Add(new TypedValue((int)LispDataType.Text, blockD.BlockName));
                                    nordeTix.Methods.acedCmd(actargs.UnmanagedObject);
                                }

                                using (BlockReference br = new BlockReference(blockD.InsertionPoint, bt[blockD.BlockName]))
                                {
                                    DBObjectCollection objc = new DBObjectCollection();
                                    br.Explode(objc);

                                    br.Rotation = blockD.Angle * Math.PI / 180;
                                    BlockTableRecord cs = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                                    ObjectId brid = cs.AppendEntity(br);
                                    tr.AddNewlyCreatedDBObject(br, true);
                                    attId.Add(brid);
                                    if (!mgVect)
                                    {
                                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[blockD.BlockName], OpenMode.ForRead);
                                        pointVect = new Vector3d(btr.Origin.X, btr.Origin.Y, btr.Origin.Z);

                                        allNodes = blockTools.Methods.getBlockReferenceNodeVectors(btr,
                                                                                      tr,
                                                                                      pointVect);
                                        mgVect = true;
                                        blockName = blockD.BlockName;
                                    }
                                }
                            }

                            catch (Exception ex)
                            {
                                ed.WriteMessage(ex.Message);
                                return;
                            }
                        }

                        // Reopens the block table for write inside the same transaction so a
                        // definition can be added.
                        bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                        BlockTableRecord newBTR2d = new BlockTableRecord();

                        objec2d = attId.ToArray();

                        // db.Insert has already defined a block under the first piece's name, so
                        // when at least one piece was imported the lookup finds that definition.
                        // The 2D references are then cloned into it.
                        if (!bt.Has(blockName))
                        {
                            newBTR2d.Name = blockName;
                            bt.Add(newBTR2d);
                            tr.AddNewlyCreatedDBObject(newBTR2d, true);
                            blockNameIdObjId = bt[blockName];
                        }

                        blockNameIdObjId = bt[blockName];

                        if (objec2d.Length != 0)
                        {
                            ObjectIdCollection idCol = new ObjectIdCollection(objec2d);
                            IdMapping mapping = new IdMapping();

                            db.DeepCloneObjects(idCol, blockNameIdObjId, mapping, false);
                        }
                    }

                    // The 3D pass mirrors the 2D pass. Here the node base point uses the
                    // definition origin without a Default3DHt offset, and the first 3D piece's
                    // name goes to blockName3d.
                    if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                    {
                        BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                        foreach (BlockData blockD in mgBlocksData3D)
                        {
                            string path = mgBlockPath3D + @"\" + blockD.BlockName;
                            try
                            {
                                using (Database newDb = new Database(false, true))
                                {
                                    newDb.DxfIn(path, mgBlockPath3D + @"\log.txt");
                                    db.Insert(blockD.BlockName, newDb, true);
                                }

                                using (var actargs = new ResultBuffer())
                                {
                                    actargs.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                                    actargs.Add(new TypedValue((int)LispDataType.Text, blockD.BlockName));
                                    nordeTix.Methods.acedCmd(actargs.UnmanagedObject);
                                }

                                using (BlockReference br = new BlockReference(blockD.InsertionPoint, bt[blockD.BlockName]))
                                {
                                    br.Rotation = blockD.Angle * Math.PI / 180;
                                    BlockTableRecord cs = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                                    ObjectId brid = cs.AppendEntity(br);
                                    tr.AddNewlyCreatedDBObject(br, true);
                                    attId.Add(brid);
                                    if (!mgVect3d)
                                    {
                                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[blockD.BlockName], OpenMode.ForRead);
                                        pointVect = new Vector3d(btr.Origin.X, btr.Origin.Y, btr.Origin.Z);

                                        allNodes = blockTools.Methods.getBlockReferenceNodeVectors(btr,
                                                                                      tr,
                                                                                      pointVect);
                                        mgVect3d = true;
                                        blockName3d = blockD.BlockName;
                                    }
                                }
                            }

                            catch (Exception ex)
                            {
                                ed.WriteMessage(ex.Message);
                                return;
                            }
                        }

                        bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                        BlockTableRecord newBTR3d = new BlockTableRecord();

                        // attId holds the 2D ids first, then the 3D ids, so skipping the 2D count
                        // leaves only the 3D ones. With 3 2D and 2 3D references, Skip(3) yields
                        // the last 2. When the 2D pass did not run, objec2d is null and nothing is
                        // skipped.
                        objec3d = attId.Skip(objec2d?.Length ?? 0).ToArray();

                        if (!bt.Has(blockName3d))
                        {
                            newBTR3d.Name = blockName3d;
                            bt.Add(newBTR3d);
                            tr.AddNewlyCreatedDBObject(newBTR3d, true);
                            blockName3dIdObjId = bt[blockName3d];
                        }

                        blockName3dIdObjId = bt[blockName3d];

                        if (objec3d.Length != 0)
                        {

                            ObjectIdCollection idCol = new ObjectIdCollection(objec3d);
                            IdMapping mapping = new IdMapping();

                            db.DeepCloneObjects(idCol, blockName3dIdObjId, mapping, false);
                        }
                    }
                    // As in CombineMgBlock, an early return from either piece loop skips this
                    // commit, so the transaction is disposed and its changes are rolled back.
                    tr.Commit();
                }
            }
            catch (Exception ex)
            {
                ed.WriteMessage(ex.Message);
            }

            ObjectIdCollection objs2d = new ObjectIdCollection();
            ObjectIdCollection objsInblockName3dMapping = new ObjectIdCollection();
            try
            {
                if (psPlacementOptionsValue == "2D")
                {
                    newBlockName = EnterpriseCode + "_" + CatalogCode
                        + "_" + PartNumber + "_" + optionsMG;
                }
                if (psPlacementOptionsValue == "3D")
                {
                    newBlockName = EnterpriseCode + "_" + CatalogCode
                                        + "_" + PartNumber + "_" + optionsMG + "_-3";
                }
                // The 2D3D suffix here is "_-2D3D". For "ABC", "CAT", "P1", "X" this gives
                // "ABC_CAT_P1_X_-2D3D".
                if (psPlacementOptionsValue == "2D3D")
                {
                    newBlockName = EnterpriseCode + "_" + CatalogCode
                                        + "_" + PartNumber + "_" + optionsMG + "_-2D3D";
                }

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                    ObjectId[] objId = attId.ToArray();
                    ObjectId newBlockDefId = ObjectId.Null;

                    BlockTableRecord newBTR = new BlockTableRecord();

                    BlockTableRecord cs = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    BlockTableRecord btrBlockName2d = null;
                    BlockReference br2d = null;

                    // For 2D3D placement, a reference to the first-2D-piece definition is made at
                    // the origin and put on the 2D layer if that layer exists. Ids of every
                    // attribute definition inside that definition are collected into objs2d for
                    // copying into the combined block.
                    if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                    {
                        if (bt.Has(blockName))
                        {
                            btrBlockName2d = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                            Point3d pnt = new Point3d(0, 0, 0);
                            br2d = new BlockReference(pnt, btrBlockName2d.ObjectId);

                            if (layerTools.Methods.existLayer(ps2DLayerName))
                                br2d.Layer = ps2DLayerName;

                            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                            {
                                cs.AppendEntity(br2d);
                                tr.AddNewlyCreatedDBObject(br2d, true);
                            }

                            foreach (ObjectId attRefId in btrBlockName2d)
                            {
                                Entity attRef = (Entity)tr.GetObject(attRefId, OpenMode.ForRead);
                                string dxfName = attRef.GetRXClass().DxfName;

                                if (dxfName == @"ATTDEF")
                                {
                                    AttributeDefinition sad = attRef as AttributeDefinition;
                                    if (sad != null)
                                        objs2d.Add(attRefId);
                                }
                            }
                        }
                    }

                    BlockReference br3d = null;
                    BlockTableRecord btrBlockName3d = null;

                    if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                    {
                        // The 3D reference and the attribute copies are made only when the
                        // combined name is not yet defined. The 2D attribute definitions are
                        // deep-cloned into the current space, and the primary ids from the mapping
                        // are the new copies that the combined definition takes over below.
                        if (bt.Has(blockName3d) && !bt.Has(newBlockName))
                        {

                            btrBlockName3d = (BlockTableRecord)tr.GetObject(bt[blockName3d], OpenMode.ForRead);

                            var blockName3bId = MakePnBlockDefNew.getNonErasedTableRecordId(
                                                                       bt.Id,
                                                                       blockName3d);
                            Point3d pnt = new Point3d(0, 0, 0);
                            br3d = new BlockReference(pnt, blockName3bId);

                            if (layerTools.Methods.existLayer(ps3DLayerName))
                                br3d.Layer = ps3DLayerName;

                            IdMapping mapping = new IdMapping();
                            db.DeepCloneObjects(objs2d, db.CurrentSpaceId, mapping, false);

                            foreach (IdPair idp in mapping)
                            {
                                if (idp.IsPrimary)
                                {
                                    Entity objBr = (Entity)tr.GetObject(idp.Value, OpenMode.ForRead);
                                    if (objBr != null)
                                        objsInblockName3dMapping.Add(objBr.ObjectId);
                                }
                            }
                        }
                    }

                    // The combined definition gets its origin at 0,0,0 and the 2D and 3D
                    // references. AssumeOwnershipOf moves the cloned attribute definitions from
                    // the current space into it, so they become attributes of the combined block.
                    if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && !bt.Has(newBlockName))
                    {
                        BlockTableRecord brNew = new BlockTableRecord();
                        brNew.Name = newBlockName;
                        brNew.Origin = new Point3d(0, 0, 0);
                        bt.Add(brNew);
                        tr.AddNewlyCreatedDBObject(brNew, true);

                        if (br2d != null)
                        {
                            brNew.AppendEntity(br2d);
                            tr.AddNewlyCreatedDBObject(br2d, true);
                        }

                        if (br3d != null)
                        {
                            brNew.AppendEntity(br3d);

                            brNew.AssumeOwnershipOf(objsInblockName3dMapping);

                            tr.AddNewlyCreatedDBObject(br3d, true);
                        }

                        newBlockDefId = bt[newBlockName];
                    }

                    // Every temporary piece reference, 2D and 3D, is erased before commit. Only
                    // the definitions remain.
                    foreach (ObjectId objss in objId)
                    {
                        Entity entity = objss.GetObject(OpenMode.ForWrite, false) as Entity;
                        entity.Erase();
                    }
                    tr.Commit();

                }
            }
            catch (Exception ex)
            {
                ed.WriteMessage(ex.Message);
            }

            // Same placement loop as in CombineMgBlock, without the XData step. It ends on a
            // cancelled jig, a missing definition, or repeat being false.
            do
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                    if (!bt.Has(newBlockName))
                    {
                        ed.WriteMessage("\nBlock non found.");
                        return;
                    }

                    //Insert block into dwg
                    Point3d pnt = new Point3d(0, 0, 0);
                    BlockReference br = new BlockReference(pnt, bt[newBlockName]);
                    BlockTableRecord cs = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    cs.AppendEntity(br);
                    tr.AddNewlyCreatedDBObject(br, true);
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[newBlockName], OpenMode.ForWrite);

                    Dictionary<ObjectId, AttInfo> attInfo = null;

                    //Update attributes of new block defs
                    if (!br.ObjectId.IsNull)
                    {
                        attInfo = Methods.getDictionaryAttributeInformation(tr,
                                                                            btr,
                                                                            br);
                    }

                    using (new SysVarCache())
                    {
                        insertPn.SetSnap();
                        BlockJig insertEntity = new BlockJig(tr,
                                                             br,
                                                             attInfo,
                                                             allNodes);
                        if (insertEntity.Run() != PromptStatus.OK)
                        {
                            insertEntity.Cleanup();
                            br.Erase();
                            tr.Commit();
                            return;
                        }
                        insertEntity.Cleanup();
                        insertPn.ResetSnap();
                    }

                    foreach (DBObject o in col)
                    {
                        if (o is AttributeDefinition)
                        {
                            AttributeDefinition ad = o as AttributeDefinition;

                            if (!ad.Constant)
                            {
                                using (AttributeReference ar = new AttributeReference())
                                {
                                    ar.SetAttributeFromBlock(ad,
                                                            br.BlockTransform);

                                    br.AttributeCollection.AppendAttribute(ar);
                                }
                            }
                        }
                    }

                    if (br != null)
                    {
                        DBObject brObj = tr.GetObject(br.ObjectId, OpenMode.ForRead);
                        Entity ent = brObj as Entity;

                        Point3d basePnt = insertPn.rotationBasePoint;

                        double startingRot = insertPn.GetStoredRotation(brObj);

                        Matrix3d curUCS = ed.CurrentUserCoordinateSystem;

                        if (ent != null)
                        {
                            if (!insertPn.skipRotating)
                            {
                                Autodesk.AutoCAD.ApplicationServices.
                                Application.SetSystemVariable("ORTHOMODE", UserOrtho);
                                RotateJig rotJig = new RotateJig(ent, basePnt, startingRot, curUCS);
                                PromptResult pr = ed.Drag(rotJig);

                                if (pr.Status == PromptStatus.OK)
                                {
                                    rotJig.Cleanup();
                                    rotJig.GetEntity().Dispose();

                                    Inserted = true;
                                }
                            }

                            Matrix3d rot =
                            Matrix3d.Rotation
                                      (insertPn.rotationAngle - startingRot,
                                      curUCS.CoordinateSystem3d.Zaxis,
                                      basePnt);

                            ent.UpgradeOpen();
                            ent.TransformBy(rot);
                        }
                    }

                    foreach (ObjectId objId in br.AttributeCollection)
                    {
                        var attRef = tr.GetObject(objId, OpenMode.ForWrite) as AttributeReference;

                        if (attRef != null)
                        {
                            if (attDefsPartNum.Contains(attRef.Tag))
                            {
                                if (valid.str(PartNumber))
                                    attRef.TextString = PartNumber;
                            }

                            else if (attDefsEnterpriseCode.Contains(attRef.Tag))
                            {
                                if (valid.str(EnterpriseCode))
                                    attRef.TextString = EnterpriseCode;
                            }

                            else if (attDefsCatalogCode.Contains(attRef.Tag))
                            {
                                if (valid.str(CatalogCode))
                                    attRef.TextString = CatalogCode;
                            }

                            else if (attDefsQty.Contains(attRef.Tag))
                            {
                                if (valid.str(Quantity))
                                    attRef.TextString = Quantity;
                            }

                            else if (attDefsOptions.Contains(attRef.Tag))
                            {
                                if (valid.str(Options))
                                    attRef.TextString = Options;
                            }

                            else if (attDefsDescrip.Contains(attRef.Tag))
                            {
                                if (valid.str(PartDescription))
                                    attRef.TextString = PartDescription;
                            }

                            else if (attDefsIText.Contains(attRef.Tag))
                            {
                                if (valid.str(iText))
                                    attRef.TextString = iText;
                            }

                            else if (attDefsIText2.Contains(attRef.Tag))
                            {
                                if (valid.str(iText2))
                                    attRef.TextString = iText2;
                            }

                            else if (attDefsIText3.Contains(attRef.Tag))
                            {
                                if (valid.str(iText3))
                                    attRef.TextString = iText3;
                            }

                            else if (attDefsIText4.Contains(attRef.Tag))
                            {
                                if (valid.str(iText4))
                                    attRef.TextString = iText4;
                            }

                            else if (attDefsIText5.Contains(attRef.Tag))
                            {
                                if (valid.str(iText5))
                                    attRef.TextString = iText5;
                            }

                            else if (attDefsIText6.Contains(attRef.Tag))
                            {
                                if (valid.str(iText6))
                                    attRef.TextString = iText6;
                            }
                        }
                    }

                    tr.Commit();
                }
            } while (repeat == true);
        }

        /// <summary>
        /// Places a single-graphic part, once per pass while repeat is true, and returns the
        /// ObjectId of the last reference placed, or ObjectId.Null on cancel or a missing block.
        /// The argument is replaced by the registry value before its first use, so the registry
        /// setting decides the placement.
        /// </summary>
        public static ObjectId InsertBlock(string psPlacementOptionsValue)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            BlockTable bt;
            BlockTableRecord curSpace;
            BlockReference br;

            // The combined name is computed from the symbols before they are filled in or nulled
            // below.
            string bName = psSymbolMethods.make2d3dBlockName(EnterpriseCode, CatalogCode, Symbol2D, Symbol3D);

            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();

            // For 2D3D, a missing symbol is taken from the other one. Symbol2D "S" with Symbol3D
            // "" makes both "S".
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                if (Symbol3D == "") Symbol3D = Symbol2D;
                if (Symbol2D == "") Symbol2D = Symbol3D;
            }

            string t3d = null;

            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                // A 3D name already ending in "-3" is used as is; any other name goes through
                // makeUniqueSymbol3d. "CHAIR-3" is kept, while "CHAIR" ends in "IR" and is
                // converted.
                if (valid.str(Symbol3D))
                {
                    if (Symbol3D.Substring(Symbol3D.Length - 2) != "-3")
                        t3d = psAcCommon.Methods.makeUniqueSymbol3d(Symbol3D);
                    else
                        t3d = Symbol3D;
                }
            }

            // In 2D mode bName becomes Symbol2D unless the combined name lacks "NOGRA" while
            // Symbol2D contains it; then the combined name is kept. A null combined name also
            // falls back to Symbol2D. Symbol3D is cleared for 2D, Symbol2D for 3D.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
            {
                if (bName != null)
                {
                    if (!bName.ToUpper().Contains("NOGRA") && !Symbol2D.ToUpper().Contains("NOGRA"))
                        bName = Symbol2D;
                    else if (bName.ToUpper().Contains("NOGRA"))
                        bName = Symbol2D;
                }
                else
                {
                    bName = Symbol2D;
                }
                Symbol3D = null;
            }
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
            {
                bName = t3d;
                Symbol2D = null;
            }

            // && binds tighter than ||. The 2D layer is thawed for a 2D placement, or for 2D3D in
            // plan view; the 3D layer for a 3D placement, or for 2D3D outside plan view.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && nordeTix.Methods.isPlanView())
                psAcCommon.Layers.thawPs2dLayer();

            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && !nordeTix.Methods.isPlanView())
                psAcCommon.Layers.thawPs3dLayer();

            Vector3d[] allNodes = null;

            // Each pass takes its own document lock and transaction and resets Inserted. When the
            // definition is absent, makePnBlockDefMethod builds it with the table opened for
            // write, and a second lookup ends the method with ObjectId.Null if it still fails.
            do
            {
                using (DocumentLock docLock = doc.LockDocument())
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    Inserted = false;
                    bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                    curSpace = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                    if (!bt.Has(bName))
                    {
                        bt.UpgradeOpen();

                        MakePnBlockDefNew.makePnBlockDefMethod(psPlacementOptionsValue, doc, db, tr, bt,
                            CatalogCode, EnterpriseCode, insertPn.psSyladsSymbols, Symbol2D, Symbol3D, t3d, bName, false);

                        if (!bt.Has(bName))
                        {
                            doc.Editor.WriteMessage("\nBlock not found.");
                            return ObjectId.Null;
                        }
                    }

                    // check2D switches this pass and every later pass to the 2D path, because
                    // psPlacementOptionsValue is a local that persists across the loop.
                    if (MakePnBlockDefNew.check2D)
                    {
                        psPlacementOptionsValue = "2D";
                    }

                    BlockTableRecord btr;

                    // The 2D path places the Symbol2D definition and takes its nodes. Otherwise
                    // the bName definition is placed. Its nodes come from the 2D definition when a
                    // 2D3D placement has that block; if not, a single node at the definition
                    // origin is used.
                    if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                    {
                        btr = (BlockTableRecord)tr.GetObject(bt[Symbol2D], OpenMode.ForRead);

                        Vector3d pointVect = new Vector3d(btr.Origin.X, btr.Origin.Y, btr.Origin.Z);

                        allNodes = blockTools.Methods.getBlockReferenceNodeVectors(btr,
                                                                              tr,
                                                                              pointVect);
                    }
                    else
                    {
                        btr = (BlockTableRecord)tr.GetObject(bt[bName], OpenMode.ForRead);

                        Vector3d pointVect = new Vector3d(btr.Origin.X, btr.Origin.Y, btr.Origin.Z);

                        if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && blockTools.Methods.existBlock(Symbol2D))
                        {
                            BlockTableRecord btr2D = (BlockTableRecord)tr.GetObject(bt[Symbol2D], OpenMode.ForRead);

                            allNodes = blockTools.Methods.getBlockReferenceNodeVectors(btr2D,
                                                                                  tr,
                                                                                  pointVect);
                        }
                        else
                        {
                            allNodes = new Vector3d[1];
                            bool hasMgVect = true;
                            allNodes[0] = pointVect;
                        }
                    }
                    br = new BlockReference(new Point3d(0, 0, 0), btr.ObjectId);

                    //Scaling
                    Extents3d ext =
                    new Extents3d();

                    // GeometricExtents can throw, for example for a definition without geometry.
                    // The catch leaves an empty Extents3d, so the width and height are then
                    // computed from its default corners.
                    try
                    {
                        ext = br.GeometricExtents;
                    }
                    catch
                    {
                    }

                    double blockH = Math.Abs(ext.MinPoint.Y - ext.MaxPoint.Y);
                    double blockW = Math.Abs(ext.MinPoint.X - ext.MaxPoint.X);
                    Point3d point = nordeTix.Methods.getCurrentViewMin(ed);

                    // When both sizes pass valid.dbl, the reference starts just below and left of
                    // the view's minimum corner. A view minimum of (100,50) with a 20 by 10 block
                    // gives (80,40).
                    if (valid.dbl(blockH) && valid.dbl(blockW))
                    {
                        br.Position = new Point3d(point.X - blockW, point.Y - blockH, br.Position.Z);
                    }
                    curSpace.AppendEntity(br);
                    tr.AddNewlyCreatedDBObject(br, true);
                    // The new reference's id is stored in insertPn for its later steps. With
                    // hideBlock set the reference is made invisible. If it cannot be opened as an
                    // Entity, continue leaves the using blocks without commit, so the pass is
                    // rolled back and the loop test decides whether to try again.
                    insertPn.brPnId = br.ObjectId;

                    if (insertPn.hideBlock)
                    {
                        Entity entity = insertPn.brPnId.GetObject(OpenMode.ForWrite, false) as Entity;

                        if (entity == null)
                        {
                            continue;
                        }
                        entity.Visible = false;
                    }

                    Dictionary<ObjectId, AttInfo> attInfo = null;

                    if (!br.ObjectId.IsNull)
                    {
                        attInfo = Methods.getDictionaryAttributeInformation(tr,
                                                                            btr,
                                                                            br);
                    }

                    insertPn.scaleBlockWithAllAttributes(br, attInfo, tr);

                    // Normally the block jig places the reference, and cancelling it resets snap,
                    // erases the reference, commits and returns ObjectId.Null. With skipInserting,
                    // the reference is moved to insertPn.rotationBasePoint and each attribute is
                    // rebuilt from its stored AttInfo through the BlockTransform. Aligned
                    // attributes also get their alignment point, and multiline attributes are
                    // refreshed.
                    if (!insertPn.skipInserting)
                    {
                        using (new SysVarCache())
                        {
                            insertPn.SetSnap();

                            BlockJig insertEntity = new BlockJig(tr,
                                                                 br,
                                                                 attInfo,
                                                                 allNodes);
                            if (insertEntity.Run() != PromptStatus.OK)
                            {
                                insertPn.ResetSnap();
                                insertEntity.Cleanup();
                                br.Erase();
                                tr.Commit();
                                return ObjectId.Null;
                            }
                            insertEntity.Cleanup();
                            insertPn.ResetSnap();
                        }
                    }
                    else
                    {
                        br.Position = insertPn.rotationBasePoint;

                        if (br.AttributeCollection.Count != 0)
                        {
                            foreach (ObjectId attId in br.AttributeCollection)
                            {
                                AttributeReference attRef = (AttributeReference)
                                            tr.GetObject
                                                (attId,
                                                OpenMode.ForRead);

                                if (attRef != null)
                                {
                                    attRef.UpgradeOpen();

                                    AttInfo attSt = attInfo[attRef.ObjectId];
                                    attRef.Position = attSt.Position.TransformBy(br.BlockTransform);

                                    if (attSt.IsAligned)
                                    {
                                        attRef.AlignmentPoint = attSt.Alignment.TransformBy(br.BlockTransform);
                                    }

                                    if (attRef.IsMTextAttribute)
                                        attRef.UpdateMTextAttribute();
                                }
                            }
                        }
                    }

                    if (br != null)
                    {
                        DBObject brObj = tr.GetObject(insertPn.brPnId, OpenMode.ForRead);
                        Entity ent = brObj as Entity;

                        // The rotation base point is also recorded as the multi-graphic insertion
                        // point for later use.
                        insertPn.mgInsertionPoint3d = insertPn.rotationBasePoint;

                        Point3d basePnt = insertPn.rotationBasePoint;

                        double startingRot = insertPn.GetStoredRotation(brObj);

                        Matrix3d curUCS = ed.CurrentUserCoordinateSystem;

                        if (ent != null)
                        {
                            if (!insertPn.skipRotating)
                            {
                                Autodesk.AutoCAD.ApplicationServices.
                                Application.SetSystemVariable("ORTHOMODE", UserOrtho);
                                RotateJig rotJig = new RotateJig(ent, basePnt, startingRot, curUCS);
                                PromptResult pr = ed.Drag(rotJig);

                                if (pr.Status == PromptStatus.OK)
                                {
                                    rotJig.Cleanup();
                                    rotJig.GetEntity().Dispose();

                                    Inserted = true;
                                }
                            }

                            // As in the combine methods, this rotation is applied even when the
                            // rotate jig is skipped, using insertPn.rotationAngle minus the stored
                            // rotation.
                            Matrix3d rot =
                            Matrix3d.Rotation
                                      (insertPn.rotationAngle - startingRot,
                                      curUCS.CoordinateSystem3d.Zaxis,
                                      basePnt);

                            ent.UpgradeOpen();
                            ent.TransformBy(rot);
                        }
                    }
                    // Every placed reference is added to outPN.lstBlockReferences, one entry per
                    // pass.
                    outPN.lstBlockReferences.Add(br);
                    foreach (ObjectId objId in br.AttributeCollection)
                    {
                        var attRef = tr.GetObject(objId, OpenMode.ForWrite) as AttributeReference;

                        if (attRef != null)
                        {
                            if (attDefsPartNum.Contains(attRef.Tag))
                            {
                                if (valid.str(PartNumber))
                                    attRef.TextString = PartNumber;
                            }

                            else if (attDefsEnterpriseCode.Contains(attRef.Tag))
                            {
                                if (valid.str(EnterpriseCode))
                                    attRef.TextString = EnterpriseCode;
                            }

                            else if (attDefsCatalogCode.Contains(attRef.Tag))
                            {
                                if (valid.str(CatalogCode))
                                    attRef.TextString = CatalogCode;
                            }

                            else if (attDefsQty.Contains(attRef.Tag))
                            {
                                if (valid.str(Quantity))
                                    attRef.TextString = Quantity;
                            }

                            else if (attDefsOptions.Contains(attRef.Tag))
                            {
                                if (valid.str(Options))
                                    attRef.TextString = Options;
                            }

                            else if (attDefsDescrip.Contains(attRef.Tag))
                            {
                                if (valid.str(PartDescription))
                                    attRef.TextString = PartDescription;
                            }

                            else if (attDefsIText.Contains(attRef.Tag))
                            {
                                if (valid.str(iText))
                                    attRef.TextString = iText;
                            }

                            else if (attDefsIText2.Contains(attRef.Tag))
                            {
                                if (valid.str(iText2))
                                    attRef.TextString = iText2;
                            }

                            else if (attDefsIText3.Contains(attRef.Tag))
                            {
                                if (valid.str(iText3))
                                    attRef.TextString = iText3;
                            }

                            else if (attDefsIText4.Contains(attRef.Tag))
                            {
                                if (valid.str(iText4))
                                    attRef.TextString = iText4;
                            }

                            else if (attDefsIText5.Contains(attRef.Tag))
                            {
                                if (valid.str(iText5))
                                    attRef.TextString = iText5;
                            }

                            else if (attDefsIText6.Contains(attRef.Tag))
                            {
                                if (valid.str(iText6))
                                    attRef.TextString = iText6;
                            }
                        }
                    }
                    // The graphics flush is queued before commit so the new reference is drawn
                    // before the next pass prompts again.
                    tr.TransactionManager.QueueForGraphicsFlush();
                    tr.Commit();
                }
            } while (repeat == true);
            // Returns the reference from the last pass, reached only when repeat is false after a
            // successful pass.
            return br.Id;
        }

        /// <summary>
        /// Disposes designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It creates a new reader, stores it in the static field, anchors it to
        /// all four sides so it resizes with the palette, and sets its initial properties from code
        /// and resources. It then wires the reader's drag and mouse handlers and this control's
        /// Load handler, suspending layout while the children are added.
        /// </summary>
        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatalogPaletteControl));
            catalogReaderControl1 = new CatalogReaderControl();
            this.SuspendLayout();
            // 
            // catalogReaderControl1
            // 
            catalogReaderControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            catalogReaderControl1.AutoOption = false;
            catalogReaderControl1.CallingApplication = CatalogReaderControl.CallingApplicationEnum.Configura2002;
            catalogReaderControl1.CurrentPart = null;
            catalogReaderControl1.DraggedItem = null;
            catalogReaderControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            catalogReaderControl1.ForceAcceptSelection = false;
            catalogReaderControl1.GenerateXMLOutput = false;
            catalogReaderControl1.Location = new System.Drawing.Point(5, 3);
            catalogReaderControl1.Name = "catalogReaderControl1";
            catalogReaderControl1.OptionGroupsToProcess = ((System.Collections.Generic.LinkedList<string>)(resources.GetObject("catalogReaderControl1.OptionGroupsToProcess")));
            catalogReaderControl1.OptionsProcessed = ((System.Collections.Generic.Stack<ProcessedOption>)(resources.GetObject("catalogReaderControl1.OptionsProcessed")));
            catalogReaderControl1.OriginalOptionGroupList = null;
            catalogReaderControl1.PerformingF2Operation = false;
            catalogReaderControl1.PreviousPart = null;
            catalogReaderControl1.Size = new System.Drawing.Size(344, 652);
            catalogReaderControl1.StandardOptioning = false;
            catalogReaderControl1.TabIndex = 0;
            catalogReaderControl1.TestingCatalogData = null;
            catalogReaderControl1.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.catalogReaderControl1_QueryContinueDrag);
            catalogReaderControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.catalogReaderControl1_MouseDown);
            // 
            // CatalogPaletteControl
            // 
            this.Controls.Add(catalogReaderControl1);
            this.Name = "CatalogPaletteControl";
            this.Size = new System.Drawing.Size(352, 661);
            this.Load += new System.EventHandler(this.CatalogPaletteControl_Load);
            this.ResumeLayout(false);
        }
    }
}
