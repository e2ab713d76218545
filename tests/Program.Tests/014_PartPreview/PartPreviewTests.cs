using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using Mitavan.Lib;
using Xunit;
using Point = System.Drawing.Point;

namespace PartPreview.Tests
{
    // The example of the README: a form holding the preview, opening a DXF made for the run.
    [Collection("PMPointer")]
    public class PartPreviewTests : IDisposable
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "partpreview_tests");
        readonly Form form = new Form { ClientSize = new Size(400, 300) };
        readonly PartPreviewControl preview = new PartPreviewControl { Dock = DockStyle.Fill };
        readonly Design vp;
        bool? opened;

        public PartPreviewTests()
        {
            Directory.CreateDirectory(Dir);
            form.Controls.Add(preview);
            form.CreateControl();
            vp = Get<Design>(preview, "vp");
            preview.OpenDXF_Complete += ok => opened = ok;
        }

        public void Dispose() => form.Dispose();

        static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        static void Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        ToolStripMenuItem Item(string name) => Get<ToolStripMenuItem>(preview, name);
        static object Setting(string name)
        {
            var settings = typeof(PartPreviewControl).Assembly.GetType("PartPreview.Properties.Settings").GetProperty("Default").GetValue(null);
            return settings.GetType().GetProperty(name).GetValue(settings);
        }

        // A chair block (seat of two 3D faces, frame of one face and a line) inserted once, plus a label.
        static string PartDxf(string name, string block, double x)
        {
            string Face(string layer, string pts) => "0\n3DFACE\n8\n" + layer + "\n" + pts;
            string sq(double z) => $"10\n0\n20\n0\n30\n{z}\n11\n10\n21\n0\n31\n{z}\n12\n10\n22\n10\n32\n{z}\n13\n0\n23\n10\n33\n{z}\n";
            string dxf = "0\nSECTION\n2\nTABLES\n0\nTABLE\n2\nLAYER\n0\nLAYER\n2\nSEAT\n62\n1\n0\nLAYER\n2\nFRAME\n62\n5\n0\nENDTAB\n0\nENDSEC\n"
                + "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\n" + block + "\n10\n0\n20\n0\n30\n0\n"
                + Face("SEAT", sq(4)) + Face("SEAT", sq(5)) + Face("FRAME", sq(0)) + "0\nLINE\n8\nFRAME\n10\n0\n20\n0\n30\n0\n11\n0\n21\n0\n31\n4\n"
                + "0\nENDBLK\n0\nENDSEC\n0\nSECTION\n2\nENTITIES\n0\nINSERT\n8\n0\n2\n" + block + $"\n10\n{x}\n20\n0\n30\n0\n"
                + "0\nTEXT\n8\nLABEL\n10\n0\n20\n-3\n30\n0\n40\n1\n1\n" + name + "\n0\nENDSEC\n0\nEOF\n";
            string path = Path.Combine(Dir, name + ".dxf");
            File.WriteAllText(path, dxf);
            return path;
        }

        void Open(bool is3D = true) => preview.OpenDXF("ENT", "PART-1", "CAT", PartDxf("PART-1", "CHAIR", 0), is3D, Path.Combine(Dir, "PART-1.png"));

        // Screen point of the (first) block reference, for the menu commands that act on the entity under the mouse.
        void PointAtBlock()
        {
            vp.SetView(viewType.Top);
            vp.ZoomFit();
            var br = vp.Entities.OfType<BlockReference>().First();
            for (int x = 0; x < 400; x += 5)
                for (int y = 0; y < 300; y += 5)
                    if (vp.GetEntityUnderMouseCursor(new Point(x, y), true) == vp.Entities.IndexOf(br)) { Globals.mousepos = new Point(x, y); return; }
            throw new Exception("block not on screen");
        }

        // Answers the next modal dialog of type T (WinForms timer ticks inside its modal loop).
        static void Answer<T>(Action<T> act, Func<T, bool> which = null) where T : Form
        {
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) => { var f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (which == null || which(x))); if (f != null) { t.Stop(); t.Dispose(); act(f); } };
            t.Start();
        }

        // Answers the next file dialog (Mono shows it as a form of its own) with OK on the file and filter given.
        static void AnswerFile(string path, int filter = 1)
        {
            FileDialog Owner(Form f) => f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as FileDialog;
            Answer<Form>(f =>
            {
                Owner(f).FileName = path;
                Owner(f).FilterIndex = filter;
                typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Owner(f), true);
                f.DialogResult = DialogResult.OK;
            }, f => Owner(f) != null);
        }

        // Job 1: open in 3D and 2D, layers listed and switched (one, then all), zoom fit, view set.
        [Fact]
        public void OpenLayersZoomAndView()
        {
            Open();
            Assert.True(opened);
            Assert.Equal("PART-1", ((MyModel)vp.Tag).PartNumber);
            Assert.Equal(actionType.SelectVisibleByPick, vp.ActionMode);
            Assert.Contains("SEAT", preview.GetLayerNames().Cast<string>());
            var seat = (ToolStripMenuItem)Item("LayersToolStripMenuItem").DropDownItems["SEAT"];
            seat.Checked = false;
            Assert.False(vp.Layers["SEAT"].Visible);
            var all = (ToolStripMenuItem)Item("LayersToolStripMenuItem").DropDownItems["AllLayers"];
            all.PerformClick(); // some layers off: all on
            Assert.All(vp.Layers, l => Assert.True(l.Visible));
            Assert.True(seat.Checked);
            all.PerformClick();
            Assert.All(vp.Layers, l => Assert.False(l.Visible));
            preview.ZoomFit();
            preview.Setview((int)viewType.Front);
            Assert.Equal(viewType.Front, vp.View);
            preview.OpenDXF("ENT", "PART-1", "CAT", PartDxf("PART-1", "CHAIR", 0), false, "");
            Assert.Equal(actionType.None, vp.ActionMode);
            Assert.True(vp.Layers["SEAT"].Visible);
        }

        // Job 2: materials from a .png, an unreadable .mat reported and skipped, a generic material; rotate; Set Material from File through its dialog.
        [Fact]
        public void MaterialsFromFileGenericAndRotate()
        {
            Open();
            string png = Path.Combine(Dir, "Oak.png"), mat = Path.Combine(Dir, "Walnut.mat");
            using (var bmp = new Bitmap(8, 4)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            File.WriteAllBytes(mat, new byte[] { 1, 2, 3, 4 });
            preview.SetMaterial(new[] { "SEAT", "FRAME" }, new[] { png, mat });
            Assert.True(vp.Materials.Contains("Oak"));
            Assert.False(vp.Materials.Contains("Walnut"));
            var seat = vp.Blocks["CHAIR"].Entities.Where(e => e.LayerName == "SEAT").ToList();
            Assert.Equal("Oak", Assert.IsType<Mesh>(Assert.Single(seat)).MaterialName);
            preview.SetGenericMaterial("FRAME", Material.Gold);
            Assert.Contains(vp.Blocks["CHAIR"].Entities, e => e is Mesh && e.LayerName == "FRAME" && e.MaterialName == "Gold");

            vp.Layers["FRAME"].Visible = false; // so the seat is what lies under the mouse
            PointAtBlock();
            Item("RotateMaterialToolStripMenuItem").PerformClick();
            using (var img = Image.FromStream(new MemoryStream(vp.Materials["Oak"].TextureImage)))
                Assert.Equal(new Size(4, 8), img.Size);
            File.Copy(png, Path.Combine(Dir, "Ash.png"), true);
            AnswerFile(Path.Combine(Dir, "Ash.png"), 2);
            Item("SetMaterialFromFileToolStripMenuItem").PerformClick();
            Assert.Equal("Ash", vp.Blocks["CHAIR"].Entities.Single(e => e.LayerName == "SEAT").MaterialName);
        }

        // Job 2: Set Material through the material browser: the viewport's materials, generic list, an enterprise's swatches paged and searched, a swatch picked.
        [Fact]
        public void MaterialBrowserPagesSearchesAndPicks()
        {
            string data = Path.Combine(Dir, "data"), swatches = Path.Combine(data, "ACME", "Swatches"), old = PMPointer.GetDataPath(), picked = null;
            Directory.CreateDirectory(swatches);
            File.WriteAllText(Path.Combine(data, "ACME", "manifest.xml"), "<enterprise><name>Acme</name><data><swatches/></data></enterprise>");
            using (var bmp = new Bitmap(4, 4))
                for (int i = 0; i < 110; i++) bmp.Save(Path.Combine(swatches, (i < 100 ? "Fabric" : "Oak") + i + ".png"), System.Drawing.Imaging.ImageFormat.Png);
            var seen = new List<string>();
            PMPointer.SaveDataPath(data);
            try
            {
                Open();
                preview.SetGenericMaterial("FRAME", Material.Gold);
                vp.Layers["FRAME"].Visible = false; // so the seat is what lies under the mouse
                PointAtBlock();
                Answer<frmMatMaterials>(f =>
                {
                    var list = Get<ListBox>(f, "lstEnts");
                    var mats = Get<ListView>(f, "lvwMats");
                    void Seen() => seen.Add(mats.Items.Count + " " + Get<ToolStripStatusLabel>(f, "lblPages").Text);
                    Get<ComboBox>(f, "ComboBox1").Text = "50";
                    list.SelectedIndex = 0; Seen();
                    list.SelectedIndex = 1; Seen();
                    list.SelectedIndex = 2; Seen();
                    Get<Button>(f, "btnNext").PerformClick(); Seen();
                    Get<Button>(f, "btnNext").PerformClick(); Seen();
                    Get<Button>(f, "btnBack").PerformClick(); Seen();
                    Get<TextBox>(f, "txtSearch").Text = "Oak";
                    Call(f, "TextBox1_KeyUp", null, null);
                    seen.Add(string.Join(",", mats.Items.Cast<ListViewItem>().Select(i => i.Text.Substring(0, 3)).Distinct()) + " " + mats.Items.Count);
                    mats.Items[0].Selected = true;
                    picked = mats.Items[0].Text;
                    typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mats, new object[] { EventArgs.Empty });
                }, f => Get<ListBox>(f, "lstEnts").Items.Count == 3); // once Shown has listed the enterprises
                Item("ToolStripMenuItem1").PerformClick(); // Set Material
            }
            finally { PMPointer.SaveDataPath(old); }
            Assert.Equal(new[] { "1 Page: 1 of 1", "23 Page: 1 of 1", "50 Page: 1 of 3", "50 Page: 2 of 3", "10 Page: 3 of 3", "50 Page: 2 of 3", "Oak 10" }, seen);
            var seat = vp.Blocks["CHAIR"].Entities.Where(e => e.LayerName == "SEAT").ToList();
            Assert.Equal(picked, Assert.IsType<Mesh>(Assert.Single(seat)).MaterialName);
        }

        // Job 2: a search that finds nothing, a page size picked then, and a company folder without swatches leave no next page.
        [Fact]
        public void MaterialBrowserWithNothingToShowHasNoNextPage()
        {
            string data = Path.Combine(Dir, "data2"), old = PMPointer.GetDataPath();
            foreach (var ent in new[] { "ACME", "BARE" })
            {
                Directory.CreateDirectory(Path.Combine(data, ent, "Swatches"));
                File.WriteAllText(Path.Combine(data, ent, "manifest.xml"), "<enterprise><name>" + ent + "</name><data><swatches/></data></enterprise>");
            }
            File.WriteAllText(Path.Combine(data, "BARE", "Swatches", "notes.txt"), "");
            using (var bmp = new Bitmap(4, 4))
                for (int i = 0; i < 60; i++) bmp.Save(Path.Combine(data, "ACME", "Swatches", "Fabric" + i + ".png"), System.Drawing.Imaging.ImageFormat.Png);
            var seen = new List<bool>();
            PMPointer.SaveDataPath(data);
            try
            {
                Open();
                PointAtBlock();
                Answer<frmMatMaterials>(f =>
                {
                    Get<ComboBox>(f, "ComboBox1").Text = "50";
                    Get<ListBox>(f, "lstEnts").SelectedIndex = 2;
                    Get<TextBox>(f, "txtSearch").Text = "Zzz";
                    Call(f, "TextBox1_KeyUp", null, null);
                    seen.Add(Get<Button>(f, "btnNext").Enabled);
                    Call(f, "ComboBox1_SelectionChangeCommitted", null, null);
                    seen.Add(Get<Button>(f, "btnNext").Enabled);
                    Answer<Mitavan.Lib.UI.frmLogger>(l => l.Close()); // "Files missing in" BARE's swatches
                    Get<ListBox>(f, "lstEnts").SelectedIndex = 3;
                    seen.Add(Get<Button>(f, "btnNext").Enabled);
                    f.Close();
                }, f => Get<ListBox>(f, "lstEnts").Items.Count == 4);
                Item("ToolStripMenuItem1").PerformClick(); // Set Material
            }
            finally { PMPointer.SaveDataPath(old); }
            Assert.Equal(new[] { false, false, false }, seen);
        }

        // Rule: with Use Generic Materials on, a material file named like a preset gives the preset (no texture; Chrome reflects).
        [Fact]
        public void GenericMaterialsOptionTakesThePreset()
        {
            Open();
            string png = Path.Combine(Dir, "Chrome.png");
            using (var bmp = new Bitmap(4, 4)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            var generic = Item("UserGenericMaterialsToolStripMenuItem");
            generic.Checked = false;
            generic.PerformClick();
            try { preview.SetMaterial(new[] { "SEAT" }, new[] { png }); }
            finally { generic.PerformClick(); }
            Assert.Same(Material.Chrome, vp.Materials["Chrome"]);
            Assert.Null(vp.Materials["Chrome"].TextureImage);
            Assert.Equal(0.7f, vp.Materials["Chrome"].Environment);
            Assert.False((bool)Setting("usegenericmaterials"));
        }

        // Job 3: rotate the block (frmRotateBlock), remove an entity of it, remove the block.
        [Fact]
        public void BlockTools()
        {
            Open();
            PointAtBlock();
            Answer<frmRotateBlock>(f => { Get<TextBox>(f, "TextBox1").Text = "90"; Get<Button>(f, "Button1").PerformClick(); });
            Item("RotateBlockToolStripMenuItem").PerformClick();
            var br = vp.Entities.OfType<BlockReference>().Single();
            Assert.Equal(10, br.Transformation.Apply(new devDept.Geometry.Point3D(0, 10, 0)).X * -1, 6);
            int before = vp.Blocks["CHAIR"].Entities.Count;
            Item("removeEntityToolStripMenuItem").PerformClick();
            Assert.Equal(before - 1, vp.Blocks["CHAIR"].Entities.Count);
            Item("RemoveBlockToolStripMenuItem").PerformClick();
            Assert.Empty(vp.Entities.OfType<BlockReference>());
            Assert.False(vp.Blocks.Contains("CHAIR"));
        }

        // Job 4: display modes, low quality and the display options are kept in the settings.
        [Fact]
        public void DisplayModesAndSettings()
        {
            Open();
            Item("WireframeToolStripMenuItem").PerformClick();
            Assert.Equal(displayType.Wireframe, vp.ActiveViewport.DisplayMode);
            Assert.Equal(4, (int)Setting("displaymode"));
            int seat = vp.Layers["SEAT"].Color.ToArgb();
            Item("GreyScaleToolStripMenuItem").PerformClick(); // on
            Item("HiddenToolStripMenuItem").PerformClick();
            Assert.Equal(1, (int)Setting("displaymode"));
            Item("GreyScaleToolStripMenuItem").PerformClick(); // off again in hidden-lines mode
            Assert.Equal(seat, vp.Layers["SEAT"].Color.ToArgb());
            Assert.False((bool)Setting("displaygreyscale"));
            Item("LowQualityToolStripMenuItem").PerformClick();
            Assert.Equal(Item("LowQualityToolStripMenuItem").Checked, (bool)Setting("lowquality"));
            Item("GridToolStripMenuItem").PerformClick();
            Assert.Equal(vp.Viewports[0].Grid.Visible, (bool)Setting("displaygrid"));
            Item("TextAttributesToolStripMenuItem").PerformClick();
            Assert.All(vp.Entities.OfType<Text>(), t => Assert.Equal(Item("TextAttributesToolStripMenuItem").Checked, t.Visible));
        }

        // Job 5: the preview saved as an image (for the caller, and from Save Image) and from Save As as a DXF that reads back.
        [Fact]
        public void SaveImageAndDxf()
        {
            Open();
            string img = Path.Combine(Dir, "saved.png"), dxf = Path.Combine(Dir, "saved.dxf"), got = null;
            bool? saved = null;
            preview.GetImageFile_Complete += p => got = p;
            preview.SaveFile_Complete += ok => saved = ok;
            preview.GetImageFile(img);
            Assert.Equal(img, got);
            using (var b = Image.FromFile(img)) Assert.Equal(new Size(400, 300), b.Size);
            Assert.NotEmpty(preview.GetImageBytes());
            File.Delete(img);
            AnswerFile(img);
            Item("SaveImageToolStripMenuItem").PerformClick();
            Assert.True(File.Exists(img));
            AnswerFile(dxf, 2);
            Item("SaveAsToolStripMenuItem").PerformClick();
            Assert.True(saved);
            var back = new ReadDXF(dxf);
            back.DoWork();
            Assert.Equal(4, back.Blocks.Single(b => b.Name == "CHAIR").Entities.Count);
            Assert.Equal(2, back.Entities.Count);
        }

        // Job 6: Part Info shows the part and closes with its button; debug mode kept in the settings.
        [Fact]
        public void HelpPartInfoAndDebug()
        {
            Open();
            string ent = null;
            Answer<frmPartInfo>(f => { ent = Get<TextBox>(f, "txtEnt").Text + "/" + Get<TextBox>(f, "txtCat").Text + "/" + Get<TextBox>(f, "txtPN").Text; Get<Button>(f, "Button1").PerformClick(); });
            Item("PartInfoToolStripMenuItem").PerformClick();
            Assert.Equal("ENT/CAT/PART-1", ent);
            bool debug = (bool)Setting("isDebug");
            Item("DebugToolStripMenuItem").PerformClick();
            Assert.NotEqual(debug, (bool)Setting("isDebug"));
            Item("DebugToolStripMenuItem").PerformClick();
        }

        // Job 6: the symbol change request link, the log file, About's link and Part Info's temp folder are handed to xdg-open (a script on the PATH that notes its arguments).
        [Fact]
        public void HelpLinksAndLogOpenWithXdgOpen()
        {
            string rec = Path.Combine(Dir, "xdg-open.txt"), about = null;
            File.Delete(rec);
            Program.Tests.FakeXdgOpen.Run(Path.Combine(Dir, "bin"), "echo \"$#|$1\" >> \"" + rec + "\"", () =>
            {
                Open();
                Item("SymbolChangeRequestToolStripMenuItem").PerformClick();
                Item("OpenLogToolStripMenuItem").PerformClick();
                Answer<PartPreview.UI.frmAbout>(f => { about = Get<Label>(f, "Label2").Text; Call(f, "LinkLabel1_LinkClicked", null, null); Get<Button>(f, "Button1").PerformClick(); });
                Item("AboutToolStripMenuItem").PerformClick();
                Answer<frmPartInfo>(f => { Get<Button>(f, "Button2").PerformClick(); Get<Button>(f, "Button1").PerformClick(); });
                Item("PartInfoToolStripMenuItem").PerformClick();
            }, () => File.Exists(rec) && File.ReadAllLines(rec).Length >= 4);
            Assert.StartsWith("Version: ", about);
            Assert.Equal(new[] {
                "1|https://login.partdata.example/#/DataChangeRequests/Create?EnterpriseName=ENT&CatalogName=CAT&DateUpdated=&PartNumber=PART-1&SoftwareId=250",
                "1|" + Globals.logger.GetFileName("PartPreview"),
                "1|http://www.devdept.com",
                "1|" + Path.Combine(Path.GetTempPath(), "LanleVel Temp") }.OrderBy(l => l), File.ReadAllLines(rec).OrderBy(l => l)); // the scripts may finish in any order
        }

        // Job 7: a build-up DXF of the same part removed again; the viewport cleared to the "No Graphic" image.
        [Fact]
        public void RemoveDxfAndNoGraphic()
        {
            Open();
            preview.OpenDXF("ENT", "PART-1", "CAT", PartDxf("TOP-1", "TOP", 20), true, "");
            Assert.Equal(2, vp.Entities.OfType<BlockReference>().Count());
            preview.RemoveDXF(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("TOP-1", "0;0;0;0") });
            Assert.Equal("CHAIR", vp.Entities.OfType<BlockReference>().Single().BlockName);
            Assert.DoesNotContain(vp.Entities.OfType<Text>(), t => t.TextString == "TOP-1");
            preview.ShowNoPartAvailableImage();
            Assert.Null(vp.Tag);
            Assert.Equal(new[] { "No", "Graphic" }, vp.Entities.OfType<Text>().Select(t => t.TextString));
        }
    }
}
