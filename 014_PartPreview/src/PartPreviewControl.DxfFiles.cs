using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using Color = System.Drawing.Color;

namespace PartPreview
{
    public partial class PartPreviewControl : UserControl, IDisposable
    {
        // the entities each opened DXF added, by the DXF's name (RemoveDXF takes them out again)
        private Dictionary<string, List<Entity>> dxfEntities = new Dictionary<string, List<Entity>>(StringComparer.OrdinalIgnoreCase);

        #region "    ===== OPEN / REMOVE DXF =====    "
        /// <summary>
        /// OPEN A PART'S DXF IN THE PREVIEW. A NEW PART (OR THE SAME FILE AGAIN) STARTS FROM AN EMPTY VIEWPORT;
        /// ANOTHER DXF OF THE SAME PART (A MULTI-GRAPHIC BUILD-UP) IS ADDED TO WHAT IS SHOWN.
        /// OpenDXF_Complete IS RAISED WHEN THE READ IS DONE.
        /// </summary>
        public void OpenDXF(string enterprise, string partnumber, string catalog, string dxffile, bool is3D, string imagefile)
        {
            try
            {
                BusyCursor("Loading Graphic");
                modCommon.WriteErrorLog(vp, "Opening DXF: " + dxffile, modCommon.PMErrorType.Debug);

                var m = vp.Tag as MyModel;
                if (m == null || m.Enterprise != enterprise || m.CatalogCode != catalog || m.PartNumber != partnumber || m.DXFFile == dxffile)
                {
                    ClearViewport("");
                    ProcessedBlockRefs.Clear();
                    lastAppliedMaterials.Clear();
                    dxfEntities.Clear();
                }

                blockname = Path.GetFileNameWithoutExtension(dxffile);
                dxffilepath = dxffile;
                Globals.myimg = imagefile;
                vp.Tag = new MyModel { Enterprise = enterprise, PartNumber = partnumber, CatalogCode = catalog, DXFFile = dxffile, Is3D = is3D, ImageFile = imagefile };

                if (is3D)
                    Display3DButtons();
                else
                    Display2DButtons();

                vp.StartWork(new ReadDXF(dxffile));
            }
            catch (Exception ex)
            {
                NotBusyCursor();
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.Exception, false);
                OpenDXF_Complete?.Invoke(false);
            }
        }

