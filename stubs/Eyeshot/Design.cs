// Plain stand-in of devDept Eyeshot (no registry serves it): the viewport control PartPreview embeds. It holds the
// document and the view state (view direction, zoom), runs work units (DXF read/write) in line and raises their
// events, picks entities under the mouse, and draws a flat outline of the entities (orthographic, no 3D shading).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Collections;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept
{
    /// <summary>A job the viewport runs (StartWork): reading or writing a file.</summary>
    public abstract class WorkUnit
    {
        public abstract void DoWork();
    }
}

namespace devDept.Eyeshot.Control
{
    public class ButtonStyleSettings { public int CornerRadius { get; set; } public Color HighlightColor { get; set; } }
    public class BackfaceSettings { public backfaceColorMethodType ColorMethod { get; set; } }

    public class ToolBarButton
    {
        public enum styleType { PushButton, ToggleButton, Separator }
        public string Name { get; }
        public styleType Style { get; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public event EventHandler Click;
        public ToolBarButton(string name, styleType style, bool enabled, bool visible) { Name = name; Style = style; Enabled = enabled; Visible = visible; }
        internal void OnClick() => Click?.Invoke(this, EventArgs.Empty);
    }
    public class CancelToolBarButton : ToolBarButton { public CancelToolBarButton(string n, styleType s, bool e, bool v) : base(n, s, e, v) { } }
    public class ZoomWindowToolBarButton : ToolBarButton { public ZoomWindowToolBarButton(string n, styleType s, bool e, bool v) : base(n, s, e, v) { } }
    public class ZoomToolBarButton : ToolBarButton { public ZoomToolBarButton(string n, styleType s, bool e, bool v) : base(n, s, e, v) { } }
    public class PanToolBarButton : ToolBarButton { public PanToolBarButton(string n, styleType s, bool e, bool v) : base(n, s, e, v) { } }
    public class RotateToolBarButton : ToolBarButton { public RotateToolBarButton(string n, styleType s, bool e, bool v) : base(n, s, e, v) { } }
    public class ZoomFitToolBarButton : ToolBarButton { public ZoomFitToolBarButton(string n, styleType s, bool e, bool v) : base(n, s, e, v) { } }

    public class ToolBar
    {
        public enum positionType { HorizontalTopCenter, HorizontalTopLeft, HorizontalTopRight, VerticalMiddleLeft, VerticalMiddleRight, HorizontalBottomCenter }
        public const int ButtonSize = 24;
        public positionType Position { get; set; }
        public bool Visible { get; set; }
        public List<ToolBarButton> Buttons { get; }
        /// <summary>Where the viewport last placed the toolbar (client coordinates).</summary>
        internal Rectangle Bounds;

        public ToolBar(positionType position, bool visible, ToolBarButton[] buttons, int a4, int a5, Color a6, double a7, Color a8, double a9)
        { Position = position; Visible = visible; Buttons = buttons.ToList(); }

        public bool Contains(System.Drawing.Point p) => Visible && Bounds.Contains(p);

        internal Rectangle ButtonBounds(int i) => new Rectangle(Bounds.X + i * ButtonSize, Bounds.Y, ButtonSize, ButtonSize);
    }

    public class ProgressBar
    {
        public enum styleType { Circular, Linear }
        public styleType Style { get; set; }
        public string Text { get; set; }
        public ProgressBar(styleType style, int a2, string text, Color a4, Color a5, Color a6, double a7, bool a8, CancelToolBarButton cancelButton, bool a10, double a11, double a12, bool a13)
        { Style = style; Text = text; }
    }

    public class Viewport
    {
        public BackgroundSettings Background { get; set; }
        public List<ToolBar> ToolBars { get; }
        public ToolBar ToolBar => ToolBars.FirstOrDefault();
        public List<Grid> Grids { get; }
        public Grid Grid => Grids.FirstOrDefault();
        public List<OriginSymbol> OriginSymbols { get; }
        public OriginSymbol OriginSymbol => OriginSymbols.FirstOrDefault();
        public CoordinateSystemIcon CoordinateSystemIcon { get; set; }
        public ViewCubeIcon ViewCubeIcon { get; set; }
        public Camera Camera { get; set; }
        public displayType DisplayMode { get; set; }
        public viewType InitialView { get; set; }

