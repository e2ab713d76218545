// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.GraphicsInterface), written from the parts' calls:
// drawables, the world/viewport draw contexts (which record what is drawn, e.g. by a jig), transients,
// text styles and the material helper classes.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class Drawable : RXObject
    {
        public virtual bool IsPersistent => false;
    }

    public class Geometry
    {
        public List<Drawable> Drawn { get; } = new List<Drawable>();
        public List<string> Texts { get; } = new List<string>();
        readonly Stack<Matrix3d> transforms = new Stack<Matrix3d>();
        public bool Draw(Drawable value) { Drawn.Add(value); return true; }
        public bool Text(Point3d position, Vector3d normal, Vector3d direction, string message, bool raw, TextStyle textStyle) { Texts.Add(message); return true; }
        public bool Text(Point3d position, Vector3d normal, Vector3d direction, double height, double width, double oblique, string message) { Texts.Add(message); return true; }
        public bool Polyline(Point3dCollection points, Vector3d normal, IntPtr subEntityMarker) => true;
        public bool Circle(Point3d center, double radius, Vector3d normal) => true;
        public bool PushModelTransform(Matrix3d m) { transforms.Push(m); return true; }
        public bool PushOrientationTransform(OrientationBehavior behavior) { transforms.Push(Matrix3d.Identity); return true; }
        public bool PushPositionTransform(PositionBehavior behavior, Point2d offset) { transforms.Push(Matrix3d.Identity); return true; }
        public bool PushPositionTransform(PositionBehavior behavior, Point3d offset) { transforms.Push(Matrix3d.Identity); return true; }
        public bool PopModelTransform() { if (transforms.Count > 0) transforms.Pop(); return true; }
    }
    public class WorldGeometry : Geometry { }
    public class ViewportGeometry : Geometry { }

    public class SubEntityTraits
    {
        public short Color { get; set; } = 256;
        public int LineWeight { get; set; }
    }

    public class WorldDraw : RXObject
    {
        public WorldDraw() { }
        public WorldGeometry Geometry { get; } = new WorldGeometry();
        public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits();
        public bool RegenAbort => false;
        public bool IsDragging { get; set; } = true;
    }

    public class ViewportDraw : RXObject
    {
        public ViewportDraw() { }
        public ViewportGeometry Geometry { get; } = new ViewportGeometry();
        public Viewport Viewport { get; } = new Viewport();
        public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits();
    }

    public class Viewport
    {
        public Matrix3d ModelToEyeTransform => Matrix3d.Identity;
        public Matrix3d EyeToModelTransform => Matrix3d.Identity;
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public Point3d CameraTarget { get; set; }
        public Point3d CameraLocation => CameraTarget + ViewDirection;
        public Vector3d CameraUpVector => Vector3d.YAxis;
        public bool GetNumPixelsInUnitSquare(Point3d givenWorldpt, out Point2d pixelArea) { pixelArea = new Point2d(1, 1); return true; }
        public Point2d GetNumPixelsInUnitSquare(Point3d givenWorldpt) { GetNumPixelsInUnitSquare(givenWorldpt, out Point2d a); return a; }
    }

    public enum OrientationBehavior { Fixed = 0, Screen = 1, Camera = 2 }
    public enum PositionBehavior { Fixed = 0, Screen = 1, Camera = 2 }
    public enum TransientDrawingMode { DirectShortTerm = 0, DirectTopmost = 1, Highlight = 2, Main = 3, Contrast = 4, Count = 5 }

    public class TransientManager
    {
        public static TransientManager CurrentTransientManager { get; } = new TransientManager();
        public List<Drawable> Transients { get; } = new List<Drawable>();
        public bool AddTransient(Drawable drawable, TransientDrawingMode mode, int subDrawingMode, IntegerCollection viewportNumbers)
        {
            if (Transients.Contains(drawable)) return false;
            Transients.Add(drawable);
            return true;
        }
        public bool EraseTransient(Drawable drawable, IntegerCollection viewportNumbers) => Transients.Remove(drawable);
        public void UpdateTransient(Drawable drawable, IntegerCollection viewportNumbers) { }
        public bool EraseTransients(TransientDrawingMode mode, int subDrawingMode, IntegerCollection viewportNumbers) { Transients.Clear(); return true; }
    }

    public struct FontDescriptor
    {
        public string TypeFace { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public int CharacterSet { get; set; }
        public int PitchAndFamily { get; set; }
        public FontDescriptor(string typeface, bool bold, bool italic, int characterSet, int pitchAndFamily)
        { TypeFace = typeface; Bold = bold; Italic = italic; CharacterSet = characterSet; PitchAndFamily = pitchAndFamily; }
    }

    public class TextStyle : IDisposable
    {
        public FontDescriptor Font { get; set; }
        public double TextSize { get; set; } = 1;
        public double XScale { get; set; } = 1;
        public double ObliquingAngle { get; set; }
        public void Dispose() { }
    }

    public enum Projection { InheritProjection = 0, Planar = 1, Box = 2, Cylinder = 3, Sphere = 4 }
    public enum Tiling { InheritTiling = 0, Tile = 1, Crop = 2, Clamp = 3, Mirror = 4, Clip = 2 }
    public enum AutoTransform { InheritAutoTransform = 0, None = 1, Fit = 2, Scale = 4, Default = 2 }
    public enum Method { UseCurrent = 0, Override = 1 }
    public enum Source { Scene = 0, File = 1, Procedural = 2 }

    public class Mapper
    {
        public Projection Projection { get; set; }
        public Tiling UTiling { get; set; }
        public Tiling VTiling { get; set; }
        public AutoTransform AutoTransform { get; set; }
        public Matrix3d Transform { get; set; }
        public Mapper() { }
        public Mapper(Projection projection, Tiling uTiling, Tiling vTiling, AutoTransform autoTransform, Matrix3d transform)
        { Projection = projection; UTiling = uTiling; VTiling = vTiling; AutoTransform = autoTransform; Transform = transform; }
    }
    public class MaterialTexture { }
    public class ImageFileTexture : MaterialTexture { public string SourceFileName { get; set; } = ""; }
    public class MaterialMap
    {
        public Source Source { get; set; } = Source.Scene;
        public MaterialTexture Texture { get; set; }
        public double BlendFactor { get; set; } = 1;
        public Mapper Mapper { get; set; }
        public MaterialMap() { }
        public MaterialMap(Source source, MaterialTexture texture, double blendFactor, Mapper mapper) { Source = source; Texture = texture; BlendFactor = blendFactor; Mapper = mapper; }
    }
    public class MaterialColor
    {
        public Method Method { get; set; }
        public double Factor { get; set; } = 1;
        public EntityColor Color { get; set; }
        public MaterialColor() { }
        public MaterialColor(Method method, double factor, EntityColor color) { Method = method; Factor = factor; Color = color; }
    }
    public class MaterialDiffuseComponent
    {
        public MaterialColor Color { get; set; }
        public MaterialMap Map { get; set; }
        public MaterialDiffuseComponent() { }
        public MaterialDiffuseComponent(MaterialColor color, MaterialMap map) { Color = color; Map = map; }
    }
    public class MaterialSpecularComponent
    {
        public MaterialColor Color { get; set; }
        public MaterialMap Map { get; set; }
        public double Gloss { get; set; }
        public MaterialSpecularComponent() { }
        public MaterialSpecularComponent(MaterialColor color, MaterialMap map, double gloss) { Color = color; Map = map; Gloss = gloss; }
    }
    public class MaterialOpacityComponent
    {
        public double Percentage { get; set; } = 1;
        public MaterialMap Map { get; set; }
        public MaterialOpacityComponent() { }
        public MaterialOpacityComponent(double percentage, MaterialMap map) { Percentage = percentage; Map = map; }
    }
    public class MaterialRefractionComponent
    {
        public double Index { get; set; } = 1;
        public MaterialMap Map { get; set; }
        public MaterialRefractionComponent() { }
        public MaterialRefractionComponent(double index, MaterialMap map) { Index = index; Map = map; }
    }
}
