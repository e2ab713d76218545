// Plain stand-in of devDept Eyeshot (no registry serves it): the document (blocks, layers, materials, the root
// entity list), its keyed collections, and the display/view settings and enums PartPreview sets and reads back.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot.Collections;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Graphics
{
    public enum backgroundStyleType { UniformColor, BlendColor, Solid, LinearGradient }
    public enum backfaceColorMethodType { EntityColor, SingleColor, Cull }
    public enum shadowType { None, Planar, Realistic }
    public enum edgeColorMethodType { EntityColor, SingleColor }
    public enum silhouettesDrawingType { LastFrame, Always, Never }
    public enum realisticShadowQualityType { Low, Medium, High }
    public enum colorThemeType { Auto, Custom }
}

namespace devDept.Eyeshot
{
    public enum displayType { Wireframe, Shaded, Rendered, HiddenLines, Flat }
    public enum viewType { Top, Bottom, Front, Back, Left, Right, Isometric, Dimetric, Trimetric, Other }
    public enum actionType { None, SelectByPick, SelectVisibleByPick, Zoom, Pan, Rotate, ZoomWindow }
    public enum projectionType { Perspective, Orthographic }
    public enum coordinateSystemPositionType { TopLeft, TopRight, BottomLeft, BottomRight }
    public enum mouseButtonsZPR { None, Left, Middle, Right }
    public enum modifierKeys { None, Shift, Ctrl, Alt }
    public enum rotationType { Trackball, Turntable }
    public enum rotationCenterType { CursorLocation, ViewportCenter, Point }
    public enum zoomStyleType { ViewportCenter, AtCursorLocation }
    public enum antialiasingSamplesNumberType { x2, x4, x8, x16 }

    public class Material
    {
        public string Name { get; set; }
        public string Description { get; set; } = "";
        public Color Diffuse { get; set; } = Color.Gray;
        public Color Specular { get; set; } = Color.White;
        public float Shininess { get; set; }
        public float Environment { get; set; }
        public byte[] TextureImage { get; set; }
        public byte[] AlphaMapImage { get; set; }

        public Material(string name) { Name = name; }
        public Material(string name, Color diffuse) { Name = name; Diffuse = diffuse; }
        public object Clone() => MemberwiseClone();

        public static readonly Material Aluminium = new Material("Aluminium", Color.FromArgb(168, 172, 176));
        public static readonly Material BlackRubber = new Material("BlackRubber", Color.FromArgb(20, 20, 20));
        public static readonly Material Brass = new Material("Brass", Color.FromArgb(181, 166, 66));
        public static readonly Material Bronze = new Material("Bronze", Color.FromArgb(205, 127, 50));
        public static readonly Material Chrome = new Material("Chrome", Color.FromArgb(219, 226, 233));
        public static readonly Material Copper = new Material("Copper", Color.FromArgb(184, 115, 51));
        public static readonly Material Emerald = new Material("Emerald", Color.FromArgb(80, 200, 120));
        public static readonly Material Gold = new Material("Gold", Color.FromArgb(212, 175, 55));
        public static readonly Material Jade = new Material("Jade", Color.FromArgb(0, 168, 107));
        public static readonly Material Magnesium = new Material("Magnesium", Color.FromArgb(200, 200, 205));
        public static readonly Material Obsidian = new Material("Obsidian", Color.FromArgb(40, 36, 46));
        public static readonly Material Pearl = new Material("Pearl", Color.FromArgb(234, 224, 200));
        public static readonly Material Pewter = new Material("Pewter", Color.FromArgb(150, 168, 161));
        public static readonly Material PolishedBronze = new Material("PolishedBronze", Color.FromArgb(205, 140, 80));
        public static readonly Material PolishedCopper = new Material("PolishedCopper", Color.FromArgb(218, 138, 103));
        public static readonly Material PolishedGold = new Material("PolishedGold", Color.FromArgb(255, 215, 0));
        public static readonly Material PolishedSilver = new Material("PolishedSilver", Color.FromArgb(220, 220, 220));
        public static readonly Material Ruby = new Material("Ruby", Color.FromArgb(224, 17, 95));
        public static readonly Material Silver = new Material("Silver", Color.FromArgb(192, 192, 192));
        public static readonly Material StainlessSteel = new Material("StainlessSteel", Color.FromArgb(180, 185, 190));
        public static readonly Material StructuralSteel = new Material("StructuralSteel", Color.FromArgb(120, 125, 130));
        public static readonly Material Titanium = new Material("Titanium", Color.FromArgb(135, 134, 129));
        public static readonly Material Turquoise = new Material("Turquoise", Color.FromArgb(64, 224, 208));
    }

