// Plain stand-in of devDept Eyeshot (no registry serves it): the geometry types PartPreview uses
// (points, vectors, planes, triangles) and the transformation the block references carry.
using System;

namespace devDept.Geometry
{
    public enum textureMappingType { WorldXY, Cylindrical, Spherical }

    public class Point3D
    {
        public double X, Y, Z;
        public Point3D() { }
        public Point3D(double x, double y, double z = 0) { X = x; Y = y; Z = z; }
        public Point3D Clone() => new Point3D(X, Y, Z);
        public override string ToString() => $"{X},{Y},{Z}";
    }

    public class Point2D
    {
        public double X, Y;
        public Point2D(double x, double y) { X = x; Y = y; }
    }

    public class Vector3D
    {
        public double X, Y, Z;
        public Vector3D() { }
        public Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3D Subtract(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3D Cross(Vector3D a, Vector3D b) => new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public static double Dot(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public void Normalize() { double l = Length; if (l > 0) { X /= l; Y /= l; Z /= l; } }
    }

    public class Plane
    {
        public Point3D Origin; public Vector3D AxisZ;
        public Plane(Point3D origin, Vector3D normal) { Origin = origin; AxisZ = normal; AxisZ.Normalize(); }
        public static Plane XY => new Plane(new Point3D(0, 0, 0), new Vector3D(0, 0, 1));
    }

    public class Quaternion
    {
        public double X, Y, Z, W;
        public Quaternion(double x, double y, double z, double w) { X = x; Y = y; Z = z; W = w; }
    }

    /// <summary>A mesh triangle: three vertex indices.</summary>
    public class IndexTriangle
    {
        public int V1, V2, V3;
        public IndexTriangle(int v1, int v2, int v3) { V1 = v1; V2 = v2; V3 = v3; }
    }

    public class RichSmoothTriangle : IndexTriangle
    {
        public RichSmoothTriangle(int v1, int v2, int v3) : base(v1, v2, v3) { }
    }

    /// <summary>A 4x4 affine transformation (row-major, last row 0 0 0 1).</summary>
    public class Transformation
    {
        public double[,] M = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        public static Transformation operator *(Transformation a, Transformation b)
        {
            var r = new Transformation();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.M[i, k] * b.M[k, j];
                    r.M[i, j] = s;
                }
            return r;
        }

        public Point3D Apply(Point3D p) => new Point3D(
            M[0, 0] * p.X + M[0, 1] * p.Y + M[0, 2] * p.Z + M[0, 3],
            M[1, 0] * p.X + M[1, 1] * p.Y + M[1, 2] * p.Z + M[1, 3],
            M[2, 0] * p.X + M[2, 1] * p.Y + M[2, 2] * p.Z + M[2, 3]);

        public static Transformation Translation(double x, double y, double z)
        {
            var t = new Transformation(); t.M[0, 3] = x; t.M[1, 3] = y; t.M[2, 3] = z; return t;
        }

        public static Transformation Scaling(double x, double y, double z)
        {
            var t = new Transformation(); t.M[0, 0] = x; t.M[1, 1] = y; t.M[2, 2] = z; return t;
        }

        /// <summary>Rotation by angle (radians) about the axis through center along axis (Rodrigues).</summary>
        public static Transformation Rotation(double angle, Vector3D axis, Point3D center)
        {
            var a = new Vector3D(axis.X, axis.Y, axis.Z); a.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new Transformation();
            r.M[0, 0] = t * a.X * a.X + c; r.M[0, 1] = t * a.X * a.Y - s * a.Z; r.M[0, 2] = t * a.X * a.Z + s * a.Y;
            r.M[1, 0] = t * a.X * a.Y + s * a.Z; r.M[1, 1] = t * a.Y * a.Y + c; r.M[1, 2] = t * a.Y * a.Z - s * a.X;
            r.M[2, 0] = t * a.X * a.Z - s * a.Y; r.M[2, 1] = t * a.Y * a.Z + s * a.X; r.M[2, 2] = t * a.Z * a.Z + c;
            return Translation(center.X, center.Y, center.Z) * r * Translation(-center.X, -center.Y, -center.Z);
        }
    }
}
