// Stand-in of the AutoCAD .NET API, written from the parts' calls: GraphicsSystem (off-screen views,
// which draw the entities' outlines), BoundaryRepresentation (meshing of the stand-in's solids),
// Interop (COM preferences), Customization (CUI files) and Internal (utilities).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsSystem
{
    public enum RendererType { Default = 0, Software = 1, SoftwareNewViewsOnly = 2, FullRender = 3, SelectionRender = 4 }
    public class GraphicsKernel { public GraphicsKernel() { } }

    public class Manager : IDisposable
    {
        public Manager() { }
        public void Dispose() { }
        public Device CreateAutoCADDevice(GraphicsKernel kernel, IntPtr handle) => new Device();
        public Device CreateAutoCADOffScreenDevice(GraphicsKernel kernel) => new Device();
        public Model CreateAutoCADModel(GraphicsKernel kernel) => new Model();
    }

    public class Model : IDisposable { public void Dispose() { } }

    public class Device : IDisposable
    {
        internal readonly List<View> views = new List<View>();
        internal Size size = new Size(100, 100);
        public System.Drawing.Color BackgroundColor { get; set; } = System.Drawing.Color.Black;
        public RendererType DeviceRenderType { get; set; }
        public bool Add(View view) { views.Add(view); view.device = this; return true; }
        public bool Erase(View view) { view.device = null; return views.Remove(view); }
        public void EraseAll() { foreach (View v in views) v.device = null; views.Clear(); }
        public void OnSize(Size s) { size = s; }
        public void Update() { foreach (View v in views) v.Update(); }
        public void Dispose() { }
    }

    public class View : IDisposable
    {
        internal Device device;
        readonly List<Entity> entities = new List<Entity>();
        Point3d target; Vector3d up = Vector3d.YAxis; double width = 1, height = 1;
        public View() { }
        public bool Add(GraphicsInterface.Drawable drawable, Model model) { if (drawable is Entity e) entities.Add(e); return true; }
        public bool Erase(GraphicsInterface.Drawable drawable) => drawable is Entity e && entities.Remove(e);
        public void EraseAll() => entities.Clear();
        public void SetView(Point3d position, Point3d target, Vector3d upVector, double fieldWidth, double fieldHeight)
        { this.target = target; up = upVector; width = fieldWidth; height = fieldHeight; }
        public void Invalidate() { }
        public void Update() { }
        public void ZoomExtents(Point3d min, Point3d max) { target = min + (max - min) * 0.5; width = max.X - min.X; height = max.Y - min.Y; }
        // Draws the outlines of the entities (plan view) into a bitmap the size of the device.
        public Bitmap RenderToImage()
        {
            Size s = device?.size ?? new Size(100, 100);
            Bitmap bmp = new Bitmap(Math.Max(1, s.Width), Math.Max(1, s.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(device?.BackgroundColor ?? System.Drawing.Color.Black);
                double scale = Math.Min(s.Width / Math.Max(width, 1e-9), s.Height / Math.Max(height, 1e-9));
                PointF Map(Point3d p) => new PointF((float)(s.Width / 2.0 + (p.X - target.X) * scale), (float)(s.Height / 2.0 - (p.Y - target.Y) * scale));
                using (Pen pen = new Pen(System.Drawing.Color.White))
                    foreach (Entity e in entities)
                    {
                        DBObjectCollection parts = new DBObjectCollection();
                        if (e is BlockReference br) br.Explode(parts); else parts.Add(e);
                        foreach (DBObject o in parts)
                            if (o is Curve c)
                                foreach (Seg sg in c.Segs())
                                {
                                    int n = sg.IsArc ? 32 : 1;
                                    for (int i = 0; i < n; i++) g.DrawLine(pen, Map(sg.At(i / (double)n)), Map(sg.At((i + 1) / (double)n)));
                                }
                            else if (o is Entity pe && pe.TryGetExtents(out Extents3d x))
                                g.DrawRectangle(pen, Map(new Point3d(x.MinPoint.X, x.MaxPoint.Y, 0)).X, Map(new Point3d(x.MinPoint.X, x.MaxPoint.Y, 0)).Y,
                                    (float)((x.MaxPoint.X - x.MinPoint.X) * scale), (float)((x.MaxPoint.Y - x.MinPoint.Y) * scale));
                    }
            }
            return bmp;
        }
        public void Dispose() { }
    }
}

namespace Autodesk.AutoCAD.BoundaryRepresentation
{
    public class Brep : IDisposable
    {
        internal readonly List<List<Point3d>> faces = new List<List<Point3d>>();
        public Brep(Entity entity)
        {
            if (entity is Solid3d s) faces.AddRange(s.faces);
            else if (entity is DatabaseServices.Region r) faces.AddRange(r.faces);
            else throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
        }
        public void Dispose() { }
    }
    public class Mesh2dControl : IDisposable
    {
        public double MaxNodeSpacing { get; set; }
        public long MaxSubdivisions { get; set; }
        public void Dispose() { }
    }
    public class Mesh2dFilter : IDisposable
    {
        internal readonly List<Brep> breps = new List<Brep>();
        public void Insert(object key, object value) { if (key is Brep b) breps.Add(b); }
        public void Dispose() { }
    }
    public class Node : IDisposable
    {
        public Point3d Point { get; }
        internal Node(Point3d p) { Point = p; }
        public void Dispose() { }
    }
    public class Element2d : IDisposable
    {
        public IEnumerable<Node> Nodes { get; }
        internal Element2d(IEnumerable<Node> nodes) { Nodes = nodes.ToList(); }
        public void Dispose() { }
    }
    // Fan triangulation of each planar face.
    public class Mesh2d : IDisposable
    {
        readonly List<Element2d> elements = new List<Element2d>();
        public Mesh2d(Mesh2dFilter filter)
        {
            foreach (Brep b in filter.breps)
                foreach (List<Point3d> f in b.faces)
                    for (int i = 1; i + 1 < f.Count; i++) elements.Add(new Element2d(new[] { new Node(f[0]), new Node(f[i]), new Node(f[i + 1]) }));
        }
        public IEnumerable<Element2d> Element2ds => elements;
        public void Dispose() { }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public interface AcadPreferencesFiles { string SupportPath { get; set; } }
    public interface AcadPreferencesDisplay { uint GraphicsWinLayoutBackgrndColor { get; set; } uint GraphicsWinModelBackgrndColor { get; set; } }
    public interface AcadPreferences { AcadPreferencesFiles Files { get; } AcadPreferencesDisplay Display { get; } }
    public interface AcadApplication { AcadPreferences Preferences { get; } }
}

namespace Autodesk.AutoCAD.Customization
{
    public class MacroGroup { public string Name { get; set; } = ""; }
    public class MenuMacro
    {
        public Macro macro { get; }
        public MenuMacro(MacroGroup group, string name, string command, string tag) { macro = new Macro { Name = name, Command = command, ElementID = tag }; }
    }
    public class Macro { public string Name { get; set; } = ""; public string Command { get; set; } = ""; public string ElementID { get; set; } = ""; }
    public class MenuMacroReference { public Macro macro { get; set; } = new Macro(); }
    public class ButtonItem
    {
        public ButtonGroup Parent { get; private set; }
        public MenuMacroReference MenuMacroReference { get; private set; } = new MenuMacroReference();
        public ButtonItem(ButtonGroup parent, MenuMacro macro) { Parent = parent; MenuMacroReference = new MenuMacroReference { macro = macro.macro }; }
        public void Replace(ButtonItem other) { MenuMacroReference = other.MenuMacroReference; }
    }
    public class ButtonGroup { public string Name { get; set; } = ""; public List<ButtonItem> ButtonItems { get; } = new List<ButtonItem>(); }
    public class MenuGroup
    {
        public List<ButtonGroup> MouseButtons { get; } = new List<ButtonGroup>();
        public List<MacroGroup> MacroGroups { get; } = new List<MacroGroup>();
    }
    // A customization file is a package; the stand-in keeps the groups in memory and saves them in a text form of its own
    // ("MacroGroup NAME", "MouseButtons NAME" and under it a line "\tNAME\tCOMMAND\tID" a button). A file in any other form
    // (a package, an empty file) opens with AutoCAD's default main menu group: the macro group ACAD and the mouse-button groups.
    public class CustomizationSection
    {
        const string Header = "; AutoCAD stand-in customization";
        static readonly string[] Default = { Header, "MacroGroup ACAD",
            "MouseButtons Click", "\tEnter\t;\tID_MouseEnter", "\tSnap Menu\t$P0=SNAP $p0=*\tID_SnapMenu",
            "MouseButtons Shift+Click", "\tSnap Menu\t$P0=SNAP $p0=*\tID_SnapMenu",
            "MouseButtons Ctrl+Click", "\tSnap Menu\t$P0=SNAP $p0=*\tID_SnapMenu",
            "MouseButtons Ctrl+Shift+Click", "\tSnap Menu\t$P0=SNAP $p0=*\tID_SnapMenu" };
        public CustomizationSection(string fileName)
        {
            CUIFileName = fileName;
            string[] lines = System.IO.File.Exists(fileName) ? System.IO.File.ReadAllLines(fileName) : new string[0];
            ButtonGroup group = null;
            foreach (string l in lines.FirstOrDefault() == Header ? lines : Default)
            {
                string[] f = l.Split('\t');
                if (l.StartsWith("MacroGroup ")) MenuGroup.MacroGroups.Add(new MacroGroup { Name = l.Substring(11) });
                else if (l.StartsWith("MouseButtons ")) MenuGroup.MouseButtons.Add(group = new ButtonGroup { Name = l.Substring(13) });
                else if (f.Length == 4) group.ButtonItems.Add(new ButtonItem(group, new MenuMacro(MenuGroup.MacroGroups[0], f[1], f[2], f[3])));
            }
        }
        public string CUIFileName { get; }
        public string CUIFileBaseName => System.IO.Path.GetFileNameWithoutExtension(CUIFileName);
        public MenuGroup MenuGroup { get; } = new MenuGroup();
        public bool Save(bool saveAll)
        {
            System.IO.File.WriteAllLines(CUIFileName, new[] { Header }.Concat(MenuGroup.MacroGroups.Select(g => "MacroGroup " + g.Name)).Concat(MenuGroup.MouseButtons.SelectMany(g =>
                new[] { "MouseButtons " + g.Name }.Concat(g.ButtonItems.Select(b => string.Join("\t", "", b.MenuMacroReference.macro.Name, b.MenuMacroReference.macro.Command, b.MenuMacroReference.macro.ElementID))))));
            return true;
        }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    public static class Utils
    {
        public static void SetFocusToDwgView() { }
        // A command defined at run time: the script runs it by name like a [CommandMethod].
        public static void AddCommand(string cmdGroupName, string cmdGlobalName, string cmdLocalName, Autodesk.AutoCAD.Runtime.CommandFlags cmdFlags, Autodesk.AutoCAD.Runtime.CommandCallback func)
            => Autodesk.AutoCAD.ApplicationServices.ScriptHost.AddCommand(cmdGlobalName, cmdFlags, func);
        public static void RemoveCommand(string cmdGroupName, string cmdGlobalName) => Autodesk.AutoCAD.ApplicationServices.ScriptHost.RemoveCommand(cmdGlobalName);
        public static void PostCommandPrompt() { }
        public static ObjectId EntLast()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            if (db == null) return ObjectId.Null;
            BlockTableRecord space = (BlockTableRecord)db.CurrentSpaceId.Obj;
            ObjectId last = ObjectId.Null;
            foreach (ObjectId id in space) last = id;
            return last;
        }
    }
    public static class ObjectContexts
    {
        public static void AddContext(DBObject obj, ObjectContext context) { }
    }
}
