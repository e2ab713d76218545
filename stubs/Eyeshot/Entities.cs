// Plain stand-in of devDept Eyeshot (no registry serves it): the entities PartPreview creates, reads back and
// tests for. Each entity keeps its geometry and gives a flat outline (polylines) for bounds, picking and drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum colorMethodType { byLayer, byEntity, byParent }

    public abstract class Entity
    {
        public string LayerName { get; set; } = "Default";
        public string MaterialName { get; set; }
        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public colorMethodType LineWeightMethod { get; set; } = colorMethodType.byLayer;
        public float LineWeight { get; set; } = 1;
        public bool Visible { get; set; } = true;

        /// <summary>The entity as polylines in its own coordinates (empty for a block reference: the viewport expands it).</summary>
        public virtual IEnumerable<Point3D[]> Outline() { yield break; }

        /// <summary>Moves every defining point of the entity.</summary>
        public abstract void TransformBy(Transformation t);

        public void Translate(Vector3D delta) => TransformBy(Transformation.Translation(delta.X, delta.Y, delta.Z));

        public Vector3D BoxSize
        {
            get
            {
                var pts = Outline().SelectMany(p => p).ToList();
                if (pts.Count == 0) return new Vector3D(0, 0, 0);
                return new Vector3D(pts.Max(p => p.X) - pts.Min(p => p.X), pts.Max(p => p.Y) - pts.Min(p => p.Y), pts.Max(p => p.Z) - pts.Min(p => p.Z));
            }
        }

        protected static Point3D[] Map(Point3D[] pts, Transformation t) => pts.Select(t.Apply).ToArray();
        protected static Point3D[] Sample(Point3D c, double r, double a0, double a1)
        {
            int n = Math.Max(4, (int)(Math.Abs(a1 - a0) / (Math.PI / 24)));
            return Enumerable.Range(0, n + 1).Select(i => { double a = a0 + (a1 - a0) * i / n; return new Point3D(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a), c.Z); }).ToArray();
        }
    }

    public class Line : Entity
    {
        public Point3D StartPoint, EndPoint;
        public Line(Point3D start, Point3D end) { StartPoint = start; EndPoint = end; }
        public override IEnumerable<Point3D[]> Outline() { yield return new[] { StartPoint, EndPoint }; }
        public override void TransformBy(Transformation t) { StartPoint = t.Apply(StartPoint); EndPoint = t.Apply(EndPoint); }
    }

    /// <summary>Circle in a plane parallel to XY; angles in radians.</summary>
    public class Arc : Entity
    {
        public Point3D Center; public double Radius, StartAngle, EndAngle;
        public Arc(Point3D center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        public override IEnumerable<Point3D[]> Outline()
        {
            double end = EndAngle; while (end <= StartAngle) end += 2 * Math.PI;
            yield return Sample(Center, Radius, StartAngle, end);
        }
        public override void TransformBy(Transformation t)
        {
            var p = t.Apply(new Point3D(Center.X + Radius, Center.Y, Center.Z));
            Center = t.Apply(Center);
            double rot = Math.Atan2(p.Y - Center.Y, p.X - Center.X);
            Radius = Math.Sqrt((p.X - Center.X) * (p.X - Center.X) + (p.Y - Center.Y) * (p.Y - Center.Y) + (p.Z - Center.Z) * (p.Z - Center.Z));
            StartAngle += rot; EndAngle += rot;
        }
    }

    public class Circle : Arc
    {
        public Circle(Point3D center, double radius) : base(center, radius, 0, 2 * Math.PI) { }
    }

    /// <summary>A polyline through its vertices (closed when IsClosed).</summary>
    public class LinearPath : Entity
    {
        public Point3D[] Vertices; public bool IsClosed;
        public LinearPath(Point3D[] vertices, bool closed = false) { Vertices = vertices; IsClosed = closed; }
        public override IEnumerable<Point3D[]> Outline() { yield return IsClosed && Vertices.Length > 0 ? Vertices.Concat(new[] { Vertices[0] }).ToArray() : Vertices; }
        public override void TransformBy(Transformation t) => Vertices = Map(Vertices, t);
    }

    public class Text : Entity
    {
        public Point3D InsertionPoint; public string TextString; public double Height; public double Rotation;
        public Text(Point3D insertionPoint, string textString, double height) { InsertionPoint = insertionPoint; TextString = textString; Height = height; }
        /// <summary>The text's box (width estimated from the character count).</summary>
        public override IEnumerable<Point3D[]> Outline()
        {
            double w = Height * 0.8 * (TextString ?? "").Length, c = Math.Cos(Rotation), s = Math.Sin(Rotation);
            Point3D P(double x, double y) => new Point3D(InsertionPoint.X + x * c - y * s, InsertionPoint.Y + x * s + y * c, InsertionPoint.Z);
            yield return new[] { P(0, 0), P(w, 0), P(w, Height), P(0, Height), P(0, 0) };
        }
        public override void TransformBy(Transformation t)
        {
            var x = t.Apply(new Point3D(InsertionPoint.X + 1, InsertionPoint.Y, InsertionPoint.Z));
            InsertionPoint = t.Apply(InsertionPoint);
            Rotation = Math.Atan2(x.Y - InsertionPoint.Y, x.X - InsertionPoint.X);
        }
    }

    public class Point : Entity
    {
        public Point3D Position;
        public Point(Point3D position) { Position = position; }
        public override IEnumerable<Point3D[]> Outline() { yield return new[] { Position }; }
        public override void TransformBy(Transformation t) => Position = t.Apply(Position);
    }

    /// <summary>Only tested for by type: the DXF reader makes none.</summary>
    public class Dimension : Entity { public override void TransformBy(Transformation t) { } }
    public class Leader : Entity { public override void TransformBy(Transformation t) { } }

    /// <summary>A planar face of three or four corners (DXF 3DFACE).</summary>
    public abstract class Face : Entity
    {
        public Point3D[] Vertices;
        public override IEnumerable<Point3D[]> Outline() { yield return Vertices.Concat(new[] { Vertices[0] }).ToArray(); }
        public override void TransformBy(Transformation t) => Vertices = Map(Vertices, t);
    }
    public class Quad : Face { public Quad(Point3D p0, Point3D p1, Point3D p2, Point3D p3) { Vertices = new[] { p0, p1, p2, p3 }; } }
    public class Triangle : Face { public Triangle(Point3D p0, Point3D p1, Point3D p2) { Vertices = new[] { p0, p1, p2 }; } }

    public class Mesh : Entity
    {
        public enum natureType { RichSmooth, Plain, MulticolorPlain, Smooth, SmoothWithSharpEdges, SmoothWithFins }
        public enum edgeStyleType { Sharp, HiddenFaded, Free, None }

        public natureType MeshNature;
        public edgeStyleType EdgeStyle { get; set; }
        public Point3D[] Vertices { get; set; }
        public IndexTriangle[] Triangles { get; set; }
        public Vector3D[] Normals { get; private set; }
        public textureMappingType TextureMapping { get; private set; }
        public double UScale { get; private set; } = 1;
        public double VScale { get; private set; } = 1;

        public Mesh(natureType nature) : this(0, 0, nature) { }
        public Mesh(int vertices, int triangles, natureType nature)
        {
            MeshNature = nature; Vertices = new Point3D[vertices]; Triangles = new IndexTriangle[triangles];
        }

        public override IEnumerable<Point3D[]> Outline() =>
            Triangles.Where(t => t != null).Select(t => new[] { Vertices[t.V1], Vertices[t.V2], Vertices[t.V3], Vertices[t.V1] });

        public override void TransformBy(Transformation t) => Vertices = Map(Vertices, t);

        /// <summary>Appends the other mesh's vertices and triangles.</summary>
        public void MergeWith(Mesh other, bool weldNow = false, bool fixNormals = false)
        {
            int n = Vertices.Length;
            Vertices = Vertices.Concat(other.Vertices).ToArray();
            Triangles = Triangles.Concat(other.Triangles.Select(t => (IndexTriangle)new RichSmoothTriangle(t.V1 + n, t.V2 + n, t.V3 + n))).ToArray();
            if (fixNormals) FixNormals();
        }

        /// <summary>Computes one unit normal per triangle.</summary>
        public void FixNormals()
        {
            Normals = Triangles.Select(t =>
            {
                var nrm = Vector3D.Cross(Vector3D.Subtract(Vertices[t.V2], Vertices[t.V1]), Vector3D.Subtract(Vertices[t.V3], Vertices[t.V1]));
                nrm.Normalize();
                return nrm;
            }).ToArray();
        }

        public void ApplyMaterial(string materialName, textureMappingType mapping, double uScale, double vScale)
        {
            MaterialName = materialName; TextureMapping = mapping; UScale = uScale; VScale = vScale;
            ColorMethod = colorMethodType.byEntity;
        }

        public static Mesh CreateSphere(double radius, int slices, int stacks, natureType nature)
        {
            var m = new Mesh(nature);
            var v = new List<Point3D>(); var t = new List<IndexTriangle>();
            for (int i = 0; i <= stacks; i++)
            {
                double phi = Math.PI * i / stacks;
                for (int j = 0; j < slices; j++)
                {
                    double th = 2 * Math.PI * j / slices;
                    v.Add(new Point3D(radius * Math.Sin(phi) * Math.Cos(th), radius * Math.Sin(phi) * Math.Sin(th), radius * Math.Cos(phi)));
                }
            }
            for (int i = 0; i < stacks; i++)
                for (int j = 0; j < slices; j++)
                {
                    int a = i * slices + j, b = i * slices + (j + 1) % slices, c = a + slices, d = b + slices;
                    t.Add(new RichSmoothTriangle(a, c, b)); t.Add(new RichSmoothTriangle(b, c, d));
                }
            m.Vertices = v.ToArray(); m.Triangles = t.ToArray();
            return m;
        }
    }

    public class BlockReference : Entity
    {
        public string BlockName { get; set; }
        /// <summary>Maps the block's coordinates into the parent's.</summary>
        public Transformation Transformation { get; set; }

        public BlockReference(Point3D insertionPoint, string blockName, double scaleX, double scaleY, double scaleZ, double rotation)
        {
            BlockName = blockName;
            Transformation = Transformation.Translation(insertionPoint.X, insertionPoint.Y, insertionPoint.Z)
                * Transformation.Rotation(rotation, new Vector3D(0, 0, 1), new Point3D(0, 0, 0))
                * Transformation.Scaling(scaleX, scaleY, scaleZ);
        }

        public Point3D InsertionPoint => Transformation.Apply(new Point3D(0, 0, 0));

        /// <summary>Rotates the reference by angle (radians) about the axis through axisStart and axisEnd.</summary>
        public void Rotate(double angle, Point3D axisStart, Point3D axisEnd)
            => Transformation = Transformation.Rotation(angle, Vector3D.Subtract(axisEnd, axisStart), axisStart) * Transformation;

        public override void TransformBy(Transformation t) => Transformation = t * Transformation;
    }

    /// <summary>Surface-like entities PartPreview meshes by type. The DXF reader makes none of them; each keeps a
    /// tessellation (vertices and triangles) that ConvertToMesh turns into a Mesh.</summary>
    public abstract class Surface : Entity
    {
        public Point3D[] Vertices = new Point3D[0];
        public IndexTriangle[] Triangles = new IndexTriangle[0];
        public override IEnumerable<Point3D[]> Outline() =>
            Triangles.Select(t => new[] { Vertices[t.V1], Vertices[t.V2], Vertices[t.V3], Vertices[t.V1] });
        public override void TransformBy(Transformation t) => Vertices = Map(Vertices, t);
        public Mesh ConvertToMesh(double tolerance, double angle, Mesh.natureType nature, bool weld)
        {
            var m = new Mesh(nature)
            {
                Vertices = Vertices.Select(p => p.Clone()).ToArray(),
                Triangles = Triangles.Select(t => new IndexTriangle(t.V1, t.V2, t.V3)).ToArray(),
                LayerName = LayerName, Color = Color, ColorMethod = ColorMethod
            };
            return m;
        }
    }
    public class Region : Surface { }
    public class Brep : Surface { }
    public class PlanarSurface : Surface { }
    public class CylindricalSurface : Surface { }
    public class ConicalSurface : Surface { }
    public class RevolvedSurface : Surface { }
    public class SphericalSurface : Surface { }
    public class TabulatedSurface : Surface { }
    public class ToroidalSurface : Surface { }
}
