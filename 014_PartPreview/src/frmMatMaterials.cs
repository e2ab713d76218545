/*
 * Implements a modal material picker. The list on the left holds two fixed sources, the materials
 * already in the caller's viewport and a fixed set of Eyeshot library materials, followed by one
 * entry per enterprise folder whose manifest declares swatches. The list view on the right shows
 * 64×64 thumbnails for the chosen source. Enterprise swatches are paged: swatch_filepaths and dt
 * hold every PNG in the folder, search_filepaths holds the search matches, and page_offset,
 * page_size, page and pages pick the slice that LoadPage or LoadSearchPage shows. btnClear.Enabled
 * serves as the mode flag: false pages the whole folder, true pages the search results. Activating
 * an item hands back either SelectedMaterial with DialogResult.Yes or filepath with
 * DialogResult.OK.
 */
using Mitavan.Lib;
using Mitavan.Lib.Images;
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;
using System.Linq;
using DataTable = System.Data.DataTable;
using Eyeshot = devDept.Eyeshot;
using Point = System.Drawing.Point;

namespace PartPreview

{

    public class frmMatMaterials : Form
    {
        /// <summary>
        /// Used only by CreateMaterial, which treats the object returned by Decrypt as an image.
        /// </summary>
        private ImageCrypto imgCrypto = new ImageCrypto();

        #region Form Events

        /// <summary>
        /// Full paths of every *.png in the current enterprise's Swatches folder, filled by
        /// EnterpriseSelected; LoadPage cuts the visible page out of this array.
        /// </summary>
        private string[] swatch_filepaths;
        /// <summary>
        /// Only read from and written back to settings here; the page actually shown is tracked by
        /// page.
        /// </summary>
        private int current_page;
        /// <summary>
        /// Number of items on the current page. LoadPage and LoadSearchPage shrink it on a short
        /// last page, so code that needs the chosen size reads ComboBox1 instead.
        /// </summary>
        private int page_size;
        /// <summary>
        /// Zero-based index of the first item on the current page within swatch_filepaths or
        /// search_filepaths.
        /// </summary>
        private int page_offset;

        /// <summary>
        /// Form Handles
        /// </summary>
        public frmMatMaterials()
        {
            // Load removes the list handler and Shown fills the list, so the designer subscription
            // in InitializeComponent does not fire while DataSource and SelectedIndex are being
            // set.
            this.Closing += frmMatMaterials_Closing;
            this.Shown += frmMatMaterials_Shown;
            this.Load += frmMatMaterials_Load;
            // This call is required by the designer.
            this.InitializeComponent();
        }

        /// <summary>
        /// Prevent events from firing while loading
        /// </summary>
        private void frmMatMaterials_Load(object sender, EventArgs e)
        {
            // Unsubscribe SelectedIndexChanged to prevent firing 2x while loading
            lstEnts.SelectedIndexChanged -= lstEnts_SelectedIndexChanged;
        }

        /// <summary>
        /// Load form
        /// </summary>
        private void frmMatMaterials_Shown(object sender, EventArgs e)
        {

            // Read layout from settings
            current_page = Properties.Settings.Default.materialpage;
            // All four values come from user settings saved by frmMatMaterials_Closing on the
            // previous close.
            page_offset = Properties.Settings.Default.materialoffset;
            page_size = Properties.Settings.Default.materialsize;
            lst_index = Properties.Settings.Default.materiallist;
            // The combo's smallest choice is 50, so a stored size of zero or anything up to 50
            // shows as 50.
            if (page_size <= 50)
            {
                ComboBox1.Text = "50";
            }

            else
            {
                ComboBox1.Text = page_size.ToString();
            }

            // The offscreen viewport must exist before LoadEnterprises, because selecting
            // "Selected Materials" renders untextured materials through CreateMaterialSphere.
            this.CreateViewportLayout();
            this.LoadEnterprises();

        }

        /// <summary>
        /// Save layout for next form load
        /// </summary>
        private void frmMatMaterials_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Save to settings
            Properties.Settings.Default.materialpage = current_page;
            // page_offset is saved as is, but the size comes from the combo text, because
            // page_size may have been trimmed to a short last page.
            Properties.Settings.Default.materialoffset = page_offset;
            Properties.Settings.Default.materialsize = ComboBox1.Text.ToInt32();
            Properties.Settings.Default.materiallist = this.lstEnts.SelectedIndex;
            Properties.Settings.Default.Save();
        }

        #endregion

