/*
 * Sets up a 3D part preview on an Eyeshot Design viewport (vp). The constructor prepares the
 * viewport, hooks its work and error events and the toolbar zoom-fit button, then restores display
 * options from saved user settings; at design time it shows a splash logo instead, which OnResize
 * keeps centred. The Layers dropdown is rebuilt from vp.Layers, copies each layer's name, colour
 * and visibility into Globals.graphiclayers, and its items switch layers on and off in the
 * viewport. Helpers apply the saved display mode, switch between 2D and 3D tools, and set hardware
 * acceleration flags.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using devDept.Geometry;
using System.IO;
using devDept.Eyeshot;
using devDept.Eyeshot.Collections;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Eyeshot.Control;
using System.Drawing;
using System.Diagnostics;
using devDept.Graphics;
using System.Reflection;
using System.Collections;
using System.Linq;
using PartPreview.UI;
using Entity = devDept.Eyeshot.Entities.Entity;
using Image = System.Drawing.Image;
using Mitavan.Lib.Images;

namespace PartPreview
{
    public partial class PartPreviewControl
    {
        private ImageCrypto imgCrypto;
        private Assembly myAssembly;
        private Type myType;
        private frmMatMaterials MatMaterials = new frmMatMaterials();
        private Color hightlightColor;
        private List<Tuple<string, string>> ProcessedBlockRefs = new List<Tuple<string, string>>();
        private List<string> lastAppliedMaterials = new List<string>();
        private int entityIndex;
        private Plane xyPlane;
        private Point3D moveFrom;
        /// <summary>
        /// logo, appname and appver are set only by ShowDesignTimeLogo, so OnResize uses a non-null
        /// logo as the sign that the design-time splash is showing.
        /// </summary>
        private PictureBox logo = null;
        private Label appname = null;
        private Label appver = null;
        private string blockname = "";
        private string dxffilepath = "";
        private double myX = "0".ToDouble();
        private double myY = "0".ToDouble();
        private double myZ = "0".ToDouble();
        private double myZR = "0".ToDouble();
        private Queue q = new Queue();
        /// <summary>
        /// When greyscale display is on, holds each layer's original colour as an ARGB int, indexed
        /// like vp.Layers, before the layer is painted gray.
        /// </summary>
        private int[] gs_lyrs = new int[] { };
        /// <summary>
        /// Created on the first double-click that hits an entity, then reused for every later
        /// tooltip.
        /// </summary>
        private ToolTip entityToolTip = null;

        //Constructor
        public PartPreviewControl()
        {
            // Any exception during setup is logged through Globals.logger instead of leaving the
            // constructor, so the control still exists, though the steps after the failure are
            // skipped.
            try
            {
                // Inside the designer the method returns before InitializeComponent, so vp and the
                // menu items stay null and only the splash controls are shown.
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                { ShowDesignTimeLogo(); return; }

                // Runs before any setting is read, so every value applied below comes from the
                // migrated settings.
                UpgradeSettings();

                // InitializeComponent has not run yet, so vp is still null when passed to the
                // logger.
                modCommon.WriteErrorLog(vp, "Part Preview Initializing", modCommon.PMErrorType.Debug, true);

                //Required by the Windows Form Designer
                InitializeComponent();

                //My code starts after InitializeComponents()
                vp.InitializeViewports();
                // Creates the viewport control before its events are wired and its toolbar is
                // searched.
                vp.CreateControl();
                imgCrypto = new ImageCrypto();

                // Only vp_error is shown here; it reports viewport failures to the user in a
                // message box.
                vp.ErrorOccurred += vp_error;
                vp.WorkCompleted += vp_WorkCompleted;
                vp.WorkFailed += vp_WorkFailed;
                vp.WorkCancelled += vp_WorkCancelled;

                // Subscribe to the ToolBarButton click events
                var zoomfitbutton = vp.ActiveViewport.ToolBars.FirstOrDefault().Buttons.OfType<ZoomFitToolBarButton>().FirstOrDefault();
                // Requires a ZoomFit button on the first toolbar; if there is none, the null
                // dereference is caught and logged below and the remaining settings are not
                // applied.
                zoomfitbutton.Click += ZoomFix;

                // init low quality display
                LowQualityToolStripMenuItem.Checked = Properties.Settings.Default.lowquality;
                // The menu check always mirrors the setting, but LowQuality is applied only when
                // the setting is true.
                if (Properties.Settings.Default.lowquality == true)
                {
                    LowQuality();
                }

                //init display mode
                DisplayMode();

                //Set UI Themes
                SetTheme(Color.Empty);

                //init grayscale
                GreyScaleToolStripMenuItem.Checked = Properties.Settings.Default.displaygreyscale;

                //init environment
                EnvironmentToolStripMenuItem.Checked = Properties.Settings.Default.displayenvironment;
                // Environment mapping and planar reflections are set directly on the Rendered
                // display settings, with the menu checks mirroring them.
                vp.Rendered.EnvironmentMapping = Properties.Settings.Default.displayenvironment;

                //init reflections
                ReflectionsToolStripMenuItem.Checked = Properties.Settings.Default.displayreflection;
                vp.Rendered.PlanarReflections = Properties.Settings.Default.displayreflection;

                //init grid
                GridToolStripMenuItem.Checked = Properties.Settings.Default.displaygrid;
                DisplayGrid();

                //init coordinate symbol
                CordToolStripMenuItem.Checked = Properties.Settings.Default.displaycord;
                DisplayCoords();

                //init material library
                UserGenericMaterialsToolStripMenuItem.Checked = Properties.Settings.Default.usegenericmaterials;
            }
            catch (Exception ex)
            {
                // Reached by any failure in the steps above, including the design-time branch.
                Globals.logger.Error(ex, ex.ToString(), true, "Error", null);
            }
        }

        /// <summary>
        /// Stacks logo, name and version vertically and centres them; with a 400x300 client area, a
        /// 100x100 logo and two 20-high labels, the logo lands at (150, 80), the name at top 180
        /// and the version at top 200.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Both operands are always evaluated; appver is not checked because ShowDesignTimeLogo
            // sets all three together.
            if (logo is object & appname is object)
            {
                logo.Left = (ClientSize.Width - logo.Width) / 2;
                logo.Top = (ClientSize.Height - logo.Height - appname.Height - appver.Height) / 2;
                appname.Left = (ClientSize.Width - appname.Width) / 2;
                appname.Top = logo.Top + logo.Height;
                appver.Left = (ClientSize.Width - appver.Width) / 2;
                appver.Top = appname.Top + appname.Height;
            }
        }

        /// <summary>
        /// Runs when the toolbar zoom-fit button is clicked: fits the view, puts the mouse back
        /// into pick selection, then redraws.
        /// </summary>
        private void ZoomFix(object sender, EventArgs e)
        {
            vp.ZoomFit();
            vp.ActionMode = actionType.SelectVisibleByPick;
            vp.Invalidate();
        }

        /// <summary>
        /// Borrows the picture box and labels from a new frmAbout; adding them to this control's
        /// Controls moves them out of that form. Their positions start at zero and are set later by
        /// OnResize.
        /// </summary>
        private void ShowDesignTimeLogo()
        {
            var splash = new frmAbout();
            splash.Label2.Text = "Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            logo = splash.PictureBox1;
            logo.Enabled = false;
            logo.Left = 0;
            logo.Top = 0;
            appname = splash.Label1;
            appname.Enabled = false;
            appname.Left = 0;
            appname.Top = 0;
            appver = splash.Label2;
            appver.Enabled = false;
            appver.Left = 0;
            appver.Top = 0;
            Controls.Add(logo);
            Controls.Add(appname);
            Controls.Add(appver);
        }

        /// <summary>
        /// Loads the Eyeshot assembly from the folder of the running assembly and keeps it in
        /// myAssembly.
        /// </summary>
        private void LoadEyeshot()
        {
            var AssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string EyeShotDir = Path.Combine(AssemblyDirectory, "devDept.Eyeshot.x64.v2025.dll");
            myAssembly = Assembly.LoadFrom(EyeShotDir);
        }

        // Highlight Color
        public void SetTheme(Color ThemeColor)
        {
            // Color.Empty leaves the viewport theme and hightlightColor unchanged, which is what
            // the constructor passes.
            if (ThemeColor == Color.Empty)
            {
            }
            else
            {
                hightlightColor = ThemeColor;
                vp.ButtonStyle.CornerRadius = 4;
                vp.ButtonStyle.HighlightColor = hightlightColor;
                vp.ActiveViewport.ViewCubeIcon.HighlightColor = hightlightColor;
                // Rebuilds the viewport's interface elements so the new corner radius and
                // highlight colours are drawn.
                vp.CompileUserInterfaceElements();
            }
        }

        private void SetDarkMode()
        {
            // The view cube built below takes the current hightlightColor, so it reflects the last
            // colour given to SetTheme, or an empty colour if none was given.
            var vpback = new BackgroundSettings(backgroundStyleType.UniformColor, ColorTranslator.FromHtml("#151515"), ColorTranslator.FromHtml("#151515"), ColorTranslator.FromHtml("#252525"), 0.75, null, colorThemeType.Custom, 0.3);
            vp.ActiveViewport.Background = vpback;
            var viewcube = new ViewCubeIcon(coordinateSystemPositionType.BottomLeft, true, hightlightColor, true, "FRONT", "BACK", "LEFT", "RIGHT", "TOP", "BOTTOM", Color.DimGray, Color.DimGray, Color.DimGray, Color.DimGray, Color.DimGray, Color.DimGray, 'S', 'N', 'W', 'E', true, null, Color.White, Color.Black, 120, true, true, null, null, null, null, null, null, false, new Quaternion(0, 0, 0, 1), true);
            vp.ActiveViewport.ViewCubeIcon = viewcube;
        }

        private void SetLightMode()
        {
            var vpback = new BackgroundSettings(backgroundStyleType.UniformColor, Color.White, Color.White, Color.Silver, 0.75, null, colorThemeType.Custom, 0.3);
            vp.ActiveViewport.Background = vpback;
            var viewcube = new ViewCubeIcon(coordinateSystemPositionType.BottomLeft, true, hightlightColor, true, "FRONT", "BACK", "LEFT", "RIGHT", "TOP", "BOTTOM", Color.FromArgb(240,77,77,77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), Color.FromArgb(240, 77, 77, 77), 'S', 'N', 'W', 'E', true, null, Color.White, Color.Black, 120, true, true, null, null, null, null, null, null, false, new Quaternion(0, 0, 0, 1), true);
            vp.ActiveViewport.ViewCubeIcon = viewcube;
        }

        private void vp_error(object sender, Workspace.ErrorOccurredEventArgs e)
        {
            MessageBox.Show("There was a problem loading the Part Preview. Please make sure your video card drivers are up to date. Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// UpdateRequired marks that settings must be migrated; Upgrade copies the earlier saved
        /// values, and clearing and saving the flag makes the migration run only once.
        /// </summary>
        private void UpgradeSettings()
        {
            if (Properties.Settings.Default.UpdateRequired == true)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateRequired = false;
                Properties.Settings.Default.Save();
                Application.DoEvents();
            }
        }

        #region "Layers Dropdown"

        /// <summary>
        /// Rebuilds the Layers dropdown as "All Layers", a separator, one checked item per layer, a
        /// separator and "Close". Every layer is switched visible so the checked items match the
        /// viewport. Always returns true, because any exception is swallowed and leaves the
        /// dropdown partly built.
        /// </summary>
        private bool UpdateLayerKeyedCollectionView()
        {
            try
            {
                Globals.graphiclayers = new DataTable();
                Globals.graphiclayers.Columns.Add("Name");
                Globals.graphiclayers.Columns.Add("Color");
                Globals.graphiclayers.Columns.Add("Visible");
                if (Properties.Settings.Default.displaygreyscale)
                {
                    // Sized one larger than the layer count; only indexes 0 to Count-1 are filled
                    // by the loop.
                    gs_lyrs = new int[(vp.Layers.Count() + 1)];
                }

                // Finds the Layers item by name among ctxMain's top-level items, so it must stay a
                // direct child of ctxMain.
                ToolStripMenuItem LayerList = (ToolStripMenuItem)ctxMain.Items[LayersToolStripMenuItem.Name];

                //Remove layer tool strip menu items
                LayerList.DropDownItems.Clear();

                ToolStripMenuItem toolStripItem = new ToolStripMenuItem();
                toolStripItem.Text = "All Layers";
                toolStripItem.Name = "AllLayers";
                toolStripItem.Checked = true;
                toolStripItem.Click += OnAllLayersClick;
                LayerList.DropDownItems.Add(toolStripItem);

                ToolStripSeparator seperator = new ToolStripSeparator();
                LayerList.DropDownItems.Add(seperator);

                // Item i, table row i and gs_lyrs[i] all follow the order of vp.Layers.
                for (int i = 0, loopTo = vp.Layers.Count() - 1; i <= loopTo; i++)
                {
                    Layer currLayer = vp.Layers[i];

                    // The visibility stored here is the layer's state before the next line forces
                    // it on.
                    Globals.graphiclayers.Rows.Add(new object[] {
                    currLayer.Name,
                    currLayer.Color.ToArgb(),
                    currLayer.Visible
                });

                    currLayer.Visible = true;

                    ToolStripMenuItem toolStripLyr = new ToolStripMenuItem();
                    toolStripLyr.Checked = true;
                    toolStripLyr.CheckOnClick = true;
                    toolStripLyr.Text = currLayer.Name;
                    toolStripLyr.Name = currLayer.Name;
                    toolStripLyr.TextImageRelation = TextImageRelation.ImageAboveText;
                    // The swatch uses the original colour, because greyscale is applied only after
                    // this line.
                    toolStripLyr.Image = CreateLayerColorImage(currLayer.Color);
                    if (Properties.Settings.Default.displaygreyscale)
                    {
                        // A pure red layer, for example, is stored as -65536 (0xFFFF0000) before
                        // the layer turns gray.
                        gs_lyrs[i] = currLayer.Color.ToArgb();
                        currLayer.Color = System.Drawing.Color.Gray;
                    }
                    
                    // Subscribed after Checked is set true, so building the item does not switch
                    // the layer.
                    toolStripLyr.CheckedChanged += OnLayerCheckChanged;
                    LayerList.DropDownItems.Add(toolStripLyr);
                }

                ToolStripSeparator seperator2 = new ToolStripSeparator();
                LayerList.DropDownItems.Add(seperator2);

                ToolStripMenuItem toolStripItemClose = new ToolStripMenuItem();
                toolStripItemClose.Text = "Close";
                toolStripItemClose.Name = "CloseDD";
                toolStripItemClose.Click += OnCloseDDClick;
                LayerList.DropDownItems.Add(toolStripItemClose);
            }
            catch (Exception)
            { }

            return true;
        }

        /// <summary>
        /// Fills a 16x16 bitmap pixel by pixel with one colour (256 SetPixel calls); the bitmap
        /// goes to the menu item as its image.
        /// </summary>
        private Image CreateLayerColorImage(System.Drawing.Color mycolor)
        {
            var img = new Bitmap(16,16);
            for(int i=0; i <= img.Width-1; i++)
            {
                for(int j=0; j <= img.Height-1; j++)
                    img.SetPixel(i,j, mycolor);
            }
            return img;
        }

        private void OnCloseDDClick(object sender, EventArgs e)
        {
            var clickedItem = (ToolStripMenuItem)sender;
            // The Close item's parent dropdown is owned by the Layers item; closing it is needed
            // because a click on Layers turns AutoClose off.
            ToolStripMenuItem tsi = (ToolStripMenuItem)((clickedItem.GetCurrentParent() as ToolStripDropDown).OwnerItem);
            tsi.DropDown.Close();
        }

        /// <summary>
        /// Turns the layer named by the item's text on when checked and off when unchecked, and
        /// marks All Layers Indeterminate because the layers may now be mixed. An Indeterminate
        /// item returns without a redraw.
        /// </summary>
        private void OnLayerCheckChanged(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                ToolStripItemCollection Dropdown = LayersToolStripMenuItem.DropDownItems;

                // Searches children as well; First throws if the item is missing, and the catch
                // below logs it.
                ToolStripMenuItem AllLayers = (ToolStripMenuItem)Dropdown.Find("AllLayers", true).First();

                if (tsmi.CheckState == CheckState.Checked)
                {
                    AllLayers.CheckState = CheckState.Indeterminate;
                    AllLayers.Invalidate();

                    vp.Layers.TurnOn(tsmi.Text);
                }
                else if (tsmi.CheckState == CheckState.Unchecked)
                {
                    AllLayers.CheckState = CheckState.Indeterminate;
                    AllLayers.Invalidate();

                    vp.Layers.TurnOff(tsmi.Text);
                }
                else
                {
                    return;
                }

                // Invalidate followed by Update repaints the viewport at once instead of waiting
                // for the next paint message.
                vp.Invalidate();
                vp.Update();
            }
            catch (Exception ex)
            {
                Globals.logger.Error(ex, ex.ToString(), true, "Error", null);
            }
        }

        /// <summary>
        /// Shows the picked entity's layer and type as a tooltip, for example "0 (Line)" for a line
        /// on layer 0; a miss (-1) does nothing.
        /// </summary>
        private void vp_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int entitiesIndex = vp.GetEntityUnderMouseCursor(e.Location, true);
            if (entitiesIndex != -1)
            {
                Entity ent = vp.Entities[entitiesIndex];
                string info = string.Format("{0} ({1})", ent.LayerName, ent.GetType().Name);

                if (ent is BlockReference)
                {
                    BlockReference blockRef = (BlockReference)ent;

                    // to select an entity inside a BlockReference with ActionMode.SelectVisibleByPick use the following:
                    vp.SetCurrent(blockRef, true); // use same ent as current ent

                    // With the block reference made current, the pick returns an index into that
                    // block's own entities, which is why it is looked up in vp.Blocks.
                    int subEntitiesIndex = vp.GetEntityUnderMouseCursor(e.Location, true);
                    // Nothing inside the block is under the cursor: the previous current is
                    // restored and no tooltip is shown.
                    if (subEntitiesIndex == -1) { vp.SetParentAsCurrent(true); return; }
                    Entity subEnt = vp.Blocks[blockRef.BlockName].Entities[subEntitiesIndex];

                    vp.SetParentAsCurrent(true); // goes back to previous current

                    info = string.Format("{0} ({1})", subEnt.LayerName, subEnt.GetType().Name);
                }

                var ttip = entityToolTip ?? (entityToolTip = new ToolTip());
                ttip.ShowAlways = true;
                ttip.SetToolTip(vp, info);
            }
        }

        /// <summary>
        /// Cycles All Layers: Unchecked turns every layer on, Checked turns every layer off, and
        /// Indeterminate turns every layer on. Each layer item is then set to the same state.
        /// </summary>
        private void OnAllLayersClick(object sender, EventArgs e)
        {
            ToolStripItemCollection Dropdown = LayersToolStripMenuItem.DropDownItems;

            ToolStripMenuItem AllLayers = (ToolStripMenuItem)Dropdown.Find("AllLayers", true).First();
            CheckState ChkNewState = CheckState.Unchecked;

            if (AllLayers.CheckState == CheckState.Unchecked)
            {
                vp.Layers.TurnAllOn();
                ChkNewState = CheckState.Checked;
                AllLayers.CheckState = CheckState.Checked;
                AllLayers.Invalidate();
            }
            else if (AllLayers.CheckState == CheckState.Checked)
            {
                vp.Layers.TurnAllOff();
                ChkNewState = CheckState.Unchecked;
                AllLayers.CheckState = CheckState.Unchecked;
                AllLayers.Invalidate();
            }
            else
            {
                vp.Layers.TurnAllOn();
                ChkNewState = CheckState.Checked;
                AllLayers.CheckState = CheckState.Checked;
                AllLayers.Invalidate();
            }

            for (int i = 0, loopTo = Dropdown.Count - 1; i <= loopTo; i++)
            {
                // Separators are skipped because casting them to ToolStripMenuItem would fail.
                if ((Dropdown[i] as ToolStripSeparator) is null)
                {
                    ToolStripMenuItem mi = (ToolStripMenuItem)Dropdown[i];
                    // Only the per-layer items are updated, not the Close or All Layers items.
                    if (mi.Name != "CloseDD" & mi.Name != "AllLayers")
                    {
                        // The handler is detached while the state changes so OnLayerCheckChanged
                        // does not switch each layer again or set All Layers back to
                        // Indeterminate.
                        mi.CheckedChanged -= OnLayerCheckChanged;
                        mi.CheckState = ChkNewState;
                        mi.Invalidate();
                        mi.CheckedChanged += OnLayerCheckChanged;
                    }
                }
            }

            vp.Invalidate();
            vp.Update();
        }

        /// <summary>
        /// Turning AutoClose off keeps the layer list open while several layers are toggled; the
        /// Close item closes it.
        /// </summary>
        private void LayersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayersToolStripMenuItem.DropDown.AutoClose = false;
            ctxMain.Close();
        }

        private void LayersToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            // Hovering restores automatic closing before the next click turns it off again.
            LayersToolStripMenuItem.DropDown.AutoClose = true;
        }

        #endregion

        #region "View Settings"

        /// <summary>
        /// Maps the saved display mode 1 to 5 to Hidden, Rendered, Shaded, Wireframe and Flat.
        /// PerformClick raises each item's Click handler, which does the switch; any other value
        /// changes nothing.
        /// </summary>
        public void DisplayMode()
        {
            switch (Properties.Settings.Default.displaymode)
            {
                case 1:
                    {
                        HiddenToolStripMenuItem.PerformClick();
                        break;
                    }
                case 2:
                    {
                        RenderedToolStripMenuItem.PerformClick();
                        break;
                    }
                case 3:
                    {
                        ShadedToolStripMenuItem.PerformClick();
                        break;
                    }
                case 4:
                    {
                        WireframeToolStripMenuItem.PerformClick();
                        break;
                    }
                case 5:
                    {
                        FlatToolStripMenuItem.PerformClick();
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the 3D tools and turns on pick selection; Display2DButtons hides the same tools
        /// and turns selection off.
        /// </summary>
        private void Display3DButtons()
        {
            DisplayModeToolStripMenuItem.Visible = true;
            vp.ActiveViewport.ToolBar.Visible = true;
            vp.ActiveViewport.ViewCubeIcon.Visible = true;
            vp.ActionMode = actionType.SelectVisibleByPick;
        }

        private void Display2DButtons()
        {
            DisplayModeToolStripMenuItem.Visible = false;
            vp.ActiveViewport.ToolBar.Visible = false;
            vp.ActiveViewport.ViewCubeIcon.Visible = false;
            vp.ActionMode = actionType.None;
        }

        /// <summary>
        /// Only the Checked state enables the acceleration and anti-aliasing requests; Unchecked
        /// and Indeterminate both clear them.
        /// </summary>
        private void HardwareACC()
        {
            if (EnableHardwareAccelerationToolStripMenuItem.CheckState == CheckState.Checked)
            {
                EnableHardwareAccelerationToolStripMenuItem.Checked = true;
                vp.ForceHardwareAcceleration = true;
                vp.AskForHardwareAcceleration = true;
                vp.AskForAntiAliasing = true;
            }
            else
            {
                EnableHardwareAccelerationToolStripMenuItem.Checked = false;
                vp.ForceHardwareAcceleration = false;
                vp.AskForHardwareAcceleration = false;
                vp.AskForAntiAliasing = false;
            }
        }

        #endregion
    }
}
