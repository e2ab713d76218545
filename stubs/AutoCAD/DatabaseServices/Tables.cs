// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices), written from the parts' calls:
// symbol tables and their records, dictionaries, xrecords, layouts, materials, result buffers and DXF codes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public struct SymbolTableEnumerator : IEnumerator
    {
        readonly List<ObjectId> ids; int i;
        internal SymbolTableEnumerator(List<ObjectId> list) { ids = list; i = -1; }
        public ObjectId Current => ids[i];
        object IEnumerator.Current => ids[i];
        public bool MoveNext() => ++i < ids.Count;
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal List<ObjectId> records = new List<ObjectId>();
        IEnumerable<ObjectId> Live => records.Where(id => id.Obj != null && !id.IsErased);
        public bool Has(string key) => Find(key) != null;
        public bool Has(ObjectId id) => Live.Contains(id);
        SymbolTableRecord Find(string key) =>
            key == null ? null : Live.Select(id => (SymbolTableRecord)id.Obj).FirstOrDefault(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));
        public ObjectId this[string key] => Find(key)?.ObjectId ?? throw new AcException(ErrorStatus.KeyNotFound);
        public ObjectId Add(SymbolTableRecord record)
        {
            if (Database == null) throw new AcException(ErrorStatus.NotInDatabase);
            if (Has(record.Name)) throw new AcException(ErrorStatus.DuplicateRecordName);
            ObjectId id = Database.AddObject(record, ObjectId);
            records.Add(id);
            return id;
        }
        internal ObjectId AddRecord(SymbolTableRecord r) => Add(r);
        public SymbolTableEnumerator GetEnumerator() => new SymbolTableEnumerator(Live.ToList());
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public SymbolTable IncludingErased => this;
        internal override IEnumerable<ObjectId> OwnedIds() => base.OwnedIds().Concat(records);
        internal override void RemapIds(Func<ObjectId, ObjectId> map) { base.RemapIds(map); records = records.Select(map).ToList(); }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        internal string name = "";
        public string Name
        {
            get => name;
            set
            {
                if (ownerId.Obj is SymbolTable t && t.Has(value) && t[value] != ObjectId) throw new AcException(ErrorStatus.DuplicateRecordName);
                name = value;
            }
        }
        public bool IsDependent => name.Contains("|");
        public bool IsResolved => true;
    }

    public sealed class BlockTable : SymbolTable { }
    public sealed class LayerTable : SymbolTable { }
    public sealed class LinetypeTable : SymbolTable { }
    public sealed class TextStyleTable : SymbolTable { }
    public sealed class RegAppTable : SymbolTable { }
    public sealed class ViewTable : SymbolTable { }
    public sealed class ViewportTable : SymbolTable { }
    public sealed class DimStyleTable : SymbolTable { }
    public sealed class UcsTable : SymbolTable { }

    public enum AnnotativeStates { NotApplicable = 0, False = 1, True = 2 }

    public sealed class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        internal List<ObjectId> entities = new List<ObjectId>();
        internal ObjectId layoutId;
        public Point3d Origin { get; set; }
        public string Comments { get; set; } = "";
        public bool Explodable { get; set; } = true;
        public UnitsValue Units { get; set; }
        public AnnotativeStates Annotative { get; set; } = AnnotativeStates.NotApplicable;
        internal byte[] previewPng;
        public bool IsLayout => layoutId != ObjectId.Null || name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase);
        public ObjectId LayoutId { get => layoutId; set => layoutId = value; }
        public bool IsAnonymous => name.StartsWith("*") && !IsLayout;
        public bool IsFromExternalReference => false;
        public bool IsFromOverlayReference => false;
        public bool IsDynamicBlock => false;
        public string PathName { get; set; } = "";
        public bool HasAttributeDefinitions => entities.Any(id => id.Obj is AttributeDefinition && !id.IsErased);
        public bool HasPreviewIcon => previewPng != null;
        public System.Drawing.Bitmap PreviewIcon
        {
            get => previewPng == null ? null : new System.Drawing.Bitmap(new System.IO.MemoryStream(previewPng));
            set
            {
                if (value == null) { previewPng = null; return; }
                using (var ms = new System.IO.MemoryStream()) { value.Save(ms, System.Drawing.Imaging.ImageFormat.Png); previewPng = ms.ToArray(); }
            }
        }
        public ObjectId AppendEntity(Entity entity)
        {
            if (Database == null) throw new AcException(ErrorStatus.NotInDatabase);
            if (!writeEnabled) { writeEnabled = true; Database.TopTransaction?.Snapshot(this); }
            entity.ResolveNames(Database);
            ObjectId id = Database.AddObject(entity, ObjectId);
            entities.Add(id);
            return id;
        }
        public void AssumeOwnershipOf(ObjectIdCollection entitiesToMove)
        {
            foreach (ObjectId id in entitiesToMove)
            {
                if (!(id.Obj is Entity e)) continue;
                if (e.ownerId.Obj is BlockTableRecord old) { Database.TopTransaction?.Snapshot(old); old.entities.Remove(id); }
                Database.TopTransaction?.Snapshot(e);
                e.ownerId = ObjectId;
                entities.Add(id);
            }
        }
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            ObjectIdCollection c = new ObjectIdCollection();
            if (Database != null)
                foreach (DBObject o in Database.AllObjects())
                    if (o is BlockReference br && !(o is Viewport) && !br.IsErased && br.blockId == ObjectId && !br.ownerId.IsNull) c.Add(br.ObjectId);
            return c;
        }
        public ObjectIdCollection GetAnonymousBlockIds() => new ObjectIdCollection();
        public SymbolTableEnumerator GetEnumerator() => new SymbolTableEnumerator(entities.Where(id => id.Obj != null && !id.IsErased).ToList());
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public BlockTableRecord IncludingErased => this;
        internal override IEnumerable<ObjectId> OwnedIds() => base.OwnedIds().Concat(entities);
        internal override void RemapIds(Func<ObjectId, ObjectId> map) { base.RemapIds(map); entities = entities.Select(map).Where(i => !i.IsNull).ToList(); layoutId = map(layoutId); }
        internal override void OnCloned() { entities = new List<ObjectId>(); layoutId = ObjectId.Null; }
    }

    public sealed class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public bool IsFrozen { get; set; }
        public bool IsOff { get; set; }
        public bool IsLocked { get; set; }
        public bool IsPlottable { get; set; } = true;
        public bool IsHidden { get; set; }
        public bool IsUsed => true;
        public bool ViewportVisibilityDefault { get; set; }
        public ObjectId LinetypeObjectId { get; set; }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public ObjectId MaterialId { get; set; }
        public string Description { get; set; } = "";
        public Transparency Transparency { get; set; }
        internal override void RemapIds(Func<ObjectId, ObjectId> map) { base.RemapIds(map); LinetypeObjectId = map(LinetypeObjectId); MaterialId = map(MaterialId); }
    }

    public sealed class LinetypeTableRecord : SymbolTableRecord
    {
        internal List<double> dashes = new List<double>();
        public string AsciiDescription { get; set; } = "";
        public string Comments { get => AsciiDescription; set => AsciiDescription = value; }
        public int NumDashes { get => dashes.Count; set { while (dashes.Count < value) dashes.Add(0); if (dashes.Count > value) dashes.RemoveRange(value, dashes.Count - value); } }
        public double DashLengthAt(int index) => dashes[index];
        public void SetDashLengthAt(int index, double value) => dashes[index] = value;
        public double PatternLength { get => dashes.Sum(Math.Abs); set { } }
    }

    public sealed class TextStyleTableRecord : SymbolTableRecord
    {
        public string FileName { get; set; } = "";
        public string BigFontFileName { get; set; } = "";
        public double TextSize { get; set; }
        public double XScale { get; set; } = 1;
        public double ObliquingAngle { get; set; }
        public double PriorSize { get; set; } = 0.2;
        public bool IsVertical { get; set; }
        public bool IsShapeFile { get; set; }
        public GraphicsInterface.FontDescriptor Font { get; set; }
    }

    public sealed class RegAppTableRecord : SymbolTableRecord { }

    public enum OrthographicView { NonOrthoView = 0, TopView = 1, BottomView = 2, FrontView = 3, BackView = 4, LeftView = 5, RightView = 6 }

    public abstract class AbstractViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 10;
        public double Width { get; set; } = 10;
        public Point3d Target { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public double ViewTwist { get; set; }
        public double LensLength { get; set; } = 50;
        public bool PerspectiveEnabled { get; set; }
        public ObjectId VisualStyleId { get; set; }
        public OrthographicView ViewOrthographic
        {
            get
            {
                Vector3d d = ViewDirection.GetNormal();
                if (d.IsEqualTo(Vector3d.ZAxis)) return OrthographicView.TopView;
                if (d.IsEqualTo(-Vector3d.ZAxis)) return OrthographicView.BottomView;
                if (d.IsEqualTo(-Vector3d.YAxis)) return OrthographicView.FrontView;
                if (d.IsEqualTo(Vector3d.YAxis)) return OrthographicView.BackView;
                if (d.IsEqualTo(-Vector3d.XAxis)) return OrthographicView.LeftView;
                if (d.IsEqualTo(Vector3d.XAxis)) return OrthographicView.RightView;
                return OrthographicView.NonOrthoView;
            }
        }
        internal void CopyView(AbstractViewTableRecord o)
        {
            CenterPoint = o.CenterPoint; Height = o.Height; Width = o.Width; Target = o.Target; ViewDirection = o.ViewDirection;
            ViewTwist = o.ViewTwist; LensLength = o.LensLength; PerspectiveEnabled = o.PerspectiveEnabled; VisualStyleId = o.VisualStyleId;
        }
        public override void CopyFrom(RXObject source) { if (source is AbstractViewTableRecord v) CopyView(v); }
    }
    public sealed class ViewTableRecord : AbstractViewTableRecord
    {
        public bool IsPaperspaceView { get; set; }
    }
    public sealed class ViewportTableRecord : AbstractViewTableRecord
    {
        public int Number { get; set; } = 2;
        public bool GridEnabled { get; set; }
        public Point2d LowerLeftCorner { get; set; }
        public Point2d UpperRightCorner { get; set; } = new Point2d(1, 1);
    }

    public class Layout : DBObject
    {
        public string LayoutName { get; set; } = "";
        public ObjectId BlockTableRecordId { get; set; }
        public int TabOrder { get; set; }
        public bool ModelType { get; internal set; }
        public bool TabSelected { get; set; }
        public ObjectIdCollection GetViewports()
        {
            ObjectIdCollection c = new ObjectIdCollection();
            if (BlockTableRecordId.Obj is BlockTableRecord b) foreach (ObjectId id in b) if (id.Obj is Viewport) c.Add(id);
            return c;
        }
        internal override void RemapIds(Func<ObjectId, ObjectId> map) { base.RemapIds(map); BlockTableRecordId = map(BlockTableRecordId); }
    }

    public struct DBDictionaryEntry
    {
        internal ObjectId m_value;
        internal string m_key;
        public DBDictionaryEntry(string key, ObjectId value) { m_key = key; m_value = value; }
        public string Key => m_key;
        public ObjectId Value => m_value;
        public static explicit operator DictionaryEntry(DBDictionaryEntry e) => new DictionaryEntry(e.m_key, e.m_value);
    }

    public class DbDictionaryEnumerator : IDictionaryEnumerator, IEnumerator<DBDictionaryEntry>
    {
        readonly List<DBDictionaryEntry> items; int i = -1;
        internal DbDictionaryEnumerator(List<DBDictionaryEntry> list) { items = list; }
        public DBDictionaryEntry Current => items[i];
        object IEnumerator.Current => items[i];
        public DictionaryEntry Entry => (DictionaryEntry)items[i];
        public string Key => items[i].Key;
        object IDictionaryEnumerator.Key => items[i].Key;
        public ObjectId Value => items[i].Value;
        object IDictionaryEnumerator.Value => items[i].Value;
        public bool MoveNext() => ++i < items.Count;
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        internal List<DBDictionaryEntry> entries = new List<DBDictionaryEntry>();
        public bool TreatElementsAsHard { get; set; }
        List<DBDictionaryEntry> Live => entries.Where(e => e.m_value.Obj != null && !e.m_value.IsErased)
            .OrderBy(e => e.m_key, StringComparer.OrdinalIgnoreCase).ToList();
        int IndexOf(string key) => entries.FindIndex(e => string.Equals(e.m_key, key, StringComparison.OrdinalIgnoreCase) && e.m_value.Obj != null && !e.m_value.IsErased);
        public int Count => Live.Count;
        public bool Contains(string key) => IndexOf(key) >= 0;
        public bool Contains(ObjectId id) => Live.Any(e => e.m_value == id);
        public ObjectId GetAt(string key)
        {
            int i = IndexOf(key);
            if (i < 0) throw new AcException(ErrorStatus.KeyNotFound);
            return entries[i].m_value;
        }
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            if (Database == null) throw new AcException(ErrorStatus.NotInDatabase);
            if (!writeEnabled) { writeEnabled = true; Database.TopTransaction?.Snapshot(this); }
            ObjectId id = newValue.slot == null ? Database.AddObject(newValue, ObjectId) : newValue.ObjectId;
            newValue.ownerId = ObjectId;
            SetAtId(searchKey, id);
            return id;
        }
        internal void SetAtId(string key, ObjectId id)
        {
            int i = IndexOf(key);
            if (i >= 0) { ObjectId old = entries[i].m_value; if (old != id) old.Obj?.Erase(true); entries[i] = new DBDictionaryEntry(entries[i].m_key, id); }
            else entries.Add(new DBDictionaryEntry(key, id));
        }
        public ObjectId Remove(string key)
        {
            int i = IndexOf(key);
            if (i < 0) throw new AcException(ErrorStatus.KeyNotFound);
            ObjectId id = entries[i].m_value;
            entries.RemoveAt(i);
            return id;
        }
        public void Remove(ObjectId id) => entries.RemoveAll(e => e.m_value == id);
        public string NameAt(ObjectId id) => NameOf(id) ?? throw new AcException(ErrorStatus.KeyNotFound);
        internal string NameOf(ObjectId id) => entries.Where(e => e.m_value == id).Select(e => e.m_key).FirstOrDefault();
        public void SetName(string oldName, string newName)
        {
            int i = IndexOf(oldName);
            if (i < 0) throw new AcException(ErrorStatus.KeyNotFound);
            entries[i] = new DBDictionaryEntry(newName, entries[i].m_value);
        }
        public DbDictionaryEnumerator GetEnumerator() => new DbDictionaryEnumerator(Live);
        IEnumerator<DBDictionaryEntry> IEnumerable<DBDictionaryEntry>.GetEnumerator() => GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        internal override IEnumerable<ObjectId> OwnedIds() => base.OwnedIds().Concat(entries.Select(e => e.m_value));
        internal override void RemapIds(Func<ObjectId, ObjectId> map)
        {
            base.RemapIds(map);
            entries = entries.Select(e => new DBDictionaryEntry(e.m_key, map(e.m_value))).Where(e => !e.m_value.IsNull).ToList();
        }
        internal override void OnCloned() { entries = new List<DBDictionaryEntry>(); }
    }

    public class Xrecord : DBObject
    {
        internal List<TypedValue> data = new List<TypedValue>();
        public ResultBuffer Data
        {
            get => data.Count == 0 ? null : new ResultBuffer(data.ToArray());
            set => data = value == null ? new List<TypedValue>() : value.AsArray().ToList();
        }
        public bool XlateReferences { get; set; }
    }

    public class Material : DBObject
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public GraphicsInterface.MaterialColor Ambient { get; set; }
        public GraphicsInterface.MaterialDiffuseComponent Diffuse { get; set; }
        public GraphicsInterface.MaterialSpecularComponent Specular { get; set; }
        public GraphicsInterface.MaterialMap Reflection { get; set; }
        public GraphicsInterface.MaterialOpacityComponent Opacity { get; set; }
        public GraphicsInterface.MaterialMap Bump { get; set; }
        public GraphicsInterface.MaterialRefractionComponent Refraction { get; set; }
        public double Translucence { get; set; }
        public double SelfIllumination { get; set; }
        public double Reflectivity { get; set; }
    }

    public class DBVisualStyle : DBObject
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public struct TypedValue
    {
        public short TypeCode { get; }
        public object Value { get; }
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public TypedValue(int typeCode) { TypeCode = (short)typeCode; Value = null; }
        public override string ToString() => "(" + TypeCode + "," + Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture) + ")";
        public override bool Equals(object o) => o is TypedValue t && t.TypeCode == TypeCode && Equals(t.Value, Value);
        public override int GetHashCode() => TypeCode;
        public static bool operator ==(TypedValue a, TypedValue b) => a.Equals(b);
        public static bool operator !=(TypedValue a, TypedValue b) => !a.Equals(b);
    }

    public class ResultBufferEnumerator : IEnumerator<TypedValue>
    {
        readonly List<TypedValue> items; int i = -1;
        internal ResultBufferEnumerator(List<TypedValue> l) { items = l; }
        public TypedValue Current => items[i];
        object IEnumerator.Current => items[i];
        public bool MoveNext() => ++i < items.Count;
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    public class ResultBuffer : IEnumerable<TypedValue>, IDisposable
    {
        readonly List<TypedValue> items = new List<TypedValue>();
        System.Runtime.InteropServices.GCHandle handle;
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { items.AddRange(values); }
        public void Add(TypedValue value) => items.Add(value);
        public void Add(object value) => items.Add((TypedValue)value);
        public TypedValue[] AsArray() => items.ToArray();
        public ResultBufferEnumerator GetEnumerator() => new ResultBufferEnumerator(items);
        IEnumerator<TypedValue> IEnumerable<TypedValue>.GetEnumerator() => GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        // The host resolves this back with GCHandle.FromIntPtr (the native acedCmd stand-in hands it over).
        public IntPtr UnmanagedObject
        {
            get
            {
                if (!handle.IsAllocated) handle = System.Runtime.InteropServices.GCHandle.Alloc(this);
                return System.Runtime.InteropServices.GCHandle.ToIntPtr(handle);
            }
        }
        public void Dispose() { if (handle.IsAllocated) handle.Free(); }
        public override string ToString() => "(" + string.Join(",", items) + ")";
        public override bool Equals(object o) => o is ResultBuffer r && r.items.SequenceEqual(items);
        public override int GetHashCode() => items.Count;
    }

    public enum LispDataType
    {
        None = 5000, Double = 5001, Point2d = 5002, Int16 = 5003, Angle = 5004, Text = 5005, ObjectId = 5006, SelectionSet = 5007,
        Orientation = 5008, Point3d = 5009, Int32 = 5010, Void = 5014, ListBegin = 5016, ListEnd = 5017, DottedPair = 5018, Nil = 5019, T_atom = 5021
    }

    public enum DxfCode
    {
        Invalid = -9999, XDictionary = -6, PReactors = -5, Operator = -4, XDataStart = -3, HeaderId = -2, FirstEntityId = -2, End = -1,
        Start = 0, Text = 1, XRefPath = 1, ShapeName = 2, BlockName = 2, AttributeTag = 2, SymbolTableName = 2, MstyleName = 2, SymbolTableRecordName = 2,
        AttributePrompt = 3, DimStyleName = 3, LinetypeProse = 3, TextFontFile = 3, Description = 3, DimPostString = 3,
        TextBigFontFile = 4, DimensionAlternativePrefixSuffix = 4, CLShapeName = 4, SymbolTableRecordComments = 4,
        Handle = 5, DimensionBlock = 5, LinetypeName = 6, DimBlk1 = 6, TextStyleName = 7, DimBlk2 = 7, LayerName = 8, CLShapeText = 9,
        XCoordinate = 10, YCoordinate = 20, ZCoordinate = 30, Elevation = 38, Thickness = 39, Real = 40, TxtSize = 40, ViewportHeight = 40,
        TxtStyleXScale = 41, ViewWidth = 41, ViewportAspect = 41, TxtStylePSize = 42, ViewLensLength = 42, ViewFrontClip = 43, ViewBackClip = 44,
        ShapeXOffset = 44, ViewHeight = 45, ShapeYOffset = 45, ShapeScale = 46, PixelScale = 47, LinetypeScale = 48, DashLength = 49,
        MlineOffset = 49, LinetypeElement = 49, Angle = 50, ViewportSnapAngle = 50, ViewportTwist = 51, Visibility = 60, LayerLinetype = 61,
        Color = 62, HasSubentities = 66, AttributesFollow = 66, Integer16 = 70, ViewportVisibility = 67, ViewportActive = 68, ViewportNumber = 69, Int16 = 70, ViewMode = 71,
        CircleSides = 72, ViewportZoom = 73, ViewportIcon = 74, ViewportSnap = 75, ViewportGrid = 76, ViewportSnapStyle = 77, ViewportSnapPair = 78,
        RegAppFlags = 71, TxtStyleFlags = 71, LinetypeAlign = 72, LinetypePdc = 73, Int32 = 90, VertexIdentifier = 91, Subclass = 100,
        EmbeddedObjectStart = 101, ControlString = 102, DimVarHandle = 105, UcsOrg = 110, UcsOrientationX = 111, UcsOrientationY = 112,
        XReal = 140, ViewBrightness = 141, ViewContrast = 142, Int64 = 160, XInt16 = 170, NormalX = 210, NormalY = 220, NormalZ = 230,
        XXInt16 = 270, Int8 = 280, RenderMode = 281, Bool = 290, XTextString = 300, BinaryChunk = 310, ArbitraryHandle = 320,
        SoftPointerId = 330, HardPointerId = 340, SoftOwnershipId = 350, HardOwnershipId = 360, LineWeight = 370, PlotStyleNameType = 380,
        PlotStyleNameId = 390, ExtendedInt16 = 400, LayoutName = 410, ColorRgb = 420, ColorName = 430, Alpha = 440, GradientObjType = 450,
        GradientPatType = 451, GradientTintType = 452, GradientColCount = 453, GradientAngle = 460, GradientShift = 461, GradientTintVal = 462,
        GradientColVal = 463, GradientName = 470, Comment = 999,
        ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001, ExtendedDataControlString = 1002, ExtendedDataLayerName = 1003,
        ExtendedDataBinaryChunk = 1004, ExtendedDataHandle = 1005, ExtendedDataXCoordinate = 1010, ExtendedDataWorldXCoordinate = 1011,
        ExtendedDataWorldXDisp = 1012, ExtendedDataWorldXDir = 1013, ExtendedDataYCoordinate = 1020, ExtendedDataWorldYCoordinate = 1021,
        ExtendedDataWorldYDisp = 1022, ExtendedDataWorldYDir = 1023, ExtendedDataZCoordinate = 1030, ExtendedDataWorldZCoordinate = 1031,
        ExtendedDataWorldZDisp = 1032, ExtendedDataWorldZDir = 1033, ExtendedDataReal = 1040, ExtendedDataDist = 1041, ExtendedDataScale = 1042,
        ExtendedDataInteger16 = 1070, ExtendedDataInteger32 = 1071,
    }

    public class HyperLink
    {
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public string SubLocation { get; set; } = "";
        public int NestedLevel => 0;
    }
    public class HyperLinkCollection : List<HyperLink>
    {
        public new void Remove(HyperLink h) => base.Remove(h);
    }

    public struct DatabaseSummaryInfo
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Author { get; set; }
        public string Keywords { get; set; }
        public string Comments { get; set; }
        public string LastSavedBy { get; set; }
        public string RevisionNumber { get; set; }
        public string HyperlinkBase { get; set; }
        internal Dictionary<string, string> custom;
        public IDictionaryEnumerator CustomProperties => new Hashtable(custom ?? new Dictionary<string, string>()).GetEnumerator();
        public int NumCustomInfo => custom?.Count ?? 0;
    }

    public class DatabaseSummaryInfoBuilder
    {
        DatabaseSummaryInfo info;
        readonly Hashtable custom = new Hashtable();
        public DatabaseSummaryInfoBuilder() { }
        public DatabaseSummaryInfoBuilder(DatabaseSummaryInfo existing)
        {
            info = existing;
            if (existing.custom != null) foreach (var kv in existing.custom) custom[kv.Key] = kv.Value;
        }
        public IDictionary CustomProperties => custom;
        public string Title { get => info.Title; set => info.Title = value; }
        public string Subject { get => info.Subject; set => info.Subject = value; }
        public string Author { get => info.Author; set => info.Author = value; }
        public string Keywords { get => info.Keywords; set => info.Keywords = value; }
        public string Comments { get => info.Comments; set => info.Comments = value; }
        public DatabaseSummaryInfo ToDatabaseSummaryInfo()
        {
            DatabaseSummaryInfo r = info;
            r.custom = custom.Cast<DictionaryEntry>().ToDictionary(e => Convert.ToString(e.Key), e => Convert.ToString(e.Value));
            return r;
        }
    }

    public class AnnotationScale : ObjectContext
    {
        public double DrawingUnits { get; set; } = 1;
        public double PaperUnits { get; set; } = 1;
        public double Scale => DrawingUnits == 0 ? 1 : PaperUnits / DrawingUnits;
    }
    public class ObjectContext
    {
        public string Name { get; set; } = "1:1";
        public long UniqueIdentifier { get; set; }
    }
    public class ObjectContextCollection : IEnumerable<ObjectContext>
    {
        internal readonly List<ObjectContext> items = new List<ObjectContext>();
        public string Name { get; internal set; }
        public ObjectContext CurrentContext { get; set; }
        public bool HasContext(string name) => items.Any(c => c.Name == name);
        public ObjectContext GetContext(string name) => items.FirstOrDefault(c => c.Name == name);
        public void AddContext(ObjectContext c) => items.Add(c);
        public IEnumerator<ObjectContext> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class ObjectContextManager
    {
        readonly Dictionary<string, ObjectContextCollection> collections = new Dictionary<string, ObjectContextCollection>();
        public ObjectContextCollection GetContextCollection(string collectionName)
        {
            if (!collections.TryGetValue(collectionName, out ObjectContextCollection c))
            {
                c = new ObjectContextCollection { Name = collectionName };
                if (collectionName == "ACDB_ANNOTATIONSCALES") { var s = new AnnotationScale { Name = "1:1" }; c.items.Add(s); c.CurrentContext = s; }
                collections[collectionName] = c;
            }
            return c;
        }
    }

    public class FullSubentityPath
    {
        readonly ObjectId[] ids;
        public FullSubentityPath(ObjectId[] objectIds, SubentityId subentId) { ids = objectIds; SubentId = subentId; }
        public ObjectId[] GetObjectIds() => ids;
        public SubentityId SubentId { get; }
    }
    public struct SubentityId
    {
        public SubentityType Type { get; }
        public IntPtr IndexPtr { get; }
        public SubentityId(SubentityType type, IntPtr index) { Type = type; IndexPtr = index; }
    }
    public enum SubentityType { Null = 0, Face = 1, Edge = 2, Vertex = 3 }
}