        public Viewport()
        {
            Background = new BackgroundSettings(backgroundStyleType.Solid, Color.White, Color.White, Color.White, 0.5, null, colorThemeType.Auto, 0);
            ToolBars = new List<ToolBar> { new ToolBar(ToolBar.positionType.HorizontalTopCenter, true, new ToolBarButton[0], 0, 0, Color.Empty, 0, Color.Empty, 0) };
            Grids = new List<Grid> { new Grid(new Point2D(-100, -100), new Point2D(100, 100), 10, Plane.XY, Color.Gray, Color.Red, Color.Green, false, false, false, false, 10, 100, 10, Color.Gray, Color.Empty, false, Color.Empty) };
            OriginSymbols = new List<OriginSymbol> { new OriginSymbol() };
            CoordinateSystemIcon = new CoordinateSystemIcon();
            ViewCubeIcon = new ViewCubeIcon();
            DisplayMode = displayType.Rendered;
            InitialView = viewType.Trimetric;
        }

        public Viewport(System.Drawing.Point location, Size size, BackgroundSettings background, Camera camera, ToolBar[] toolBars, Legend[] legends, Histogram histogram,
            displayType displayMode, bool a9, bool a10, bool a11, Grid[] grids, OriginSymbol[] originSymbols, bool a14, RotateSettings rotate, ZoomSettings zoom, PanSettings pan,
            NavigationSettings navigation, CoordinateSystemIcon coordinateSystemIcon, ViewCubeIcon viewCubeIcon, viewType view)
        {
            Background = background; Camera = camera; ToolBars = toolBars.ToList(); Grids = grids.ToList();
            OriginSymbols = originSymbols.Length > 0 ? originSymbols.ToList() : new List<OriginSymbol> { new OriginSymbol() };
            CoordinateSystemIcon = coordinateSystemIcon; ViewCubeIcon = viewCubeIcon; DisplayMode = displayMode; InitialView = view;
        }
    }

    public class Workspace : System.Windows.Forms.Control, ISupportInitialize
    {
        public class ErrorOccurredEventArgs : EventArgs
        {
            public string Message { get; }
            public ErrorOccurredEventArgs(string message) { Message = message; }
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        public event EventHandler<WorkCompletedEventArgs> WorkCompleted;
        public event EventHandler<WorkFailedEventArgs> WorkFailed;
        public event EventHandler WorkCancelled;

        public Document Document { get; } = new Document();
        public BlockKeyedCollection Blocks => Document.Blocks;
        public LayerKeyedCollection Layers => Document.Layers;
        public MaterialKeyedCollection Materials => Document.Materials;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Runs the work unit in line, then raises WorkCompleted, or WorkFailed with the error's message.</summary>
        public void StartWork(WorkUnit workUnit)
        {
            try { workUnit.DoWork(); }
            catch (Exception ex)
            {
                WorkFailed?.Invoke(this, new WorkFailedEventArgs(workUnit, ex.Message));
                return;
            }
            WorkCompleted?.Invoke(this, new WorkCompletedEventArgs(workUnit));
        }
    }

    public class Design : Workspace
    {
        public List<Viewport> Viewports { get; } = new List<Viewport>();
        public Viewport ActiveViewport => Viewports.FirstOrDefault();
        public actionType ActionMode { get; set; }
        public DisplayModeSettingsRendered Rendered { get; set; } = new DisplayModeSettingsRendered(false, edgeColorMethodType.EntityColor, Color.Black, 1, 1, silhouettesDrawingType.LastFrame, false, shadowType.None, null, false, false, 0, realisticShadowQualityType.High);
        public DisplayModeSettingsShaded Shaded { get; set; } = new DisplayModeSettingsShaded(true, edgeColorMethodType.EntityColor, Color.Black, 1, 1, silhouettesDrawingType.LastFrame, false, shadowType.None);
        public DisplayModeSettings Wireframe { get; set; } = new DisplayModeSettings(true, edgeColorMethodType.EntityColor, Color.Black, 1, 1, silhouettesDrawingType.LastFrame, false);
        public ButtonStyleSettings ButtonStyle { get; } = new ButtonStyleSettings();
        public BackfaceSettings Backface { get; } = new BackfaceSettings();
        public ProgressBar ProgressBar { get; set; }
        public BorderSettings ViewportBorder { get; set; }
        public bool UseShaders { get; set; } = true;
        public bool AntiAliasing { get; set; }
        public antialiasingSamplesNumberType AntiAliasingSamples { get; set; }
        public bool AskForAntiAliasing { get; set; }
        public bool ForceHardwareAcceleration { get; set; }
        public bool AskForHardwareAcceleration { get; set; }
        public bool AnimateCamera { get; set; }

