/*
 * A dialog inside AutoCAD where the user assigns a drawing layer, colour and linetype to each of
 * seven kinds of architectural line (wall, door, door jambs, window jambs, window, window glass,
 * window sill), one layerUC row per kind. Each row's settings are read and written through
 * Common.Methods.readLast/saveLast under regFolder, keyed by the row's regSubKey. The constructor
 * loads the layer list and, for a nearly empty drawing, creates default layers and saves settings
 * for them. Each row's Load event then calls setLayerUC, which reconciles the saved colour and
 * linetype with the layer's own, maybe asking the user. Static flags carry "apply to all" answers
 * across rows. OK saves every row and writes its colour and linetype onto its layer; Import and
 * Export move the same values through an INI file.
 */
namespace dordeLin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.Colors;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Windows;
    using Common;
    using layerTools;
    using dordeLin.Properties;

    #region layersSetArchForm

    /// <summary>
    /// The resolution flags and allUCs are static so the static setColor/setLinetype overloads can
    /// read them; because statics outlive a form instance, the constructor resets the flags each
    /// time the dialog opens.
    /// </summary>
    public class LayersSetArchForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Prefix passed to readLast/saveLast; every value under it is named regSubKey plus a
        /// suffix such as LinesLayerName or LinesColorMethod.
        /// </summary>
        public static string regFolder = string.Format(@"Software\{0}\{1}\", psCommon.Methods.companyName, Commands.psSetLayersSoftwareName);

        private static string sAr = Settings.Default.sDoor;
        /// <summary>
        /// Name fragments are read from application settings once, when the type is first used;
        /// they are combined below into registry sub-keys, row labels and default layer names.
        /// </summary>
        private static string sWall = Settings.Default.sWall;
        private static string sDoor = Settings.Default.sDoor;
        private static string sJambs = Settings.Default.sJambs;
        private static string sWindow = Settings.Default.sWindow;
        private static string sLines = Settings.Default.sLines;
        private static string sGlass = Settings.Default.sGlass;
        private static string sSill = Settings.Default.sSill;
        private static string psLayerIO = Settings.Default.psLayerIO;

        /// <summary>
        /// Joined with no separator, so these equal the compound entries of regSubKeys; for
        /// example, sDoor "Door" and sJambs "Jambs" give "DoorJambs".
        /// </summary>
        private static string doorJambs = string.Format("{0}{1}", sDoor, sJambs);
        private static string windowJambs = string.Format("{0}{1}", sWindow, sJambs);
        private static string windowGlass = string.Format("{0}{1}", sWindow, sGlass);
        private static string windowSill = string.Format("{0}{1}", sWindow, sSill);

        /// <summary>
        /// Default layer names are the fragment with "Ar" in front; with sWall "Wall" the default
        /// wall layer is "ArWall".
        /// </summary>
        private static string defaultWallLayer = string.Format("Ar{0}", sWall);
        private static string defaultDoorLayer = string.Format("Ar{0}", sDoor);
        private static string defaultWindowLayer = string.Format("Ar{0}", sWindow);
        private static string defaultWindowGlassLayer = string.Format("Ar{0}", windowGlass);
        private static string defaultWindowSillLayer = string.Format("Ar{0}", windowSill);

        /// <summary>
        /// Order matters: the constructor's switch maps each index to a default layer by position,
        /// and allUCs is built in the same order.
        /// </summary>
        public static string[] regSubKeys = new string[] { sWall, sDoor, string.Format("{0}{1}", sDoor, sJambs), string.Format("{0}{1}", sWindow, sJambs), sWindow, string.Format("{0}{1}", sWindow, sGlass), string.Format("{0}{1}", sWindow, sSill) };
        /// <summary>
        /// Parallel arrays matched by index. There are five defaults for seven rows, because door
        /// jambs reuse the door layer and window jambs the window layer.
        /// </summary>
        private string[] defaultLayers = new string[] { defaultWallLayer, defaultDoorLayer, defaultWindowLayer, defaultWindowGlassLayer, defaultWindowSillLayer };
        private short[] defaultLayerColors = new short[] { 7, 50, 3, 4, 8 };
        private string[] defaultLayerDescriptions = new string[] { "Wall lines", "Door lines", "Window lines", "Window glass lines", "Window sill lines" };

        /// <summary>
        /// Snapshot of the drawing's layers. Rows find their layer by the index of the combo text
        /// in allLayerNames(), so this array must be reloaded whenever layers are added, and it
        /// relies on both calls listing layers in the same order.
        /// </summary>
        private LayerTableRecord[] layers = new LayerTableRecord[0];
        public static layerUC[] allUCs;

        /// <summary>
        /// applyColorResolutionToAll suppresses the colour prompt. applyStandardColorToAll records
        /// whether the last prompt kept the stored colour (OK) rather than the layer's colour.
        /// </summary>
        private static bool applyColorResolutionToAll = false;
        private static bool applyLinetypeResolutionToAll = false;
        private static bool applyStandardColorToAll = false;
        /// <summary>
        /// Layer names whose colour or linetype has already been settled by an earlier row. A later
        /// row on the same layer copies that row's values instead of prompting again.
        /// </summary>
        private string[] layerColorsResolved = new string[0];
        private string[] layerLinetypesResolved = new string[0];
        private string[] layersPlottableResolved = new string[0];

        /// <summary>
        /// Set only by OK, so FormClosed can tell applying apart from cancelling.
        /// </summary>
        private bool apply = false;
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        private System.Windows.Forms.TextBox txtBxVersion;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button txtbtnExport;
        private dordeLin.layerUC wallLinesUC;
        private dordeLin.layerUC doorLinesUC;
        private dordeLin.layerUC doorJambsUC;
        private dordeLin.layerUC windowLinesUC;
        private dordeLin.layerUC windowJambsUC;
        private dordeLin.layerUC windowGlassUC;
        private dordeLin.layerUC windowSillUC;
        private System.Windows.Forms.Button btnCopyToAll;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCreateLayer;

        private System.ComponentModel.IContainer components = null;

        public LayersSetArchForm()
        {
            // Statics survive from the previous time the form was shown, so each opening starts
            // with prompting enabled.
            applyColorResolutionToAll = false;
            applyLinetypeResolutionToAll = false;
            applyStandardColorToAll = false;

            this.layers = getAllLayers(); // Get all layers. We do this out of step. Since the labels need to be set and each uc looks at the layer.Count == 0.

            if (this.layers.Length <= 1) // Set mostly complete defaults when there are no layers, but will still allow the form to work as designated
            {
                applyColorResolutionToAll = true; // Don't ask what to do if there's no layers

                // Pads the colour list so each default layer has a colour; it stays the same with
                // five names and five colours.
                if (defaultLayers.Count() > defaultLayerColors.Count())
                {
                    int i = defaultLayerColors.Count() - 1;
                    while (defaultLayerColors.Count() < defaultLayers.Count())
                    {
                        defaultLayerColors = (short[])Common.Methods.ResizeArray(defaultLayerColors, defaultLayerColors.Length + 1);
                        defaultLayerColors[i] = 7;
                        i++;
                    }
                }

                if (defaultLayers.Count() > defaultLayerDescriptions.Count())
                {
                    int i = defaultLayerDescriptions.Count() - 1;
                    while (defaultLayerDescriptions.Count() < defaultLayerDescriptions.Count())
                    {
                        defaultLayerDescriptions = (string[])Common.Methods.ResizeArray(defaultLayerDescriptions, defaultLayerDescriptions.Length + 1);
                        defaultLayerDescriptions[i] = "";
                        i++;
                    }
                }

                // Creates each default layer with its colour, the Continuous linetype and its
                // description.
                for (int i = 0; i < defaultLayers.Length; i++)
                    layerTools.Methods.createLayer(defaultLayers[i], defaultLayerColors[i], "Continuous", defaultLayerDescriptions[i]);

                // Seeds saved settings for all seven rows from the default layers, so that
                // setLayerUC finds values when the rows load. For example, i = 2 (door jambs)
                // falls through to the door layer.
                for (int i = 0; i < regSubKeys.Length; i++)
                {
                    LayerTableRecord ltr = null;

                    switch (i)
                    {
                        case 0:
                            ltr = layerTools.Methods.getLayer(defaultWallLayer);
                            break;
                        case 1:
                        case 2:
                            ltr = layerTools.Methods.getLayer(defaultDoorLayer);
                            break;
                        case 3:
                        case 4:
                            ltr = layerTools.Methods.getLayer(defaultWindowLayer);
                            break;
                        case 5:
                            ltr = layerTools.Methods.getLayer(defaultWindowGlassLayer);
                            break;
                        case 6:
                            ltr = layerTools.Methods.getLayer(defaultWindowSillLayer);
                            break;
                    }

                    // When the default layer can't be found, nothing is saved for that key and the
                    // row later falls back to its default name.
                    if (ltr != null)
                        saveLayerUC(regSubKeys[i], ltr.Name, ltr.Color.ColorMethod.ToString(), ltr.Color.ColorIndex.ToString(), ltr.Color.ColorValue.R.ToString(), ltr.Color.ColorValue.G.ToString(), ltr.Color.ColorValue.B.ToString(), "Continuous");

                    // Reloads the snapshot so this.layers includes the layers just created before
                    // the Load handlers index into it.
                    this.layers = getAllLayers();
                }
            }

            // Controls are created only after the seeding above; their Load events run later, when
            // the form is shown, and read the saved values.
            InitializeComponent();

            // Same order as regSubKeys, which the Import, Export and constructor loops rely on.
            allUCs = new layerUC[] { wallLinesUC, doorLinesUC, doorJambsUC, windowJambsUC, windowLinesUC, windowGlassUC, windowSillUC };
            for (int i = 0; i < allUCs.Count(); i++) allUCs[i].parentForm = this;

            this.Text = Commands.psSetLayersTitle;
        }

        /// <summary>
        /// Each row gets a label built with a space ("Door Jambs" gives the label "Door Jambs
        /// Lines") and a key built without one ("DoorJambs"), plus the default layer used when
        /// nothing is saved.
        /// </summary>
        private void wallLinesUC_Load(object sender, EventArgs e) { setLayerUC(wallLinesUC, sWall, sWall, defaultWallLayer); }

        private void doorLinesUC_Load(object sender, EventArgs e) { setLayerUC(doorLinesUC, sDoor, sDoor, defaultDoorLayer); }

        private void doorJambsUC_Load(object sender, EventArgs e) { setLayerUC(doorJambsUC, string.Format("{0} {1}", sDoor, sJambs), doorJambs, defaultDoorLayer); }

        private void windowJambsUC_Load(object sender, EventArgs e) { setLayerUC(windowJambsUC, string.Format("{0} {1}", sWindow, sJambs), windowJambs, defaultWindowLayer); }

        private void windowLinesUC_Load(object sender, EventArgs e) { setLayerUC(windowLinesUC, sWindow, sWindow, defaultWindowLayer); }

        private void windowGlassUC_Load(object sender, EventArgs e) { setLayerUC(windowGlassUC, string.Format("{0} {1}", sWindow, sGlass), windowGlass, defaultWindowGlassLayer); }

        private void windowSillUC_Load(object sender, EventArgs e) { setLayerUC(windowSillUC, string.Format("{0} {1}", sWindow, sSill), windowSill, defaultWindowSillLayer); }

        /// <summary>
        /// Opens the layer-creation dialog. After an apply, it refreshes the snapshot and rebuilds
        /// every row's combo list, keeping each row's current selection; a name no longer present
        /// falls back to the first sorted entry.
        /// </summary>
        private void btnCreateLayer_Click(object sender, EventArgs e)
        {
            LayerCreate lc = new LayerCreate();
            Application.ShowModalDialog(this, lc);

            if (lc.apply == true)
            {
                this.layers = getAllLayers(); // After a new layer is created the this.layers must be updated cause they don't update themselves.
                for (int i = 0; i < allUCs.Count(); i++)
                {
                    string lastLayer = allUCs[i].cmbBxLayerName.Text;
                    loadSetLayerNames(allUCs[i].cmbBxLayerName, lastLayer);
                }
            }
        }

        /// <summary>
        /// Opens copyToAllForm as a modal dialog with no owner window.
        /// </summary>
        private void btnCopyToAll_Click(object sender, EventArgs e) { Application.ShowModalDialog(new copyToAllForm()); }

        /// <summary>
        /// Only a file named dordeLinLayers.ini (case-insensitive) is accepted. Each row reads the
        /// INI section named by its regSubKey, with built-in defaults for missing keys. Colour goes
        /// through the prompting overload; linetype does not.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            string importFile = "dordeLinLayers.ini";

            OpenFileDialog ofd = new OpenFileDialog(string.Format("Select {0} import file", importFile), importFile, "ini", "Export Architectural Layers", OpenFileDialog.OpenFileDialogFlags.NoUrls);
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string impFltr = ofd.Filename;
                System.IO.FileInfo fe = new System.IO.FileInfo(impFltr);
                if (fe.Exists)
                {
                    if (fe.Name.ToUpper() == importFile.ToUpper())
                    {
                        IniFile inifile = new IniFile(fe.FullName);
                        foreach (layerUC uc in allUCs)
                        {
                            setLayerName(uc, inifile.GetString(uc.regSubKey, "layerName", defaultWallLayer));
                            // Looked up by position in the unsorted name list, not by the combo's
                            // SelectedIndex, because the combo holds a sorted copy.
                            LayerTableRecord layer = this.layers[Array.IndexOf(allLayerNames(), uc.cmbBxLayerName.Text)];
                            setColor(uc, layer, inifile.GetString(uc.regSubKey, "colorMethod", ColorMethod.ByAci.ToString()), inifile.GetString(uc.regSubKey, "colorIndex", "1"), inifile.GetString(uc.regSubKey, "colorR", "255"), inifile.GetString(uc.regSubKey, "colorG", "0"), inifile.GetString(uc.regSubKey, "colorB", "0"));
                            setLinetype(uc, inifile.GetString(uc.regSubKey, "linetypeName", "Continuous"));
                        }
                    }
                    else System.Windows.Forms.MessageBox.Show(string.Format("The file selected was not {0} so the Import is being canceled.", importFile));
                }
            }
        }

        /// <summary>
        /// Asks for a folder, then replaces any existing psLayerIO file there. It writes one
        /// [regSubKey] section per row, with the same keys btnImport_Click reads back.
        /// </summary>
        private void txtbtnExport_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog(string.Format("Select folder to Export {0} file to", psLayerIO), psLayerIO, "ini", "Export Architectural Layers", OpenFileDialog.OpenFileDialogFlags.AllowFoldersOnly);
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder path is joined to the psLayerIO file name with a backslash.
                string psLayersIO = string.Format("{0}\\{1}", ofd.Filename, psLayerIO);
                System.IO.FileInfo fi = new System.IO.FileInfo(psLayersIO);
                if (fi.Exists) fi.Delete();
                System.IO.StreamWriter sw = new System.IO.StreamWriter(psLayersIO);
                foreach (layerUC uc in allUCs)
                {
                    sw.WriteLine("[{0}]", uc.regSubKey);

                    sw.WriteLine("layerName={0}", uc.cmbBxLayerName.Text);

                    sw.WriteLine("colorMethod={0}", uc.clr.ColorMethod);
                    sw.WriteLine("colorIndex={0}", uc.clr.ColorIndex);
                    sw.WriteLine("colorR={0}", uc.clr.ColorValue.R);
                    sw.WriteLine("colorG={0}", uc.clr.ColorValue.G);
                    sw.WriteLine("colorB={0}", uc.clr.ColorValue.B);

                    sw.WriteLine("linetypeName={0}", uc.ltr.Name);
                }

                sw.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) { Close(); }

        /// <summary>
        /// Saves, then writes, each row in turn. Rows that share a layer (for example door lines
        /// and door jambs on ArDoor) each write it, so the later row's colour and linetype end up
        /// on the layer.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            this.apply = true;

            saveLayerUC(wallLinesUC, sWall);
            updateLayer(wallLinesUC);

            saveLayerUC(doorLinesUC, sDoor);
            updateLayer(doorLinesUC);

            // These inline keys equal the doorJambs, windowJambs, windowGlass and windowSill
            // fields, so they match the keys setLayerUC reads.
            saveLayerUC(doorJambsUC, string.Format("{0}{1}", sDoor, sJambs));
            updateLayer(doorJambsUC);

            saveLayerUC(windowJambsUC, string.Format("{0}{1}", sWindow, sJambs));
            updateLayer(windowJambsUC);

            saveLayerUC(windowLinesUC, sWindow);
            updateLayer(windowLinesUC);

            saveLayerUC(windowGlassUC, string.Format("{0}{1}", sWindow, sGlass));
            updateLayer(windowGlassUC);

            saveLayerUC(windowSillUC, string.Format("{0}{1}", sWindow, sSill));
            updateLayer(windowSillUC);

            Close();
        }

        /// <summary>
        /// When the form closes without OK, the door height and width held by OpeningDraw are reset
        /// to 0.
        /// </summary>
        private void LayersSetArchForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (apply == false)
            {
                Close();
                OpeningDraw.doorHeight = 0;
                OpeningDraw.doorWidth = 0;
            }
        }

        /// <summary>
        /// Order of steps: pick the saved layer name (or the default), select it in the combo, then
        /// settle colour and linetype against that layer. If an earlier row already settled the
        /// same layer, its values are copied, so rows sharing a layer get one prompt at most. The
        /// name is then recorded as settled for later rows.
        /// </summary>
        private void setLayerUC(layerUC uc, string lbl, string regSubKey, string defaultLyrName)
        {
            uc.regSubKey = regSubKey;
            uc.lblContent.Text = string.Format("{0} Lines", lbl);

            string lyrName = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerName", regSubKey));
            // An empty or missing saved name means the row has never been saved, so the row's
            // default layer is used.
            if (lyrName == "" || lyrName == null) lyrName = defaultLyrName; // Default the value for first time use.
            setLayerName(uc, lyrName);
            // The layer is found via the combo text rather than lyrName, because loadSetLayerNames
            // falls back to the first entry when lyrName is absent.
            LayerTableRecord layer = this.layers[Array.IndexOf(allLayerNames(), uc.cmbBxLayerName.Text)];

            // Same for colors.
            if (layerColorsResolved.Contains(lyrName))
            {
                layerUC iuc = findLayerNameUC(allUCs, lyrName);
                if (iuc != null && iuc.clr != null)
                {
                    setColor(uc, layer, iuc.clr.ColorMethod.ToString(), iuc.clr.ColorIndex.ToString(), iuc.clr.ColorValue.R.ToString(), iuc.clr.ColorValue.G.ToString(), iuc.clr.ColorValue.B.ToString());
                }
            }
            else
            {
                string colorMethod = Common.Methods.readLast(regFolder, string.Format("{0}LinesColorMethod", regSubKey));
                string colorIndex = Common.Methods.readLast(regFolder, string.Format("{0}LinesColorIndex", regSubKey));
                string layerColorR = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerColorR", regSubKey));
                string layerColorG = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerColorG", regSubKey));
                string layerColorB = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerColorB", regSubKey));
                setColor(uc, layer, colorMethod, colorIndex, layerColorR, layerColorG, layerColorB);
            }

            if (layerColorsResolved.Contains(lyrName) == false)
            {
                // Grows the list by one and appends; the check above keeps names unique.
                layerColorsResolved = (string[])Common.Methods.ResizeArray(layerColorsResolved, layerColorsResolved.Length + 1); // Then add the layer name that was resolved to be removed after all lines have had a try.
                layerColorsResolved[layerColorsResolved.Length - 1] = lyrName;
            }

            if (layerLinetypesResolved.Contains(lyrName)) // Same again.
            {
                layerUC iuc = findLayerNameUC(allUCs, lyrName);
                if (iuc != null && iuc.ltr != null) setLinetype(uc, layer, iuc.ltr.Name);
            }
            else
            {
                string linetypeName = Common.Methods.readLast(regFolder, string.Format("{0}LinesLinetypeName", regSubKey));
                setLinetype(uc, layer, linetypeName);
            }

            if (layerLinetypesResolved.Contains(lyrName) == false)
            {
                layerLinetypesResolved = (string[])Common.Methods.ResizeArray(layerLinetypesResolved, layerLinetypesResolved.Length + 1);
                layerLinetypesResolved[layerLinetypesResolved.Length - 1] = lyrName;
            }
        }

        private void setLayerName(layerUC uc, string layerName) { loadSetLayerNames(uc.cmbBxLayerName, layerName); }

        /// <summary>
        /// Builds the stored colour only when all five parts exist; otherwise uc.clr keeps its
        /// previous value. When the two colours differ and no "apply to all" is set, the user
        /// chooses: OK keeps the stored colour, anything else takes the layer's colour. Without a
        /// prompt, the stored colour is kept only if the last prompt ended with OK. A null colour
        /// always becomes the layer's colour.
        /// </summary>
        public static void setColor(layerUC uc, LayerTableRecord ltr, string colorMethod, string colorIndex, string colorR, string colorG, string colorB)
        {
            if (colorMethod != null && colorIndex != null && colorR != null && colorG != null && colorB != null)
                uc.clr = nordeTix.Colors.createColor(colorMethod, colorIndex, colorR, colorG, colorB);

            if (uc.clr != null)
            {
                if (ltr.Color != uc.clr && applyColorResolutionToAll == false)
                {
                    chooseLayerColor cLC = new chooseLayerColor(uc.cmbBxLayerName.Text, uc.clr, ltr.Color);
                    System.Windows.Forms.DialogResult result = Application.ShowModalDialog(uc.Parent, cLC);
                    if (result != System.Windows.Forms.DialogResult.OK)
                    {
                        applyStandardColorToAll = false;
                        uc.clr = ltr.Color;
                    }
                    else applyStandardColorToAll = true;
                    applyColorResolutionToAll = cLC.chkBxApplyToAll.Checked;
                }
                else if (applyStandardColorToAll == false) uc.clr = ltr.Color;
            }
            else uc.clr = ltr.Color;

            if (uc.clr != null) nordeTix.aFormControls.setButtonColorText(uc.btnColor, uc.clr);
        }

        /// <summary>
        /// Overload with no layer and no prompt, used by Import's callers through setColor-free
        /// paths; if any part is missing, colour index 1 by ACI is used.
        /// </summary>
        public static void setColor(layerUC uc, string colorMethod, string colorIndex, string colorR, string colorG, string colorB)
        {
            if (colorMethod != null && colorIndex != null && colorR != null && colorG != null && colorB != null)
                uc.clr = nordeTix.Colors.createColor(colorMethod, colorIndex, colorR, colorG, colorB);
            else uc.clr = Color.FromColorIndex(ColorMethod.ByAci, 1);

            if (uc.clr != null) nordeTix.aFormControls.setButtonColorText(uc.btnColor, uc.clr);
        }

        /// <summary>
        /// A given name is looked up with getLinetype(name, true); a null name takes the layer's
        /// linetype. If it differs from the layer's and no "apply to all" is set, the user chooses:
        /// anything but OK takes the layer's linetype. With the flag set, the stored linetype is
        /// kept without asking.
        /// </summary>
        public static void setLinetype(layerUC uc, LayerTableRecord ltr, string linetypeName)
        {
            if (linetypeName != null)
                uc.ltr = nordeTix.Linetypes.getLinetype(linetypeName, true);
            else uc.ltr = nordeTix.Linetypes.getLinetype(ltr.LinetypeObjectId);

            if (uc.ltr != null && ltr != null)
            {
                LinetypeTableRecord lc = nordeTix.Linetypes.getLinetype(ltr.LinetypeObjectId);
                if (lc.Name != uc.ltr.Name && applyLinetypeResolutionToAll == false)
                {
                    chooseLayerLinetype cLC = new chooseLayerLinetype(ltr.Name, uc.ltr, lc);
                    System.Windows.Forms.DialogResult result = Application.ShowModalDialog(uc.Parent, cLC);
                    if (result != System.Windows.Forms.DialogResult.OK) uc.ltr = lc;
                    applyLinetypeResolutionToAll = cLC.chkBxApplyToAll.Checked;
                }
            }

            if (uc.ltr != null) nordeTix.aFormControls.setButtonLinetypeText(uc.btnLinetype, uc.ltr);
        }

        /// <summary>
        /// Overload with no layer and no prompt; a null name falls back to Continuous. Import uses
        /// it.
        /// </summary>
        public static void setLinetype(layerUC uc, string linetypeName)
        {
            if (linetypeName != null) uc.ltr = nordeTix.Linetypes.getLinetype(linetypeName, true);
            else uc.ltr = nordeTix.Linetypes.getLinetype("Continuous");

            if (uc.ltr != null) nordeTix.aFormControls.setButtonLinetypeText(uc.btnLinetype, uc.ltr);
        }

        #region uc settings

        /// <summary>
        /// Requires the row's clr and ltr to be set, as setLayerUC or Import leave them.
        /// </summary>
        private void saveLayerUC(layerUC uc, string regSubKey) { saveLayerUC(regSubKey, uc.cmbBxLayerName.Text, uc.clr.ColorMethod.ToString(), uc.clr.ColorIndex.ToString(), uc.clr.ColorValue.R.ToString(), uc.clr.ColorValue.G.ToString(), uc.clr.ColorValue.B.ToString(), uc.ltr.Name); }

        /// <summary>
        /// Writes seven values per row; the suffixes must match those read in setLayerUC, or the
        /// saved settings are never found.
        /// </summary>
        private void saveLayerUC(string regSubKey, string layerName, string colorMethod, string colorIndex, string colorR, string colorG, string colorB, string linetypeName)
        {
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerName", regSubKey), layerName);

            Common.Methods.saveLast(regFolder, string.Format("{0}LinesColorMethod", regSubKey), colorMethod);
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesColorIndex", regSubKey), colorIndex);
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerColorR", regSubKey), colorR);
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerColorG", regSubKey), colorG);
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerColorB", regSubKey), colorB);

            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLinetypeName", regSubKey), linetypeName);
        }

        #endregion


        /// <summary>
        /// Looks the layer up again by the combo text, then opens it for write in a transaction
        /// under a lock on the active document. Commit happens only when the record opens, so
        /// otherwise nothing is changed. A name not found skips the row silently.
        /// </summary>
        private void updateLayer(layerUC uc)
        {
            LayerTableRecord ltr = null;

            ltr = layerTools.Methods.getLayer(uc.cmbBxLayerName.Text);

            if (ltr != null)
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

                using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
                using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                {
                    LayerTableRecord layer = (LayerTableRecord)acTrans.GetObject(ltr.ObjectId, OpenMode.ForWrite);
                    if (layer != null)
                    {
                        layer.Color = uc.clr;
                        layer.LinetypeObjectId = uc.ltr.ObjectId;

                        acTrans.Commit();
                    }
                }
            }
        }


        /// <summary>
        /// Returns the first row that shows this exact, non-empty layer name and already has both a
        /// colour and a linetype; otherwise it returns null. The parameter hides the static field
        /// of the same name.
        /// </summary>
        private layerUC findLayerNameUC(layerUC[] allUCs, string layerName)
        {
            for (int i = 0; i < allUCs.Length; i++)
            {
                if (allUCs[i] != null && allUCs[i].cmbBxLayerName.Text != "" && allUCs[i].cmbBxLayerName.Text == layerName)
                {
                    if (allUCs[i].clr != null && allUCs[i].ltr != null) return allUCs[i];
                }
            }
            return null;
        }

        private LayerTableRecord[] getAllLayers() { return layerTools.Methods.getAllLayers(null); }

        private string[] allLayerNames() { return layerTools.Methods.allLayerNames(false, null); }

        /// <summary>
        /// Fills the combo with an alphabetised copy of the layer names and selects layerName, or
        /// index 0 when the name is empty, null or absent; setting SelectedIndex also updates the
        /// combo's Text.
        /// </summary>
        private void loadSetLayerNames(System.Windows.Forms.ComboBox cb, string layerName)
        {
            string[] arraySortedLayerNames = allLayerNames();
            Array.Sort(arraySortedLayerNames);  // Alphabetize the array
            int indexNum = 0;
            if (layerName != "" && layerName != null)
                if (arraySortedLayerNames.Contains(layerName))
                    indexNum = Array.IndexOf(arraySortedLayerNames, layerName);
            cb.Items.Clear();
            cb.Items.AddRange(arraySortedLayerNames);
            cb.SelectedIndex = indexNum; // Also set the selected index for textbox.Text to be set to that.
        }

        #region windows form stuff

        /// <summary>
        /// Disposes designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the seven rows are stacked top to bottom, each row's Load event is
        /// wired to its handler, Enter and Escape map to OK and Cancel, and the equal minimum and
        /// maximum sizes keep the window fixed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayersSetArchForm));
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.txtbtnExport = new System.Windows.Forms.Button();
            this.btnCopyToAll = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCreateLayer = new System.Windows.Forms.Button();
            this.windowSillUC = new dordeLin.layerUC();
            this.windowGlassUC = new dordeLin.layerUC();
            this.windowJambsUC = new dordeLin.layerUC();
            this.windowLinesUC = new dordeLin.layerUC();
            this.doorJambsUC = new dordeLin.layerUC();
            this.doorLinesUC = new dordeLin.layerUC();
            this.wallLinesUC = new dordeLin.layerUC();
            this.SuspendLayout();
            //
            // chkbxAllowTooltips
            //
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(4, 239);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 82;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            //
            // txtBxVersion
            //
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(4, 266);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 83;
            this.txtBxVersion.TabStop = false;
            this.txtBxVersion.Text = "Version 2.0";
            //
            // btnImport
            //
            this.btnImport.Location = new System.Drawing.Point(193, 239);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(50, 40);
            this.btnImport.TabIndex = 8;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            //
            // txtbtnExport
            //
            this.txtbtnExport.Location = new System.Drawing.Point(249, 239);
            this.txtbtnExport.Name = "txtbtnExport";
            this.txtbtnExport.Size = new System.Drawing.Size(50, 40);
            this.txtbtnExport.TabIndex = 9;
            this.txtbtnExport.Text = "Export";
            this.txtbtnExport.UseVisualStyleBackColor = true;
            this.txtbtnExport.Click += new System.EventHandler(this.txtbtnExport_Click);
            //
            // btnCopyToAll
            //
            this.btnCopyToAll.BackColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatAppearance.BorderSize = 0;
            this.btnCopyToAll.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyToAll.Location = new System.Drawing.Point(171, 239);
            this.btnCopyToAll.Name = "btnCopyToAll";
            this.btnCopyToAll.Size = new System.Drawing.Size(16, 40);
            this.btnCopyToAll.TabIndex = 129;
            this.btnCopyToAll.TabStop = false;
            this.btnCopyToAll.UseVisualStyleBackColor = false;
            this.btnCopyToAll.Click += new System.EventHandler(this.btnCopyToAll_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::dordeLin.Properties.Resources.RedXMark32;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(305, 239);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnApply
            //
            this.btnApply.Image = global::dordeLin.Properties.Resources.CheckMarkGreen32;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(394, 239);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 11;
            this.btnApply.Text = "OK";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            //
            // btnCreateLayer
            //
            this.btnCreateLayer.Location = new System.Drawing.Point(115, 239);
            this.btnCreateLayer.Name = "btnCreateLayer";
            this.btnCreateLayer.Size = new System.Drawing.Size(50, 40);
            this.btnCreateLayer.TabIndex = 7;
            this.btnCreateLayer.Text = "Create Layer";
            this.btnCreateLayer.UseVisualStyleBackColor = true;
            this.btnCreateLayer.Click += new System.EventHandler(this.btnCreateLayer_Click);
            //
            // windowSillUC
            //
            this.windowSillUC.Location = new System.Drawing.Point(4, 204);
            this.windowSillUC.Name = "windowSillUC";
            this.windowSillUC.Size = new System.Drawing.Size(476, 24);
            this.windowSillUC.TabIndex = 6;
            this.windowSillUC.Load += new System.EventHandler(this.windowSillUC_Load);
            //
            // windowGlassUC
            //
            this.windowGlassUC.Location = new System.Drawing.Point(4, 174);
            this.windowGlassUC.Name = "windowGlassUC";
            this.windowGlassUC.Size = new System.Drawing.Size(476, 24);
            this.windowGlassUC.TabIndex = 5;
            this.windowGlassUC.Load += new System.EventHandler(this.windowGlassUC_Load);
            //
            // windowJambsUC
            //
            this.windowJambsUC.Location = new System.Drawing.Point(4, 114);
            this.windowJambsUC.Name = "windowJambsUC";
            this.windowJambsUC.Size = new System.Drawing.Size(476, 24);
            this.windowJambsUC.TabIndex = 3;
            this.windowJambsUC.Load += new System.EventHandler(this.windowJambsUC_Load);
            //
            // windowLinesUC
            //
            this.windowLinesUC.Location = new System.Drawing.Point(4, 144);
            this.windowLinesUC.Name = "windowLinesUC";
            this.windowLinesUC.Size = new System.Drawing.Size(476, 24);
            this.windowLinesUC.TabIndex = 4;
            this.windowLinesUC.Load += new System.EventHandler(this.windowLinesUC_Load);
            //
            // doorJambsUC
            //
            this.doorJambsUC.Location = new System.Drawing.Point(4, 76);
            this.doorJambsUC.Name = "doorJambsUC";
            this.doorJambsUC.Size = new System.Drawing.Size(476, 24);
            this.doorJambsUC.TabIndex = 2;
            this.doorJambsUC.Load += new System.EventHandler(this.doorJambsUC_Load);
            //
            // doorLinesUC
            //
            this.doorLinesUC.Location = new System.Drawing.Point(4, 46);
            this.doorLinesUC.Name = "doorLinesUC";
            this.doorLinesUC.Size = new System.Drawing.Size(476, 24);
            this.doorLinesUC.TabIndex = 1;
            this.doorLinesUC.Load += new System.EventHandler(this.doorLinesUC_Load);
            //
            // wallLinesUC
            //
            this.wallLinesUC.Location = new System.Drawing.Point(4, 8);
            this.wallLinesUC.Name = "wallLinesUC";
            this.wallLinesUC.Size = new System.Drawing.Size(476, 24);
            this.wallLinesUC.TabIndex = 0;
            this.wallLinesUC.Load += new System.EventHandler(this.wallLinesUC_Load);
            //
            // LayersSetArchForm
            //
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(489, 288);
            this.Controls.Add(this.btnCreateLayer);
            this.Controls.Add(this.windowSillUC);
            this.Controls.Add(this.windowGlassUC);
            this.Controls.Add(this.windowJambsUC);
            this.Controls.Add(this.windowLinesUC);
            this.Controls.Add(this.doorJambsUC);
            this.Controls.Add(this.doorLinesUC);
            this.Controls.Add(this.wallLinesUC);
            this.Controls.Add(this.txtbtnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.btnCopyToAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(505, 324);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(505, 324);
            this.Name = "LayersSetArchForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Set Architectural Layers";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LayersSetArchForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
    #endregion
}
