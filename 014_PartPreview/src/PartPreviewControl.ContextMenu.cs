/*
 * Handles the context menu of the part preview control. Material methods apply material files or
 * PartPreviewMaterial objects to layers inside each block reference of vp. Display, quality, grid
 * and environment toggles change vp's rendering and write the choice to application settings.
 * Exports go to a writer chosen by filter index and started with vp.StartWork. Some state carries
 * over between calls: Globals.mousepos is captured when the menu opens and used later by the
 * rotate and remove handlers, gs_lyrs keeps layer colors between greyscale on and off, and
 * lastAppliedMaterials collects a text log of applied materials.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;

namespace PartPreview
{
    public partial class PartPreviewControl : UserControl, IDisposable
    {
        #region "    ===== METHODS ======    "
        /// <summary>
        /// APPLY MATERIAL TO ENTIRE LAYER
        /// </summary>
        void ApplyMaterialToLayer(string _material, string _layer)
        {
            // Only Mesh entities of the current block whose LayerName equals the given name
            // exactly are collected, and other entity types on that layer are ignored. The block
            // that is current is set by the caller, as ApplyMaterialToLayers does with each block
            // reference.
            var entities = vp.CurrentBlock.Entities.Where(o => _layer == o.LayerName).OfType<Mesh>().ToArray();
            // If nothing matches, the method returns early, so ApplyMaterialToMesh is never given
            // an empty array.
            if (entities.Count() == 0)
                return;
            ApplyMaterialToMesh(_material, entities, _layer);
        }

        /// <summary>
        /// Uses the same lookup as the string overload, but takes the layer name from the material
        /// object and passes the whole object on.
        /// </summary>
        private void ApplyMaterialToLayer(PartPreviewMaterial mat)
        {
            var entities = vp.CurrentBlock.Entities.Where(o => mat.LayerName == o.LayerName).OfType<Mesh>().ToArray();
            if (entities.Count() == 0)
                return;
            ApplyMaterialToMesh(mat, entities);
        }
        /// <summary>
        /// APPLY MATERIALS FROM AN ARRAY TO AN ARRAY OF LAYERS
        /// </summary>
        void ApplyMaterialToLayers(string[] _materials, string[] _layers)
        {
            // Each call appends a header line, then a banner and one "layer = file" line for every
            // pair in each block, then a closing rule.
            lastAppliedMaterials.Add("ApplyMaterialToLayers");
            // LOOK FOR A MATCH FOR THE SPECIFIED LAYERS AND APPLY A MATERIAL
            foreach (BlockReference blockRef in vp.Entities.Where(o => o is BlockReference))
            {
                lastAppliedMaterials.Add("=====================================");
                lastAppliedMaterials.Add("Block Name: " + blockRef.BlockName);
                lastAppliedMaterials.Add("=====================================");
                // i walks _materials in step with _layers, so _materials needs at least as many
                // entries as _layers. For example, layers {"A","B"} with materials
                // {"x.mat","y.mat"} pairs A with x.mat and B with y.mat.
                int i = 0;
                // Making the block reference current points vp.CurrentBlock at that block's
                // entities, which is where ApplyMaterialToLayer searches.
                vp.SetCurrent(blockRef, true);
                //=== LOOK FOR A MATERIAL PATH AND A MATCHING LAYER ===
                foreach (string _layer in _layers)
                {
                    // Path.GetFileName keeps only the file part of the material path for the log
                    // line.
                    lastAppliedMaterials.Add(_layer + " = " + Path.GetFileName(_materials[i]));
                    ApplyMaterialToLayer(_materials[i], _layer);
                    i++;
                }

                // Returns to the parent level so the next block reference is reached from the top
                // again.
                vp.SetParentAsCurrent(true);

            }

            lastAppliedMaterials.Add("=====================================");

        }

        /// <summary>
        /// APPLY MATERIALS FROM A OBJECTS TO ALL SPECIFIED LAYERS
        /// </summary>
        void ApplyMaterialToLayers(List<PartPreviewMaterial> materials)
        {
            lastAppliedMaterials.Add("ApplyMaterialToLayers");
            // LOOK FOR A MATCH FOR THE SPECIFIED LAYERS AND APPLY A MATERIAL
            foreach (BlockReference blockRef in vp.Entities.Where(o => o is BlockReference))
            {
                lastAppliedMaterials.Add("=====================================");
                lastAppliedMaterials.Add("Block Name: " + blockRef.BlockName);
                lastAppliedMaterials.Add("=====================================");
                int i = 0;
                // As in the string overload, the block is made current first, so each material's
                // layer is looked up inside this block.
                vp.SetCurrent(blockRef, true);               
                //=== LOOK FOR A MATERIAL PATH AND A MATCHING LAYER ===
                foreach (PartPreviewMaterial mat in materials)
                {
                    // Logs the layer name together with the material's FileName before applying
                    // it.
                    lastAppliedMaterials.Add(mat.LayerName + " = " + mat.FileName);
                    ApplyMaterialToLayer(mat);
                    i++;
                }
                // Returns to the parent before the next block reference is processed.
                vp.SetParentAsCurrent(true);
            }

            lastAppliedMaterials.Add("=====================================");

        }

        /// <summary>
        /// CONVERT MESH TO SMOOTH SHADING
        /// </summary>
        Mesh ConvertToSmooth(Mesh original)
        {
            // Creates a RichSmooth mesh with the original's vertex and triangle counts, then fills
            // every triangle slot in the loop below.
            Mesh newMesh = new Mesh(original.Vertices.Length, original.Triangles.Length, Mesh.natureType.RichSmooth);
            newMesh.Vertices = original.Vertices;

            for (int i = 0; i < original.Triangles.Length; i++)
            {
                var t = original.Triangles[i];
                // Each triangle is rebuilt from its three vertex indices only.
                newMesh.Triangles[i] = new RichSmoothTriangle(t.V1, t.V2, t.V3);
            }
            // Color, color method, layer and edge style are carried over so the new mesh is drawn
            // and grouped like the original. Other properties keep the new mesh's defaults.
            newMesh.Color = original.Color;
            newMesh.ColorMethod = original.ColorMethod;
            newMesh.LayerName = original.LayerName;
            newMesh.EdgeStyle = original.EdgeStyle;
            return newMesh;
        }

        #endregion
        #region "    ===== SAVE IMAGE DIALOG =====    "
        private void SaveImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsIMG(vp);
        }

        #endregion
        #region "    ===== CONTEXT MENU OPENING =====    "
        // ******* GET POSITION OF CONTROL ********    
        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The cursor position is stored in client coordinates when the menu opens. The rotate
            // and remove handlers pick the entity with this stored point rather than the point at
            // click time, so they act on the entity that was under the cursor when the menu
            // appeared.
            Globals.mousepos = base.PointToClient(Control.MousePosition);

            //=== Disable all items
            ToolStripMenuItem1.Enabled = false;
            // Every item starts disabled and is then enabled in stages based on the model and the
            // picked entity.
            SetMaterialFromFileToolStripMenuItem.Enabled = false;
            RotateMaterialToolStripMenuItem.Enabled = false;
            ToolStripMenuItem2.Enabled = false;
            RotateBlockToolStripMenuItem.Enabled = false;
            RemoveBlockToolStripMenuItem.Enabled = false;
            ReloadToolStripMenuItem.Enabled = false;
            SaveAsToolStripMenuItem.Enabled = false;
            SaveImageToolStripMenuItem.Enabled = false;
            SymbolChangeRequestToolStripMenuItem.Enabled = false;
            // The debug check is refreshed from the saved setting each time the menu opens.
            DebugToolStripMenuItem.Checked = PartPreview.Properties.Settings.Default.isDebug;
            LayersToolStripMenuItem.Enabled = false;
            // A non-null Tag is the record that the reload handler casts to MyModel, so reload and
            // symbol change request are offered only then.
            if (vp.Tag != null)
            {
                SymbolChangeRequestToolStripMenuItem.Enabled = true;
                ReloadToolStripMenuItem.Enabled = true;
            }

            // If any entities are present, saving, image export and layer options become
            // available.
            if (vp.Entities.Count() != 0)
                {
                    SaveAsToolStripMenuItem.Enabled = true;
                    SaveImageToolStripMenuItem.Enabled = true;
                    LayersToolStripMenuItem.Enabled = true;
                    // A pick result of -1 means nothing is under the stored point, and the
                    // entity-specific items stay disabled.
                    var currententity = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);
                    if (currententity != -1)
                    {
                        var ent = vp.Entities[currententity];
                        ToolStripMenuItem1.Enabled = true;
                        SetMaterialFromFileToolStripMenuItem.Enabled = true;
                        RotateBlockToolStripMenuItem.Enabled = true;
                        RemoveBlockToolStripMenuItem.Enabled = true;
                        ToolStripMenuItem2.Enabled = true;
                        // *** ENABLE THE ROTATE MATERIAL BUTTON
                        if (ent.MaterialName != "")
                        {
                            // Rotate material is enabled only when the picked entity has a
                            // non-empty material name.
                            RotateMaterialToolStripMenuItem.Enabled = true;
                        }
                    }
                }
        }

        #endregion
        #region "    =====    DISPLAY    ====="

        /// <summary>
        /// Acts like a radio group: it unchecks all five view items, checks the chosen one,
        /// re-enables reflections, applies the display mode and saves the integer code. The codes
        /// are hidden 1, rendered 2, shaded 3, wireframe 4 and flat 5, and anything that reads
        /// displaymode back must use the same mapping.
        /// </summary>
        private void SetDisplayMode(ToolStripMenuItem menuitem, displayType mytype, int myint)
        {
            ToolStripMenuItem[] allviews = new ToolStripMenuItem[]{ShadedToolStripMenuItem, RenderedToolStripMenuItem, HiddenToolStripMenuItem, WireframeToolStripMenuItem, FlatToolStripMenuItem};
            
            foreach (ToolStripMenuItem x in allviews)
                x.Checked = false;
            menuitem.Checked = true;
            ReflectionsToolStripMenuItem.Enabled = true;
            
            // Only the active viewport's display mode changes.
            vp.ActiveViewport.DisplayMode = mytype;
            
            PartPreview.Properties.Settings.Default.displaymode = myint;
            PartPreview.Properties.Settings.Default.Save();
            vp.Invalidate();
        }
        private void RenderedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            SetDisplayMode((ToolStripMenuItem)sender, displayType.Rendered, 2);
        }

        private void ShadedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            SetDisplayMode((ToolStripMenuItem)sender, displayType.Shaded, 3);
        }

        private void WireframeToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            SetDisplayMode((ToolStripMenuItem)sender, displayType.Wireframe, 4);
        }

        private void HiddenToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            SetDisplayMode((ToolStripMenuItem)sender, displayType.HiddenLines, 1);
        }

        private void FlatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDisplayMode((ToolStripMenuItem)sender, displayType.Flat, 5);
        }

        private void ReflectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both settings follow one check state: planar reflections for Rendered mode and
            // planar shadows for Shaded mode are turned on or off together.
            if (ReflectionsToolStripMenuItem.CheckState == CheckState.Checked)
            {
                ReflectionsToolStripMenuItem.Checked = true;
                vp.Rendered.PlanarReflections = true;
                vp.Shaded.ShadowMode = shadowType.Planar;
            }
            else
            {
                ReflectionsToolStripMenuItem.Checked = false;
                vp.Rendered.PlanarReflections = false;
                vp.Shaded.ShadowMode = shadowType.None;
            }
            // The saved value is read from the item after the branch, so it matches what was
            // applied.
            PartPreview.Properties.Settings.Default.displayreflection = ReflectionsToolStripMenuItem.Checked;
            PartPreview.Properties.Settings.Default.Save();
            vp.Invalidate();
        }

        private void GreyScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //== If Hidden Lines mode is on, then don't allow grey scale to be turned on.
            if (vp.ActiveViewport.DisplayMode == displayType.HiddenLines && GreyScaleToolStripMenuItem.CheckState == CheckState.Checked)
            {
                // In hidden-lines mode the check is forced back off, and the method returns before
                // any colors are saved or settings written.
                GreyScaleToolStripMenuItem.CheckState = CheckState.Unchecked;
                return;
            }

            if(GreyScaleToolStripMenuItem.CheckState == CheckState.Checked)
            {
                GreyScaleToolStripMenuItem.Checked = true;
                // gs_lyrs stores each layer's ARGB color by layer index so unchecking can restore
                // it. The array is one slot longer than the layer count; for 3 layers it has
                // length 4 and only slots 0 to 2 are filled.
                gs_lyrs = new int[vp.Layers.Count() + 1];
                for (int i = 0, loopTo = vp.Layers.Count() - 1; i <= loopTo; i++)
                {
                    var l = vp.Layers[i];
                    gs_lyrs[i] = l.Color.ToArgb();
                    // Every layer is drawn gray until greyscale is turned off.
                    l.Color = Color.Gray;
                }
            }
            else
            {
                GreyScaleToolStripMenuItem.Checked = false;
                // Restores colors by index, which relies on gs_lyrs having been filled by an
                // earlier check with the same layers in the same order.
                for (int i = 0, loopTo1 = vp.Layers.Count() - 1; i <= loopTo1; i++)
                {
                    var l = vp.Layers[i];
                    l.Color = Color.FromArgb(gs_lyrs[i]);
                }
            }
            // Persists the final check state, whichever branch ran.
            PartPreview.Properties.Settings.Default.displaygreyscale = GreyScaleToolStripMenuItem.Checked;
            PartPreview.Properties.Settings.Default.Save();
            vp.Invalidate();
        }
        #endregion

        #region "    ===== HARDWARE TOOLS ======    "
        private void EnableHardwareAccelerationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The setting is read from the menu item's Checked state after HardwareACC runs.
            HardwareACC();
            PartPreview.Properties.Settings.Default.hardwareacc = EnableHardwareAccelerationToolStripMenuItem.Checked;
            PartPreview.Properties.Settings.Default.Save();
            vp.Invalidate();
        }

        #endregion

        #region "    ===== INFO TOOLS =====   "
        private void OpenLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Gets the folder of the PartPreview log file. Path.GetDirectoryName returns null for
            // a root path or null input, and in that case the temp folder is used.
            var file = Path.GetDirectoryName(Globals.logger.GetFileName("PartPreview"));
            if (file == null)
                file = Path.GetTempPath();
            // This changes the working directory for the whole process, not just for the launched
            // program.
            Environment.CurrentDirectory = file;
            ProcessStartInfo start = new ProcessStartInfo("explorer.exe");
            start.UseShellExecute = true;
            start.Arguments = Globals.logger.GetFileName("PartPreview");
            start.WorkingDirectory = file;
            start.WindowStyle = ProcessWindowStyle.Normal;
            // On Unix the log path is handed to a utility helper instead, and explorer.exe is not
            // started.
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix) { Mitavan.Lib.Utilities.StartProcess(start.Arguments); return; } // no explorer.exe here
            Process process = new Process();
            process.StartInfo = start;
            // Explorer is started with the log file path as its argument.
            process.Start();
        }

        private void InfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenPartInfo();

        }

        #endregion
        #region "    ===== QUALITY TOOLS =====   "

        private void LowQualityToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // LowQuality switches to wireframe and turns off camera animation and antialiasing.
            // NormalQuality switches to Rendered with 16x antialiasing. Neither updates the view
            // check marks or the saved displaymode.
            if (LowQualityToolStripMenuItem.CheckState == CheckState.Checked)
            { 
                LowQuality(); 
                Properties.Settings.Default.lowquality = true; 
            }
            else
            { 
                NormalQuality();
                Properties.Settings.Default.lowquality = false;
            }
            Properties.Settings.Default.Save();
        }
        private void NormalQuality()
        {
            vp.ActiveViewport.DisplayMode = displayType.Rendered;
            vp.AnimateCamera = true;
            vp.AskForAntiAliasing = true;
            vp.AntiAliasing = true;
            vp.AntiAliasingSamples = antialiasingSamplesNumberType.x16;
            vp.Invalidate();
        }

        private void LowQuality()
        {
            vp.ActiveViewport.DisplayMode = displayType.Wireframe;
            vp.AnimateCamera = false;
            vp.AntiAliasing = false;
            vp.AskForAntiAliasing = false;
            vp.Invalidate();
        }
        #endregion
        #region "    ==== FILE DIALOGS ======    "

        private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // LoadEyeshot runs before the dialog opens, so it also runs when the user cancels.
            LoadEyeshot();
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // The order of the filter entries sets FilterIndex 1 to 5, which SaveFile maps to dwg,
            // dxf, html, js and pdf. Reordering these entries means changing that switch as well.
            saveFileDialog1.Filter = "AutoCAD DWG (2018) Files|*.dwg|DXF Files|*.dxf|WebGL Files|*.html|WebGL JS Files|*.js|3D PDF Files|*.pdf";
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.CheckPathExists = true;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SaveFile(saveFileDialog1.FileName, saveFileDialog1.FilterIndex);
            }
        }

        // *** SAVE FILE ***
        // eg. SaveFile("",1)
        // =========== Filter Index ==============
        // x1 = dwg
        // x2 = dxf
        // x3 = html
        // x4 = js
        // x5 = pdf
        
        public void SaveFile(string filename, int filetype)
        {
            WriteFileAsync writer = null;
            switch (filetype)
            {
                case 1:
                case 2:
            
            
                    // The Autodesk parameter and writer types are found by name among myAssembly's
                    // exported types and built through reflection. DWG and DXF share this path and
                    // differ only in the filename. If no type matches, FirstOrDefault gives null
                    // and Activator.CreateInstance throws.
                    var saveparams = Activator.CreateInstance(myAssembly.GetExportedTypes().Where(x => x.Name == "WriteAutodeskParams").FirstOrDefault(), vp.Document);
                    writer = (WriteFileAsync)Activator.CreateInstance(myAssembly.GetExportedTypes().Where(x => x.Name == "WriteAutodesk").FirstOrDefault(), new[] { saveparams, filename });
                    break;
                case 3:
                    // HTML export writes WebGL with vp's materials and no template.
                    var pars1 = new WriteParamsWithMaterials(vp, false, false);
                    writer = new WriteWebGL(pars1, filename, default, null);
                    break;
            
                case 4:
                    var pars2a = new WriteParamsWithMaterials(vp, false, false);
                    // JS export uses the same parameters but passes "template.html" as the
                    // template argument.
                    writer = new WriteWebGL(pars2a, filename, default, "template.html");
                    break;
            
                case 5:
                    // The PDF parameters are built by reflection from the document and two false
                    // flags.
                    var savepdfparams = Activator.CreateInstance(myAssembly.GetExportedTypes().Where(x => x.Name == "Write3DPdfParams").FirstOrDefault(), vp.Document, false, false);
                    
                    //== SEND MATERIAL PALLET TO EXPORT FUNCTION
                    dynamic pdfParams = savepdfparams;
                    // The type is only known at runtime, so Materials is assigned through dynamic
                    // late binding.
                    pdfParams.Materials = vp.Materials;
                    
                    //====== FINISH EXPORT PROCESS =======
                    writer = (WriteFileAsync)Activator.CreateInstance(myAssembly.GetExportedTypes().Where(x => x.Name == "Write3DPDF").FirstOrDefault(), new object[] { savepdfparams, filename });
                    break;
            }

            // The chosen writer is handed to vp.StartWork, which runs the export.
            vp.StartWork(writer);
        }
        #endregion
        #region "    ====== RELOAD EVENTS ======   "

        private void ReloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vp.Tag != null)
            {
                // Reopens the part with the enterprise, part number, catalog code, DXF file, 3D
                // flag and image file stored in the Tag record.
                MyModel mymodel = (MyModel)vp.Tag;
                OpenDXF(mymodel.Enterprise, mymodel.PartNumber, mymodel.CatalogCode, mymodel.DXFFile, mymodel.Is3D ,mymodel.ImageFile);
            }
        }
        #endregion
        #region "    ===== ENVIRONMENT MAPPING =====      "
        private void EnvironmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu's check state drives environment mapping, and the saved value is read back
            // from vp afterward.
            if (EnvironmentToolStripMenuItem.CheckState == CheckState.Checked)
            {
                EnvironmentToolStripMenuItem.Checked = true;
                vp.Rendered.EnvironmentMapping = true;
            }
            else
            {
                EnvironmentToolStripMenuItem.Checked = false;
                vp.Rendered.EnvironmentMapping = false;
            }
            vp.Invalidate();
            Properties.Settings.Default.displayenvironment = vp.Rendered.EnvironmentMapping;
            Properties.Settings.Default.Save();
        }

        #endregion

        #region "======= GRID AND COORDS ======   "

        private void GridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The setting is written before DisplayGrid runs because DisplayGrid reads visibility
            // from settings, not from the menu item.
            Properties.Settings.Default.displaygrid = GridToolStripMenuItem.Checked;
            Properties.Settings.Default.Save();
            DisplayGrid();
        }

        private void CordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same order as the grid handler: DisplayCoords reads the saved value.
            Properties.Settings.Default.displaycord = CordToolStripMenuItem.Checked;
            Properties.Settings.Default.Save();
            DisplayCoords();
        }

        private void DisplayGrid()
        {
            // Only the first viewport's grid is affected.
            vp.Viewports[0].Grid.Visible = Properties.Settings.Default.displaygrid;
            vp.Invalidate();
        }

        private void DisplayCoords()
        {
            // Only the first viewport's coordinate icon is affected.
            vp.Viewports[0].CoordinateSystemIcon.Visible = Properties.Settings.Default.displaycord;
            vp.Invalidate();
        }
        #endregion

        #region "    ===== TOOLS =====      "

        private void RotateBlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var frm = new frmRotateBlock();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Empty text ends the action with no change.
                if (frm.TextBox1.Text == "")
                {
                    return;
                }
                // Picks with the point stored when the menu opened.
                var entityIndex = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);
                if (entityIndex != -1)
                {
                    var entity = vp.Entities[entityIndex];
                    if (entity is BlockReference)
                    {
                        var block = (BlockReference)entity;
                        double myangle = 0d;
                        // If TryParse fails, myangle is left at 0, so unreadable text rotates by
                        // zero. The value is in degrees; for example, 90 becomes π/2, about 1.5708
                        // radians.
                        double.TryParse(frm.TextBox1.Text, out myangle);
                        double radians = (myangle * Math.PI) / 180;
                        // ROTATE THE BLOCK ON AN AXIS AT THE INSERTION POINT                      
                        Point3D pt1 = new Point3D(block.InsertionPoint.X, block.InsertionPoint.Y, block.InsertionPoint.Z);
                        // The axis runs from the insertion point to one unit above it in Z, so the
                        // block turns about a vertical axis through its insertion point.
                        Point3D pt2 = new Point3D(block.InsertionPoint.X, block.InsertionPoint.Y, block.InsertionPoint.Z + 1);
                        block.Rotate(radians, pt1, pt2);
                        // Regenerates entities after the transform so the new position is drawn.
                        vp.Entities.Regen();
                        vp.Invalidate();
                    }
                }
            }
        }


        private void RemoveBlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var entityIndex = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);
            if (entityIndex != -1)
            {
                var entity = vp.Entities[entityIndex];
                if (entity is BlockReference)
                {
                    var block = (BlockReference)entity;
                    // The block definition is removed by name along with this reference.
                    vp.Blocks.Remove(block.BlockName);
                    vp.Entities.Remove(block);
                    vp.Entities.Regen();
                    vp.Invalidate();
                    // Afterward the parent level is made current again.
                    vp.SetParentAsCurrent(true);
                }
            }
        }

        #endregion
    }
}