        // the current block reference path (SetCurrent) and the view: direction, centre and scale (pixels per unit)
        private readonly List<BlockReference> current = new List<BlockReference>();
        private viewType view = viewType.Trimetric;
        private double centerU, centerV, scale = 1;

        public Design() { SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true); }

        public viewType View => view;
        public double ZoomScale => scale;
        public Block CurrentBlock => current.Count == 0 ? Document.RootBlock : Blocks[current[current.Count - 1].BlockName];
        public EntityList Entities => CurrentBlock.Entities;

        public void InitializeViewports()
        {
            if (Viewports.Count == 0) Viewports.Add(new Viewport());
            view = ActiveViewport.InitialView;
        }

        /// <summary>The stand-in draws its toolbar and icons directly; a repaint shows new styles.</summary>
        public void CompileUserInterfaceElements() => Invalidate();

        public void SetCurrent(BlockReference blockReference, bool useSameEntity = false) => current.Add(blockReference);
        public void SetParentAsCurrent(bool useSameEntity = false) { if (current.Count > 0) current.RemoveAt(current.Count - 1); }

        public void Clear()
        {
            current.Clear();
            Document.Clear();
        }

        public void SetView(viewType v) { if (v != viewType.Other) view = v; Invalidate(); }

        // ---------------- projection ----------------
        Vector3D Toward()
        {
            switch (view)
            {
                case viewType.Top: return new Vector3D(0, 0, 1);
                case viewType.Bottom: return new Vector3D(0, 0, -1);
                case viewType.Front: return new Vector3D(0, -1, 0);
                case viewType.Back: return new Vector3D(0, 1, 0);
                case viewType.Left: return new Vector3D(-1, 0, 0);
                case viewType.Right: return new Vector3D(1, 0, 0);
                case viewType.Dimetric: return new Vector3D(-1, -1, 2);
                case viewType.Trimetric: return new Vector3D(-1, -2, 1.5);
                default: return new Vector3D(-1, -1, 1);
            }
        }

        void Axes(out Vector3D u, out Vector3D v, out Vector3D w)
        {
            w = Toward(); w.Normalize();
            u = Vector3D.Cross(new Vector3D(0, 0, 1), w);
            if (u.Length < 1e-9) u = new Vector3D(1, 0, 0);
            u.Normalize();
            v = Vector3D.Cross(w, u);
        }

        Size ViewSize => ClientSize.Width > 0 && ClientSize.Height > 0 ? ClientSize : new Size(400, 300);

        PointF Project(Point3D p, Vector3D u, Vector3D v, Size size) => new PointF(
            (float)(size.Width / 2.0 + (p.X * u.X + p.Y * u.Y + p.Z * u.Z - centerU) * scale),
            (float)(size.Height / 2.0 - (p.X * v.X + p.Y * v.Y + p.Z * v.Z - centerV) * scale));

        /// <summary>The leaf entities under an entity, block references expanded, with their placement and whether they show.</summary>
        IEnumerable<Tuple<Entity, Transformation, bool>> Leaves(Entity e, Transformation t, bool shown, int depth = 0)
        {
            shown = shown && e.Visible && (!Layers.Contains(e.LayerName) || Layers[e.LayerName].Visible);
            if (e is BlockReference br)
            {
                if (depth > 32 || !Blocks.Contains(br.BlockName)) yield break;
                foreach (var child in Blocks[br.BlockName].Entities)
                    foreach (var leaf in Leaves(child, t * br.Transformation, shown, depth + 1)) yield return leaf;
            }
            else yield return Tuple.Create(e, t, shown);
        }