        #region Form Methods
        /// <summary>
        /// Create listbox items and load enterprises
        /// </summary>
        private void LoadEnterprises()
        {
            // Fills lstEnts once, restores the saved selection and then loads that source by
            // calling the selection handler directly.
            try
            {
                // On a later call the list is already bound, so only the handler removed in Load
                // is reattached.
                if (lstEnts.Items.Count != 0)
                {
                    lstEnts.SelectedIndexChanged += lstEnts_SelectedIndexChanged;
                    return;
                }

                // lstBoxItems keeps the two fixed entries at indices 0 and 1; ents collects
                // enterprises so they can be sorted before being appended.
                var lstBoxItems = new List<listboxitem>();
                var ents = new List<listboxitem>();

                // Add default folder items   
                listboxitem selectedMaterialsItem = new listboxitem();
                selectedMaterialsItem.Text = "Selected Materials";
                // The Tag strings "SELECTED" and "GENERIC" are the keys
                // lstEnts_SelectedIndexChanged switches on; enterprise entries carry their folder
                // path instead.
                selectedMaterialsItem.Tag = "SELECTED";
                lstBoxItems.Add(selectedMaterialsItem);

                listboxitem genericMaterialsItem = new listboxitem();
                genericMaterialsItem.Text = "Generic Materials";
                genericMaterialsItem.Tag = "GENERIC";
                lstBoxItems.Add(genericMaterialsItem);

                // Add enterprises
                foreach (string ent_folder in System.IO.Directory.GetDirectories(PMPointer.GetDataPath()))
                {

                    // s is the folder's last path segment and is passed to
                    // PMPointer.GetSwatchesPath to locate that enterprise's swatches.
                    string s = Path.GetFileNameWithoutExtension(ent_folder);
                    string manifestpath = Path.Combine(ent_folder, "manifest.xml");
                    string swatchespath = PMPointer.GetSwatchesPath(s);

                    if (System.IO.Directory.Exists(swatchespath))
                    {
                        // An enterprise is listed only when its swatches folder holds at least one
                        // file and the folder has a manifest.xml.
                        if ((System.IO.Directory.GetFiles(swatchespath).Count() != 0 & System.IO.File.Exists(manifestpath)))
                        {
                            try
                            {
                                var doc = new XmlDocument();
                                doc.Load(manifestpath);
                                // The manifest must also contain an enterprise/data/swatches node;
                                // the display name comes from the first enterprise/name node.
                                if (doc.SelectNodes("enterprise/data/swatches").Count != 0)
                                {
                                    listboxitem li = new listboxitem();
                                    li.Text = doc.SelectNodes("enterprise/name")[0].InnerText;
                                    li.Tag = ent_folder;
                                    ents.Add(li);
                                }
                            }
                            catch (Exception)
                            {
                                // A manifest that fails to load or lacks a name node is logged and
                                // that enterprise is skipped, so one bad folder does not stop the
                                // rest of the list.
                                Globals.logger.Error(string.Format("Invalid manifest: {0}", manifestpath));
                            }
                        }
                    }
                }

                // Sort the remaining enterprise items alphabetically

                lstBoxItems.AddRange(ents.OrderBy(x => x.Text));

                // Binding through DataSource with DisplayMember Text and ValueMember Tag lets the
                // handler cast SelectedItem back to listboxitem.
                lstEnts.DataSource = lstBoxItems;
                lstEnts.DisplayMember = "Text";
                lstEnts.ValueMember = "Tag";

                // Select previous page
                if (lstEnts.Items.Count <= lst_index)
                {
                    // A saved index past the end, for example after an enterprise folder was
                    // removed, falls back to index 0, "Selected Materials".
                    lst_index = 0;
                }
                lstEnts.SelectedIndex = lst_index;

                // The handler is attached only after SelectedIndex is set and is then invoked by
                // hand, so the first load of the list runs exactly once.
                lstEnts.SelectedIndexChanged += lstEnts_SelectedIndexChanged;
                this.lstEnts_SelectedIndexChanged(null, null);
            }


            catch (Exception ex)
            {
                Globals.logger.Error(ex, ex.ToString(), true, "Error");
            }
        }

        /// <summary>
        /// Handle response for listbox  selection changed
        /// </summary>
        private void lstEnts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, in which case nothing is loaded.
            var lstBoxItem = ((listboxitem)this.lstEnts.SelectedItem);
            if (lstBoxItem == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            txtSearch.ReadOnly = false;

            // Tag is a string, so == compares the text against the fixed keys set in
            // LoadEnterprises.
            if (lstBoxItem.Tag == "SELECTED")
            {
                LoadSelectedPage();
            }

            else if (lstBoxItem.Tag == "GENERIC")
            {
                // The generic set is a fixed short list, so the search box is made read-only for
                // it; any other choice makes it editable again.
                txtSearch.ReadOnly = true;
                LoadGenericPage();
            }

            else
            {
                // ent_folder must be set before EnterpriseSelected, which reads the Swatches
                // subfolder from it and stamps it into every item's Tag.
                ent_folder = lstBoxItem.Tag;
                EnterpriseSelected();
                // Only enterprise choices save the index immediately; the closing handler saves
                // the index for any choice.
                Properties.Settings.Default.materiallist = this.lstEnts.SelectedIndex;
                Properties.Settings.Default.Save();
            }

            this.Cursor = Cursors.Default;

        }


        #endregion

