// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices), written from the parts' calls:
// object ids and handles, DBObject with xdata and extension dictionaries, transactions whose Abort undoes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.GraphicsInterface;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    public struct Handle
    {
        public long Value { get; }
        public Handle(long value) { Value = value; }
        public override string ToString() => Value.ToString("X");
        public static bool operator ==(Handle a, Handle b) => a.Value == b.Value;
        public static bool operator !=(Handle a, Handle b) => a.Value != b.Value;
        public override bool Equals(object o) => o is Handle h && h.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
    }

    internal sealed class Slot
    {
        internal Database Db;
        internal long Handle;
        internal DBObject Obj;
    }

    public struct ObjectId : IComparable<ObjectId>
    {
        internal readonly Slot slot;
        internal ObjectId(Slot s) { slot = s; }
        public static ObjectId Null => new ObjectId();
        public bool IsNull => slot == null;
        public bool IsValid => slot?.Obj != null;
        public bool IsErased => slot?.Obj == null || slot.Obj.IsErased;
        public bool IsEffectivelyErased => IsErased;
        public Database Database => slot?.Db;
        public Handle Handle => new Handle(slot?.Handle ?? 0);
        public RXClass ObjectClass => slot?.Obj == null ? null : slot.Obj.GetRXClass();
        public IntPtr OldIdPtr => new IntPtr(slot?.Handle ?? 0);
        internal DBObject Obj => slot?.Obj;
        public DBObject GetObject(OpenMode mode) => GetObject(mode, false, false);
        public DBObject GetObject(OpenMode mode, bool openErased) => GetObject(mode, openErased, false);
        public DBObject GetObject(OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            Transaction top = slot?.Db?.TopTransaction;
            if (top != null) return top.GetObject(this, mode, openErased, forceOpenOnLockedLayer);
            return Transaction.Open(this, mode, openErased, null);
        }
        public DBObject Open(OpenMode mode) => GetObject(mode);
        public static bool operator ==(ObjectId a, ObjectId b) => a.slot == b.slot;
        public static bool operator !=(ObjectId a, ObjectId b) => a.slot != b.slot;
        public override bool Equals(object o) => o is ObjectId id && id.slot == slot;
        public override int GetHashCode() => slot == null ? 0 : slot.GetHashCode();
        public int CompareTo(ObjectId o) => (slot?.Handle ?? 0).CompareTo(o.slot?.Handle ?? 0);
        public override string ToString() => "(" + (slot?.Handle ?? 0) + ")";
    }

    public class ObjectIdCollection : List<ObjectId>, IDisposable
    {
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) : base(ids) { }
        public new void Remove(ObjectId id) => base.Remove(id);
        public void Dispose() { }
    }

    public class DBObjectCollection : List<DBObject>, IDisposable
    {
        public new void Remove(DBObject o) => base.Remove(o);
        public void Dispose() { }
    }

    public class ObjectEventArgs : EventArgs
    {
        public DBObject DBObject { get; }
        public ObjectEventArgs(DBObject o) { DBObject = o; }
    }
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public abstract class DBObject : Drawable
    {
        [NonSerialized] internal Slot slot;
        [NonSerialized] internal bool writeEnabled;
        internal ObjectId ownerId;
        internal bool erased;
        internal List<TypedValue> xdata = new List<TypedValue>();
        internal ObjectId extDict;

        public ObjectId ObjectId => new ObjectId(slot);
        public ObjectId Id => new ObjectId(slot);
        public ObjectId OwnerId => ownerId;
        public Handle Handle => new Handle(slot?.Handle ?? 0);
        public Database Database => slot?.Db;
        public bool IsErased => erased;
        public bool IsNewObject => false;
        public bool IsWriteEnabled => writeEnabled;
        public bool IsReadEnabled => true;
        public bool IsPersistent => slot != null;
        public ObjectId ExtensionDictionary => extDict;
        public RXClass GetRXClass() => RXClass.For(GetType());

        public void UpgradeOpen()
        {
            if (writeEnabled) return;
            writeEnabled = true;
            Database?.TopTransaction?.Snapshot(this);
        }
        public void DowngradeOpen() { writeEnabled = false; }
        public void Close() { writeEnabled = false; }
        public void Cancel() { writeEnabled = false; }

        public void Erase() => Erase(true);
        public virtual void Erase(bool erasing)
        {
            if (slot != null && !writeEnabled) { writeEnabled = true; Database?.TopTransaction?.Snapshot(this); }
            erased = erasing;
            foreach (ObjectOverrule o in Overrule.For<ObjectOverrule>(this)) o.Erase(this, erasing);
            if (erasing) Database?.RaiseErased(this);
        }

        public ResultBuffer XData
        {
            get => xdata.Count == 0 ? null : new ResultBuffer(xdata.ToArray());
            set
            {
                if (value == null) return;
                TypedValue[] v = value.AsArray();
                int i = 0;
                while (i < v.Length)
                {
                    if (v[i].TypeCode != 1001) throw new AcException(ErrorStatus.InvalidInput);
                    string app = (string)v[i].Value;
                    int j = i + 1;
                    while (j < v.Length && v[j].TypeCode != 1001) j++;
                    if (Database != null && !Database.HasRegApp(app)) throw new AcException(ErrorStatus.InvalidInput, "eRegappIdNotFound");
                    RemoveXData(app);
                    if (j > i + 1) xdata.AddRange(v.Skip(i).Take(j - i));
                    i = j;
                }
            }
        }
        void RemoveXData(string app)
        {
            int s = xdata.FindIndex(t => t.TypeCode == 1001 && string.Equals((string)t.Value, app, StringComparison.OrdinalIgnoreCase));
            if (s < 0) return;
            int e = s + 1;
            while (e < xdata.Count && xdata[e].TypeCode != 1001) e++;
            xdata.RemoveRange(s, e - s);
        }
        public ResultBuffer GetXDataForApplication(string app)
        {
            int s = xdata.FindIndex(t => t.TypeCode == 1001 && string.Equals((string)t.Value, app, StringComparison.OrdinalIgnoreCase));
            if (s < 0) return null;
            int e = s + 1;
            while (e < xdata.Count && xdata[e].TypeCode != 1001) e++;
            return new ResultBuffer(xdata.Skip(s).Take(e - s).ToArray());
        }

        public void CreateExtensionDictionary()
        {
            if (!extDict.IsNull) return;
            if (Database == null) throw new AcException(ErrorStatus.NotInDatabase);
            DBDictionary d = new DBDictionary();
            extDict = Database.AddObject(d, ObjectId);
        }
        public void ReleaseExtensionDictionary()
        {
            if (extDict.IsNull) return;
            extDict.Obj?.Erase(true);
            extDict = ObjectId.Null;
        }

        public override object Clone()
        {
            DBObject c = (DBObject)Fields.Copy(this);
            c.slot = null; c.ownerId = ObjectId.Null; c.extDict = ObjectId.Null; c.erased = false; c.writeEnabled = true;
            c.OnCloned();
            return c;
        }
        internal virtual void OnCloned() { }
        // Ids of objects this one owns (cloned with it: attributes, extension dictionary, dictionary entries, block entities).
        internal virtual IEnumerable<ObjectId> OwnedIds() { if (!extDict.IsNull) yield return extDict; }
        // Remaps the ids this object holds (after a deep clone); map returns the id unchanged when not cloned.
        internal virtual void RemapIds(Func<ObjectId, ObjectId> map) { extDict = map(extDict); }
        public override string ToString() => GetType().FullName;
    }

    // Field-level copy used for Clone, transaction undo and the file form.
    internal static class Fields
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] Of(Type t)
        {
            lock (cache)
            {
                if (cache.TryGetValue(t, out FieldInfo[] f)) return f;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
                    list.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(fi => !fi.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(fi.FieldType)));
                return cache[t] = list.ToArray();
            }
        }
        // Each object reached is copied once (a reference met again gets the same copy), so shared and cyclic references end.
        internal static object Copy(object o) => Copy(o, new Dictionary<object, object>(ByReference.Instance));
        static object Copy(object o, Dictionary<object, object> done)
        {
            if (o == null || o is string || o.GetType().IsPrimitive || o.GetType().IsEnum) return o;
            if (o is ObjectId || o is Database || o is Slot || o is Colors.Color || o is Type) return o;
            Type t = o.GetType();
            if (!t.IsValueType && done.TryGetValue(o, out object copied)) return copied;
            if (o is Array a)
            {
                Array r = (Array)a.Clone();
                done[o] = r;
                for (int i = 0; i < r.Length; i++) r.SetValue(Copy(a.GetValue(i), done), i);
                return r;
            }
            if (t.IsValueType && t.Namespace != null && !t.Namespace.StartsWith("Autodesk")) return o;
            if (!t.IsValueType && t.Namespace != null && !t.Namespace.StartsWith("Autodesk") && !(o is IList) && !(o is IDictionary)) return o;
            if (o is IList l && t.IsGenericType)
            {
                IList r = (IList)Activator.CreateInstance(t);
                done[o] = r;
                foreach (object x in l) r.Add(Copy(x, done));
                return r;
            }
            if (o is IDictionary d && t.IsGenericType)
            {
                IDictionary r = (IDictionary)Activator.CreateInstance(t, ((dynamic)o).Comparer);
                done[o] = r;
                foreach (DictionaryEntry e in d) r.Add(e.Key, Copy(e.Value, done));
                return r;
            }
            if (t.IsValueType && !Of(t).Any(f => !f.FieldType.IsValueType || f.FieldType.IsArray)) return o;
            object c = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            if (!t.IsValueType) done[o] = c;
            foreach (FieldInfo f in Of(t)) f.SetValue(c, Copy(f.GetValue(o), done));
            return c;
        }
        sealed class ByReference : IEqualityComparer<object>
        {
            internal static readonly ByReference Instance = new ByReference();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }
        internal static void Restore(object target, object snapshot)
        {
            foreach (FieldInfo f in Of(target.GetType())) f.SetValue(target, f.GetValue(snapshot));
        }
    }

    public class TransactionManager : RXObject
    {
        internal readonly Database db;
        protected internal TransactionManager(Database database) { db = database; }
        public Transaction StartTransaction()
        {
            Transaction t = new Transaction(this);
            db.transactions.Add(t);
            return t;
        }
        public OpenCloseTransaction StartOpenCloseTransaction() => new OpenCloseTransaction();
        public Transaction TopTransaction => db.TopTransaction;
        public int NumberOfActiveTransactions => db.transactions.Count;
        public DBObject GetObject(ObjectId id, OpenMode mode) => id.GetObject(mode);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => id.GetObject(mode, openErased);
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) => TopTransaction?.AddNewlyCreatedDBObject(obj, add);
        public void QueueForGraphicsFlush() { }
        public void FlushGraphics() { }
        public bool EnableGraphicsFlush(bool doIt) => true;
    }

    public class Transaction : RXObject
    {
        readonly TransactionManager manager;
        internal readonly Dictionary<DBObject, object> snapshots = new Dictionary<DBObject, object>();
        internal readonly List<DBObject> added = new List<DBObject>();
        readonly List<DBObject> opened = new List<DBObject>();
        bool ended;
        internal Transaction(TransactionManager m) { manager = m; }
        protected Transaction() { }
        public TransactionManager TransactionManager => manager;

        internal void Snapshot(DBObject o)
        {
            if (o.slot == null || snapshots.ContainsKey(o) || added.Contains(o)) return;
            snapshots[o] = Fields.Copy(o);
        }
        internal static DBObject Open(ObjectId id, OpenMode mode, bool openErased, Transaction t)
        {
            if (id.IsNull) throw new AcException(ErrorStatus.NullObjectId);
            DBObject o = id.Obj;
            if (o == null) throw new AcException(ErrorStatus.WasErased);
            if (o.erased && !openErased) throw new AcException(ErrorStatus.WasErased);
            if (mode == OpenMode.ForWrite)
            {
                o.writeEnabled = true;
                t?.Snapshot(o);
            }
            else if (t != null && !t.opened.Contains(o)) o.writeEnabled = false;
            if (t != null && !t.opened.Contains(o)) t.opened.Add(o);
            foreach (ObjectOverrule ov in Overrule.For<ObjectOverrule>(o)) ov.Open(o, mode);
            return o;
        }
        public virtual DBObject GetObject(ObjectId id, OpenMode mode) => Open(id, mode, false, this);
        public virtual DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => Open(id, mode, openErased, this);
        public virtual DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) => Open(id, mode, openErased, this);
        public virtual void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add) { if (!added.Contains(obj)) added.Add(obj); if (!opened.Contains(obj)) opened.Add(obj); }
            else if (obj.slot != null) obj.Database.RemoveObject(obj);
        }
        internal void NoteAdded(DBObject obj) { if (!added.Contains(obj)) added.Add(obj); }
        public DBObjectCollection GetAllObjects() { DBObjectCollection c = new DBObjectCollection(); c.AddRange(opened); return c; }

        public virtual void Commit()
        {
            if (ended) return;
            ended = true;
            Transaction outer = Pop();
            // An outermost transaction hands its changes to the last UNDO mark's record, if any.
            MergeInto(outer ?? (Db != null && Db.undoMarks.Count > 0 ? Db.undoMarks[Db.undoMarks.Count - 1] : null));
            if (outer != null)
            {
                foreach (DBObject o in opened) if (!outer.opened.Contains(o)) outer.opened.Add(o);
            }
            else
                foreach (DBObject o in opened) { o.writeEnabled = false; foreach (ObjectOverrule ov in Overrule.For<ObjectOverrule>(o)) ov.Close(o); }
            if (outer == null && (snapshots.Count > 0 || added.Count > 0)) Db?.MarkModified();
        }
        internal void MergeInto(Transaction outer)
        {
            if (outer == null) return;
            foreach (var kv in snapshots) if (!outer.snapshots.ContainsKey(kv.Key) && !outer.added.Contains(kv.Key)) outer.snapshots[kv.Key] = kv.Value;
            foreach (DBObject o in added) outer.NoteAdded(o);
        }
        public virtual void Abort()
        {
            if (ended) return;
            ended = true;
            Pop();
            foreach (var kv in snapshots) Fields.Restore(kv.Key, kv.Value);
            for (int i = added.Count - 1; i >= 0; i--) added[i].Database?.RemoveObject(added[i]);
            foreach (DBObject o in opened) { o.writeEnabled = false; foreach (ObjectOverrule ov in Overrule.For<ObjectOverrule>(o)) ov.Cancel(o); }
        }
        Database Db => manager?.db;
        Transaction Pop()
        {
            if (manager == null) return null;
            List<Transaction> st = manager.db.transactions;
            st.Remove(this);
            return st.Count > 0 ? st[st.Count - 1] : null;
        }
        protected override void Dispose(bool disposing) { if (!ended) Abort(); }
    }

    public class OpenCloseTransaction : Transaction
    {
        public OpenCloseTransaction() { }
    }

    public class IdPair
    {
        public ObjectId Key { get; }
        public ObjectId Value { get; internal set; }
        public bool IsCloned { get; }
        public bool IsPrimary { get; }
        public bool IsOwnerXlated { get; }
        public IdPair(ObjectId key, ObjectId value, bool isCloned, bool isPrimary, bool isOwnerXlated)
        { Key = key; Value = value; IsCloned = isCloned; IsPrimary = isPrimary; IsOwnerXlated = isOwnerXlated; }
    }

    public class IdMapping : IEnumerable<IdPair>, IDisposable
    {
        internal readonly Dictionary<ObjectId, IdPair> pairs = new Dictionary<ObjectId, IdPair>();
        internal readonly List<IdPair> order = new List<IdPair>();
        public Database DestinationDatabase { get; internal set; }
        public Database OriginalDatabase { get; internal set; }
        public DuplicateRecordCloning DuplicateRecordCloning { get; internal set; }
        public IdPair this[ObjectId key] => pairs.TryGetValue(key, out IdPair p) ? p : throw new AcException(ErrorStatus.KeyNotFound);
        public void Add(IdPair pair) { if (pairs.ContainsKey(pair.Key)) order.Remove(pairs[pair.Key]); pairs[pair.Key] = pair; order.Add(pair); }
        public bool Lookup(IdPair pair) => pairs.ContainsKey(pair.Key);
        public IEnumerator<IdPair> GetEnumerator() => order.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public enum DuplicateRecordCloning { NotApplicable = 0, Ignore = 1, Replace = 2, XrefMangleName = 3, MangleName = 4, Merge = 5 }
    public enum DwgVersion { AC1015 = 23, AC1018 = 25, AC1021 = 27, AC1024 = 29, AC1027 = 31, AC1032 = 33, Current = 33, Newest = 33, MC0To0 = 0 }
    public enum FileOpenMode { OpenTryForReadShare = 0, OpenForReadAndWriteNoShare = 1, OpenForReadAndReadShare = 2, OpenForReadAndWriteShare = 3, OpenForReadAndAllShare = 4 }
    public enum FindFileHint { Default = 0, FontFile = 1, CompiledShapeFile = 2, TrueTypeFontFile = 3, EmbeddedImageFile = 4, XRefDrawing = 5, PatternFile = 6, ArxApplication = 7, FontMapFile = 8, UnderlayFile = 9 }

    public class HostApplicationServices
    {
        public static HostApplicationServices Current { get; set; } = new HostApplicationServices();
        public static Database WorkingDatabase { get; set; }
        public virtual string FindFile(string fileName, Database database, FindFileHint hint)
        {
            if (System.IO.File.Exists(fileName)) return System.IO.Path.GetFullPath(fileName);
            List<string> dirs = new List<string> { Environment.CurrentDirectory };
            string dbFile = database?.Filename;
            if (!string.IsNullOrEmpty(dbFile)) dirs.Add(System.IO.Path.GetDirectoryName(dbFile));
            dirs.AddRange((Environment.GetEnvironmentVariable("ACAD") ?? "").Split(new[] { ';', System.IO.Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries));
            dirs.Add(AppDomain.CurrentDomain.BaseDirectory);
            foreach (string d in dirs)
            {
                string p = System.IO.Path.Combine(d, System.IO.Path.GetFileName(fileName));
                if (System.IO.File.Exists(p)) return p;
            }
            throw new AcException(ErrorStatus.FileNotFound);
        }
    }

    public static class SymbolUtilityServices
    {
        public const string BlockModelSpaceName = "*Model_Space";
        public const string BlockPaperSpaceName = "*Paper_Space";
        public static ErrorStatus ValidateCompatibleSymbolName(string name, bool isNewName, bool allowVerticalBar, bool isExtendedNames)
        {
            if (string.IsNullOrEmpty(name) || name.Length > 255) return ErrorStatus.InvalidSymbolTableName;
            if (name.IndexOfAny("<>/\\\":;?*=`".ToCharArray()) >= 0 || (!allowVerticalBar && name.Contains("|"))) return ErrorStatus.InvalidSymbolTableName;
            if (name != name.Trim()) return ErrorStatus.InvalidSymbolTableName;
            return ErrorStatus.OK;
        }
        public static void ValidateSymbolName(string name, bool allowVerticalBar)
        {
            if (ValidateCompatibleSymbolName(name, false, allowVerticalBar, true) != ErrorStatus.OK) throw new AcException(ErrorStatus.InvalidSymbolTableName);
        }
        public static bool IsBlockModelSpaceName(string name) => string.Equals(name, BlockModelSpaceName, StringComparison.OrdinalIgnoreCase);
        public static bool IsBlockPaperSpaceName(string name) => name != null && name.StartsWith(BlockPaperSpaceName, StringComparison.OrdinalIgnoreCase);
        public static ObjectId GetBlockModelSpaceId(Database db) => db.ModelSpaceId;
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    // Overrule of object opening, closing, cancelling and erasing; the transactions call it while Overrule.Overruling is on.
    public abstract class ObjectOverrule : Overrule
    {
        public virtual void Open(DBObject dbObject, OpenMode mode) { }
        public virtual void Close(DBObject dbObject) { }
        public virtual void Cancel(DBObject dbObject) { }
        public virtual void Erase(DBObject dbObject, bool erasing) { }
    }
}