    public class Block
    {
        public string Name { get; set; }
        public string Description { get; set; } = "";
        public EntityList Entities { get; } = new EntityList();
        public Block(string name) { Name = name; }
    }

    public class Layer
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        public bool Visible { get; set; } = true;
        public Layer(string name, Color color) { Name = name; Color = color; }
    }

    /// <summary>What the viewport shows: the root entity list, blocks, layers and materials.</summary>
    public class Document
    {
        public const string DefaultLayerName = "Default";
        public Block RootBlock { get; } = new Block("RootBlock");
        public BlockKeyedCollection Blocks { get; } = new BlockKeyedCollection();
        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection();
        public MaterialKeyedCollection Materials { get; } = new MaterialKeyedCollection();
        public EntityList Entities => RootBlock.Entities;

        public Document() { Clear(); }

        public void Clear()
        {
            RootBlock.Entities.Clear(); Blocks.Clear(); Materials.Clear(); Layers.Clear();
            Layers.Add(new Layer(DefaultLayerName, Color.Black));
        }
    }

    public class WorkCompletedEventArgs : EventArgs
    {
        public WorkUnit WorkUnit { get; }
        public WorkCompletedEventArgs(WorkUnit workUnit) { WorkUnit = workUnit; }
    }

    public class WorkFailedEventArgs : WorkCompletedEventArgs
    {
        public string Error { get; }
        public WorkFailedEventArgs(WorkUnit workUnit, string error) : base(workUnit) { Error = error; }
    }

    // ---- display settings (constructor arities as the designer code calls them; unread arguments are not kept) ----
    public class DisplayModeSettings
    {
        public bool ShowEdges { get; set; }
        public Color EdgeColor { get; set; }
        public DisplayModeSettings(bool showEdges, edgeColorMethodType edgeColorMethod, Color edgeColor, float edgeThickness, float silhouettesThickness, silhouettesDrawingType silhouettes, bool showInternalWires)
        { ShowEdges = showEdges; EdgeColor = edgeColor; }
    }

    public class DisplayModeSettingsShaded : DisplayModeSettings
    {
        public shadowType ShadowMode { get; set; }
        public DisplayModeSettingsShaded(bool showEdges, edgeColorMethodType edgeColorMethod, Color edgeColor, float edgeThickness, float silhouettesThickness, silhouettesDrawingType silhouettes, bool showInternalWires, shadowType shadowMode)
            : base(showEdges, edgeColorMethod, edgeColor, edgeThickness, silhouettesThickness, silhouettes, showInternalWires) { ShadowMode = shadowMode; }
    }

    public class DisplayModeSettingsRendered : DisplayModeSettingsShaded
    {
        public bool EnvironmentMapping { get; set; }
        public bool PlanarReflections { get; set; }
        public DisplayModeSettingsRendered(bool showEdges, edgeColorMethodType edgeColorMethod, Color edgeColor, float edgeThickness, float silhouettesThickness, silhouettesDrawingType silhouettes, bool showInternalWires, shadowType shadowMode,
            object environmentMap, bool environmentMapping, bool planarReflections, float planarReflectionsIntensity, realisticShadowQualityType shadowQuality)
            : base(showEdges, edgeColorMethod, edgeColor, edgeThickness, silhouettesThickness, silhouettes, showInternalWires, shadowMode)
        { EnvironmentMapping = environmentMapping; PlanarReflections = planarReflections; }
    }

    public class BackgroundSettings
    {
        public backgroundStyleType StyleMode { get; set; }
        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }
        public BackgroundSettings(backgroundStyleType style, Color topColor, Color bottomColor, Color intermediateColor, double intermediatePosition, object image, colorThemeType theme, double themeFactor)
        { StyleMode = style; TopColor = topColor; BottomColor = bottomColor; }
    }

    public class Camera
    {
        public enum perspectiveFitType { Quick, Accurate }
        public enum navigationType { Examine, Walk, Fly }
        public projectionType ProjectionMode { get; set; }
        public Camera(Point3D target, double distance, Quaternion rotation, projectionType projection, double fieldOfView, double zoomFactor, bool focalLength, double nearPlane)
        { ProjectionMode = projection; }
    }

    public class Legend
    {
        public bool Visible { get; set; }
        public Legend(double min, double max, string title, string subtitle, System.Drawing.Point position, Size size, bool a7, bool visible, bool a9, string format,
            Color a11, Color a12, Color a13, Font a14, Font a15, Color[] colors, bool a17, bool a18) { Visible = visible; }
    }

    public class Histogram
    {
        public bool Visible { get; set; }
        public Histogram(int a1, int a2, string title, Color a4, Color a5, Color a6, Color a7, Color a8, bool visible, bool a10, bool a11, string format) { Visible = visible; }
    }

    public class Grid
    {
        public bool Visible { get; set; }
        public Grid(Point2D min, Point2D max, double step, Plane plane, Color lineColor, Color axisXColor, Color axisYColor, bool visible, bool a9, bool a10, bool a11,
            int a12, int a13, int a14, Color a15, Color a16, bool a17, Color a18) { Visible = visible; }
    }

    public class MouseButton
    {
        public mouseButtonsZPR Button; public modifierKeys ModifierKey;
        public MouseButton(mouseButtonsZPR button, modifierKeys modifier) { Button = button; ModifierKey = modifier; }
    }

    public class RotateSettings
    {
        public MouseButton MouseButton;
        public RotateSettings(MouseButton mouseButton, double stepAngle, bool enabled, double sensitivity, rotationType mode, rotationCenterType center, Point3D point, bool showCenter) { MouseButton = mouseButton; }
    }

    public class ZoomSettings
    {
        public MouseButton MouseButton;
        public ZoomSettings(MouseButton mouseButton, int step, bool enabled, zoomStyleType style, bool a5, double a6, Color a7, Camera.perspectiveFitType fit, bool a9, int a10, bool a11) { MouseButton = mouseButton; }
    }

    public class PanSettings
    {
        public MouseButton MouseButton;
        public PanSettings(MouseButton mouseButton, int step, bool enabled) { MouseButton = mouseButton; }
    }

    public class NavigationSettings
    {
        public Camera.navigationType Mode;
        public NavigationSettings(Camera.navigationType mode, MouseButton mouseButton, Point3D min, Point3D max, double a5, double a6, double a7) { Mode = mode; }
    }

    public class CoordinateSystemIcon
    {
        public bool Visible { get; set; }
        public CoordinateSystemIcon(Font font, Color a2, Color a3, Color a4, Color a5, Color a6, Color a7, Color a8, string originLabel, string xLabel, string yLabel, string zLabel,
            bool a13, coordinateSystemPositionType position, int size, object a16, bool visible) { Visible = visible; }
        internal CoordinateSystemIcon() { Visible = true; }
    }

    public class ViewCubeIcon
    {
        public bool Visible { get; set; }
        public Color HighlightColor { get; set; }
        public ViewCubeIcon(coordinateSystemPositionType position, bool visible, Color highlightColor, bool a4, string front, string back, string left, string right, string top, string bottom,
            Color a11, Color a12, Color a13, Color a14, Color a15, Color a16, char south, char north, char west, char east, bool a21, object a22, Color a23, Color a24, int size,
            bool a26, bool a27, object a28, object a29, object a30, object a31, object a32, object a33, bool a34, Quaternion rotation, bool a36)
        { Visible = visible; HighlightColor = highlightColor; }
        internal ViewCubeIcon() { Visible = true; }
    }

    public class OriginSymbol
    {
        public bool Visible { get; set; } = true;
    }

    public class BorderSettings
    {
        public Color Color; public int Thickness;
        public BorderSettings(Color color, int thickness, bool a3) { Color = color; Thickness = thickness; }
    }
}

