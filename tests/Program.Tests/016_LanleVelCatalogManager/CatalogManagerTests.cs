using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LanleVel.CatalogManager.Tests
{
    // The tables 008 reads from master.db (ENT_INFO, CAT_INFO + CAT_DESC + price-zone count, PRICE_LIST, PM_MANIFEST), typed as SQLite gives them.
    public class CatalogManagerTests : IDisposable
    {
        static readonly string Active = Mitavan.Lib.PMPointer.GetCatalogsActivePath();
        readonly byte[] saved = File.Exists(Active) ? File.ReadAllBytes(Active) : null;
        readonly List<string> shown = new List<string>();
        readonly Timer answer = new Timer { Interval = 50 };
        Action<Form> onForm = f => f.DialogResult = DialogResult.OK;

        public CatalogManagerTests()
        {
            if (File.Exists(Active)) File.Delete(Active);
            Globals.frm = null;
            Globals.Lib = null;
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Tag == null).ToList())
                {
                    f.Tag = "seen";
                    shown.Add(f.GetType().Name == "MessageBoxForm" ? (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) : f.Text);
                    f.BeginInvoke(new Action(() => onForm(f))); // out of the tick: an answer may open the next dialog
                }
            };
            answer.Start();
        }

        public void Dispose()
        {
            answer.Stop();
            if (saved != null) File.WriteAllBytes(Active, saved);
            // the reminder is kept in the part's (internal) user settings
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(CatManager).Assembly.GetType("LanleVel.CatalogManager.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["remindme"] = false;
            settings.Save();
        }

        static DataTable Table(string columns, params object[][] rows)
        {
            var t = new DataTable();
            foreach (string c in columns.Split(','))
                t.Columns.Add(c.TrimStart('#'), c.StartsWith("#") ? typeof(long) : typeof(string));
            foreach (var r in rows) t.Rows.Add(r);
            return t;
        }

        static DataTable Ent() => Table("#ID,ENT_CODE,ENT_NAME,URL,#DISABLE", new object[] { 1L, "ACM", "Acme", "", 0L }, new object[] { 2L, "BET", "Beta", "", 0L });
        static DataTable Cat(bool updates)
        {
            var t = Table("#CAT_ID,CAT_CODE,VER,#ORIGIN_CAT_ID,#PROGRAM_ID,#ENT_ID,START_DATE,END_DATE,#DISABLE,NOTES,CAT_NAME,#PriceZoneCount",
                new object[] { 10L, "CH", "1.0.0", 10L, 1L, 1L, "2024-01-01", "2099-01-01", 0L, null, "Chairs", 3L },
                new object[] { 20L, "DK", "1.0.0", 20L, 1L, 2L, "2024-01-01", "2099-01-01", 0L, "note", "Desks", 2L });
            if (updates)
            {
                t.Rows.Add(11L, "CH", "1.1.0", 10L, 1L, 1L, "2025-01-01", "2099-01-01", 0L, null, "Chairs", 3L);
                t.Rows.Add(30L, "TB", "1.0.0", 30L, 1L, 2L, "2025-01-01", "2099-01-01", 2L, null, "Tables (test)", 1L);
                t.Rows.Add(40L, "ST", "1.0.0", 40L, 1L, 2L, "2025-01-01", "2099-01-01", 0L, null, "Stools", 1L);
            }
            return t;
        }
        static DataTable Lst() => Table("#ID,#CAT_ID,#PRICE_ZONE", new object[] { 1L, 10L, 1L }, new object[] { 2L, 11L, 1L }, new object[] { 3L, 20L, 1L }, new object[] { 4L, 40L, 1L });
        static DataTable Manifest(string tables) => Table("PM_Key,PM_Value", new object[] { "Tables Version", tables });

        static Dictionary<long, string> ActiveCatalogs()
        {
            var ds = new DataSet();
            ds.ReadXml(Active, XmlReadMode.ReadSchema);
            return ds.Tables["cat"].AsEnumerable().Where(r => (bool)r["Active"]).ToDictionary(r => (long)r["CAT_ID"], r => r["VER"] + " zone " + r["PriceZone"]);
        }

        static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        // The colours a grid paints in the Status cell of each row, as the user sees them.
        static Color[] StatusInk(Control grid)
        {
            var view = grid.Controls.OfType<DataGridView>().Single();
            var bmp = new Bitmap(view.Width, view.Height);
            using (var g = Graphics.FromImage(bmp))
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new PaintEventArgs(g, view.ClientRectangle) });
            return Enumerable.Range(0, view.RowCount).Select(row =>
            {
                var r = view.GetCellDisplayRectangle(view.Columns["Status"].Index, row, false);
                var ink = from x in Enumerable.Range(r.Left, r.Width) from y in Enumerable.Range(r.Top, r.Height) select bmp.GetPixel(x, y);
                return ink.OrderBy(c => c.GetBrightness()).First();
            }).ToArray();
        }

        // In the manager: activate Chairs with price zone 2, then Save.
        static void ActivateChairs(Form f)
        {
            var grid = Find<DataGridView>(f, "gridCatalogs");
            var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["CAT_CODE"].Value == "CH");
            row.Cells["PriceZone"].Value = 2;
            row.Cells["Active"].Value = true;
            Find<Button>(f, "btnSave").PerformClick();
        }

        // Job 4: the check at start-up: old-server warning, no active list yet (manager), then new and updated catalogs activated keeping the zone; Remind Me Later.
        [Fact]
        public void CheckActivatesNewAndUpdatedCatalogs()
        {
            var cm = new CatManager();
            onForm = f => { if (f is frmCatalogManager) ActivateChairs(f); else f.DialogResult = DialogResult.OK; };
            Assert.True(cm.Check(Ent(), Cat(false), null, Manifest("1.0.07"), Lst(), true));
            Assert.Contains(shown, m => m.Contains("update to a version >= 1.1.00"));
            Assert.Equal(new Dictionary<long, string> { { 10L, "1.0.0 zone 2" } }, ActiveCatalogs());

            DataTable listed = null;
            Color[] ink = null;
            onForm = f =>
            {
                if (!(f is frmActivate)) return;
                var grid = Find<C1.Win.TrueDBGrid.C1TrueDBGrid>(f, "c1TrueDBGrid1");
                listed = (DataTable)grid.DataSource;
                ink = StatusInk(grid);
                Find<Button>(f, "btnActivate").PerformClick();
            };
            Assert.True(cm.Check(Ent(), Cat(true), null, Manifest("1.0.08"), Lst(), true));
            Assert.Equal(new[] { "Updated", "New" }, listed.AsEnumerable().Select(r => (string)r["Status"]));
            Assert.Equal(new[] { Color.Green.ToArgb(), Color.Blue.ToArgb() }, ink.Select(c => c.ToArgb())); // updated green, new blue
            Assert.Equal(new Dictionary<long, string> { { 11L, "1.1.0 zone 2" }, { 40L, "1.0.0 zone 1" } }, ActiveCatalogs());

            var more = Cat(true);
            more.Rows.Add(50L, "LT", "1.0.0", 50L, 1L, 1L, "2025-01-01", "2099-01-01", 0L, null, "Lights", 1L);
            onForm = f => { if (f is frmActivate) Find<Button>(f, "btnRemindMe").PerformClick(); else f.DialogResult = DialogResult.OK; };
            Assert.False(cm.Check(Ent(), more, null));
            shown.Clear();
            Assert.False(cm.Check(Ent(), more, null));
            Assert.Empty(shown);
        }

        // Versions 9.0 and 10.0 of one catalog: 10.0 is the current one, and an update of an active 9.0.
        [Fact]
        public void LaterVersionIsCurrentAndAnUpdate()
        {
            var cat = Cat(false);
            cat.Rows[0]["VER"] = "9.0";
            cat.Rows.Add(11L, "CH", "10.0", 10L, 1L, 1L, "2025-01-01", "2099-01-01", 0L, null, "Chairs", 3L);
            var lib = new Models.Library(Ent(), cat);
            Assert.Equal(new[] { 11L, 20L }, lib.dtCatalogs.Select("isCurrent = true").Select(r => (long)r["CAT_ID"]).OrderBy(id => id));
            lib.dtCatalogsActive.Select("CAT_ID = 10")[0]["Active"] = true;
            frmProgress none = null;
            Assert.Equal(new[] { 11L }, lib.GetUpdated(ref none).AsEnumerable().Select(r => (long)r["CAT_ID"]));
        }

        // Job 5: Open writes the list without the window, and with it loops while the window answers Retry (Refresh).
        [Fact]
        public void OpenLoopsOnRefreshAndSaves()
        {
            var cm = new CatManager();
            Assert.True(cm.Open(Ent(), Cat(false), null, Manifest("1.0.08"), Lst(), false));
            Assert.Empty(ActiveCatalogs());
            int windows = 0;
            onForm = f =>
            {
                if (!(f is frmCatalogManager)) return;
                if (windows++ > 0) ActivateChairs(f);
                else { Find<Button>(f, "btnRefresh").PerformClick(); f.Tag = null; } // the same window is shown again
            };
            Assert.True(cm.Open(Ent(), Cat(false), null, Manifest("1.0.08"), Lst(), true));
            Assert.Equal(2, windows);
            Assert.Equal(new Dictionary<long, string> { { 10L, "1.0.0 zone 2" } }, ActiveCatalogs());

            Globals.Lib = null; // the next start finds no catalogs on the server
            onForm = f => f.DialogResult = DialogResult.OK;
            Assert.False(cm.Check(Ent(), Cat(false).Clone(), null));
            Assert.Contains("Catalogs are missing on the server.", shown);
        }
    }
}
