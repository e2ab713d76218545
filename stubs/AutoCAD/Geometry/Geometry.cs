// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.Geometry), written from the parts' calls:
// points, vectors, matrices, planes, extents and the few curve classes the parts use, with the real math.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public class Tolerance
    {
        public double EqualPoint { get; }
        public double EqualVector { get; }
        public Tolerance(double equalVector, double equalPoint) { EqualVector = equalVector; EqualPoint = equalPoint; }
        public static Tolerance Global { get; set; } = new Tolerance(1e-12, 1e-10);
    }

    public struct Vector2d
    {
        public double X, Y;
        public Vector2d(double x, double y) { X = x; Y = y; }
        public static Vector2d XAxis => new Vector2d(1, 0);
        public static Vector2d YAxis => new Vector2d(0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y);
        public double Angle { get { double a = Math.Atan2(Y, X); return a < 0 ? a + 2 * Math.PI : a; } }
        public Vector2d GetNormal() { double l = Length; return l == 0 ? this : new Vector2d(X / l, Y / l); }
        public double DotProduct(Vector2d v) => X * v.X + Y * v.Y;
        public double GetAngleTo(Vector2d v) { double d = Length * v.Length; return d == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(v) / d))); }
        public static Vector2d operator +(Vector2d a, Vector2d b) => new Vector2d(a.X + b.X, a.Y + b.Y);
        public static Vector2d operator -(Vector2d a, Vector2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Vector2d operator -(Vector2d a) => new Vector2d(-a.X, -a.Y);
        public static Vector2d operator *(Vector2d a, double s) => new Vector2d(a.X * s, a.Y * s);
        public static Vector2d operator *(double s, Vector2d a) => new Vector2d(a.X * s, a.Y * s);
        public static Vector2d operator /(Vector2d a, double s) => new Vector2d(a.X / s, a.Y / s);
        public override string ToString() => "(" + Geo.F(X) + "," + Geo.F(Y) + ")";
    }

    public struct Point2d
    {
        public double X, Y;
        public Point2d(double x, double y) { X = x; Y = y; }
        public static Point2d Origin => new Point2d(0, 0);
        public double GetDistanceTo(Point2d p) => (p - this).Length;
        public Vector2d GetVectorTo(Point2d p) => p - this;
        public Vector2d GetAsVector() => new Vector2d(X, Y);
        public bool IsEqualTo(Point2d p) => IsEqualTo(p, Tolerance.Global);
        public bool IsEqualTo(Point2d p, Tolerance t) => GetDistanceTo(p) <= t.EqualPoint;
        public Point2d Add(Vector2d v) => this + v;
        public Point2d Subtract(Vector2d v) => this - v;
        public static Vector2d operator -(Point2d a, Point2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Point2d operator +(Point2d a, Vector2d v) => new Point2d(a.X + v.X, a.Y + v.Y);
        public static Point2d operator -(Point2d a, Vector2d v) => new Point2d(a.X - v.X, a.Y - v.Y);
        public static Point2d operator *(Point2d a, double s) => new Point2d(a.X * s, a.Y * s);
        public static Point2d operator *(double s, Point2d a) => new Point2d(a.X * s, a.Y * s);
        public static Point2d operator /(Point2d a, double s) => new Point2d(a.X / s, a.Y / s);
        public static bool operator ==(Point2d a, Point2d b) => a.IsEqualTo(b);
        public static bool operator !=(Point2d a, Point2d b) => !a.IsEqualTo(b);
        public override bool Equals(object o) => o is Point2d p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode();
        public override string ToString() => "(" + Geo.F(X) + "," + Geo.F(Y) + ")";
    }

    public struct Vector3d
    {
        public double X, Y, Z;
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public bool IsZeroLength() => Length <= Tolerance.Global.EqualVector;
        public Vector3d GetNormal() { double l = Length; return l == 0 ? this : new Vector3d(X / l, Y / l, Z / l); }
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public double GetAngleTo(Vector3d v) { double d = Length * v.Length; return d == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(v) / d))); }
        public double GetAngleTo(Vector3d v, Vector3d reference)
        {
            double a = GetAngleTo(v);
            return CrossProduct(v).DotProduct(reference) < 0 ? 2 * Math.PI - a : a;
        }
        public Vector3d GetPerpendicularVector()
        {
            Vector3d n = GetNormal();
            return Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? YAxis.CrossProduct(n).GetNormal() : ZAxis.CrossProduct(n).GetNormal();
        }
        public double AngleOnPlane(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            Vector3d p = this - cs.Zaxis * DotProduct(cs.Zaxis);
            double a = Math.Atan2(p.DotProduct(cs.Yaxis), p.DotProduct(cs.Xaxis));
            return a < 0 ? a + 2 * Math.PI : a;
        }
        public Vector3d RotateBy(double angle, Vector3d axis) => TransformBy(Matrix3d.Rotation(angle, axis, Point3d.Origin));
        public Vector3d TransformBy(Matrix3d m) => m.Apply(this);
        public Vector2d Convert2d(Plane plane) { CoordinateSystem3d cs = plane.GetCoordinateSystem(); return new Vector2d(DotProduct(cs.Xaxis), DotProduct(cs.Yaxis)); }
        public bool IsParallelTo(Vector3d v) => CrossProduct(v).Length <= Tolerance.Global.EqualVector * Length * v.Length + 1e-12;
        public bool IsEqualTo(Vector3d v) => (this - v).Length <= Tolerance.Global.EqualVector;
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
        public static Vector3d operator *(Vector3d a, double s) => new Vector3d(a.X * s, a.Y * s, a.Z * s);
        public static Vector3d operator *(double s, Vector3d a) => new Vector3d(a.X * s, a.Y * s, a.Z * s);
        public static Vector3d operator /(Vector3d a, double s) => new Vector3d(a.X / s, a.Y / s, a.Z / s);
        public static bool operator ==(Vector3d a, Vector3d b) => a.IsEqualTo(b);
        public static bool operator !=(Vector3d a, Vector3d b) => !a.IsEqualTo(b);
        public override bool Equals(object o) => o is Vector3d v && this == v;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        public override string ToString() => "(" + Geo.F(X) + "," + Geo.F(Y) + "," + Geo.F(Z) + ")";
    }

    public struct Point3d
    {
        public double X, Y, Z;
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(double[] xyz) { X = xyz[0]; Y = xyz[1]; Z = xyz.Length > 2 ? xyz[2] : 0; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d p) => (p - this).Length;
        public Vector3d GetVectorTo(Point3d p) => p - this;
        public Vector3d GetAsVector() => new Vector3d(X, Y, Z);
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public Point2d Convert2d(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            Vector3d v = this - cs.Origin;
            return new Point2d(v.DotProduct(cs.Xaxis), v.DotProduct(cs.Yaxis));
        }
        public bool IsEqualTo(Point3d p) => IsEqualTo(p, Tolerance.Global);
        public bool IsEqualTo(Point3d p, Tolerance t) => DistanceTo(p) <= t.EqualPoint;
        public Point3d Add(Vector3d v) => this + v;
        public Point3d Subtract(Vector3d v) => this - v;
        public double[] ToArray() => new[] { X, Y, Z };
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Vector3d v) => new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z);
        public static Point3d operator -(Point3d a, Vector3d v) => new Point3d(a.X - v.X, a.Y - v.Y, a.Z - v.Z);
        public static Point3d operator *(Matrix3d m, Point3d p) => m.Apply(p);
        public static Point3d operator *(Point3d a, double s) => new Point3d(a.X * s, a.Y * s, a.Z * s);
        public static Point3d operator *(double s, Point3d a) => new Point3d(a.X * s, a.Y * s, a.Z * s);
        public static Point3d operator /(Point3d a, double s) => new Point3d(a.X / s, a.Y / s, a.Z / s);
        public static bool operator ==(Point3d a, Point3d b) => a.IsEqualTo(b);
        public static bool operator !=(Point3d a, Point3d b) => !a.IsEqualTo(b);
        public override bool Equals(object o) => o is Point3d p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        public override string ToString() => "(" + Geo.F(X) + "," + Geo.F(Y) + "," + Geo.F(Z) + ")";
    }

    public struct Scale3d
    {
        public double X, Y, Z;
        public Scale3d(double s) { X = Y = Z = s; }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public override string ToString() => "(" + Geo.F(X) + "," + Geo.F(Y) + "," + Geo.F(Z) + ")";
    }

    public struct CoordinateSystem3d
    {
        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get; }
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin; Xaxis = xAxis; Yaxis = yAxis; Zaxis = xAxis.CrossProduct(yAxis).GetNormal();
        }
    }

    public class Plane
    {
        public Point3d PointOnPlane { get; }
        public Vector3d Normal { get; }
        public Plane() : this(Point3d.Origin, Vector3d.ZAxis) { }
        public Plane(Point3d origin, Vector3d normal) { PointOnPlane = origin; Normal = normal.GetNormal(); }
        public static Plane XY => new Plane();
        public CoordinateSystem3d GetCoordinateSystem()
        {
            Vector3d x = Geo.ArbitraryXAxis(Normal);
            return new CoordinateSystem3d(PointOnPlane, x, Normal.CrossProduct(x).GetNormal());
        }
        public double DistanceTo(Point3d p) => Math.Abs((p - PointOnPlane).DotProduct(Normal));
    }

    // 4x4 matrix, row-major; points are column vectors (p' = M p).
    public struct Matrix3d
    {
        double[] m;
        double[] A => m ?? (m = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
        public Matrix3d(double[] data) { m = (double[])data.Clone(); }
        public double this[int row, int col] => A[row * 4 + col];
        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
        public double[] ToArray() => (double[])A.Clone();
        public static Matrix3d Displacement(Vector3d v) => new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });
        public static Matrix3d Scaling(double s, Point3d center)
        {
            return new Matrix3d(new double[] { s, 0, 0, center.X * (1 - s), 0, s, 0, center.Y * (1 - s), 0, 0, s, center.Z * (1 - s), 0, 0, 0, 1 });
        }
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = u.X, y = u.Y, z = u.Z;
            double[] r = {
                t*x*x + c,   t*x*y - s*z, t*x*z + s*y, 0,
                t*x*y + s*z, t*y*y + c,   t*y*z - s*x, 0,
                t*x*z - s*y, t*y*z + s*x, t*z*z + c,   0,
                0, 0, 0, 1 };
            Matrix3d rot = new Matrix3d(r);
            return Displacement(center.GetAsVector()) * rot * Displacement(-center.GetAsVector());
        }
        public static Matrix3d Mirroring(Plane plane)
        {
            Vector3d n = plane.Normal;
            double d = plane.PointOnPlane.GetAsVector().DotProduct(n);
            return new Matrix3d(new double[] {
                1 - 2*n.X*n.X, -2*n.X*n.Y, -2*n.X*n.Z, 2*d*n.X,
                -2*n.X*n.Y, 1 - 2*n.Y*n.Y, -2*n.Y*n.Z, 2*d*n.Y,
                -2*n.X*n.Z, -2*n.Y*n.Z, 1 - 2*n.Z*n.Z, 2*d*n.Z,
                0, 0, 0, 1 });
        }
        public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromX, Vector3d fromY, Vector3d fromZ, Point3d toOrigin, Vector3d toX, Vector3d toY, Vector3d toZ)
        {
            Matrix3d from = FromAxes(fromOrigin, fromX, fromY, fromZ), to = FromAxes(toOrigin, toX, toY, toZ);
            return to * from.Inverse();
        }
        static Matrix3d FromAxes(Point3d o, Vector3d x, Vector3d y, Vector3d z) =>
            new Matrix3d(new double[] { x.X, y.X, z.X, o.X, x.Y, y.Y, z.Y, o.Y, x.Z, y.Z, z.Z, o.Z, 0, 0, 0, 1 });
        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            Vector3d z = normal.GetNormal(), x = Geo.ArbitraryXAxis(z), y = z.CrossProduct(x).GetNormal();
            return FromAxes(Point3d.Origin, x, y, z);
        }
        public static Matrix3d PlaneToWorld(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            return FromAxes(cs.Origin, cs.Xaxis, cs.Yaxis, cs.Zaxis);
        }
        public static Matrix3d WorldToPlane(Vector3d normal) => PlaneToWorld(normal).Inverse();
        public static Matrix3d WorldToPlane(Plane plane) => PlaneToWorld(plane).Inverse();
        public CoordinateSystem3d CoordinateSystem3d =>
            new CoordinateSystem3d(new Point3d(A[3], A[7], A[11]), new Vector3d(A[0], A[4], A[8]), new Vector3d(A[1], A[5], A[9]));
        public Vector3d Translation => new Vector3d(A[3], A[7], A[11]);
        public double GetScale() => new Vector3d(A[0], A[4], A[8]).Length;
        public Matrix3d PostMultiplyBy(Matrix3d right) => this * right;
        public Matrix3d PreMultiplyBy(Matrix3d left) => left * this;
        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            double[] x = a.A, y = b.A, r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += x[i * 4 + k] * y[k * 4 + j];
                    r[i * 4 + j] = s;
                }
            return new Matrix3d(r);
        }
        public Matrix3d Inverse()
        {
            double[] a = (double[])A.Clone(), inv = Identity.ToArray();
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r * 4 + c]) > Math.Abs(a[p * 4 + c])) p = r;
                if (Math.Abs(a[p * 4 + c]) < 1e-300) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
                for (int k = 0; k < 4; k++)
                {
                    double t = a[c * 4 + k]; a[c * 4 + k] = a[p * 4 + k]; a[p * 4 + k] = t;
                    t = inv[c * 4 + k]; inv[c * 4 + k] = inv[p * 4 + k]; inv[p * 4 + k] = t;
                }
                double d = a[c * 4 + c];
                for (int k = 0; k < 4; k++) { a[c * 4 + k] /= d; inv[c * 4 + k] /= d; }
                for (int r = 0; r < 4; r++)
                {
                    if (r == c) continue;
                    double f = a[r * 4 + c];
                    if (f == 0) continue;
                    for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[c * 4 + k]; inv[r * 4 + k] -= f * inv[c * 4 + k]; }
                }
            }
            return new Matrix3d(inv);
        }
        internal Point3d Apply(Point3d p)
        {
            double[] a = A;
            return new Point3d(a[0] * p.X + a[1] * p.Y + a[2] * p.Z + a[3], a[4] * p.X + a[5] * p.Y + a[6] * p.Z + a[7], a[8] * p.X + a[9] * p.Y + a[10] * p.Z + a[11]);
        }
        internal Vector3d Apply(Vector3d v)
        {
            double[] a = A;
            return new Vector3d(a[0] * v.X + a[1] * v.Y + a[2] * v.Z, a[4] * v.X + a[5] * v.Y + a[6] * v.Z, a[8] * v.X + a[9] * v.Y + a[10] * v.Z);
        }
        public bool IsEqualTo(Matrix3d o) { for (int i = 0; i < 16; i++) if (Math.Abs(A[i] - o.A[i]) > 1e-10) return false; return true; }
        public static bool operator ==(Matrix3d a, Matrix3d b) => a.IsEqualTo(b);
        public static bool operator !=(Matrix3d a, Matrix3d b) => !a.IsEqualTo(b);
        public override bool Equals(object o) => o is Matrix3d x && IsEqualTo(x);
        public override int GetHashCode() => 0;
        public override string ToString() => "(" + string.Join(",", Array.ConvertAll(A, Geo.F)) + ")";
    }

    public struct Extents3d
    {
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public void AddPoint(Point3d p)
        {
            if (MinPoint.X > MaxPoint.X) { MinPoint = MaxPoint = p; return; }
            MinPoint = new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z));
        }
        public void AddExtents(Extents3d e) { AddPoint(e.MinPoint); AddPoint(e.MaxPoint); }
        internal static Extents3d Empty => new Extents3d(new Point3d(1e20, 1e20, 1e20), new Point3d(-1e20, -1e20, -1e20));
        internal bool IsEmpty => MinPoint.X > MaxPoint.X;
        public void TransformBy(Matrix3d m)
        {
            Extents3d r = Empty;
            foreach (Point3d c in Corners()) r.AddPoint(c.TransformBy(m));
            this = r;
        }
        internal IEnumerable<Point3d> Corners()
        {
            for (int i = 0; i < 8; i++)
                yield return new Point3d((i & 1) == 0 ? MinPoint.X : MaxPoint.X, (i & 2) == 0 ? MinPoint.Y : MaxPoint.Y, (i & 4) == 0 ? MinPoint.Z : MaxPoint.Z);
        }
        public override string ToString() => "(" + MinPoint + "," + MaxPoint + ")";
    }

    public class Point3dCollection : List<Point3d>
    {
        public Point3dCollection() { }
        public Point3dCollection(Point3d[] pts) : base(pts) { }
        public new void Remove(Point3d p) => base.Remove(p);
        public void Dispose() { }
    }
    public class Point2dCollection : List<Point2d>
    {
        public Point2dCollection() { }
        public Point2dCollection(Point2d[] pts) : base(pts) { }
    }
    public class DoubleCollection : List<double>
    {
        public DoubleCollection() { }
        public DoubleCollection(double[] v) : base(v) { }
    }
    public class IntegerCollection : List<int>
    {
        public IntegerCollection() { }
        public IntegerCollection(int[] v) : base(v) { }
    }

    public abstract class Curve3d
    {
        public abstract Point3d GetClosestPointTo(Point3d p);
        public bool IsOn(Point3d p) => IsOn(p, Tolerance.Global);
        public bool IsOn(Point3d p, Tolerance t) => GetClosestPointTo(p).DistanceTo(p) <= Math.Max(t.EqualPoint, 1e-9);
    }

    public abstract class LinearEntity3d : Curve3d
    {
        public Point3d PointOnLine { get; protected set; }
        public Vector3d Direction { get; protected set; }
        protected bool bounded;
        public Point3d StartPoint => PointOnLine;
        public Point3d EndPoint => PointOnLine + Direction;
        public override Point3d GetClosestPointTo(Point3d p)
        {
            double l2 = Direction.DotProduct(Direction);
            if (l2 == 0) return PointOnLine;
            double t = (p - PointOnLine).DotProduct(Direction) / l2;
            if (bounded) t = Math.Max(0, Math.Min(1, t));
            return PointOnLine + Direction * t;
        }
        public Point3d[] IntersectWith(LinearEntity3d other) => IntersectWith(other, Tolerance.Global);
        public Point3d[] IntersectWith(LinearEntity3d other, Tolerance tol)
        {
            Point3d? p = Geo.LineLine(PointOnLine, Direction, other.PointOnLine, other.Direction, out double t, out double u);
            if (p == null) return null;
            if (bounded && (t < -1e-9 || t > 1 + 1e-9)) return null;
            if (other.bounded && (u < -1e-9 || u > 1 + 1e-9)) return null;
            return new[] { p.Value };
        }
    }

    public class Line3d : LinearEntity3d
    {
        public Line3d(Point3d p1, Point3d p2) { PointOnLine = p1; Direction = p2 - p1; }
        public Line3d(Point3d p, Vector3d dir) { PointOnLine = p; Direction = dir; }
    }

    public class LineSegment3d : LinearEntity3d
    {
        public LineSegment3d(Point3d p1, Point3d p2) { PointOnLine = p1; Direction = p2 - p1; bounded = true; }
        public Point3d MidPoint => PointOnLine + Direction * 0.5;
        public double Length => Direction.Length;
    }

    public class LineSegment2d
    {
        public Point2d StartPoint { get; }
        public Point2d EndPoint { get; }
        public LineSegment2d(Point2d a, Point2d b) { StartPoint = a; EndPoint = b; }
        public Point2d MidPoint => new Point2d((StartPoint.X + EndPoint.X) / 2, (StartPoint.Y + EndPoint.Y) / 2);
        public double Length => StartPoint.GetDistanceTo(EndPoint);
    }

    public class CircularArc2d
    {
        public Point2d Center { get; }
        public double Radius { get; }
        public double StartAngle { get; }
        public double EndAngle { get; }
        public bool IsClockWise { get; }
        public CircularArc2d(Point2d center, double radius, double startAngle, double endAngle, bool clockwise)
        { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; IsClockWise = clockwise; }
        public Point2d StartPoint => new Point2d(Center.X + Radius * Math.Cos(StartAngle), Center.Y + Radius * Math.Sin(StartAngle));
        public Point2d EndPoint => new Point2d(Center.X + Radius * Math.Cos(EndAngle), Center.Y + Radius * Math.Sin(EndAngle));
    }

    public class CircularArc3d : Curve3d
    {
        public Point3d Center { get; }
        public double Radius { get; }
        public Vector3d Normal { get; }
        public Point3d StartPoint { get; }
        public Point3d EndPoint { get; }
        public CircularArc3d(Point3d center, Vector3d normal, double radius, Point3d start, Point3d end)
        { Center = center; Normal = normal; Radius = radius; StartPoint = start; EndPoint = end; }
        public override Point3d GetClosestPointTo(Point3d p)
        {
            Vector3d v = p - Center; v = v - Normal * v.DotProduct(Normal);
            return v.Length == 0 ? StartPoint : Center + v.GetNormal() * Radius;
        }
    }

    internal static class Geo
    {
        internal static string F(double d) => d.ToString("0.##########", CultureInfo.InvariantCulture);
        // The arbitrary axis algorithm (DXF OCS).
        internal static Vector3d ArbitraryXAxis(Vector3d n)
        {
            n = n.GetNormal();
            Vector3d x = Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? Vector3d.YAxis.CrossProduct(n) : Vector3d.ZAxis.CrossProduct(n);
            return x.GetNormal();
        }
        internal static Point3d? LineLine(Point3d p, Vector3d d, Point3d q, Vector3d e, out double t, out double u)
        {
            t = u = 0;
            Vector3d n = d.CrossProduct(e);
            double nn = n.DotProduct(n);
            if (nn < 1e-20) return null;
            Vector3d w = q - p;
            t = w.CrossProduct(e).DotProduct(n) / nn;
            u = w.CrossProduct(d).DotProduct(n) / nn;
            Point3d a = p + d * t, b = q + e * u;
            if (a.DistanceTo(b) > 1e-6) return null;
            return a;
        }
        internal static double NormAngle(double a)
        {
            a %= 2 * Math.PI;
            return a < 0 ? a + 2 * Math.PI : a;
        }
    }
}