namespace devDept.Eyeshot.Collections
{
    public class EntityList : List<Entity>
    {
        /// <summary>Eyeshot rebuilds the entities' graphics here; the stand-in draws from the entities directly, so there is nothing to build.</summary>
        public void Regen(object regenParams = null) { }

        /// <summary>Count of entities per type.</summary>
        public Dictionary<Type, int> GetStats() => this.GroupBy(e => e.GetType()).ToDictionary(g => g.Key, g => g.Count());
    }

    public class BlockKeyedCollection : KeyedCollection<string, Block>
    {
        public BlockKeyedCollection() : base(StringComparer.OrdinalIgnoreCase) { }
        protected override string GetKeyForItem(Block item) => item.Name;
    }

    public class LayerKeyedCollection : KeyedCollection<string, Layer>
    {
        public LayerKeyedCollection() : base(StringComparer.OrdinalIgnoreCase) { }
        protected override string GetKeyForItem(Layer item) => item.Name;
        public void TurnOn(string name) { if (Contains(name)) this[name].Visible = true; }
        public void TurnOff(string name) { if (Contains(name)) this[name].Visible = false; }
        public void TurnAllOn() { foreach (var l in this) l.Visible = true; }
        public void TurnAllOff() { foreach (var l in this) l.Visible = false; }
    }

    public class MaterialKeyedCollection : KeyedCollection<string, Material>
    {
        public MaterialKeyedCollection() : base(StringComparer.OrdinalIgnoreCase) { }
        protected override string GetKeyForItem(Material item) => item.Name;
        public void AddOrReplace(Material m) { if (Contains(m.Name)) Remove(m.Name); Add(m); }
        public void ReplaceItem(Material m) => SetItem(IndexOf(this[m.Name]), m);
    }
}
