// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices entities), written from the parts' calls:
// Entity with its properties, extents, transforms and explode; the curves with their real geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum LineWeight { ByLayer = -1, ByBlock = -2, ByLineWeightDefault = -3, LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9, LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30, LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50, LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70, LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100, LineWeight106 = 106, LineWeight120 = 120, LineWeight140 = 140, LineWeight158 = 158, LineWeight200 = 200, LineWeight211 = 211 }
    public enum TransparencyMethod { ByLayer = 0, ByBlock = 1, ByAlpha = 2, ErrorValue = 3 }
    public struct Transparency
    {
        public byte Alpha { get; }
        public TransparencyMethod TransparencyMethod { get; }
        public Transparency(byte alpha) { Alpha = alpha; TransparencyMethod = TransparencyMethod.ByAlpha; }
        public Transparency(TransparencyMethod method) { Alpha = 255; TransparencyMethod = method; }
        public bool IsByAlpha => TransparencyMethod == TransparencyMethod.ByAlpha;
        public bool IsByLayer => TransparencyMethod == TransparencyMethod.ByLayer;
        public bool IsByBlock => TransparencyMethod == TransparencyMethod.ByBlock;
        public override string ToString() => IsByAlpha ? Alpha.ToString() : TransparencyMethod.ToString();
    }
    public enum Visibility { Visible = 0, Invisible = 1 }

    public abstract class Entity : DBObject
    {
        internal string layerName = "0", linetypeName = "ByLayer", materialName = "ByLayer";
        internal ObjectId layerId, linetypeId, materialId;
        internal Color color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        internal double linetypeScale = 1;
        internal LineWeight lineWeight = LineWeight.ByLayer;
        internal Transparency transparency = new Transparency(TransparencyMethod.ByLayer);
        internal bool visible = true;
        internal HyperLinkCollection hyperlinks = new HyperLinkCollection();

        Database Db => Database ?? HostApplicationServices.WorkingDatabase;
        static ObjectId Lookup(Database db, ObjectId table, string name)
        {
            if (db == null || !(table.Obj is SymbolTable t) || !t.Has(name)) return ObjectId.Null;
            return t[name];
        }
        internal void ResolveNames(Database db)
        {
            if (layerId.IsNull || layerId.Database != db) layerId = Lookup(db, db.LayerTableId, layerName);
            if (linetypeId.IsNull || linetypeId.Database != db) linetypeId = Lookup(db, db.LinetypeTableId, linetypeName);
            if (materialId.IsNull || materialId.Database != db) materialId = db.MaterialDictionaryId.Obj is DBDictionary d && d.Contains(materialName) ? d.GetAt(materialName) : ObjectId.Null;
        }
        public string Layer
        {
            get => layerId.Obj is SymbolTableRecord r ? r.Name : layerName;
            set
            {
                Database db = Db;
                ObjectId id = db == null ? ObjectId.Null : Lookup(db, db.LayerTableId, value);
                if (db != null && id.IsNull) throw new AcException(ErrorStatus.KeyNotFound);
                layerName = id.Obj is SymbolTableRecord r ? r.Name : value; layerId = id;
            }
        }
        public ObjectId LayerId
        {
            get => layerId.IsNull && Db != null ? Lookup(Db, Db.LayerTableId, layerName) : layerId;
            set { layerId = value; if (value.Obj is SymbolTableRecord r) layerName = r.Name; }
        }
        public string Linetype
        {
            get => linetypeId.Obj is SymbolTableRecord r ? r.Name : linetypeName;
            set
            {
                Database db = Db;
                ObjectId id = db == null ? ObjectId.Null : Lookup(db, db.LinetypeTableId, value);
                if (db != null && id.IsNull) throw new AcException(ErrorStatus.KeyNotFound);
                linetypeName = id.Obj is SymbolTableRecord r ? r.Name : value; linetypeId = id;
            }
        }
        public ObjectId LinetypeId
        {
            get => linetypeId;
            set { linetypeId = value; if (value.Obj is SymbolTableRecord r) linetypeName = r.Name; }
        }
        public string Material
        {
            get => materialId.Obj is Material m ? m.Name : materialName;
            set
            {
                materialName = value;
                materialId = Db?.MaterialDictionaryId.Obj is DBDictionary d && d.Contains(value) ? d.GetAt(value) : ObjectId.Null;
            }
        }
        public ObjectId MaterialId
        {
            get => materialId;
            set { materialId = value; if (value.Obj is Material m) materialName = m.Name; }
        }
        public Color Color { get => color; set => color = value; }
        public int ColorIndex
        {
            get => color.ColorIndex;
            set => color = Color.FromColorIndex(value == 256 ? ColorMethod.ByLayer : value == 0 ? ColorMethod.ByBlock : ColorMethod.ByAci, (short)value);
        }
        public EntityColor EntityColor => color.EntityColor;
        public double LinetypeScale { get => linetypeScale; set => linetypeScale = value; }
        public LineWeight LineWeight { get => lineWeight; set => lineWeight = value; }
        public Transparency Transparency { get => transparency; set => transparency = value; }
        public bool Visible { get => visible; set => visible = value; }
        public HyperLinkCollection Hyperlinks => hyperlinks;
        public string BlockName => ownerId.Obj is BlockTableRecord b ? b.Name : "";
        public ObjectId BlockId => ownerId;
        public bool CastShadows { get; set; }
        public bool ReceiveShadows { get; set; }
        public bool IsPlanar => true;

        public void SetDatabaseDefaults() => SetDatabaseDefaults(Db);
        public void SetDatabaseDefaults(Database db)
        {
            if (db == null) return;
            layerId = db.Clayer; layerName = ((SymbolTableRecord)db.Clayer.Obj)?.Name ?? "0";
            linetypeId = db.Celtype; linetypeName = ((SymbolTableRecord)db.Celtype.Obj)?.Name ?? "ByLayer";
            color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            linetypeScale = db.Celtscale;
            lineWeight = LineWeight.ByLayer;
            OnDatabaseDefaults(db);
        }
        internal virtual void OnDatabaseDefaults(Database db) { }
        public void SetPropertiesFrom(Entity e)
        {
            layerName = e.layerName; layerId = e.layerId; linetypeName = e.linetypeName; linetypeId = e.linetypeId;
            color = e.color; linetypeScale = e.linetypeScale; lineWeight = e.lineWeight; transparency = e.transparency;
            visible = e.visible; materialName = e.materialName; materialId = e.materialId;
        }

        public void Highlight() { }
        public void Unhighlight() { }
        public void Draw() { }
        public void RecordGraphicsModified(bool setModifiedFlag) { }
        public void List() => Console.WriteLine(ListText());
        internal virtual string ListText() => GetRXClass().DxfName + " Layer: \"" + Layer + "\" Handle = " + Handle;

        // Extents; false when the entity has none (empty text, no vertices).
        internal abstract bool TryGetExtents(out Extents3d ext);
        public Extents3d GeometricExtents
        {
            get
            {
                if (!TryGetExtents(out Extents3d e)) throw new AcException(ErrorStatus.InvalidInput, "eInvalidExtents");
                return e;
            }
        }
        public Extents3d? Bounds => TryGetExtents(out Extents3d e) ? e : (Extents3d?)null;

        public virtual void TransformBy(Matrix3d transform)
        {
            throw new AcException(ErrorStatus.NotApplicable);
        }
        public virtual Entity GetTransformedCopy(Matrix3d transform)
        {
            Entity c = (Entity)Clone();
            c.TransformBy(transform);
            return c;
        }
        public virtual void Explode(DBObjectCollection entitySet) => throw new AcException(ErrorStatus.NotApplicable);
        internal override void RemapIds(Func<ObjectId, ObjectId> map)
        {
            base.RemapIds(map);
            layerId = map(layerId); linetypeId = map(linetypeId); materialId = map(materialId);
        }
        internal static bool Ext(IEnumerable<Point3d> pts, out Extents3d ext)
        {
            ext = Extents3d.Empty;
            foreach (Point3d p in pts) ext.AddPoint(p);
            return !ext.IsEmpty;
        }
    }

    // One piece of a curve: a straight segment or a circular arc (centre, radius, plane normal, start angle, signed sweep).
    internal sealed class Seg
    {
        internal bool IsArc;
        internal Point3d A, B, C;
        internal double R, A0, Sweep;
        internal Vector3d N = Vector3d.ZAxis;
        internal static Seg Line(Point3d a, Point3d b) => new Seg { A = a, B = b };
        internal static Seg Arc(Point3d c, double r, Vector3d n, double a0, double sweep)
        {
            Seg s = new Seg { IsArc = true, C = c, R = r, N = n.GetNormal(), A0 = a0, Sweep = sweep };
            s.A = s.At(0); s.B = s.At(1);
            return s;
        }
        internal Vector3d X => Geo.ArbitraryXAxis(N);
        internal Vector3d Y => N.CrossProduct(X).GetNormal();
        internal Point3d On(double ang) => C + X * (R * Math.Cos(ang)) + Y * (R * Math.Sin(ang));
        internal Point3d At(double t) => IsArc ? On(A0 + Sweep * t) : A + (B - A) * t;
        internal double Length => IsArc ? Math.Abs(Sweep) * R : A.DistanceTo(B);
        internal double Closest(Point3d p, bool extend)
        {
            if (!IsArc)
            {
                Vector3d d = B - A; double l2 = d.DotProduct(d);
                if (l2 == 0) return 0;
                double t = (p - A).DotProduct(d) / l2;
                return extend ? t : Math.Max(0, Math.Min(1, t));
            }
            Vector3d v = p - C;
            double ang = Math.Atan2(v.DotProduct(Y), v.DotProduct(X));
            double rel = Sweep >= 0 ? Geo.NormAngle(ang - A0) : Geo.NormAngle(A0 - ang);
            double sw = Math.Abs(Sweep);
            if (rel <= sw + 1e-12) return sw == 0 ? 0 : rel / sw;
            return (rel - sw) < (2 * Math.PI - rel) ? 1 : 0;
        }
        internal IEnumerable<Point3d> ExtentPoints()
        {
            yield return A; yield return B;
            if (!IsArc) yield break;
            for (int k = 0; k < 4; k++)
            {
                double ang = k * Math.PI / 2;
                // points at the quadrants of the world axes that fall on the arc (planar arcs)
                Point3d q = C + new Vector3d(Math.Cos(ang), Math.Sin(ang), 0) * R;
                if (Math.Abs(N.Z) > 0.999999 && On(A0 + Sweep * Closest(q, false)).DistanceTo(q) < 1e-9) yield return q;
            }
            if (Math.Abs(N.Z) <= 0.999999)
                for (int i = 1; i < 64; i++) yield return At(i / 64.0);
        }
    }

    public abstract class Curve : Entity
    {
        internal abstract List<Seg> Segs();
        public virtual Point3d StartPoint { get { var s = Segs(); return s.Count == 0 ? Point3d.Origin : s[0].A; } set => throw new AcException(ErrorStatus.NotApplicable); }
        public virtual Point3d EndPoint { get { var s = Segs(); return s.Count == 0 ? Point3d.Origin : s[s.Count - 1].B; } set => throw new AcException(ErrorStatus.NotApplicable); }
        public virtual bool Closed { get => StartPoint == EndPoint && Segs().Count > 0; set { } }
        public virtual double Area => 0;
        public double StartParam => 0;
        public virtual double EndParam => Segs().Count;
        internal override bool TryGetExtents(out Extents3d ext) => Ext(Segs().SelectMany(s => s.ExtentPoints()), out ext);
        internal double TotalLength => Segs().Sum(s => s.Length);

        Point3d Closest(Point3d p, bool extend, out int index, out double t)
        {
            List<Seg> segs = Segs();
            index = 0; t = 0;
            double best = double.MaxValue; Point3d bp = p;
            for (int i = 0; i < segs.Count; i++)
            {
                double ti = segs[i].Closest(p, extend && !segs[i].IsArc && (i == 0 || i == segs.Count - 1));
                Point3d q = segs[i].At(ti);
                double d = q.DistanceTo(p);
                if (d < best) { best = d; bp = q; index = i; t = ti; }
            }
            return bp;
        }
        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend) => Closest(givenPoint, extend, out _, out _);
        public Point3d GetClosestPointTo(Point3d givenPoint, Vector3d direction, bool extend)
        {
            Vector3d n = direction.GetNormal();
            List<Seg> segs = Segs();
            Point3d best = StartPoint; double bd = double.MaxValue;
            foreach (Seg s in segs)
                for (int i = 0; i <= 256; i++)
                {
                    Point3d q = s.At(i / 256.0); Vector3d v = q - givenPoint; v = v - n * v.DotProduct(n);
                    if (v.Length < bd) { bd = v.Length; best = q; }
                }
            return best;
        }
        public double GetDistAtPoint(Point3d point)
        {
            Point3d q = Closest(point, false, out int index, out double t);
            if (q.DistanceTo(point) > 1e-6) throw new AcException(ErrorStatus.InvalidInput);
            List<Seg> segs = Segs();
            double d = 0;
            for (int i = 0; i < index; i++) d += segs[i].Length;
            return d + segs[index].Length * t;
        }
        public Point3d GetPointAtDist(double value)
        {
            List<Seg> segs = Segs();
            if (value < -1e-9 || value > TotalLength + 1e-9) throw new AcException(ErrorStatus.InvalidInput);
            foreach (Seg s in segs)
            {
                if (value <= s.Length + 1e-12) return s.At(s.Length == 0 ? 0 : value / s.Length);
                value -= s.Length;
            }
            return EndPoint;
        }
        public virtual double GetParameterAtPoint(Point3d point)
        {
            Point3d q = Closest(point, false, out int index, out double t);
            if (q.DistanceTo(point) > 1e-6) throw new AcException(ErrorStatus.InvalidInput);
            return index + t;
        }
        public virtual Point3d GetPointAtParameter(double value)
        {
            List<Seg> segs = Segs();
            int i = Math.Max(0, Math.Min(segs.Count - 1, (int)Math.Floor(value)));
            return segs[i].At(value - i);
        }
        public double GetDistanceAtParameter(double value) => GetDistAtPoint(GetPointAtParameter(value));
        public double GetParameterAtDistance(double dist) => GetParameterAtPoint(GetPointAtDist(dist));
        internal override string ListText() => base.ListText() + " from " + StartPoint + " to " + EndPoint;
        internal static double PolygonArea(IList<Point3d> pts)
        {
            double a = 0;
            for (int i = 0; i < pts.Count; i++) { Point3d p = pts[i], q = pts[(i + 1) % pts.Count]; a += p.X * q.Y - q.X * p.Y; }
            return Math.Abs(a) / 2;
        }
    }

    public class Line : Curve
    {
        Point3d start, end;
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Thickness { get; set; }
        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { start = pointer1; end = pointer2; }
        public override Point3d StartPoint { get => start; set => start = value; }
        public override Point3d EndPoint { get => end; set => end = value; }
        public double Length => start.DistanceTo(end);
        public Vector3d Delta => end - start;
        public double Angle
        {
            get
            {
                Vector3d d = end - start; Vector3d x = Geo.ArbitraryXAxis(Normal), y = Normal.CrossProduct(x).GetNormal();
                return Geo.NormAngle(Math.Atan2(d.DotProduct(y), d.DotProduct(x)));
            }
        }
        public override bool Closed => false;
        public override double EndParam => Length;
        public override double GetParameterAtPoint(Point3d point) => GetDistAtPoint(point);
        public override Point3d GetPointAtParameter(double value) => Length == 0 ? start : start + (end - start) * (value / Length);
        internal override List<Seg> Segs() => new List<Seg> { Seg.Line(start, end) };
        public override void TransformBy(Matrix3d m) { start = start.TransformBy(m); end = end.TransformBy(m); Normal = Normal.TransformBy(m).GetNormal(); }
    }

    public class Circle : Curve
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Thickness { get; set; }
        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Normal = normal; Radius = radius; }
        public double Diameter { get => Radius * 2; set => Radius = value / 2; }
        public double Circumference { get => 2 * Math.PI * Radius; set => Radius = value / (2 * Math.PI); }
        public override double Area => Math.PI * Radius * Radius;
        public override bool Closed => true;
        public override double EndParam => 2 * Math.PI;
        public override double GetParameterAtPoint(Point3d point) => GetDistAtPoint(point) / Radius;
        public override Point3d GetPointAtParameter(double value) => Segs()[0].On(value);
        internal override List<Seg> Segs() => new List<Seg> { Seg.Arc(Center, Radius, Normal, 0, 2 * Math.PI) };
        public override void TransformBy(Matrix3d m)
        {
            Point3d p = (Center + Geo.ArbitraryXAxis(Normal) * Radius).TransformBy(m);
            Center = Center.TransformBy(m); Normal = Normal.TransformBy(m).GetNormal(); Radius = Center.DistanceTo(p);
        }
        internal override string ListText() => base.ListText() + " center " + Center + " radius " + Geo.F(Radius);
    }

    public class Arc : Curve
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        double startAngle, endAngle;
        public double Thickness { get; set; }
        public Arc() { }
        public Arc(Point3d center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        public Arc(Point3d center, Vector3d normal, double radius, double startAngle, double endAngle) { Center = center; Normal = normal; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        public double StartAngle { get => startAngle; set => startAngle = Geo.NormAngle(value); }
        public double EndAngle { get => endAngle; set => endAngle = Geo.NormAngle(value); }
        public double TotalAngle { get { double s = Geo.NormAngle(endAngle - startAngle); return s == 0 ? 2 * Math.PI : s; } }
        public double Length => TotalAngle * Radius;
        public override double Area { get { double t = TotalAngle; return Radius * Radius * (t - Math.Sin(t)) / 2; } }
        public override bool Closed => false;
        public override double EndParam => startAngle + TotalAngle;
        public override double GetParameterAtPoint(Point3d point) => startAngle + GetDistAtPoint(point) / Radius;
        public override Point3d GetPointAtParameter(double value) => Segs()[0].On(value);
        internal override List<Seg> Segs() => new List<Seg> { Seg.Arc(Center, Radius, Normal, startAngle, TotalAngle) };
        public override void TransformBy(Matrix3d m)
        {
            Point3d s = StartPoint.TransformBy(m), e = EndPoint.TransformBy(m);
            Center = Center.TransformBy(m);
            Vector3d n = Normal.TransformBy(m);
            bool mirrored = m.CoordinateSystem3d.Xaxis.CrossProduct(m.CoordinateSystem3d.Yaxis).DotProduct(m.CoordinateSystem3d.Zaxis) < 0;
            Normal = n.GetNormal();
            Radius = Center.DistanceTo(s);
            Vector3d x = Geo.ArbitraryXAxis(Normal), y = Normal.CrossProduct(x).GetNormal();
            double a1 = Math.Atan2((s - Center).DotProduct(y), (s - Center).DotProduct(x)), a2 = Math.Atan2((e - Center).DotProduct(y), (e - Center).DotProduct(x));
            if (mirrored) { StartAngle = a2; EndAngle = a1; } else { StartAngle = a1; EndAngle = a2; }
        }
    }

    public enum SegmentType { Line = 0, Arc = 1, Coincident = 2, Point = 3, Empty = 4 }

    public class Polyline : Curve
    {
        internal struct Vtx { public Point2d P; public double Bulge, Sw, Ew; }
        internal List<Vtx> verts = new List<Vtx>();
        bool closed;
        public double Elevation { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Thickness { get; set; }
        public bool Plinegen { get; set; }
        public Polyline() { }
        public Polyline(int vertices) { }
        public int NumberOfVertices => verts.Count;
        public override bool Closed { get => closed; set => closed = value; }
        public double ConstantWidth
        {
            get => verts.Count == 0 ? 0 : verts[0].Sw;
            set { for (int i = 0; i < verts.Count; i++) { Vtx v = verts[i]; v.Sw = v.Ew = value; verts[i] = v; } }
        }
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) =>
            verts.Insert(index, new Vtx { P = pt, Bulge = bulge, Sw = startWidth, Ew = endWidth });
        public void RemoveVertexAt(int index) => verts.RemoveAt(index);
        public Point2d GetPoint2dAt(int index) => verts[index].P;
        public Point3d GetPoint3dAt(int index) => To3d(verts[index].P);
        public void SetPointAt(int index, Point2d pt) { Vtx v = verts[index]; v.P = pt; verts[index] = v; }
        public double GetBulgeAt(int index) => verts[index].Bulge;
        public void SetBulgeAt(int index, double bulge) { Vtx v = verts[index]; v.Bulge = bulge; verts[index] = v; }
        public double GetStartWidthAt(int index) => verts[index].Sw;
        public double GetEndWidthAt(int index) => verts[index].Ew;
        public void SetStartWidthAt(int index, double w) { Vtx v = verts[index]; v.Sw = w; verts[index] = v; }
        public void SetEndWidthAt(int index, double w) { Vtx v = verts[index]; v.Ew = w; verts[index] = v; }
        public double Length => TotalLength;
        public override double EndParam => closed ? verts.Count : Math.Max(0, verts.Count - 1);

        Matrix3d Ocs => Matrix3d.PlaneToWorld(Normal) * Matrix3d.Displacement(new Vector3d(0, 0, Elevation));
        Point3d To3d(Point2d p) => new Point3d(p.X, p.Y, 0).TransformBy(Ocs);
        int SegCount => verts.Count < 2 ? 0 : closed ? verts.Count : verts.Count - 1;
        public SegmentType GetSegmentType(int index)
        {
            if (index < 0 || index >= SegCount) return verts.Count == 1 ? SegmentType.Point : SegmentType.Empty;
            Vtx a = verts[index], b = verts[(index + 1) % verts.Count];
            if (a.P.GetDistanceTo(b.P) < 1e-12) return SegmentType.Coincident;
            return Math.Abs(a.Bulge) > 1e-12 ? SegmentType.Arc : SegmentType.Line;
        }
        // Arc of a bulged segment in the OCS: centre, radius, start angle, signed sweep.
        void Arc2d(int index, out Point2d c, out double r, out double a0, out double sweep)
        {
            Vtx a = verts[index], b = verts[(index + 1) % verts.Count];
            sweep = 4 * Math.Atan(a.Bulge);
            double chord = a.P.GetDistanceTo(b.P);
            r = chord / (2 * Math.Sin(Math.Abs(sweep) / 2));
            Point2d mid = new Point2d((a.P.X + b.P.X) / 2, (a.P.Y + b.P.Y) / 2);
            Vector2d d = (b.P - a.P).GetNormal(), left = new Vector2d(-d.Y, d.X);
            double h = r * Math.Cos(sweep / 2) * Math.Sign(a.Bulge);
            c = mid + left * h;
            a0 = Math.Atan2(a.P.Y - c.Y, a.P.X - c.X);
        }
        public LineSegment3d GetLineSegmentAt(int index) => new LineSegment3d(GetPoint3dAt(index), GetPoint3dAt((index + 1) % verts.Count));
        public LineSegment2d GetLineSegment2dAt(int index) => new LineSegment2d(verts[index].P, verts[(index + 1) % verts.Count].P);
        public CircularArc2d GetArcSegment2dAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Arc) throw new AcException(ErrorStatus.InvalidInput);
            Arc2d(index, out Point2d c, out double r, out double a0, out double sw);
            return new CircularArc2d(c, r, a0, a0 + sw, sw < 0);
        }
        public CircularArc3d GetArcSegmentAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Arc) throw new AcException(ErrorStatus.InvalidInput);
            Arc2d(index, out Point2d c, out double r, out double a0, out double sw);
            Vector3d n = sw >= 0 ? Normal : -Normal;
            return new CircularArc3d(To3d(c), n, r, GetPoint3dAt(index), GetPoint3dAt((index + 1) % verts.Count));
        }
        internal override List<Seg> Segs()
        {
            List<Seg> s = new List<Seg>();
            for (int i = 0; i < SegCount; i++)
            {
                if (GetSegmentType(i) == SegmentType.Arc)
                {
                    Arc2d(i, out Point2d c, out double r, out double a0, out double sw);
                    // arc in the OCS plane, mapped to world: build with the OCS frame
                    s.Add(Seg.Arc(To3d(c), r, Normal, a0, sw));
                }
                else s.Add(Seg.Line(GetPoint3dAt(i), GetPoint3dAt((i + 1) % verts.Count)));
            }
            return s;
        }
        public override Point3d StartPoint { get => verts.Count == 0 ? Point3d.Origin : GetPoint3dAt(0); set { } }
        public override Point3d EndPoint { get => verts.Count == 0 ? Point3d.Origin : closed ? GetPoint3dAt(0) : GetPoint3dAt(verts.Count - 1); set { } }
        public override double Area
        {
            get
            {
                if (verts.Count < 3 && verts.All(v => v.Bulge == 0)) return 0;
                double a = 0;
                int n = verts.Count;
                for (int i = 0; i < n; i++) { Point2d p = verts[i].P, q = verts[(i + 1) % n].P; a += p.X * q.Y - q.X * p.Y; }
                a /= 2;
                for (int i = 0; i < n; i++)
                    if (Math.Abs(verts[i].Bulge) > 1e-12 && (closed || i < n - 1))
                    {
                        Arc2d(i, out _, out double r, out _, out double sw);
                        a += Math.Sign(sw) * r * r * (Math.Abs(sw) - Math.Sin(Math.Abs(sw))) / 2;
                    }
                return Math.Abs(a);
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            Matrix3d ocs = Ocs;
            Vector3d n = Normal.TransformBy(m).GetNormal();
            Point3d o = Point3d.Origin.TransformBy(ocs).TransformBy(m);
            Matrix3d newOcs = Matrix3d.PlaneToWorld(n);
            double elev = o.TransformBy(newOcs.Inverse()).Z;
            Matrix3d toNew = (newOcs * Matrix3d.Displacement(new Vector3d(0, 0, elev))).Inverse() * m * ocs;
            bool mirror = m.CoordinateSystem3d.Xaxis.CrossProduct(m.CoordinateSystem3d.Yaxis).DotProduct(m.CoordinateSystem3d.Zaxis) < 0;
            double scale = m.CoordinateSystem3d.Xaxis.Length;
            for (int i = 0; i < verts.Count; i++)
            {
                Vtx v = verts[i];
                Point3d p = new Point3d(v.P.X, v.P.Y, 0).TransformBy(toNew);
                v.P = new Point2d(p.X, p.Y);
                if (mirror && !n.IsEqualTo(-Normal)) v.Bulge = -v.Bulge;
                v.Sw *= scale; v.Ew *= scale;
                verts[i] = v;
            }
            Normal = n; Elevation = elev;
        }
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (Seg s in Segs())
            {
                Curve c = s.IsArc ? (Curve)new Arc(s.C, s.N, s.R, s.Sweep >= 0 ? s.A0 : s.A0 + s.Sweep, s.Sweep >= 0 ? s.A0 + s.Sweep : s.A0) : new Line(s.A, s.B);
                c.SetPropertiesFrom(this);
                entitySet.Add(c);
            }
        }
        internal override string ListText() => base.ListText() + " vertices " + string.Join(" ", Enumerable.Range(0, verts.Count).Select(i => GetPoint3dAt(i).ToString())) + (closed ? " closed" : "");
    }

    public enum Poly2dType { SimplePoly = 0, FitCurvePoly = 1, QuadSplinePoly = 2, CubicSplinePoly = 3 }
    public enum Poly3dType { SimplePoly = 0, QuadSplinePoly = 1, CubicSplinePoly = 2 }

    public class Polyline2d : Curve
    {
        internal Polyline pl = new Polyline();
        public Poly2dType PolyType { get; set; }
        public Polyline2d() { }
        public Polyline2d(Poly2dType type, Point3dCollection vertices, double elevation, bool closed, double startWidth, double endWidth, DoubleCollection bulges)
        {
            PolyType = type;
            for (int i = 0; i < vertices.Count; i++)
                pl.AddVertexAt(i, new Point2d(vertices[i].X, vertices[i].Y), bulges != null && i < bulges.Count ? bulges[i] : 0, startWidth, endWidth);
            pl.Elevation = elevation; pl.Closed = closed;
        }
        public double Elevation { get => pl.Elevation; set => pl.Elevation = value; }
        public Vector3d Normal { get => pl.Normal; set => pl.Normal = value; }
        public override bool Closed { get => pl.Closed; set => pl.Closed = value; }
        public double Length => pl.Length;
        public override double Area => pl.Area;
        public override Point3d StartPoint { get => pl.StartPoint; set { } }
        public override Point3d EndPoint { get => pl.EndPoint; set { } }
        internal override List<Seg> Segs() => pl.Segs();
        public override void TransformBy(Matrix3d m) => pl.TransformBy(m);
        public override void Explode(DBObjectCollection entitySet) { int n = entitySet.Count; pl.Explode(entitySet); for (int i = n; i < entitySet.Count; i++) ((Entity)entitySet[i]).SetPropertiesFrom(this); }
        internal override void OnCloned() { pl = (Polyline)Fields.Copy(pl); }
    }

    public class Polyline3d : Curve
    {
        internal List<Point3d> pts = new List<Point3d>();
        bool closed;
        public Poly3dType PolyType { get; set; }
        public Polyline3d() { }
        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed) { PolyType = type; pts.AddRange(vertices); this.closed = closed; }
        public override bool Closed { get => closed; set => closed = value; }
        public double Length => TotalLength;
        internal override List<Seg> Segs()
        {
            List<Seg> s = new List<Seg>();
            for (int i = 0; i + 1 < pts.Count; i++) s.Add(Seg.Line(pts[i], pts[i + 1]));
            if (closed && pts.Count > 2) s.Add(Seg.Line(pts[pts.Count - 1], pts[0]));
            return s;
        }
        public override double Area => closed ? PolygonArea(pts) : 0;
        public override void TransformBy(Matrix3d m) { for (int i = 0; i < pts.Count; i++) pts[i] = pts[i].TransformBy(m); }
        public override void Explode(DBObjectCollection entitySet) { foreach (Seg s in Segs()) { Line l = new Line(s.A, s.B); l.SetPropertiesFrom(this); entitySet.Add(l); } }
    }
}
