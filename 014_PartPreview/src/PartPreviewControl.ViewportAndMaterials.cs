/*
 * Handles the part preview's context-menu actions and its public viewport and material operations.
 * Menu handlers resolve the entity under the stored mouse position and step into its block to act
 * on it. Material setup runs in two stages: CreateMaterials turns file paths or generic names into
 * viewport materials, then ConvertLayerToMesh applies them to layers, followed by a regen and
 * repaint. The model in vp.Tag holds part identity for the info dialog and the change request, and
 * ClearViewport resets it. Image export goes through SaveIMG or RenderToBitmap and reports through
 * the events declared here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PartPreview.UI;
using Mitavan.Lib.Images;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using System.IO;
using System.ComponentModel;


using Color = System.Drawing.Color; //resolves conflict with devDept.Eyeshot.Entities.Entity.Color

//Material Notes: https://www.devdept.com/3dmodeling-textures-colors-materials/

namespace PartPreview
{
    public partial class PartPreviewControl : System.Windows.Forms.UserControl, IDisposable
    {

        private void removeEntityToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The first pick is at the top level, so it finds the block reference that contains
            // the clicked geometry; -1 means nothing is under the cursor.
            var  entidx = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);

            if (entidx == -1)
                return;

            var ent = vp.Entities[entidx];

            // Only block references are handled; a pick that lands on any other top-level entity
            // does nothing.
            if (ent is BlockReference)
            {
                BlockReference br = (BlockReference)ent;

                // Entering the block makes the second pick resolve an index among the block's own
                // entities rather than the top-level ones.
                vp.SetCurrent(br, true);

                entidx = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);

                // The parent level is restored on this early exit as well, so the viewport is
                // never left inside the block.
                if (entidx == -1) { vp.SetParentAsCurrent(true); return; }

                // The index from the second pick is looked up in the block definition's entity
                // list, matching the level made current above.
                var entity = vp.Blocks[br.BlockName].Entities[entidx];

                vp.Entities.Remove(entity);

                vp.Entities.Regen();
                vp.Invalidate();
                vp.SetParentAsCurrent(true);
            }
        }

        private void UserGenericMaterialsToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The checked state is saved at once; SetMaterial reads this setting on each call to
            // decide whether generic materials are tried first.
            PartPreview.Properties.Settings.Default.usegenericmaterials = UserGenericMaterialsToolStripMenuItem.Checked;
            PartPreview.Properties.Settings.Default.Save();
        }

        private void AboutToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            PartPreview.UI.frmAbout f = new PartPreview.UI.frmAbout();

            // The label shows the executing assembly's version in its default four-part form.
            f.Label2.Text = "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            f.ShowDialog();
        }

        private void DebugToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            PartPreview.Properties.Settings.Default.isDebug = DebugToolStripMenuItem.Checked;
            PartPreview.Properties.Settings.Default.Save();

        }


        private void SymbolChangeRequestToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // vp.Tag is null after ClearViewport and whenever no part model is attached, so
                // there is nothing to report.
                if (vp.Tag == null)
                    return;

                var m = (MyModel)vp.Tag;

                // Each field is URL-encoded so spaces and reserved characters in names cannot
                // break the query string.
                string enterprise = System.Net.WebUtility.UrlEncode(m.Enterprise);
                string partnumber = System.Net.WebUtility.UrlEncode(m.PartNumber);
                string catalog = System.Net.WebUtility.UrlEncode(m.CatalogCode);
                // The date parameter is always sent empty.
                string date = System.Net.WebUtility.UrlEncode("");
                string softwareid = System.Net.WebUtility.UrlEncode("250");

                string url = string.Format("https://login.partdata.example/#/DataChangeRequests/Create?EnterpriseName={0}&CatalogName={1}&DateUpdated={2}&PartNumber={3}&SoftwareId={4}", enterprise, catalog, date, partnumber, softwareid);

                var p = new System.Diagnostics.Process();

                p.StartInfo.FileName = url;
                // With shell execute, starting a URL opens it in the default handler, usually the
                // browser, rather than running a program.
                p.StartInfo.UseShellExecute = true;
                if (System.Environment.OSVersion.Platform == System.PlatformID.Unix) Mitavan.Lib.Utilities.StartProcess(url); else // Mono's shell execute opens nothing on Linux
                p.Start();

            }
            catch (Exception ex)
            {
                // Failures are only logged, so the menu click never throws to the UI.
                Globals.logger.Error(ex, ex.ToString());
            }
        }

        public void ClearViewport(string _status = "")
        {
            modCommon.WriteErrorLog(vp, "Clearing Part Preview", modCommon.PMErrorType.Debug, true);
            // Clearing blockname and vp.Tag together means later handlers that test vp.Tag treat
            // the viewport as holding no part.
            blockname = "";
            vp.Tag = null;
            vp.Clear();
            vp.Invalidate();
        }

        public void ZoomFit()
        {
            vp.ZoomFit();
            vp.Invalidate();
        }

        public void ShowNoPartAvailableImage()
        {
            // The viewport is cleared first so the message is the only content shown.
            ClearViewport("");

            // The two words sit on separate lines: "No" at (4,4,0) above "Graphic" at the origin,
            // both 3 units high.
            Point3D p1 = new Point3D(4, 4, 0);
            Point3D p2 = new Point3D(0, 0, 0);
            Text t1 = new Text(p1, "No", 3);
            Text t2 = new Text(p2, "Graphic", 3);

            t1.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;
            t2.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;

            AddAndRefresh(t1, "Default");
            AddAndRefresh(t2, "Default");

            // The left view is set before fitting so the zoom frames the text in that orientation.
            vp.SetView(viewType.Left);

            ZoomFit();
            // A negative step zooms out, leaving a margin around the fitted text.
            vp.ZoomCamera(-75);

        }

        private void AddAndRefresh(Entity entity, string layerName)
        {

            // Point entities get a line weight of 3 with the weight method set to follow the
            // layer.
            if (entity as devDept.Eyeshot.Entities.Point != null)
            {
                entity.LineWeightMethod = colorMethodType.byLayer;
                entity.LineWeight = 3;
            }

            // Dimensions and leaders take their line weight from the layer; every entity gets the
            // layer name and is added in either branch.
            if (entity as Dimension != null || entity as Leader != null)
            {
                entity.LayerName = layerName;
                entity.LineWeightMethod = colorMethodType.byLayer;
                vp.Entities.Add(entity);
            }
            else
            {
                entity.LayerName = layerName;
                vp.Entities.Add(entity);
            }

            // Each add regenerates the whole entity list, so the new entity is ready to draw
            // before the control is invalidated.
            vp.Entities.Regen(null);

            this.Invalidate();
        }

        public void Setview(int view)
        {
            // The integer goes through byte to the viewType enum, so callers pass the enum's
            // numeric value.
            vp.SetView((viewType)(byte)view);
            vp.Invalidate();

        }

        public void GetImageFile(string filepath = "")
        {

            // An empty path keeps the previous Globals.myimg, so a repeated call saves to the same
            // file again.
            if (!string.IsNullOrEmpty(filepath))
                Globals.myimg = filepath;


            // The result goes out only through events: the saved path on success or
            // Globals.imgerror on failure, and nothing happens when no handler is attached.
            if (SaveIMG(Globals.myimg, vp))
                GetImageFile_Complete?.Invoke(Globals.myimg);
            else
                GetImageFile_Error?.Invoke(Globals.imgerror);

        }

        public byte[] GetImageBytes()
        {

            // Both bitmaps are disposed when the block ends; ImageConverter serializes the
            // transparent copy into a byte array first.
            using (System.Drawing.Bitmap b = vp.RenderToBitmap())
            using (System.Drawing.Bitmap t = MakeTransparent(b, Color.White))
            {
                ImageConverter converter = new ImageConverter();

                return (byte[])converter.ConvertTo(t, typeof(byte[]));
            }

        }


        /// <summary>
        /// Keeps the first occurrence of each string in input order, e.g. ["a","b","a"] gives
        /// ["a","b"]; a null array throws.
        /// </summary>
        public string[] Unique(string[] List)
        {
            var ReturnList = new System.Collections.ArrayList();

            foreach (string item in List)
            {
                if (!ReturnList.Contains(item))
                {
                    ReturnList.Add(item);
                }
            }
            return (string[])ReturnList.ToArray(typeof(string));
        }

        /// <summary>
        /// Same first-occurrence filter, but matching uses PartPreviewMaterial's own equality
        /// through List.Contains.
        /// </summary>
        public List<PartPreviewMaterial> Unique(List<PartPreviewMaterial> List)
        {
            var ReturnList = new List<PartPreviewMaterial>();

            foreach (var item in List)
            {
                if (!ReturnList.Contains(item))
                {
                    ReturnList.Add(item);
                }
            }
            return ReturnList;
        }

        /// <summary>
        /// Returns names in the viewport's layer order, as an untyped ArrayList.
        /// </summary>
        public System.Collections.ArrayList GetLayerNames()
        {
            var names = new System.Collections.ArrayList();

            foreach (var l in vp.Layers)
                names.Add(l.Name);

            return names;
        }

        public void OpenPartInfo()
        {
            try
            {

                var f = new frmPartInfo();

                // The table backs the grid, so rows added below after binding still show in the
                // dialog.
                System.Data.DataTable ds = new System.Data.DataTable();
                ds.Columns.Add("Blockname");
                ds.Columns.Add("File");
                ds.Columns.Add("Entities");

                f.DataGridView1.DataSource = ds;

                // parent
                foreach (var i in vp.Entities.GetStats())
                    f.txtEntities.AppendText(i.Key.Name + ": " + i.Value + Environment.NewLine);

                // The totals block lists counts per entity type from GetStats, then the material
                // count.
                f.txtEntities.AppendText("Total Materials: " + vp.Materials.Count().ToString() + Environment.NewLine);

                if (vp.Tag != null)
                {
                    var m = (MyModel)vp.Tag;
                    f.txtEnt.Text = m.Enterprise;
                    f.txtCat.Text = m.CatalogCode;
                    f.txtPN.Text = m.PartNumber;
                }

                f.txtApp.Text = Application.StartupPath;

                // Each block becomes a row of name, description and entity count.
                foreach (Block item in vp.Blocks)
                    ds.Rows.Add(item.Name, item.Description, item.Entities.Count);


                // materials
                foreach (var m in vp.Materials)
                {
                    // Materials built from files carry their path in Description (set in
                    // CreateMaterials), so an empty description is shown as a generic material.
                    var file = m.Description;

                    if (m.Description == "")
                        file = "Generic Material";

                    f.txtMats.AppendText(m.Name + " - File: " + file + Environment.NewLine);
                }

                // lastAppliedMaterials is listed one entry per line.
                foreach (var m in lastAppliedMaterials)
                   f.txtMatApplied.Text += m + Environment.NewLine;

                f.ShowDialog();
            }
            catch (Exception ex)
            {
                Globals.logger.Error(ex, ex.ToString());
            }
        }



        /// <summary>
        /// Callers subscribe to these to learn the outcome of asynchronous-style operations such as
        /// GetImageFile, which reports only through them.
        /// </summary>
        public event OpenDXF_CompleteEventHandler OpenDXF_Complete;
        public event GetImageFile_CompleteEventHandler GetImageFile_Complete;
        public event GetImageFile_ErrorEventHandler GetImageFile_Error;
        public event SaveFile_CompleteEventHandler SaveFile_Complete;


        /// <summary>
        /// Builds one viewport material per distinct, non-empty path, named by the file name
        /// without extension; each failure is logged and skipped so the rest still load.
        /// </summary>
        private void CreateMaterials(string[] _materialpaths, bool UseGeneric)
        {

            try
            {

                _materialpaths = Unique(_materialpaths);

                // The loop runs from last to first, so with duplicate file names the later path
                // wins: for ["a/steel.png","b/steel.mat"], index 1 adds "steel" and index 0 is
                // then skipped.
                for (int i = _materialpaths.Length - 1; i >= 0; i--)
                {

                    if (String.IsNullOrEmpty(_materialpaths[i]))
                        continue;

                    var matfilename = System.IO.Path.GetFileNameWithoutExtension(_materialpaths[i]);

                    // A material whose name is already in the viewport is never rebuilt or
                    // replaced.
                    if (vp.Materials.Contains(matfilename))
                        continue;


                    Material mymat;

                    //if they request a specfic generic material then we just return that.

                    if (UseGeneric == true)
                    {
                        // When generic materials are enabled, a name that matches a built-in
                        // material uses it and skips the file; if nothing matches, the file is
                        // loaded as usual.
                        mymat = GetGenericMaterial(matfilename);

                        if (mymat != null)
                        {
                            modCommon.WriteErrorLog(vp, "Creating Generic Material: " + mymat.Name, modCommon.PMErrorType.Debug);
                            vp.Materials.Add(mymat);
                            vp.Invalidate();
                            continue;
                        }

                    }


                    Image img = null;

                    // A missing file is logged and skipped, not thrown.
                    if (File.Exists(_materialpaths[i]) == false)
                    {
                        modCommon.WriteErrorLog(vp, "Material File Missing: " + _materialpaths[i], modCommon.PMErrorType.IgnoreException);
                        continue;
                    }


                    // The comparison is exact and case-sensitive, so only a lower-case ".mat" goes
                    // to decryption and every other extension is read as a plain image.
                    if (System.IO.Path.GetExtension(_materialpaths[i]) == ".mat")
                    {
                        try
                        {


                            img = imgCrypto.Decrypt(_materialpaths[i]);

                        }
                        catch (Exception ex)
                        {
                            modCommon.WriteErrorLog(vp, "Error Decrypting Material: " + _materialpaths[i] + " Error: " + ex.ToString(), modCommon.PMErrorType.IgnoreException);
                            continue;
                        }

                    }
                    else
                    {
                        try
                        {
                            img = Image.FromFile(_materialpaths[i]);
                        }
                        catch (Exception ex)
                        {
                            modCommon.WriteErrorLog(vp, "Error Reading Material: " + _materialpaths[i] + " Error: " + ex.ToString(), modCommon.PMErrorType.IgnoreException);
                            continue;
                        }

                    }


                    // The image is copied into a new Bitmap, keeping its DPI, so the material is
                    // built from a separate copy of the source image.
                    var convertbitmap = new Bitmap(img);
                    convertbitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);

                    mymat = devDept.Eyeshot.Control.Extensions.CreateMaterial(convertbitmap, matfilename);

                    // Environment zero, shininess 1 and black specular keep the texture flat,
                    // without reflection or highlight.
                    mymat.Environment = 0.0f;
                    mymat.Shininess = 1;
                    mymat.Specular = System.Drawing.Color.Black;
                    // Storing the source path in Description is what OpenPartInfo later shows as
                    // the material's file.
                    mymat.Description = _materialpaths[i];

                    //prevent this material from being white, since it uses PNG and has transparency.

                    if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                    {
                        // The PNG is cast to Bitmap for the pixel scan; an alpha map is set only
                        // when some pixel is not fully opaque.
                        if (HasTransparency((System.Drawing.Bitmap)img))
                            mymat.AlphaMapImage = devDept.Eyeshot.Control.Extensions.ToByteArray(img);
                    }


                    // The source image is released here, after the alpha map has been taken from
                    // it, and the material keeps its own copy.
                    img.Dispose();

                    modCommon.WriteErrorLog(vp, "Creating Material: " + _materialpaths[i], modCommon.PMErrorType.Debug);
                    vp.Materials.Add(mymat);
                    vp.Invalidate();



                }
            }
            catch (Exception ex)
            {
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.IgnoreException);
            }
        }

        /// <summary>
        /// Same flow as the path-based overload, except that the name comes from
        /// PartPreviewMaterial.Name, the extension from its FileExtension, and a rotation is
        /// applied when one is set.
        /// </summary>
        private void CreateMaterials(List<PartPreviewMaterial> materials, bool UseGeneric)
        {

            try
            {

                materials = Unique(materials);

                // Reverse order again means a later entry with the same Name takes precedence over
                // an earlier one.
                for (int i = materials.Count - 1; i >= 0; i--)
                {

                    if (String.IsNullOrEmpty(materials[i].FilePath))
                        continue;

                    var matfilename = materials[i].Name;

                    if (vp.Materials.Contains(matfilename))
                        continue;


                    Material mymat;

                    //if they request a specfic generic material then we just return that.

                    if (UseGeneric == true)
                    {
                        mymat = GetGenericMaterial(matfilename);

                        if (mymat != null)
                        {
                            modCommon.WriteErrorLog(vp, "Creating Generic Material: " + mymat.Name, modCommon.PMErrorType.Debug);
                            vp.Materials.Add(mymat);
                            vp.Invalidate();
                            continue;
                        }

                    }


                    Image img = null;

                    if (File.Exists(materials[i].FilePath) == false)
                    {
                        modCommon.WriteErrorLog(vp, "Material File Missing: " + materials[i].FilePath, modCommon.PMErrorType.IgnoreException);
                        continue;
                    }


                    if (materials[i].FileExtension == ".mat")
                    {
                        try
                        {


                            img = imgCrypto.Decrypt(materials[i].FilePath);

                        }
                        catch (Exception ex)
                        {
                            modCommon.WriteErrorLog(vp, "Error Decrypting Material: " + materials[i].FilePath + " Error: " + ex.ToString(), modCommon.PMErrorType.IgnoreException);
                            continue;
                        }

                    }
                    else
                    {
                        try
                        {
                            img = Image.FromFile(materials[i].FilePath);
                        }
                        catch (Exception ex)
                        {
                            modCommon.WriteErrorLog(vp, "Error Reading Material: " + materials[i].FilePath + " Error: " + ex.ToString(), modCommon.PMErrorType.IgnoreException);
                            continue;
                        }

                    }


                    var convertbitmap = new Bitmap(img);
                    convertbitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);

                    // The copy is rotated only for a non-zero angle, before the material is
                    // created, so the texture is stored already rotated.
                    if (materials[i].RotationAngle != 0)
                        convertbitmap = RotateBitmap(convertbitmap, materials[i].RotationAngle);

                    mymat = devDept.Eyeshot.Control.Extensions.CreateMaterial(convertbitmap, matfilename);

                    mymat.Environment = 0.0f;
                    mymat.Shininess = 1;
                    mymat.Specular = System.Drawing.Color.Black;
                    mymat.Description = materials[i].FilePath;

                    //prevent this material from being white, since it uses PNG and has transparency.

                    if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                    {
                        if (HasTransparency((System.Drawing.Bitmap)img))
                            mymat.AlphaMapImage = devDept.Eyeshot.Control.Extensions.ToByteArray(img);
                    }


                    img.Dispose();

                    modCommon.WriteErrorLog(vp, "Creating Material: " + materials[i].FilePath, modCommon.PMErrorType.Debug);
                    vp.Materials.Add(mymat);
                    vp.Invalidate();



                }
            }
            catch (Exception ex)
            {
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.IgnoreException);
            }
        }

        /// <summary>
        /// Builds a fresh list on each call and returns the first entry whose Name matches exactly,
        /// or null so the caller falls back to loading a file.
        /// </summary>
        private Material GetGenericMaterial(string matName)
        {
            var myMaterials = GetGenericMaterials();

            var mats = from x in myMaterials.ToArray() where x.Name == matName select x;

            if (mats.Count() != 0)
            {
                var m = mats.First();

                // Chrome gets environment 0.7 and the polished metals 0.2; all other generic
                // materials keep their existing Environment value.
                if (m == Material.Chrome)
                    m.Environment = 0.7f;

                if (m == Material.PolishedBronze)
                    m.Environment = 0.2f;

                if (m == Material.PolishedCopper)
                    m.Environment = 0.2f;

                if (m == Material.PolishedGold)
                    m.Environment = 0.2f;

                if (m == Material.PolishedSilver)
                    m.Environment = 0.2f;



                // The returned object is the library's Material instance itself, so the
                // environment value set above stays on it for later calls.
                return m;
            }
            else
                return null;
        }

        /// <summary>
        /// These are the only names GetGenericMaterial can match.
        /// </summary>
        private List<Material> GetGenericMaterials()
        {
            return new List<Material>
            {
                Material.Aluminium,
                Material.BlackRubber,
                Material.Brass,
                Material.Bronze,
                Material.Chrome,
                Material.Copper,
                Material.Emerald,
                Material.Gold,
                Material.Jade,
                Material.Magnesium,
                Material.Obsidian,
                Material.Pearl,
                Material.Pewter,
                Material.PolishedBronze,
                Material.PolishedCopper,
                Material.PolishedGold,
                Material.PolishedSilver,
                Material.Ruby,
                Material.Silver,
                Material.StainlessSteel,
                Material.StructuralSteel,
                Material.Titanium,
                Material.Turquoise

            };
        }

        /// <summary>
        /// Returns true only when at least one pixel's alpha is below 255, using two cheap checks
        /// before scanning pixels.
        /// </summary>
        public static bool HasTransparency(Bitmap bitmap)
        {
            // Without the HasAlpha flag the image cannot hold transparency, so no scan is done.
            if ((bitmap.Flags & (int)ImageFlags.HasAlpha) == 0)
                return false;

            // An indexed image whose palette entries are all fully opaque cannot show transparency
            // either.
            if ((bitmap.PixelFormat & PixelFormat.Indexed) != 0
                && bitmap.Palette.Entries.All(c => c.A == 255))
                return false;

            // Locking as 32bpp ARGB converts any source format to 4 bytes per pixel, so the alpha
            // offsets below hold for every input.
            BitmapData bitmapData = bitmap.LockBits(
                new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            // For a 2x1 image the stride is 8, so 8 bytes are copied and alpha is read at indices
            // 3 and 7.
            int bytes = bitmap.Height * bitmapData.Stride;
            var rgbValues = new byte[bytes];
            Marshal.Copy(bitmapData.Scan0, rgbValues, 0, bytes);
            // The bits are unlocked right after the copy; the scan below works only on the managed
            // array.
            bitmap.UnlockBits(bitmapData);

            // Start with alpha byte at index 3 (each pixel is 4 bytes 'BGRA')
            for (int i = 3; i < bytes; i += 4)
            {
                if (rgbValues[i] != 255)
                    return true; // Found a pixel with alpha value less than 255
            }

            return false; // All pixels are fully opaque
        }


        /// <summary>
        /// Materials are created before they are applied because ConvertLayerToMesh receives the
        /// same paths.
        /// </summary>
        public void SetMaterial(string[] _layers, string[] _materialpaths)
        {
            try
            {
                BusyCursor("Creating Materials");
                CreateMaterials(_materialpaths, PartPreview.Properties.Settings.Default.usegenericmaterials);
                BusyCursor("Applying Materials");
                ConvertLayerToMesh(_layers, _materialpaths);

                vp.Entities.Regen(null);
                vp.Invalidate();


                // NotBusyCursor runs on both the success and the exception path, so a failure
                // never leaves the busy cursor showing.
                NotBusyCursor();
            }
            catch (Exception ex)
            {
                NotBusyCursor();
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.Exception);
            }
        }

        /// <summary>
        /// List-based counterpart of the overload above, with the same create-then-apply order and
        /// cursor handling.
        /// </summary>
        public void SetMaterial(List<PartPreviewMaterial> materials)
        {
            try
            {
                BusyCursor("Creating Materials");
                CreateMaterials(materials, PartPreview.Properties.Settings.Default.usegenericmaterials);
                BusyCursor("Applying Materials");
                ConvertLayerToMesh(materials);

                vp.Entities.Regen(null);
                vp.Invalidate();


                NotBusyCursor();
            }
            catch (Exception ex)
            {
                NotBusyCursor();
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.Exception);
            }
        }

        /// <summary>
        /// Sets an Eyeshot Generic Material to a layer.
        /// </summary>
        public void SetGenericMaterial(string _layer, Material _material)
        {
            try
            {



                BusyCursor("Setting Material");
                // The material's name stands in for a path, and generic lookup is forced on;
                // GetFileNameWithoutExtension leaves a name without a dot unchanged, so it matches
                // the generic list.
                CreateMaterials(new string[] { _material.Name }, true);

                // The same name is passed as the material for the layer, so it refers to the
                // material just added.
                ConvertLayerToMesh(new string[] { _layer }, new string[] { _material.Name });
                vp.Entities.Regen(null);
                vp.Invalidate();

                NotBusyCursor();
            }
            catch (Exception ex)
            {
                NotBusyCursor();
                modCommon.WriteErrorLog(vp, ex.ToString(), modCommon.PMErrorType.Exception);
            }
        }


        /// <summary>
        /// Uses the same two-level pick as the remove handler, then opens the material dialog for
        /// the picked entity's layer.
        /// </summary>
        private void SetMaterialToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            var entidx = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);

            if (entidx == -1)
                return;

            var ent = vp.Entities[entidx];

            if (ent is BlockReference)
            {
                BlockReference br = (BlockReference)ent;

                vp.SetCurrent(br, true);

                entidx = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);

                if (entidx == -1) { vp.SetParentAsCurrent(true); return; }

                var entity = vp.Blocks[br.BlockName].Entities[entidx];

                // The dialog gets the viewport and the layer name before it is shown.
                MatMaterials.vp = vp;
                MatMaterials.lblLayer.Text = "Selected Layer: " + entity.LayerName;

                var res = MatMaterials.ShowDialog();

                // The parent level is restored before materials are applied, as the file-based
                // handler below also does.
                vp.SetParentAsCurrent(true);

                // OK means the dialog chose a material file through its filepath; Yes means it
                // chose a built-in material through SelectedMaterial; any other result applies
                // nothing.
                if (res == DialogResult.OK)
                {
                    SetMaterial(new string[] { entity.LayerName }, new string[] { MatMaterials.filepath });
                }
                else if (res == DialogResult.Yes)
                {
                    SetGenericMaterial(entity.LayerName, MatMaterials.SelectedMaterial);
                }

                vp.SetParentAsCurrent(true);
            }
        }

        /// <summary>
        /// Same pick as the material dialog handler, but the material comes from a file dialog
        /// limited to .mat and .png files.
        /// </summary>
        private void SetMaterialFromFileToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            var entidx = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);

            if (entidx == -1)
                return;

            var ent = vp.Entities[entidx];

            if (ent is BlockReference)
            {
                BlockReference br = (BlockReference)ent;

                vp.SetCurrent(br, true);

                entidx = vp.GetEntityUnderMouseCursor(Globals.mousepos, true);

                if (entidx == -1) { vp.SetParentAsCurrent(true); return; }

                var entity = vp.Blocks[br.BlockName].Entities[entidx];

                MatMaterials.vp = vp;
                MatMaterials.lblLayer.Text = "Selected Layer: " + entity.LayerName;

                var ofd = new OpenFileDialog();
                ofd.Filter = "Material File (*.mat)|*.mat|PNG File (*.png)|*.png";

                // Cancelling the file dialog applies nothing, and the parent level is still
                // restored below.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    vp.SetParentAsCurrent(true); // back at the part's level, where SetMaterial looks for its block references (as Set Material does)
                    SetMaterial(new string[] { entity.LayerName }, new string[] { ofd.FileName });
                }

                vp.SetParentAsCurrent(true);

            }
        }


    }
}