        Transformation CurrentTransformation() => current.Aggregate(new Transformation(), (t, br) => t * br.Transformation);

        RectangleF? ScreenBox(Entity e, Transformation t, Vector3D u, Vector3D v, Size size)
        {
            var pts = Leaves(e, t, true).Where(l => l.Item3).SelectMany(l => l.Item1.Outline().SelectMany(p => p).Select(p => Project(l.Item2.Apply(p), u, v, size))).ToList();
            if (pts.Count == 0) return null;
            float x0 = pts.Min(p => p.X), y0 = pts.Min(p => p.Y);
            return new RectangleF(x0, y0, pts.Max(p => p.X) - x0, pts.Max(p => p.Y) - y0);
        }

        /// <summary>Fits the shown root entities into the view.</summary>
        public void ZoomFit()
        {
            Axes(out var u, out var v, out _);
            var pts = Document.Entities.SelectMany(e => Leaves(e, new Transformation(), true)).Where(l => l.Item3)
                .SelectMany(l => l.Item1.Outline().SelectMany(p => p).Select(l.Item2.Apply)).ToList();
            if (pts.Count == 0) { centerU = centerV = 0; scale = 1; Invalidate(); return; }
            var us = pts.Select(p => p.X * u.X + p.Y * u.Y + p.Z * u.Z).ToList();
            var vs = pts.Select(p => p.X * v.X + p.Y * v.Y + p.Z * v.Z).ToList();
            centerU = (us.Min() + us.Max()) / 2; centerV = (vs.Min() + vs.Max()) / 2;
            double du = Math.Max(us.Max() - us.Min(), 1e-6), dv = Math.Max(vs.Max() - vs.Min(), 1e-6);
            scale = 0.9 * Math.Min(ViewSize.Width / du, ViewSize.Height / dv);
            Invalidate();
        }

        /// <summary>Zooms in by amount percent (out when negative).</summary>
        public void ZoomCamera(int amount) { scale *= Math.Max(0.01, 1 + amount / 100.0); Invalidate(); }

        /// <summary>Index in Entities (the current block) of the smallest shown entity whose screen box holds the point, or -1.</summary>
        public int GetEntityUnderMouseCursor(System.Drawing.Point mousePosition, bool firstOnly)
        {
            Axes(out var u, out var v, out _);
            var t = CurrentTransformation();
            int best = -1; float bestArea = float.MaxValue;
            for (int i = Entities.Count - 1; i >= 0; i--)
            {
                var box = ScreenBox(Entities[i], t, u, v, ViewSize);
                if (box == null) continue;
                var r = box.Value; r.Inflate(3, 3);
                if (r.Contains(mousePosition) && r.Width * r.Height < bestArea) { best = i; bestArea = r.Width * r.Height; }
            }
            return best;
        }

        /// <summary>The point of the plane seen at the screen point (orthographic view).</summary>
        public bool ScreenToPlane(System.Drawing.Point mousePosition, Plane plane, ref Point3D point)
        {
            Axes(out var u, out var v, out var w);
            double a = (mousePosition.X - ViewSize.Width / 2.0) / scale + centerU, b = -(mousePosition.Y - ViewSize.Height / 2.0) / scale + centerV;
            var p0 = new Point3D(u.X * a + v.X * b, u.Y * a + v.Y * b, u.Z * a + v.Z * b);
            double nw = Vector3D.Dot(plane.AxisZ, w);
            if (Math.Abs(nw) < 1e-9) return false;
            double s = Vector3D.Dot(plane.AxisZ, Vector3D.Subtract(plane.Origin, p0)) / nw;
            point = new Point3D(p0.X + w.X * s, p0.Y + w.Y * s, p0.Z + w.Z * s);
            return true;
        }

        // ---------------- drawing ----------------
        Color ColorOf(Entity e)
        {
            if (e.ColorMethod == colorMethodType.byEntity)
                return e.MaterialName != null && Materials.Contains(e.MaterialName) ? Materials[e.MaterialName].Diffuse : e.Color;
            return Layers.Contains(e.LayerName) ? Layers[e.LayerName].Color : Color.Black;
        }