        /// <summary>
        /// Load an image from file without keeping the file locked
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Image FastLoad(string path)
        {
            // Reading all bytes first releases the file at once. The MemoryStream is not disposed,
            // because Image.FromStream requires the stream to stay open for the image's lifetime.
            MemoryStream ms = new MemoryStream(File.ReadAllBytes(path));
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Create material from image
        /// </summary>
        private Eyeshot.Material CreateMaterial(string material_path, string material_name)
        {
            // The result is used both as the texture bytes and, when its format is PNG, as the
            // alpha map, so PNG transparency carries into the material.
            var vp_mat_img = imgCrypto.Decrypt(material_path);

            var vp_mat = new devDept.Eyeshot.Material(material_name);
            vp_mat.TextureImage = vp_mat_img.ToByteArray();
            // Zero environment reflection, minimal shininess and a black specular color keep the
            // texture's own colors in the render.
            vp_mat.Environment = 0;
            vp_mat.Shininess = 1;
            vp_mat.Specular = System.Drawing.Color.Black;

            if (vp_mat_img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
            {
                vp_mat.AlphaMapImage = vp_mat_img.ToByteArray();
            }
            return vp_mat;
        }

        /// <summary>
        /// Load colors stored in viewport
        /// </summary>
        private void LoadSelectedPage()
        {
            // Lists the materials of the caller-supplied viewport vp; vp is not assigned in this
            // class, and any failure is logged by the catch below.
            try
            {
                this.imgMat.Images.Clear();
                this.lvwMats.Clear();
                this.lvwMats.LargeImageList = this.imgMat;
                this.lvwMats.SmallImageList = this.imgMat;

                lvwMats.BeginUpdate();
                int x = 0;
                // Each pass adds exactly one image to imgMat, so the counter x stays equal to the
                // new image's index in the list.
                foreach (var mat in vp.Materials)
                {
                    // A material without a texture has nothing to thumbnail, so it is rendered
                    // onto a sphere in the offscreen viewport instead.
                    if (mat.TextureImage == null)
                    {
                        using (Bitmap sphereImg = CreateMaterialSphere(mat))
                        using (Image sphereThumb = sphereImg.GetThumbnailImage(64, 64, null, IntPtr.Zero))
                        {
                            // The thumbnail is cloned because the using blocks dispose both the
                            // sphere bitmap and its thumbnail when they end.
                            imgMat.Images.Add((Image)sphereThumb.Clone());
                        }

                    }

                    else
                    {
                        using (Image texImg = mat.TextureImage.ToImage())
                        using (Image texThumb = texImg.GetThumbnailImage(64, 64, null, IntPtr.Zero))
                        {
                            imgMat.Images.Add((Image)texThumb.Clone());
                        }

                    }

                    ListViewItem item = new ListViewItem();
                    item.Tag = mat;
                    item.Text = mat.Name;
                    // ToolTipText carries the source key that lvwMat_ItemActivate reads back; Tag
                    // holds the material itself.
                    item.ToolTipText = "SELECTED";
                    item.ImageIndex = x;
                    lvwMats.Items.Add(item);
                    x += 1;


                }
                lvwMats.EndUpdate();

                // Viewport materials are shown all at once, so paging is disabled.
                lblPages.Text = "Page: 1 of 1";
                btnNext.Enabled = false;
                btnBack.Enabled = false;
            }

            catch (Exception ex)
            {
                Globals.logger.Error(ex, ex.ToString(), true, "Error");
            }

        }

        /// <summary>
        /// Load generic materials
        /// </summary>
        private void LoadGenericPage()
        {
            try
            {
                this.imgMat.Images.Clear();
                this.lvwMats.Clear();
                this.lvwMats.LargeImageList = this.imgMat;
                this.lvwMats.SmallImageList = this.imgMat;

                lvwMats.BeginUpdate();
                // Fixed list of 23 Eyeshot library materials shown in this order.
                var generic_mats = new Eyeshot.Material[] { Eyeshot.Material.Aluminium, Eyeshot.Material.BlackRubber, Eyeshot.Material.Brass, Eyeshot.Material.Bronze, Eyeshot.Material.Chrome, Eyeshot.Material.Copper, Eyeshot.Material.Emerald, Eyeshot.Material.Gold, Eyeshot.Material.Jade, Eyeshot.Material.Magnesium
                , Eyeshot.Material.Obsidian, Eyeshot.Material.Pearl, Eyeshot.Material.Pewter, Eyeshot.Material.PolishedBronze, Eyeshot.Material.PolishedCopper, Eyeshot.Material.PolishedGold, Eyeshot.Material.PolishedSilver, Eyeshot.Material.Ruby, Eyeshot.Material.Silver, Eyeshot.Material.StainlessSteel
                        , Eyeshot.Material.StructuralSteel, Eyeshot.Material.Titanium, Eyeshot.Material.Turquoise };
                var x = 0;
                foreach (Eyeshot.Material gmat in generic_mats)
                {
                    var manager = Properties.Resources.ResourceManager;
                    // Each thumbnail is a project resource whose key equals the material's Name.
                    imgMat.Images.Add((Image)manager.GetObject(gmat.Name));
                    ListViewItem item = new ListViewItem();
                    item.Tag = gmat;
                    item.ToolTipText = "GENERIC";
                    item.Text = gmat.Name;
                    item.ImageIndex = x;
                    lvwMats.Items.Add(item);
                    x += 1;

                }
                lvwMats.EndUpdate();

                lblPages.Text = "Page: 1 of 1";
                btnNext.Enabled = false;
                btnBack.Enabled = false;
            }

            catch (Exception ex)
            {
                Globals.logger.Error(ex, ex.ToString(), true, "Error");
            }
        }

        /// <summary>
        /// Offscreen Eyeshot control built by CreateViewportLayout; as far as this class goes it is
        /// used only to render material spheres and is never added to the form.
        /// </summary>
        devDept.Eyeshot.Control.Design viewportlayout1;
        /// <summary>
        /// Folder of the current enterprise, taken from the selected list entry's Tag.
        /// </summary>
        private string ent_folder;
        /// <summary>
        /// Index of the list entry to restore, read from settings in Shown.
        /// </summary>
        private int lst_index;
        /// <summary>
        /// Create viewport used for rendering materials
        /// </summary>
        private void CreateViewportLayout()
        {

            // The control is created without a parent; CreateControl forces its handle so it can
            // render bitmaps while hidden.
            viewportlayout1 = new devDept.Eyeshot.Control.Design();
            viewportlayout1.Viewports.Add(new Eyeshot.Control.Viewport());
            viewportlayout1.CreateControl();

            // Solid white background, culled backfaces, no shadows or reflections and hidden
            // toolbar, icons and origin symbol leave only the shaded sphere in the captured image.
            viewportlayout1.ActiveViewport.Background.StyleMode = devDept.Graphics.backgroundStyleType.Solid;
            viewportlayout1.Backface.ColorMethod = devDept.Graphics.backfaceColorMethodType.Cull;
            viewportlayout1.ActiveViewport.Background.TopColor = Color.White;
            viewportlayout1.Shaded.ShadowMode = devDept.Graphics.shadowType.None;
            viewportlayout1.Viewports[0].ToolBar.Visible = false;
            viewportlayout1.ActiveViewport.CoordinateSystemIcon.Visible = false;
            viewportlayout1.Rendered.PlanarReflections = false;
            viewportlayout1.ActiveViewport.OriginSymbol.Visible = false;
            viewportlayout1.ActiveViewport.ViewCubeIcon.Visible = false;
            viewportlayout1.UseShaders = false;
            viewportlayout1.ActiveViewport.DisplayMode = devDept.Eyeshot.displayType.Rendered;
            viewportlayout1.SetView(devDept.Eyeshot.viewType.Left);
        }

        /// <summary>
        /// Create material sphere from provided material
        /// </summary>
        public System.Drawing.Bitmap CreateMaterialSphere(Eyeshot.Material mat)
        {

            // AddOrReplace lets the same material name be rendered again without a duplicate-name
            // conflict.
            viewportlayout1.Materials.AddOrReplace(mat);
            Mesh sphere = Mesh.CreateSphere(6000, 36, 18, Mesh.natureType.RichSmooth);
            sphere.ApplyMaterial(mat.Name, devDept.Geometry.textureMappingType.Spherical, 1, 1);
            // Clearing first means each render contains only the current sphere; ZoomFit then
            // frames it before capture.
            this.viewportlayout1.Entities.Clear();
            this.viewportlayout1.Entities.Add(sphere);
            this.viewportlayout1.ZoomFit();
            // Callers own the returned bitmap; LoadSelectedPage disposes it after taking a
            // thumbnail.
            return this.viewportlayout1.RenderToBitmap(1);
        }

        /// <summary>
        /// Handle response for material double click
        /// </summary>
        private void lvwMat_ItemActivate(object sender, EventArgs e)
        {

            // The item's ToolTipText records which page produced it, so it decides how the choice
            // is returned.
            if (lvwMats.SelectedItems[0].ToolTipText == "GENERIC")
            {
                this.SelectedMaterial = (Eyeshot.Material)lvwMats.SelectedItems[0].Tag;
                // Setting DialogResult on a modal form closes it; Yes tells the caller to read
                // SelectedMaterial.
                this.DialogResult = DialogResult.Yes;
            }

            else if (lvwMats.SelectedItems[0].ToolTipText == "SELECTED")
            {
                this.SelectedMaterial = (Eyeshot.Material)lvwMats.SelectedItems[0].Tag;
                this.DialogResult = DialogResult.Yes;
            }


            else if (lvwMats.SelectedItems[0].ToolTipText == "ENTERPRISE")
            {

                // Tag holds the enterprise folder and Text the swatch file name without extension,
                // so both candidate files are rebuilt from them.
                string materialpath = Path.Combine(lvwMats.SelectedItems[0].Tag.ToString(), "Materials", lvwMats.SelectedItems[0].Text + ".mat");
                string swatchpath = Path.Combine(lvwMats.SelectedItems[0].Tag.ToString(), "Swatches", lvwMats.SelectedItems[0].Text + ".png");
                // A .mat file takes priority over the .png swatch of the same name.
                if (File.Exists(materialpath))
                {
                    filepath = materialpath;
                }
                else if (File.Exists(swatchpath))
                {
                    filepath = swatchpath;
                }
                else
                {
                    Globals.logger.Error(String.Format("Material/Swatch Files Missing - {0} and {1}", materialpath, swatchpath));

                    // With neither file present the error is logged and the dialog stays open.
                    return;
                }

                // OK tells the caller to read filepath rather than SelectedMaterial.
                this.DialogResult = DialogResult.OK;
            }

        }

        /// <summary>
        /// Changing the page size returns to the first page of whichever list is active and saves
        /// the new size.
        /// </summary>
        private void ComboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            Properties.Settings.Default.materialsize =  ComboBox1.Text.ToInt32();
            page_size = ComboBox1.Text.ToInt32();
            page_offset = 0;
            // Example: 120 rows at size 50 gives pages = ceil(2.4) = 3, while page is reset to 1.
            page = 1;

            // A disabled Clear button means no search is active, so the full enterprise list is
            // paged.
            if (btnClear.Enabled == false)
            {
                if (dt != null)
                    pages = (int)Math.Ceiling(Convert.ToDecimal(dt.Rows.Count) / page_size);
                this.LoadPage();
            }

            else
            {
                // The null checks keep the old page count when no enterprise or search has been
                // loaded yet.
                if (search_filepaths != null)
                    pages = (int)Math.Ceiling(Convert.ToDecimal(search_filepaths.Length) / page_size);
                this.LoadSearchPage();
            }
            Properties.Settings.Default.Save();
            this.Cursor = Cursors.Default;
            Application.DoEvents();
        }
        /// <summary>
        /// Declare viewport variable
        /// </summary>
        public devDept.Eyeshot.Control.Design vp;

        /// <summary>
        /// File path of selected material
        /// </summary>
        public string filepath;

        /// <summary>
        /// Selected Material
        /// </summary>
        public Eyeshot.Material SelectedMaterial;
        /// <summary>
        /// One-based number of the page shown; 0 after a search with no matches.
        /// </summary>
        private int page;
        /// <summary>
        /// Total page count, ceil(item count / combo size).
        /// </summary>
        private int pages;
        /// <summary>
        /// View over swatch_filepaths or search_filepaths from page_offset for page_size entries.
        /// </summary>
        private ArraySegment<string> pagemats;
        /// <summary>
        /// Columns filename (no extension) and filepath for every swatch PNG; SearchMaterials
        /// filters on it and LoadPage uses its row count.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Full paths of the swatches whose file name matched the last search.
        /// </summary>
        string[] search_filepaths;

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Disabling Clear switches back to browsing mode before EnterpriseSelected reloads the
            // full folder, which also empties the search box.
            btnClear.Enabled = false;
            this.EnterpriseSelected();
        }

