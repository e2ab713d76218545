// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices entities), written from the parts' calls:
// text, attributes, block references, points, hatches, solids, regions, faces, meshes and viewports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AttachmentPoint
    {
        TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 7, BottomCenter = 8, BottomRight = 9,
        BaseLeft = 10, BaseCenter = 11, BaseRight = 12, BaseAlign = 13, BottomAlign = 14, MiddleAlign = 15, TopAlign = 16, BaseFit = 17, BottomFit = 18,
        MiddleFit = 19, TopFit = 20, BaseMid = 21, BottomMid = 22, MiddleMid = 23, TopMid = 24
    }
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }

    public class DBText : Entity
    {
        internal string text = "";
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; } = 0.2;
        public double WidthFactor { get; set; } = 1;
        public double Rotation { get; set; }
        public double Oblique { get; set; }
        public double Thickness { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public bool IsMirroredInX { get; set; }
        public bool IsMirroredInY { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        internal ObjectId styleId;
        public ObjectId TextStyleId { get => styleId; set => styleId = value; }
        public string TextStyleName => styleId.Obj is SymbolTableRecord r ? r.Name : "Standard";
        public virtual string TextString { get => text; set => text = value ?? ""; }
        public DBText() { }
        internal override void OnDatabaseDefaults(Database db) { styleId = db.Textstyle; Height = db.Textsize; }
        public AttachmentPoint Justify
        {
            get
            {
                if (HorizontalMode == TextHorizontalMode.TextAlign) return AttachmentPoint.BaseAlign;
                if (HorizontalMode == TextHorizontalMode.TextFit) return AttachmentPoint.BaseFit;
                if (HorizontalMode == TextHorizontalMode.TextMid) return AttachmentPoint.BaseMid;
                int h = (int)HorizontalMode;
                switch (VerticalMode)
                {
                    case TextVerticalMode.TextTop: return (AttachmentPoint)(1 + h);
                    case TextVerticalMode.TextVerticalMid: return (AttachmentPoint)(4 + h);
                    case TextVerticalMode.TextBottom: return (AttachmentPoint)(7 + h);
                    default: return (AttachmentPoint)(10 + h);
                }
            }
            set
            {
                int v = (int)value;
                if (v >= 1 && v <= 12)
                {
                    HorizontalMode = (TextHorizontalMode)((v - 1) % 3);
                    VerticalMode = v <= 3 ? TextVerticalMode.TextTop : v <= 6 ? TextVerticalMode.TextVerticalMid : v <= 9 ? TextVerticalMode.TextBottom : TextVerticalMode.TextBase;
                }
                else if (value == AttachmentPoint.BaseAlign) { HorizontalMode = TextHorizontalMode.TextAlign; VerticalMode = TextVerticalMode.TextBase; }
                else if (value == AttachmentPoint.BaseFit) { HorizontalMode = TextHorizontalMode.TextFit; VerticalMode = TextVerticalMode.TextBase; }
                else if (value == AttachmentPoint.BaseMid) { HorizontalMode = TextHorizontalMode.TextMid; VerticalMode = TextVerticalMode.TextBase; }
            }
        }
        bool IsLeftBase => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;
        // Text width estimate: 0.6 of the height per character times the width factor (no font metrics here).
        internal double TextWidth => Plain.Length * Height * 0.6 * WidthFactor;
        internal virtual string Plain => text;
        Vector3d Xdir => Geo.ArbitraryXAxis(Normal).RotateBy(Rotation, Normal);
        Vector3d Ydir => Normal.CrossProduct(Xdir).GetNormal();
        public void AdjustAlignment(Database db)
        {
            if (IsLeftBase) return;
            double w = TextWidth, dx, dy = 0;
            switch (HorizontalMode)
            {
                case TextHorizontalMode.TextCenter: case TextHorizontalMode.TextMid: dx = -w / 2; break;
                case TextHorizontalMode.TextRight: dx = -w; break;
                default: dx = 0; break;
            }
            switch (VerticalMode)
            {
                case TextVerticalMode.TextTop: dy = -Height; break;
                case TextVerticalMode.TextVerticalMid: dy = -Height / 2; break;
                case TextVerticalMode.TextBottom: dy = Height * 0.3; break;
            }
            if (HorizontalMode == TextHorizontalMode.TextMid) dy = -Height / 2;
            Position = AlignmentPoint + Xdir * dx + Ydir * dy;
        }
        internal override bool TryGetExtents(out Extents3d ext)
        {
            if (Plain.Length == 0) { ext = default(Extents3d); return false; }
            Point3d p = Position; Vector3d x = Xdir * TextWidth, y = Ydir * Height;
            return Ext(new[] { p, p + x, p + y, p + x + y }, out ext);
        }
        public override void TransformBy(Matrix3d m)
        {
            Point3d px = Position + Xdir;
            Position = Position.TransformBy(m); AlignmentPoint = AlignmentPoint.TransformBy(m);
            Vector3d nx = px.TransformBy(m) - Position;
            double s = nx.Length;
            Normal = Normal.TransformBy(m).GetNormal();
            Height *= s;
            Vector3d ax = Geo.ArbitraryXAxis(Normal);
            Rotation = Geo.NormAngle(ax.GetAngleTo(nx, Normal));
        }
        public override void Explode(DBObjectCollection entitySet) => throw new AcException(ErrorStatus.NotApplicable);
        internal override string ListText() => base.ListText() + " text \"" + text + "\" at " + Position + " height " + Geo.F(Height);
    }

    public class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";
        public bool Constant { get; set; }
        public bool Invisible { get; set; }
        public bool Verifiable { get; set; }
        public bool Preset { get; set; }
        public bool LockPositionInBlock { get; set; }
        public bool IsMTextAttributeDefinition { get; set; }
        public int FieldLength { get; set; }
        public AttributeDefinition() { }
        public AttributeDefinition(Point3d position, string text, string tag, string prompt, ObjectId style)
        { Position = position; TextString = text; Tag = tag; Prompt = prompt; TextStyleId = style; }
        internal override string ListText() => base.ListText() + " tag " + Tag;
    }

    public class AttributeReference : DBText
    {
        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }
        public bool IsConstant { get; set; }
        public bool LockPositionInBlock { get; set; }
        public bool IsMTextAttribute { get; set; }
        public MText MTextAttribute { get; set; }
        public int FieldLength { get; set; }
        public AttributeReference() { }
        public AttributeReference(Point3d position, string text, string tag, ObjectId style)
        { Position = position; TextString = text; Tag = tag; TextStyleId = style; }
        public void UpdateMTextAttribute() { if (MTextAttribute != null) MTextAttribute.Contents = TextString; }
        public void SetAttributeFromBlock(Matrix3d blkXform) { }
        public void SetAttributeFromBlock(AttributeDefinition attDef, Matrix3d blkXform)
        {
            SetPropertiesFrom(attDef);
            Tag = attDef.Tag; Invisible = attDef.Invisible; IsConstant = attDef.Constant; LockPositionInBlock = attDef.LockPositionInBlock;
            IsMTextAttribute = attDef.IsMTextAttributeDefinition;
            text = attDef.TextString; Position = attDef.Position; AlignmentPoint = attDef.AlignmentPoint; Height = attDef.Height;
            WidthFactor = attDef.WidthFactor; Rotation = attDef.Rotation; Oblique = attDef.Oblique; Normal = attDef.Normal;
            HorizontalMode = attDef.HorizontalMode; VerticalMode = attDef.VerticalMode; styleId = attDef.TextStyleId;
            TransformBy(blkXform);
            if (IsMTextAttribute) MTextAttribute = new MText { Contents = text, Location = Position, TextHeight = Height };
        }
        internal override string ListText() => "ATTRIB tag " + Tag + " value \"" + TextString + "\"";
    }

    public class MText : Entity
    {
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }
        public double TextHeight { get; set; } = 0.2;
        public double Width { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public double LineSpacingFactor { get; set; } = 1;
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public Vector3d Direction => Geo.ArbitraryXAxis(Normal).RotateBy(Rotation, Normal);
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public ObjectId TextStyleId { get; set; }
        public MText() { }
        internal override void OnDatabaseDefaults(Database db) { TextStyleId = db.Textstyle; TextHeight = db.Textsize; }
        // Contents without the format codes (\P paragraphs, {\f...;} and similar).
        public string Text
        {
            get
            {
                string s = Contents.Replace("\\P", "\n").Replace("\\~", " ");
                s = System.Text.RegularExpressions.Regex.Replace(s, @"\\[A-Za-z][^;\\{}]*;", "");
                return s.Replace("{", "").Replace("}", "").Replace("\\\\", "\\");
            }
        }
        string[] Lines => Text.Split('\n');
        public double ActualWidth => Lines.Max(l => l.Length) * TextHeight * 0.6;
        public double ActualHeight => TextHeight * (1 + (Lines.Length - 1) * 1.6667 * LineSpacingFactor);
        internal override bool TryGetExtents(out Extents3d ext)
        {
            if (Text.Length == 0) { ext = default(Extents3d); return false; }
            double w = Width > 0 ? Math.Max(Width, ActualWidth) : ActualWidth, h = ActualHeight;
            int a = (int)Attachment; int col = (a - 1) % 3, row = (a - 1) / 3;
            Vector3d x = Direction, y = Normal.CrossProduct(x).GetNormal();
            Point3d tl = Location - x * (w * col / 2.0) + y * (h * row / 2.0);
            return Ext(new[] { tl, tl + x * w, tl - y * h, tl + x * w - y * h }, out ext);
        }
        public override void TransformBy(Matrix3d m)
        {
            Vector3d nx = (Location + Direction).TransformBy(m) - Location.TransformBy(m);
            Location = Location.TransformBy(m); Normal = Normal.TransformBy(m).GetNormal();
            TextHeight *= nx.Length; Width *= nx.Length;
            Rotation = Geo.NormAngle(Geo.ArbitraryXAxis(Normal).GetAngleTo(nx, Normal));
        }
        public override void Explode(DBObjectCollection entitySet)
        {
            string[] lines = Lines;
            Vector3d y = Normal.CrossProduct(Direction).GetNormal();
            for (int i = 0; i < lines.Length; i++)
            {
                DBText t = new DBText { TextString = lines[i], Height = TextHeight, Rotation = Rotation, Normal = Normal, TextStyleId = TextStyleId };
                t.Position = Location - y * (TextHeight * (1 + i * 1.6667 * LineSpacingFactor));
                t.SetPropertiesFrom(this);
                entitySet.Add(t);
            }
        }
        internal override string ListText() => base.ListText() + " contents \"" + Contents + "\" at " + Location;
    }

    public class DBPoint : Entity
    {
        public Point3d Position { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public DBPoint() { }
        public DBPoint(Point3d position) { Position = position; }
        internal override bool TryGetExtents(out Extents3d ext) => Ext(new[] { Position }, out ext);
        public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); }
        internal override string ListText() => base.ListText() + " at " + Position;
    }

    public class AttributeCollection : IEnumerable
    {
        readonly BlockReference owner;
        internal AttributeCollection(BlockReference o) { owner = o; }
        List<ObjectId> Live => owner.attributes.Where(id => id.Obj != null && !id.IsErased).ToList();
        public int Count => Live.Count;
        public ObjectId this[int index] => Live[index];
        public ObjectId AppendAttribute(AttributeReference attr)
        {
            Database db = owner.Database ?? throw new AcException(ErrorStatus.NotInDatabase);
            if (!owner.writeEnabled) { owner.writeEnabled = true; db.TopTransaction?.Snapshot(owner); }
            attr.ResolveNames(db);
            ObjectId id = db.AddObject(attr, owner.ObjectId);
            owner.attributes.Add(id);
            return id;
        }
        public SymbolTableEnumerator GetEnumerator() => new SymbolTableEnumerator(Live);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockReference : Entity
    {
        internal ObjectId blockId;
        internal List<ObjectId> attributes = new List<ObjectId>();
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public BlockReference() { }
        public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; blockId = blockTableRecord; }
        public ObjectId BlockTableRecord { get => blockId; set => blockId = value; }
        public ObjectId DynamicBlockTableRecord => blockId;
        public ObjectId AnonymousBlockTableRecord => ObjectId.Null;
        public bool IsDynamicBlock => false;
        public string Name => blockId.Obj is BlockTableRecord b ? b.Name : "";
        public AttributeCollection AttributeCollection => new AttributeCollection(this);
        public Point3d Origin => blockId.Obj is BlockTableRecord b ? b.Origin : Point3d.Origin;
        public Matrix3d BlockTransform
        {
            get
            {
                Matrix3d scale = new Matrix3d(new double[] { ScaleFactors.X, 0, 0, 0, 0, ScaleFactors.Y, 0, 0, 0, 0, ScaleFactors.Z, 0, 0, 0, 0, 1 });
                Matrix3d ocs = Matrix3d.PlaneToWorld(Normal);
                Point3d posOcs = Position.TransformBy(ocs.Inverse());
                return ocs * Matrix3d.Displacement(posOcs.GetAsVector()) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin) * scale * Matrix3d.Displacement(-Origin.GetAsVector());
            }
            set
            {
                Vector3d x = new Vector3d(value[0, 0], value[1, 0], value[2, 0]), y = new Vector3d(value[0, 1], value[1, 1], value[2, 1]), z = new Vector3d(value[0, 2], value[1, 2], value[2, 2]);
                Vector3d n = x.CrossProduct(y).GetNormal();
                Normal = n;
                Position = Origin.TransformBy(value);
                Rotation = Geo.NormAngle(Geo.ArbitraryXAxis(n).GetAngleTo(x, n));
                ScaleFactors = new Scale3d(x.Length, y.Length, z.DotProduct(n));
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            BlockTransform = m * BlockTransform;
            Database db = Database;
            foreach (ObjectId id in attributes.ToList())
                if (id.Obj is AttributeReference a) { db?.TopTransaction?.Snapshot(a); a.TransformBy(m); }
        }
        public override void Erase(bool erasing)
        {
            base.Erase(erasing);
            foreach (ObjectId id in attributes.ToList()) if (id.Obj is AttributeReference a && a.erased != erasing) a.Erase(erasing);
        }
        IEnumerable<Entity> BlockEntities() =>
            blockId.Obj is BlockTableRecord b ? b.entities.Where(id => id.Obj != null && !id.IsErased).Select(id => (Entity)id.Obj) : Enumerable.Empty<Entity>();
        internal override bool TryGetExtents(out Extents3d ext)
        {
            ext = Extents3d.Empty;
            Matrix3d m = BlockTransform;
            foreach (Entity e in BlockEntities())
            {
                if (e is AttributeDefinition || !e.Visible || !e.TryGetExtents(out Extents3d x)) continue;
                if (e is BlockReference || e is Curve) { Entity c = e.GetTransformedCopy(m); if (c.TryGetExtents(out Extents3d cx)) ext.AddExtents(cx); }
                else { x.TransformBy(m); ext.AddExtents(x); }
            }
            foreach (ObjectId id in attributes)
                if (id.Obj is AttributeReference a && !a.erased && !a.Invisible && a.TryGetExtents(out Extents3d ax)) ext.AddExtents(ax);
            return !ext.IsEmpty;
        }
        public override void Explode(DBObjectCollection entitySet)
        {
            Matrix3d m = BlockTransform;
            foreach (Entity e in BlockEntities())
            {
                Entity c = (Entity)e.Clone();
                c.TransformBy(m);
                if (c.layerName == "0" && Database != null) { c.layerName = Layer; c.layerId = layerId; }
                if (c.color.IsByBlock) c.color = color;
                entitySet.Add(c);
            }
        }
        public ObjectIdCollection ExplodeToOwnerSpace()
        {
            DBObjectCollection parts = new DBObjectCollection();
            Explode(parts);
            parts.RemoveAll(d => d is AttributeDefinition ad && !ad.Constant);   // their attributes stand as texts below
            foreach (ObjectId id in attributes)
                if (id.Obj is AttributeReference a && !a.erased && !a.Invisible)
                {
                    DBText t = new DBText();
                    t.SetPropertiesFrom(a);
                    t.TextString = a.TextString; t.Position = a.Position; t.AlignmentPoint = a.AlignmentPoint; t.Height = a.Height;
                    t.Rotation = a.Rotation; t.WidthFactor = a.WidthFactor; t.Normal = a.Normal; t.HorizontalMode = a.HorizontalMode; t.VerticalMode = a.VerticalMode; t.TextStyleId = a.TextStyleId;
                    parts.Add(t);
                }
            ObjectIdCollection ids = new ObjectIdCollection();
            BlockTableRecord owner = (BlockTableRecord)ownerId.Obj;
            foreach (Entity e in parts) ids.Add(owner.AppendEntity(e));
            return ids;
        }
        internal override IEnumerable<ObjectId> OwnedIds() => base.OwnedIds().Concat(attributes);
        internal override void RemapIds(Func<ObjectId, ObjectId> map)
        {
            base.RemapIds(map);
            blockId = map(blockId);
            attributes = attributes.Select(map).Where(i => !i.IsNull).ToList();
        }
        internal override void OnCloned() { attributes = new List<ObjectId>(); }
        internal override string ListText()
        {
            string s = base.ListText() + " block \"" + Name + "\" at " + Position + " rotation " + Geo.F(Rotation) + " scale " + ScaleFactors;
            foreach (ObjectId id in attributes)
                if (id.Obj is AttributeReference a && !a.erased) s += "\n  ATTRIB " + a.Tag + " = \"" + a.TextString + "\"";
            return s;
        }
    }

    public enum HatchPatternType { UserDefined = 0, PreDefined = 1, CustomDefined = 2 }
    [Flags] public enum HatchLoopTypes { Default = 0, External = 1, Polyline = 2, Derived = 4, Textbox = 8, Outermost = 16, NotClosed = 32, SelfIntersecting = 64, TextIsland = 128, Duplicate = 256 }
    public enum HatchStyle { Normal = 0, Outer = 1, Ignore = 2 }

    public class Hatch : Entity
    {
        internal List<List<Point3d>> loops = new List<List<Point3d>>();
        internal List<ObjectIdCollection> loopIds = new List<ObjectIdCollection>();
        internal List<HatchLoopTypes> loopTypes = new List<HatchLoopTypes>();
        public string PatternName { get; private set; } = "SOLID";
        public HatchPatternType PatternType { get; private set; } = HatchPatternType.PreDefined;
        public double PatternScale { get; set; } = 1;
        public double PatternAngle { get; set; }
        public double PatternSpace { get; set; } = 1;
        public bool Associative { get; set; }
        public double Elevation { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public HatchStyle HatchStyle { get; set; }
        public int NumberOfLoops => loops.Count;
        public bool IsSolidFill => string.Equals(PatternName, "SOLID", StringComparison.OrdinalIgnoreCase);
        public void SetHatchPattern(HatchPatternType patType, string patName) { PatternType = patType; PatternName = patName; }
        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
        {
            List<Point3d> pts = new List<Point3d>();
            foreach (ObjectId id in dbObjIds)
                if (id.Obj is Curve c) foreach (Seg s in c.Segs()) for (int i = 0; i < (s.IsArc ? 32 : 1); i++) pts.Add(s.At(i / (s.IsArc ? 32.0 : 1.0)));
            loops.Add(pts); loopIds.Add(new ObjectIdCollection(dbObjIds.ToArray())); loopTypes.Add(loopType);
        }
        public void EvaluateHatch(bool underEstimateNumLines) { }
        public double Area
        {
            get
            {
                double a = 0;
                for (int i = 0; i < loops.Count; i++) a += (i == 0 || (loopTypes[i] & HatchLoopTypes.External) != 0 ? 1 : -1) * Curve.PolygonArea(loops[i]);
                return Math.Abs(a);
            }
        }
        internal override bool TryGetExtents(out Extents3d ext) => Ext(loops.SelectMany(l => l), out ext);
        public override void TransformBy(Matrix3d m) { foreach (var l in loops) for (int i = 0; i < l.Count; i++) l[i] = l[i].TransformBy(m); Normal = Normal.TransformBy(m).GetNormal(); }
        internal override void RemapIds(Func<ObjectId, ObjectId> map)
        {
            base.RemapIds(map);
            loopIds = loopIds.Select(c => new ObjectIdCollection(c.Select(map).ToArray())).ToList();
        }
    }

    // Solids and regions keep planar polygon faces (the boundary of the body); enough for extents, mass and meshing.
    public enum BooleanOperationType { BoolUnite = 0, BoolIntersect = 1, BoolSubtract = 2 }

    public class Solid3d : Entity
    {
        internal List<List<Point3d>> faces = new List<List<Point3d>>();
        public Solid3d() { }
        public void Extrude(Region region, double height, double taperAngle)
        {
            foreach (List<Point3d> f in region.faces)
            {
                Vector3d n = region.Normal * height;
                List<Point3d> top = f.Select(p => p + n).ToList();
                faces.Add(f.AsEnumerable().Reverse().ToList());
                faces.Add(top);
                for (int i = 0; i < f.Count; i++) faces.Add(new List<Point3d> { f[i], f[(i + 1) % f.Count], top[(i + 1) % f.Count], top[i] });
            }
        }
        public void CreateBox(double xLen, double yLen, double zLen)
        {
            Region r = new Region();
            r.faces.Add(new List<Point3d> { new Point3d(-xLen / 2, -yLen / 2, -zLen / 2), new Point3d(xLen / 2, -yLen / 2, -zLen / 2), new Point3d(xLen / 2, yLen / 2, -zLen / 2), new Point3d(-xLen / 2, yLen / 2, -zLen / 2) });
            faces.Clear();
            Extrude(r, zLen, 0);
        }
        public void BooleanOperation(BooleanOperationType operation, Solid3d solid)
        {
            if (operation == BooleanOperationType.BoolUnite) faces.AddRange(solid.faces.Select(f => f.ToList()));
            else if (operation == BooleanOperationType.BoolIntersect)
            {
                if (!TryGetExtents(out Extents3d a) || !solid.TryGetExtents(out Extents3d b)) { faces.Clear(); return; }
                if (a.MaxPoint.X < b.MinPoint.X || b.MaxPoint.X < a.MinPoint.X || a.MaxPoint.Y < b.MinPoint.Y || b.MaxPoint.Y < a.MinPoint.Y || a.MaxPoint.Z < b.MinPoint.Z || b.MaxPoint.Z < a.MinPoint.Z) faces.Clear();
            }
            solid.faces.Clear();   // the argument is left empty, not erased: the caller erases it or uses it again
        }
        internal override bool TryGetExtents(out Extents3d ext) => Ext(faces.SelectMany(f => f), out ext);
        public override void TransformBy(Matrix3d m) { foreach (var f in faces) for (int i = 0; i < f.Count; i++) f[i] = f[i].TransformBy(m); }
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (var f in faces) { Region r = new Region(); r.faces.Add(f.ToList()); r.SetPropertiesFrom(this); entitySet.Add(r); }
        }
        internal IEnumerable<List<Point3d>> Faces => faces;
    }

    public class Region : Entity
    {
        internal List<List<Point3d>> faces = new List<List<Point3d>>();
        internal Vector3d normal;   // the plane normal of the curve it was made from (zero: none, the face's winding gives it)
        public Region() { }
        public Vector3d Normal
        {
            get
            {
                if (normal.Length > 0) return normal;
                if (faces.Count == 0 || faces[0].Count < 3) return Vector3d.ZAxis;
                List<Point3d> f = faces[0]; Vector3d n = new Vector3d();
                for (int i = 0; i < f.Count; i++) n += f[i].GetAsVector().CrossProduct(f[(i + 1) % f.Count].GetAsVector());
                return n.Length == 0 ? Vector3d.ZAxis : n.GetNormal();
            }
        }
        public double Area => faces.Sum(f => Curve.PolygonArea(f));
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
        {
            DBObjectCollection result = new DBObjectCollection();
            foreach (DBObject o in curveSegments)
            {
                if (!(o is Curve c) || !c.Closed) continue;
                Region r = new Region();
                List<Point3d> pts = new List<Point3d>();
                foreach (Seg s in c.Segs()) for (int i = 0; i < (s.IsArc ? 32 : 1); i++) pts.Add(s.At(i / (s.IsArc ? 32.0 : 1.0)));
                r.faces.Add(pts);
                r.normal = c is Polyline p ? p.Normal : c is Polyline2d p2 ? p2.Normal : c is Circle ci ? ci.Normal : pts.All(q => q.Z == pts[0].Z) ? Vector3d.ZAxis : new Vector3d();
                r.SetPropertiesFrom(c);
                result.Add(r);
            }
            if (result.Count == 0) throw new AcException(ErrorStatus.InvalidInput);
            return result;
        }
        internal override bool TryGetExtents(out Extents3d ext) => Ext(faces.SelectMany(f => f), out ext);
        public override void TransformBy(Matrix3d m)
        {
            foreach (var f in faces) for (int i = 0; i < f.Count; i++) f[i] = f[i].TransformBy(m);
            if (normal.Length > 0) normal = normal.TransformBy(m).GetNormal();
        }
    }

    public class Face : Entity
    {
        internal Point3d[] v = new Point3d[4];
        internal bool[] edgeVisible = { true, true, true, true };
        public Face() { }
        public Face(Point3d pt0, Point3d pt1, Point3d pt2, bool e0, bool e1, bool e2, bool e3) : this(pt0, pt1, pt2, pt2, e0, e1, e2, e3) { }
        public Face(Point3d pt0, Point3d pt1, Point3d pt2, Point3d pt3, bool e0, bool e1, bool e2, bool e3)
        { v = new[] { pt0, pt1, pt2, pt3 }; edgeVisible = new[] { e0, e1, e2, e3 }; }
        public Point3d GetVertexAt(short index) => v[index];
        public void SetVertexAt(short index, Point3d point) => v[index] = point;
        public bool IsEdgeVisibleAt(short index) => edgeVisible[index];
        internal override bool TryGetExtents(out Extents3d ext) => Ext(v, out ext);
        public override void TransformBy(Matrix3d m) { for (int i = 0; i < 4; i++) v[i] = v[i].TransformBy(m); }
    }

    public class PolyFaceMesh : Entity
    {
        internal List<Point3d> vertices = new List<Point3d>();
        internal List<short[]> faceRecords = new List<short[]>();
        public PolyFaceMesh() { }
        public int NumVertices => vertices.Count;
        public int NumFaces => faceRecords.Count;
        public ObjectId AppendVertex(PolyFaceMeshVertex vertex) { vertices.Add(vertex.Position); return ObjectId.Null; }
        public ObjectId AppendFaceRecord(FaceRecord face) { faceRecords.Add(new[] { face.v0, face.v1, face.v2, face.v3 }); return ObjectId.Null; }
        internal override bool TryGetExtents(out Extents3d ext) => Ext(vertices, out ext);
        public override void TransformBy(Matrix3d m) { for (int i = 0; i < vertices.Count; i++) vertices[i] = vertices[i].TransformBy(m); }
    }
    public class PolyFaceMeshVertex : Entity
    {
        public Point3d Position { get; set; }
        public PolyFaceMeshVertex() { }
        public PolyFaceMeshVertex(Point3d position) { Position = position; }
        internal override bool TryGetExtents(out Extents3d ext) => Ext(new[] { Position }, out ext);
        public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); }
    }
    public class FaceRecord : Entity
    {
        internal short v0, v1, v2, v3;
        public FaceRecord() { }
        public FaceRecord(short vtx0, short vtx1, short vtx2, short vtx3) { v0 = vtx0; v1 = vtx1; v2 = vtx2; v3 = vtx3; }
        public short GetVertexAt(short index) => index == 0 ? v0 : index == 1 ? v1 : index == 2 ? v2 : v3;
        internal override bool TryGetExtents(out Extents3d ext) { ext = default(Extents3d); return false; }
        public override void TransformBy(Matrix3d m) { }
    }

    public class Viewport : Entity
    {
        internal List<ObjectId> frozenLayers = new List<ObjectId>();
        public Point3d CenterPoint { get; set; }
        public double Width { get; set; } = 10;
        public double Height { get; set; } = 10;
        public Point2d ViewCenter { get; set; }
        public double ViewHeight { get; set; } = 10;
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public Point3d ViewTarget { get; set; }
        public double TwistAngle { get; set; }
        public double CustomScale { get => ViewHeight == 0 ? 1 : Height / ViewHeight; set => ViewHeight = value == 0 ? ViewHeight : Height / value; }
        public bool On { get; set; } = true;
        public bool Locked { get; set; }
        public int Number { get; set; } = -1;
        public ObjectId VisualStyleId { get; set; }
        public void FreezeLayersInViewport(IEnumerator layerIds)
        {
            while (layerIds.MoveNext()) { ObjectId id = (ObjectId)layerIds.Current; if (!frozenLayers.Contains(id)) frozenLayers.Add(id); }
        }
        public void ThawLayersInViewport(IEnumerator layerIds)
        {
            while (layerIds.MoveNext()) frozenLayers.Remove((ObjectId)layerIds.Current);
        }
        public bool IsLayerFrozenInViewport(ObjectId layerId) => frozenLayers.Contains(layerId);
        internal override bool TryGetExtents(out Extents3d ext) =>
            Ext(new[] { CenterPoint - new Vector3d(Width / 2, Height / 2, 0), CenterPoint + new Vector3d(Width / 2, Height / 2, 0) }, out ext);
        public override void TransformBy(Matrix3d m) { CenterPoint = CenterPoint.TransformBy(m); }
        internal override void RemapIds(Func<ObjectId, ObjectId> map) { base.RemapIds(map); frozenLayers = frozenLayers.Select(map).ToList(); }
    }
}