        void Draw(System.Drawing.Graphics g, Size size)
        {
            var vpt = ActiveViewport;
            g.Clear(vpt?.Background?.TopColor.IsEmpty == false ? vpt.Background.TopColor : Color.White);
            Axes(out var u, out var v, out _);
            bool fill = vpt != null && vpt.DisplayMode != displayType.Wireframe && vpt.DisplayMode != displayType.HiddenLines;
            foreach (var leaf in Document.Entities.SelectMany(e => Leaves(e, new Transformation(), true)).Where(l => l.Item3))
            {
                Color c = ColorOf(leaf.Item1);
                if (leaf.Item1 is Text txt)
                {
                    var at = Project(leaf.Item2.Apply(txt.InsertionPoint), u, v, size);
                    float h = (float)Math.Max(1, Math.Min(200, txt.Height * scale));
                    using (var f = new Font(FontFamily.GenericSansSerif, h, GraphicsUnit.Pixel)) using (var b = new SolidBrush(c))
                        g.DrawString(txt.TextString, f, b, at.X, at.Y - h);
                    continue;
                }
                using (var pen = new Pen(c))
                using (var brush = new SolidBrush(Color.FromArgb(96, c)))
                    foreach (var poly in leaf.Item1.Outline())
                    {
                        var pts = poly.Select(p => Project(leaf.Item2.Apply(p), u, v, size)).ToArray();
                        if (pts.Length < 2) { if (pts.Length == 1) g.FillRectangle(brush, pts[0].X - 1, pts[0].Y - 1, 3, 3); continue; }
                        if (fill && (leaf.Item1 is Face || leaf.Item1 is Mesh || leaf.Item1 is Surface)) g.FillPolygon(brush, pts);
                        g.DrawLines(pen, pts);
                    }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ViewSize);
            var bar = ActiveViewport?.ToolBar;
            if (bar == null || !bar.Visible) return;
            PlaceToolBar();
            for (int i = 0; i < bar.Buttons.Count; i++)
            {
                var r = bar.ButtonBounds(i);
                e.Graphics.DrawRectangle(Pens.DimGray, r);
                e.Graphics.DrawString(bar.Buttons[i].Name.Substring(0, Math.Min(2, bar.Buttons[i].Name.Length)), Font, Brushes.DimGray, r.X + 2, r.Y + 5);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PlaceToolBar();
            Invalidate();
        }

        void PlaceToolBar()
        {
            var bar = ActiveViewport?.ToolBar;
            if (bar != null) bar.Bounds = new Rectangle((ViewSize.Width - bar.Buttons.Count * ToolBar.ButtonSize) / 2, 4, bar.Buttons.Count * ToolBar.ButtonSize, ToolBar.ButtonSize);
        }

        /// <summary>A click on a toolbar button raises the button's Click.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            var bar = ActiveViewport?.ToolBar;
            if (bar != null && bar.Contains(e.Location))
                for (int i = 0; i < bar.Buttons.Count; i++)
                    if (bar.ButtonBounds(i).Contains(e.Location) && bar.Buttons[i].Enabled) bar.Buttons[i].OnClick();
            base.OnMouseClick(e);
        }

        public Bitmap RenderToBitmap() => RenderToBitmap(1);

        /// <summary>The view drawn into a bitmap of the control's size times factor.</summary>
        public Bitmap RenderToBitmap(int factor)
        {
            var size = new Size(ViewSize.Width * Math.Max(1, factor), ViewSize.Height * Math.Max(1, factor));
            var bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            double keep = scale;
            scale *= Math.Max(1, factor);
            using (var g = System.Drawing.Graphics.FromImage(bmp)) Draw(g, size);
            scale = keep;
            return bmp;
        }
    }

    public static class Extensions
    {
        /// <summary>A material textured with the bitmap.</summary>
        public static Material CreateMaterial(Bitmap bitmap, string name) => new Material(name) { TextureImage = bitmap.ToByteArray() };

        /// <summary>The image encoded as PNG.</summary>
        public static byte[] ToByteArray(this Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}