        /// <summary>
        /// Escape a value for use inside a LIKE filter expression
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // A null search text becomes an empty pattern, which matches every row.
            if (value == null)
                return "";
            var sb = new System.Text.StringBuilder();
            foreach (char ch in value)
            {
                // In DataTable filter syntax * and % are wildcards and brackets delimit escapes,
                // so these characters are wrapped in brackets to match literally.
                if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
                {
                    sb.Append('[').Append(ch).Append(']');
                }
                else if (ch == '\'')
                {
                    // A single quote would end the quoted literal, so it is doubled. Example:
                    // a*b's becomes a[*]b''s.
                    sb.Append("''");
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        private void SearchMaterials(string search_text)
        {

            try
            {
                if (dt == null)
                    return;
                this.Cursor = Cursors.WaitCursor;
                // Wildcards on both sides make this a "contains" match on the file name.
                var results = dt.Select("filename LIKE '*" + EscapeLikeValue(search_text) + "*'");

                ArrayList ar = new ArrayList();
                for (int i = 0; i <= results.Length - 1; i++)
                {
                    ar.Add(results[i]["filepath"]);
                }
                search_filepaths = (string[])ar.ToArray(typeof(string));
                // With no matches the grid and image list are emptied and both paging buttons
                // disabled, and the label later reads "Page: 0 of 0".
                if (search_filepaths.Length == 0)
                {
                    this.page_offset = 0;
                    page = 0;
                    pages = 0;
                    btnNext.Enabled = false;
                    btnBack.Enabled = false;
                    this.Cursor = Cursors.Default;
                    this.imgMat.Images.Clear();
                    this.lvwMats.Clear();
                    this.lvwMats.LargeImageList = this.imgMat;
                    this.lvwMats.SmallImageList = this.imgMat;
                }

                else
                {
                    this.page_offset = 0;
                    // With offset 0 this is (0 + size) / size, so page is always 1 here.
                    page = (int)Math.Ceiling(Convert.ToDecimal((page_offset + page_size) / page_size));
                    pages = (int)Math.Ceiling(Convert.ToDecimal(search_filepaths.Length) / ComboBox1.Text.ToInt32());
                    this.LoadSearchPage();
                }
                lblPages.Text = string.Format("Page: {0} of {1}", page, pages);
            }

            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.logger.Error(ex, ex.ToString(), true, "Error");
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Advances by the current page_size, which equals the combo size on every page but the
            // last.
            page_offset = page_offset + page_size;

            if (btnClear.Enabled == false)
            {

                if (!(page_offset < swatch_filepaths.Length))
                {
                    // If the new offset runs past the end, it is pulled back so the final
                    // page_size items are shown.
                    page_offset = swatch_filepaths.Length - page_size;

                }
                // Integer division happens before Ceiling. Example: offset 100, size 50 gives (150
                // / 50) = page 3.
                page = (int)Math.Ceiling(Convert.ToDecimal((page_offset + page_size) / page_size));
                lblPages.Text = string.Format("Page: {0} of {1}", page, pages);
                this.LoadPage();
            }

            else
            {
                if (!(page_offset < search_filepaths.Length))
                {
                    page_offset = search_filepaths.Length - page_size;
                }
                page = (int)Math.Ceiling(Convert.ToDecimal((page_offset + page_size) / page_size));
                lblPages.Text = string.Format("Page: {0} of {1}", page, pages);
                this.LoadSearchPage();
            }
            return;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // page_size is reset from the combo first, because the last page may have trimmed it.
            // Example: page 3 of 120 items holds 20; going back sets size 50 and offset 50, giving
            // page 100 / 50 = 2.
            page_size = ComboBox1.Text.ToInt32();
            page_offset = page_offset - page_size;
            // An offset that would go below zero is clamped to the first page.
            if (!(page_offset > 0))
            {
                page_offset = 0;
            }

            page = (int)Math.Ceiling(Convert.ToDecimal((page_offset + page_size) / page_size));
            lblPages.Text = string.Format("Page: {0} of {1}", page, pages);
            // Reloads the page from whichever list is active, using the same mode flag as
            // btnNext_Click.
            if (btnClear.Enabled == false)
            {
                this.LoadPage();
            }

            else
            {

                this.LoadSearchPage();

            }
        }

        /// <summary>
        /// Rebuilds the full swatch list for ent_folder, leaves search mode and shows the first
        /// page.
        /// </summary>
        private void EnterpriseSelected()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                txtSearch.Text = "";
                btnClear.Enabled = false;

                if (Directory.Exists(Path.Combine(ent_folder, "Swatches")))
                {

                    // An empty folder is only logged; dt is still built with zero rows and the
                    // page still loads.
                    swatch_filepaths = Directory.GetFiles(Path.Combine(ent_folder, "Swatches"), "*.png");
                    if (swatch_filepaths.Length == 0)
                    {
                        Globals.logger.Error(string.Format("Files missing in: {0}", Path.Combine(ent_folder, "Swatches")));

                    }

                    dt = new DataTable();
                    dt.Columns.Add("filename");
                    dt.Columns.Add("filepath");
                    var dirInfo = new DirectoryInfo(Path.Combine(ent_folder, "Swatches"));
                    // dt is listed from the same folder and pattern as swatch_filepaths, so
                    // LoadPage can size pages by dt's row count and slice the array.
                    foreach (var file in dirInfo.GetFiles("*.png"))
                    {
                        dt.Rows.Add(Path.GetFileNameWithoutExtension(file.Name), file.FullName);
                    }
                }

                else
                {
                    Globals.logger.Error(string.Format("Folder missing: {0}", Path.Combine(ent_folder, "Swatches")));
                    // Without a Swatches folder, swatch_filepaths and dt keep the previous
                    // enterprise's contents and the page is not reloaded.
                    return;
                }

                page_offset = 0;
                page_size = ComboBox1.Text.ToInt32();
                page = (int)Math.Ceiling(Convert.ToDecimal((page_offset + page_size) / page_size));
                // Example: 120 swatches at size 50 gives pages = ceil(2.4) = 3.
                pages = (int)Math.Ceiling(Convert.ToDecimal(dt.Rows.Count) / ComboBox1.Text.ToInt32());
                lblPages.Text = string.Format("Page: {0} of {1}", page, pages);
                LoadPage();
            }

            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.logger.Error(ex, ex.ToString(), true, "Error");
            }
        }

        private void LoadPage()
        {

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // When the folder has fewer items than the chosen size, one page holds them all,
                // for example 30 items at size 50 gives page_size 30.
                if (dt.Rows.Count < ComboBox1.Text.ToInt32())
                {
                    this.page_size = dt.Rows.Count;
                }

                else if (page == pages)
                {
                    // On the last page only the remainder is taken. Example: 120 rows at size 50
                    // on page 3 gives 120 − 150 + 50 = 20, covering indices 100 to 119.
                    this.page_size = dt.Rows.Count - (page * ComboBox1.Text.ToInt32()) + ComboBox1.Text.ToInt32();
                }

                else
                {
                    // Every other page takes the full combo size.
                    this.page_size = ComboBox1.Text.ToInt32();
                }
                //Prevent exceptions when less than # swatches then total page size
                this.imgMat.Images.Clear();
                this.lvwMats.Clear();
                this.lvwMats.LargeImageList = this.imgMat;
                this.lvwMats.SmallImageList = this.imgMat;

                lvwMats.BeginUpdate();
                // ArraySegment throws if page_offset + page_size exceeds the array length; the
                // catch below logs that case.
                pagemats = new ArraySegment<string>(swatch_filepaths, page_offset, page_size);
                int x = 0;
                foreach (string image_file in pagemats)
                {
                    // Files deleted since the folder was listed are skipped. x counts only added
                    // items, so image indices stay aligned with imgMat.
                    if (System.IO.File.Exists(image_file))
                    {
                        Image f = this.FastLoad(image_file);
                        Image fThumb = f.GetThumbnailImage(64, 64, null, IntPtr.Zero);
                        // The thumbnail is cloned and the clone added, so both the full image and
                        // the thumbnail can be disposed right away.
                        Image fC = (Image)fThumb.Clone();
                        fThumb.Dispose();
                        imgMat.Images.Add(fC);
                        f.Dispose();

                        ListViewItem item = new ListViewItem();
                        // Every enterprise item's Tag is the folder path; lvwMat_ItemActivate
                        // combines it with the item Text to find the .mat or .png.
                        item.Tag = ent_folder;
                        item.ToolTipText = "ENTERPRISE";
                        item.Text = Path.GetFileNameWithoutExtension(image_file);
                        item.ImageIndex = x;
                        lvwMats.Items.Add(item);
                        x += 1;
                    }
                }
                lvwMats.EndUpdate();
                // Items counts what was actually added on this page, which may be less than
                // page_size if files went missing.
                lblItems.Text = String.Format("Items: {0}", this.lvwMats.Items.Count);
                lblTotalItems.Text = String.Format("Total Items: {0}", dt.Rows.Count);
                lblPages.Text = String.Format("Page: {0} of {1}", page, pages);
                // Next is enabled only before the last page and Back only after the first, so the
                // buttons cannot step outside 1..pages.
                if (page >= pages)
                {
                    btnNext.Enabled = false;
                }

                else
                {
                    btnNext.Enabled = true;
                }

                if (page == 1)
                {
                    btnBack.Enabled = false;

                }

                else
                {
                    btnBack.Enabled = true;
                }

                this.Cursor = Cursors.Default;
            }

            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.logger.Error(ex, ex.ToString(), true, "Error");
            }



        }
        /// <summary>
        /// Same steps as LoadPage, but over search_filepaths, with totals taken from the number of
        /// matches.
        /// </summary>
        private void LoadSearchPage()
        {

            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (search_filepaths.Length < ComboBox1.Text.ToInt32())
                {
                    this.page_size = search_filepaths.Length;
                }

                else if (page == pages)

                {
                    // Same remainder rule as LoadPage. Example: 73 matches at size 50 on page 2
                    // gives 73 − 100 + 50 = 23.
                    this.page_size = search_filepaths.Length - (page * ComboBox1.Text.ToInt32()) + ComboBox1.Text.ToInt32();
                }

                else
                {
                    this.page_size = ComboBox1.Text.ToInt32();
                }

                //Prevent exceptions when less than # swatches then total page size
                this.imgMat.Images.Clear();
                this.lvwMats.Clear();
                this.lvwMats.LargeImageList = this.imgMat;
                this.lvwMats.SmallImageList = this.imgMat;

                lvwMats.BeginUpdate();
                pagemats = new ArraySegment<string>(search_filepaths, page_offset, page_size);
                int x = 0;
                foreach (string image_file in pagemats)
                {
                    if (System.IO.File.Exists(image_file))
                    {
                        Image f = this.FastLoad(image_file);
                        Image fThumb = f.GetThumbnailImage(64, 64, null, IntPtr.Zero);
                        Image fC = (Image)fThumb.Clone();
                        fThumb.Dispose();
                        imgMat.Images.Add(fC);
                        f.Dispose();

                        ListViewItem item = new ListViewItem();
                        // Matches come from the current enterprise's table, so ent_folder is still
                        // the correct folder for the item.
                        item.Tag = ent_folder;
                        item.ToolTipText = "ENTERPRISE";
                        item.Text = Path.GetFileNameWithoutExtension(image_file);
                        item.ImageIndex = x;
                        lvwMats.Items.Add(item);
                        x += 1;
                    }
                }
                lvwMats.EndUpdate();
                lblItems.Text = String.Format("Items: {0}", this.lvwMats.Items.Count);
                lblTotalItems.Text = String.Format("Total Items: {0}", search_filepaths.Length);
                lblPages.Text = String.Format("Page: {0} of {1}", page, pages);
                if (page >= pages)
                {
                    btnNext.Enabled = false;
                }

                else
                {
                    btnNext.Enabled = true;
                }

                if (page == 1)
                {
                    btnBack.Enabled = false;

                }

                else
                {
                    btnBack.Enabled = true;
                }

                this.Cursor = Cursors.Default;
            }

            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.logger.Error(ex, ex.ToString(), true, "Error");
            }


        }

        private void TextBox1_KeyUp(object sender, KeyEventArgs e)
        {

            // Searching starts at three characters, and enabling Clear switches paging to the
            // search results.
            if (txtSearch.TextLength >= 3)
            {
                btnClear.Enabled = true;
                SearchMaterials(txtSearch.Text);
            }

            else if (txtSearch.TextLength <= 3)
            {
                // Clicking Clear returns to the full enterprise list through btnClear_Click.
                btnClear.PerformClick();
            }

            return;
        }

        #region Designer

        /// <summary>
        /// Owns imgMat, so it is disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        internal ListBox lstEnts;
        internal ListView lvwMats;
        internal ImageList imgMat;
        internal Button btnNext;
        internal Button btnBack;
        internal SplitContainer SplitContainer1;
        internal StatusStrip StatusStrip1;
        internal ToolStripStatusLabel lblPages;
        public ToolStripStatusLabel lblLayer;
        internal Label Label1;
        internal Label Label2;
        internal Label Label3;
        internal ComboBox ComboBox1;
        internal Label Label4;
        internal TextBox txtSearch;
        internal Button btnClear;
        internal ToolStripStatusLabel lblItems;
        internal ToolStripStatusLabel lblTotalItems;

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // The finally ensures the base Form is disposed even if disposing the components
            // throws.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Designer-generated layout and wiring. It subscribes lstEnts.SelectedIndexChanged, which
        /// the Load handler removes again, and fills ComboBox1 with fixed sizes 50 to 500 in a
        /// drop-down list, so page sizes come only from those values.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstEnts = new ListBox();
            this.lvwMats = new ListView();
            this.imgMat = new ImageList(this.components);
            this.btnNext = new Button();
            this.btnBack = new Button();
            this.SplitContainer1 = new SplitContainer();
            this.Label1 = new Label();
            this.btnClear = new Button();
            this.txtSearch = new TextBox();
            this.Label4 = new Label();
            this.Label2 = new Label();
            this.StatusStrip1 = new StatusStrip();
            this.lblLayer = new ToolStripStatusLabel();
            this.lblItems = new ToolStripStatusLabel();
            this.lblTotalItems = new ToolStripStatusLabel();
            this.lblPages = new ToolStripStatusLabel();
            this.Label3 = new Label();
            this.ComboBox1 = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)this.SplitContainer1).BeginInit();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.StatusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstEnts
            // 
            this.lstEnts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstEnts.FormattingEnabled = true;
            this.lstEnts.IntegralHeight = false;
            this.lstEnts.Location = new Point(0, 16);
            this.lstEnts.Name = "lstEnts";
            this.lstEnts.Size = new Size(200, 471);
            this.lstEnts.TabIndex = 0;
            this.lstEnts.SelectedIndexChanged += lstEnts_SelectedIndexChanged;
            // 
            // lvwMats
            // 
            this.lvwMats.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwMats.LargeImageList = this.imgMat;
            this.lvwMats.Location = new Point(0, 55);
            this.lvwMats.Name = "lvwMats";
            this.lvwMats.Size = new Size(601, 432);
            this.lvwMats.SmallImageList = this.imgMat;
            this.lvwMats.TabIndex = 1;
            this.lvwMats.UseCompatibleStateImageBehavior = false;
            this.lvwMats.ItemActivate += lvwMat_ItemActivate;
            // 
            // imgMat
            // 
            this.imgMat.ColorDepth = ColorDepth.Depth32Bit;
            this.imgMat.ImageSize = new Size(64, 64);
            this.imgMat.TransparentColor = Color.Transparent;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(742, 507);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += btnNext_Click;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnBack.Location = new Point(661, 507);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(75, 23);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += btnBack_Click;
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.SplitContainer1.FixedPanel = FixedPanel.Panel1;
            this.SplitContainer1.Location = new Point(12, 12);
            this.SplitContainer1.Name = "SplitContainer1";
            this.SplitContainer1.Panel1.Controls.Add(this.Label1);
            this.SplitContainer1.Panel1.Controls.Add(this.lstEnts);
            this.SplitContainer1.Panel2.Controls.Add(this.btnClear);
            this.SplitContainer1.Panel2.Controls.Add(this.txtSearch);
            this.SplitContainer1.Panel2.Controls.Add(this.Label4);
            this.SplitContainer1.Panel2.Controls.Add(this.Label2);
            this.SplitContainer1.Panel2.Controls.Add(this.lvwMats);
            this.SplitContainer1.Size = new Size(805, 487);
            this.SplitContainer1.SplitterDistance = 200;
            this.SplitContainer1.TabIndex = 6;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new Point(-3, 0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(59, 13);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Enterprises";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new Point(526, 14);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(75, 23);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += btnClear_Click;
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSearch.Location = new Point(0, 16);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(520, 20);
            this.txtSearch.TabIndex = 4;
            this.txtSearch.KeyUp += TextBox1_KeyUp;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new Point(-3, 0);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(81, 13);
            this.Label4.TabIndex = 3;
            this.Label4.Text = "Material Search";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new Point(-3, 39);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(49, 13);
            this.Label2.TabIndex = 2;
            this.Label2.Text = "Materials";
            // 
            // StatusStrip1
            // 
            this.StatusStrip1.Items.AddRange(new ToolStripItem[] { this.lblLayer, this.lblItems, this.lblTotalItems, this.lblPages });
            this.StatusStrip1.Location = new Point(0, 539);
            this.StatusStrip1.Name = "StatusStrip1";
            this.StatusStrip1.Size = new Size(829, 22);
            this.StatusStrip1.TabIndex = 8;
            this.StatusStrip1.Text = "StatusStrip1";
            // 
            // lblLayer
            // 
            this.lblLayer.BackColor = SystemColors.Control;
            this.lblLayer.Name = "lblLayer";
            this.lblLayer.Size = new Size(117, 17);
            this.lblLayer.Text = "Selected Layer: None";
            // 
            // lblItems
            // 
            this.lblItems.BackColor = SystemColors.Control;
            this.lblItems.Name = "lblItems";
            this.lblItems.Size = new Size(552, 17);
            this.lblItems.Spring = true;
            this.lblItems.Text = "Items: 0";
            this.lblItems.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblTotalItems
            // 
            this.lblTotalItems.BackColor = SystemColors.Control;
            this.lblTotalItems.Name = "lblTotalItems";
            this.lblTotalItems.Size = new Size(77, 17);
            this.lblTotalItems.Text = "Total Items: 0";
            // 
            // lblPages
            // 
            this.lblPages.BackColor = SystemColors.Control;
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new Size(68, 17);
            this.lblPages.Text = "Page: 0 of 0";
            this.lblPages.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Label3
            // 
            this.Label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.Label3.AutoSize = true;
            this.Label3.Location = new Point(9, 512);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(44, 13);
            this.Label3.TabIndex = 9;
            this.Label3.Text = "Display:";
            // 
            // ComboBox1
            // 
            this.ComboBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBox1.FormattingEnabled = true;
            this.ComboBox1.Items.AddRange(new object[] { "50", "100", "250", "300", "350", "400", "450", "500" });
            this.ComboBox1.Location = new Point(59, 509);
            this.ComboBox1.Name = "ComboBox1";
            this.ComboBox1.Size = new Size(54, 21);
            this.ComboBox1.TabIndex = 10;
            this.ComboBox1.SelectionChangeCommitted += ComboBox1_SelectionChangeCommitted;
            // 
            // frmMatMaterials
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(829, 561);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.ComboBox1);
            this.Controls.Add(this.StatusStrip1);
            this.Controls.Add(this.SplitContainer1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Name = "frmMatMaterials";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Materials";
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel1.PerformLayout();
            this.SplitContainer1.Panel2.ResumeLayout(false);
            this.SplitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.SplitContainer1).EndInit();
            this.SplitContainer1.ResumeLayout(false);
            this.StatusStrip1.ResumeLayout(false);
            this.StatusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Listbox entry with display text and value
        /// </summary>
        private class listboxitem
        {
            /// <summary>
            /// Shown in lstEnts through DisplayMember.
            /// </summary>
            public string Text { get; set; }
            /// <summary>
            /// Either "SELECTED", "GENERIC" or an enterprise folder path;
            /// lstEnts_SelectedIndexChanged branches on it.
            /// </summary>
            public string Tag { get; set; }
        }

    }
}
