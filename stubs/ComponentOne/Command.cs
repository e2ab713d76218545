// Replacement of the ComponentOne docking controls (C1CommandDock, C1DockingTab, C1DockingTabPage), written from the parts' calls only.
// A docking tab is a WinForms TabControl whose pages can be hidden and shown again, moved by dragging, and whose
// page order and selection are saved to and restored from a layout file per form.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace C1.Win.Command
{
    public enum DockingStyle { Default, Left, Right, Top, Bottom }
    public enum TabShape { Rectangle, Rounded, Sloping, MultiBox }
    public enum TabSizeModeEnum { Normal, Fit, FitToSpace }

    public class CentralTabMinimumSize
    {
        public int Width { get; set; }
        public SizeType WidthType { get; set; }
    }

    public class C1CommandDock : Panel, ISupportInitialize
    {
        public CentralTabMinimumSize CentralTabMinimumSize { get; set; } = new CentralTabMinimumSize();
        public DockingStyle DockingStyle { get; set; }
        public int Id { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class C1DockingTab : TabControl, ISupportInitialize
    {
        TabSizeModeEnum _sizeMode;
        bool _showCaption;
        int _dragFrom = -1;

        public bool CanMoveTabs { get; set; }
        public bool SelectedTabBold { get; set; }
        public bool ShowCaption { get => _showCaption; set { _showCaption = value; foreach (Control p in Controls) p.PerformLayout(); } }
        public int SplitterWidth { get; set; }
        public bool TabAreaBorder { get; set; }
        public TabShape TabShape { get; set; }
        public TabSizeModeEnum TabSizeMode
        {
            get => _sizeMode;
            set { _sizeMode = value; SizeMode = value == TabSizeModeEnum.FitToSpace ? System.Windows.Forms.TabSizeMode.FillToRight : System.Windows.Forms.TabSizeMode.Normal; }
        }
        public bool ScrollActive => IsHandleCreated && TabCount > 0 && GetTabRect(TabCount - 1).Right > ClientSize.Width;
        public void ScrollToSelectedTab() { if (SelectedIndex >= 0) SelectTab(SelectedIndex); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        int TabAt(Point p) => Enumerable.Range(0, TabCount).Where(i => GetTabRect(i).Contains(p)).DefaultIfEmpty(-1).First();

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); _dragFrom = CanMoveTabs && e.Button == MouseButtons.Left ? TabAt(e.Location) : -1; }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int to = TabAt(e.Location), from = _dragFrom;
            _dragFrom = -1;
            if (from < 0 || to < 0 || to == from) return;
            var page = TabPages[from];
            TabPages.Remove(page);
            TabPages.Insert(to, page);
            SelectedTab = page;
            ShowSelected();
        }

        // A page taken off and put back stays hidden under some runtimes until shown again.
        internal void ShowSelected() { if (SelectedTab != null) ((Control)SelectedTab).Visible = true; }

        // Writes the page order, hidden pages and selected page of every docking tab on the form.
        public static void SaveLayout(Form form, string fileName)
        {
            if (form == null) throw new ArgumentNullException(nameof(form));
            var root = new XElement("Layout", new XAttribute("Form", form.Name ?? ""));
            foreach (var tab in DockingTabs(form))
                root.Add(new XElement("DockingTab", new XAttribute("Name", tab.Name ?? ""), new XAttribute("Selected", tab.SelectedTab?.Name ?? ""),
                    tab.TabPages.Cast<TabPage>().Select(p => new XElement("Page", new XAttribute("Name", p.Name ?? ""))),
                    tab._hidden.Select(p => new XElement("Page", new XAttribute("Name", p.Name ?? ""), new XAttribute("Hidden", true)))));
            root.Save(fileName);
        }

        // Puts the pages of each docking tab named in the file back in the saved order and selects the saved page.
        public static void RestoreLayout(Form form, string fileName)
        {
            if (form == null) throw new ArgumentNullException(nameof(form));
            var root = XElement.Load(fileName);
            foreach (var tab in DockingTabs(form))
            {
                var saved = root.Elements("DockingTab").FirstOrDefault(x => (string)x.Attribute("Name") == tab.Name);
                if (saved == null) continue;
                var pages = tab.TabPages.Cast<TabPage>().Concat(tab._hidden).Distinct().ToList();
                int at = 0;
                foreach (var x in saved.Elements("Page"))
                {
                    var page = pages.FirstOrDefault(p => p.Name == (string)x.Attribute("Name"));
                    if (page == null) continue;
                    if ((bool?)x.Attribute("Hidden") == true) { if (page is C1DockingTabPage d) d.Hide(); continue; }
                    if (page is C1DockingTabPage dp && dp.Parent == null) dp.Show();
                    if (!tab.TabPages.Contains(page)) continue;
                    if (tab.TabPages.IndexOf(page) != at) { tab.TabPages.Remove(page); tab.TabPages.Insert(Math.Min(at, tab.TabCount), page); }
                    at++;
                }
                var selected = tab.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Name == (string)saved.Attribute("Selected"));
                if (selected != null) tab.SelectedTab = selected;
                tab.ShowSelected();
            }
        }

        internal readonly System.Collections.Generic.List<C1DockingTabPage> _hidden = new System.Collections.Generic.List<C1DockingTabPage>();

        static System.Collections.Generic.IEnumerable<C1DockingTab> DockingTabs(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is C1DockingTab t) yield return t;
                foreach (var inner in DockingTabs(c)) yield return inner;
            }
        }
    }

    public class C1DockingTabPage : TabPage
    {
        const int CaptionHeight = 20;
        string _captionText;
        bool _captionVisible;
        C1DockingTab _home;
        int _homeIndex;

        public string CaptionText { get => _captionText ?? Text; set { _captionText = value; Invalidate(); } }
        public bool CaptionVisible { get => _captionVisible; set { _captionVisible = value; PerformLayout(); Invalidate(); } }
        bool ShowsCaption => _captionVisible && (Parent as C1DockingTab)?.ShowCaption == true;

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                if (ShowsCaption) { r.Y += CaptionHeight; r.Height -= CaptionHeight; }
                return r;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowsCaption) return;
            var r = new Rectangle(0, 0, Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, r);
            TextRenderer.DrawText(e.Graphics, CaptionText, Font, r, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        // Hiding takes the page off its tab; showing puts it back where it was.
        public new void Hide()
        {
            if (!(Parent is C1DockingTab tab)) return;
            _home = tab; _homeIndex = tab.TabPages.IndexOf(this);
            tab.TabPages.Remove(this);
            if (!tab._hidden.Contains(this)) tab._hidden.Add(this);
        }

        public new void Show()
        {
            if (Parent != null || _home == null) return;
            _home._hidden.Remove(this);
            _home.TabPages.Insert(Math.Min(_homeIndex, _home.TabCount), this);
            _home.ShowSelected();
        }
    }
}