        /// <summary>
        /// REMOVE THE DXFs OF A MULTI-GRAPHIC LISTING (KEY = DRAWING NAME) FROM THE PREVIEW
        /// </summary>
        public void RemoveDXF(List<KeyValuePair<string, string>> dxffiles)
        {
            try
            {
                foreach (var item in dxffiles)
                {
                    var name = item.Key.EndsWith(".dxf", StringComparison.OrdinalIgnoreCase) ? Path.GetFileNameWithoutExtension(item.Key) : item.Key;
                    modCommon.WriteErrorLog(vp, "Removing DXF: " + name, modCommon.PMErrorType.Debug);

                    if (dxfEntities.TryGetValue(name, out var ents))
                    {
                        foreach (var ent in ents)
                            vp.Entities.Remove(ent);
                        dxfEntities.Remove(name);
                    }

                    vp.Entities.RemoveAll(o => o is BlockReference br && string.Equals(br.BlockName, name, StringComparison.OrdinalIgnoreCase));
                }

                UpdateLayerKeyedCollectionView();
                vp.Entities.Regen();
                vp.Invalidate();
            }
            catch (Exception ex)
            {
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.Exception);
            }
        }
        #endregion

        #region "    ===== WORK EVENTS =====    "
        private void vp_WorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            if (e.WorkUnit is ReadDXF rdxf)
            {
                rdxf.AddToScene(vp);
                dxfEntities[Path.GetFileNameWithoutExtension(rdxf.FileName)] = rdxf.Entities.ToList();

                UpdateLayerKeyedCollectionView();
                ShowTextAttributes();
                vp.Entities.Regen();
                ZoomFit();
                NotBusyCursor();
                modCommon.WriteErrorLog(vp, "DXF Loaded: " + rdxf.FileName, modCommon.PMErrorType.Debug);
                OpenDXF_Complete?.Invoke(true);
            }
            else if (e.WorkUnit is WriteFileAsync wfa)
            {
                NotBusyCursor();
                modCommon.WriteErrorLog(vp, "File Saved: " + wfa.FileName, modCommon.PMErrorType.Debug);
                SaveFile_Complete?.Invoke(true);
            }
        }

        private void vp_WorkFailed(object sender, WorkFailedEventArgs e)
        {
            NotBusyCursor();
            if (e.WorkUnit is ReadDXF rdxf)
            {
                modCommon.WriteErrorLog(vp, "Error Reading DXF: " + rdxf.FileName + " Error: " + e.Error, modCommon.PMErrorType.Exception, false);
                OpenDXF_Complete?.Invoke(false);
            }
            else
            {
                modCommon.WriteErrorLog(vp, "Error Saving File: " + e.Error, modCommon.PMErrorType.Exception);
                SaveFile_Complete?.Invoke(false);
            }
        }

        private void vp_WorkCancelled(object sender, EventArgs e)
        {
            NotBusyCursor();
            modCommon.WriteErrorLog(vp, "Work Cancelled", modCommon.PMErrorType.Debug);
        }
        #endregion

        #region "    ===== MATERIAL CONVERSION =====    "
        /// <summary>
        /// MESH THE ENTITIES OF THE LAYERS IN EVERY BLOCK, THEN APPLY THE MATERIALS
        /// </summary>
        private void ConvertLayerToMesh(string[] _layers, string[] _materials)
        {
            LoopBlockEntities(_layers, _materials);
        }

        private void ConvertLayerToMesh(List<PartPreviewMaterial> materials)
        {
            LoopBlockEntities(materials);
        }
        #endregion

        #region "    ===== CURSOR =====    "
        private void BusyCursor(string _status)
        {
            modCommon.WriteErrorLog(vp, _status, modCommon.PMErrorType.Debug);
            if (vp.ProgressBar != null)
                vp.ProgressBar.Text = _status;
            Cursor.Current = Cursors.WaitCursor;
            vp.Cursor = Cursors.WaitCursor;
        }

        private void NotBusyCursor()
        {
            Cursor.Current = Cursors.Default;
            vp.Cursor = Cursors.Default;
        }
        #endregion

        #region "    ===== IMAGES =====    "
        /// <summary>
        /// SAVE THE VIEWPORT AS AN IMAGE (FORMAT FROM THE EXTENSION: .jpg, .bmp, ELSE PNG)
        /// </summary>
        private bool SaveIMG(string _filename, Design _vp)
        {
            try
            {
                Globals.imgerror = "";
                var ext = Path.GetExtension(_filename).ToLowerInvariant();
                var format = ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ext == ".bmp" ? ImageFormat.Bmp : ImageFormat.Png;
                using (var bmp = _vp.RenderToBitmap())
                    bmp.Save(_filename, format);
                modCommon.WriteErrorLog(_vp, "Image Saved: " + _filename, modCommon.PMErrorType.Debug);
                return true;
            }
            catch (Exception ex)
            {
                Globals.imgerror = "Error Saving Image: " + _filename + " Error: " + ex.Message;
                modCommon.WriteErrorLog(_vp, Globals.imgerror, modCommon.PMErrorType.IgnoreException);
                return false;
            }
        }

        private void SaveAsIMG(Design _vp)
        {
            var sfd = new SaveFileDialog();
            sfd.Filter = "PNG Files|*.png|JPEG Files|*.jpg|Bitmap Files|*.bmp";
            sfd.AddExtension = true;
            sfd.CheckPathExists = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (!SaveIMG(sfd.FileName, _vp))
                    MessageBox.Show(Globals.imgerror, "Save Image", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A COPY OF THE BITMAP WITH THE COLOR MADE TRANSPARENT
        /// </summary>
        private Bitmap MakeTransparent(Bitmap _bitmap, Color _color)
        {
            var result = new Bitmap(_bitmap);
            result.MakeTransparent(_color);
            return result;
        }
        #endregion

        #region "    ===== TEXT ATTRIBUTES =====    "
        private void TextAttributesToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            ShowTextAttributes();
        }

        /// <summary>
        /// SHOW OR HIDE THE TEXT (AND BLOCK ATTRIBUTE TEXT) OF THE PART AS THE MENU ITEM IS CHECKED
        /// </summary>
        private void ShowTextAttributes()
        {
            foreach (Entity ent in vp.Entities.Where(o => o is Text))
                ent.Visible = TextAttributesToolStripMenuItem.Checked;
            foreach (Block blk in vp.Blocks)
                foreach (Entity ent in blk.Entities.Where(o => o is Text))
                    ent.Visible = TextAttributesToolStripMenuItem.Checked;
            vp.Entities.Regen();
            vp.Invalidate();
        }
        #endregion
    }
}
