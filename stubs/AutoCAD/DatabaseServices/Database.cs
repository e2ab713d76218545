// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.DatabaseServices.Database), written from the parts' calls:
// an in-memory drawing database with its symbol tables, dictionaries, layouts and handles, plus
// Insert / DeepClone / WblockClone / Wblock. SaveAs and ReadDwgFile use the stand-in's own text form (DbFile.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database : RXObject
    {
        internal Dictionary<long, Slot> slots = new Dictionary<long, Slot>();
        internal long nextHandle = 1;
        internal readonly List<Transaction> transactions = new List<Transaction>();
        // UNDO Mark / BEgin: records that take what each outermost transaction changes after the mark (UNDO Back aborts them).
        internal readonly List<Transaction> undoMarks = new List<Transaction>();
        TransactionManager tm;
        internal Vars vars = new Vars();

        // Header values kept with the drawing (saved in the file form).
        internal class Vars
        {
            public ObjectId BlockTable, LayerTable, LinetypeTable, TextStyleTable, RegAppTable, ViewTable, ViewportTable, DimStyleTable, UcsTable, Nod;
            public ObjectId Clayer, Celtype, Textstyle, CurrentSpace;
            public Point3d Insbase, Extmin = new Point3d(1e20, 1e20, 1e20), Extmax = new Point3d(-1e20, -1e20, -1e20);
            public double Ltscale = 1, Textsize = 0.2, Celtscale = 1;
            public int Insunits = 0, Lunits = 2, Luprec = 4, Tilemode = 1;
            public DatabaseSummaryInfo Summary = new DatabaseSummaryInfo();
        }

        public Database() : this(true, false) { }
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            BuildDefaults();
        }

        internal void BuildDefaults()
        {
            slots.Clear(); nextHandle = 1;
            vars = new Vars();
            vars.Nod = AddObject(new DBDictionary(), ObjectId.Null);
            vars.BlockTable = AddObject(new BlockTable(), ObjectId.Null);
            vars.LayerTable = AddObject(new LayerTable(), ObjectId.Null);
            vars.LinetypeTable = AddObject(new LinetypeTable(), ObjectId.Null);
            vars.TextStyleTable = AddObject(new TextStyleTable(), ObjectId.Null);
            vars.RegAppTable = AddObject(new RegAppTable(), ObjectId.Null);
            vars.ViewTable = AddObject(new ViewTable(), ObjectId.Null);
            vars.ViewportTable = AddObject(new ViewportTable(), ObjectId.Null);
            vars.DimStyleTable = AddObject(new DimStyleTable(), ObjectId.Null);
            vars.UcsTable = AddObject(new UcsTable(), ObjectId.Null);

            LinetypeTable lt = (LinetypeTable)vars.LinetypeTable.Obj;
            foreach (string n in new[] { "ByBlock", "ByLayer", "Continuous" })
                lt.AddRecord(new LinetypeTableRecord { Name = n, AsciiDescription = n == "Continuous" ? "Solid line" : "" });
            LayerTable lay = (LayerTable)vars.LayerTable.Obj;
            vars.Clayer = lay.AddRecord(new LayerTableRecord { Name = "0", LinetypeObjectId = lt["Continuous"] });
            vars.Celtype = lt["ByLayer"];
            vars.Textstyle = ((TextStyleTable)vars.TextStyleTable.Obj).AddRecord(new TextStyleTableRecord { Name = "Standard", FileName = "txt" });
            ((RegAppTable)vars.RegAppTable.Obj).AddRecord(new RegAppTableRecord { Name = "ACAD" });
            ((ViewportTable)vars.ViewportTable.Obj).AddRecord(new ViewportTableRecord { Name = "*Active" });

            DBDictionary nod = (DBDictionary)vars.Nod.Obj;
            foreach (string n in new[] { "ACAD_GROUP", "ACAD_LAYOUT", "ACAD_MATERIAL", "ACAD_VISUALSTYLE", "ACAD_PLOTSETTINGS", "ACAD_MLINESTYLE" })
                nod.SetAt(n, new DBDictionary());
            DBDictionary mats = (DBDictionary)nod.GetAt("ACAD_MATERIAL").Obj;
            foreach (string n in new[] { "ByBlock", "ByLayer", "Global" }) mats.SetAt(n, new Material { Name = n });
            DBDictionary vs = (DBDictionary)nod.GetAt("ACAD_VISUALSTYLE").Obj;
            foreach (string n in new[] { "2dWireframe", "Wireframe", "Hidden", "Realistic", "Conceptual", "Shaded" }) vs.SetAt(n, new DBVisualStyle { Name = n, Description = n });
            // The model view shows the drawing in the 2D wireframe style.
            ((ViewportTableRecord)((ViewportTable)vars.ViewportTable.Obj)["*Active"].Obj).VisualStyleId = vs.GetAt("2dWireframe");

            BlockTable bt = (BlockTable)vars.BlockTable.Obj;
            DBDictionary layouts = (DBDictionary)nod.GetAt("ACAD_LAYOUT").Obj;
            ObjectId ms = bt.AddRecord(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            ObjectId ps = bt.AddRecord(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            ObjectId l0 = layouts.SetAt("Model", new Layout { LayoutName = "Model", BlockTableRecordId = ms, TabOrder = 0, ModelType = true });
            ObjectId l1 = layouts.SetAt("Layout1", new Layout { LayoutName = "Layout1", BlockTableRecordId = ps, TabOrder = 1 });
            ((BlockTableRecord)ms.Obj).layoutId = l0;
            ((BlockTableRecord)ps.Obj).layoutId = l1;
            vars.CurrentSpace = ms;
        }

        internal ObjectId AddObject(DBObject o, ObjectId owner)
        {
            if (o.slot != null) throw new AcException(ErrorStatus.InvalidInput, "eAlreadyInDb");
            Slot s = new Slot { Db = this, Handle = nextHandle++, Obj = o };
            slots[s.Handle] = s;
            o.slot = s;
            o.ownerId = owner;
            o.writeEnabled = true;
            TopTransaction?.NoteAdded(o);
            ObjectAppended?.Invoke(this, new ObjectEventArgs(o));
            return o.ObjectId;
        }
        internal void RemoveObject(DBObject o)
        {
            if (o.slot == null) return;
            slots.Remove(o.slot.Handle);
            o.slot.Obj = null;
            o.slot = null;
        }
        internal Slot SlotFor(long handle)
        {
            if (!slots.TryGetValue(handle, out Slot s)) { s = new Slot { Db = this, Handle = handle }; slots[handle] = s; }
            if (handle >= nextHandle) nextHandle = handle + 1;
            return s;
        }
        internal Transaction TopTransaction => transactions.Count > 0 ? transactions[transactions.Count - 1] : null;
        internal void MarkModified() { Modified = true; }
        internal bool Modified;
        internal void RaiseErased(DBObject o) => ObjectErased?.Invoke(this, new ObjectErasedEventArgs(o, true));
        internal bool HasRegApp(string name) => ((SymbolTable)vars.RegAppTable.Obj).Has(name);
        internal IEnumerable<DBObject> AllObjects() => slots.Values.Where(s => s.Obj != null).Select(s => s.Obj).ToList();

        public event ObjectEventHandler ObjectAppended;
        public event ObjectErasedEventHandler ObjectErased;
        public event ObjectEventHandler ObjectModified;

        public TransactionManager TransactionManager => tm ?? (tm = new TransactionManager(this));
        public ObjectId BlockTableId => vars.BlockTable;
        public ObjectId LayerTableId => vars.LayerTable;
        public ObjectId LinetypeTableId => vars.LinetypeTable;
        public ObjectId TextStyleTableId => vars.TextStyleTable;
        public ObjectId RegAppTableId => vars.RegAppTable;
        public ObjectId ViewTableId => vars.ViewTable;
        public ObjectId ViewportTableId => vars.ViewportTable;
        public ObjectId DimStyleTableId => vars.DimStyleTable;
        public ObjectId UcsTableId => vars.UcsTable;
        public ObjectId NamedObjectsDictionaryId => vars.Nod;
        ObjectId NodEntry(string key) { DBDictionary d = (DBDictionary)vars.Nod.Obj; return d.Contains(key) ? d.GetAt(key) : ObjectId.Null; }
        public ObjectId LayoutDictionaryId => NodEntry("ACAD_LAYOUT");
        public ObjectId MaterialDictionaryId => NodEntry("ACAD_MATERIAL");
        public ObjectId VisualStyleDictionaryId => NodEntry("ACAD_VISUALSTYLE");
        public ObjectId GroupDictionaryId => NodEntry("ACAD_GROUP");
        public ObjectId PlotSettingsDictionaryId => NodEntry("ACAD_PLOTSETTINGS");
        internal ObjectId ModelSpaceId => ((BlockTable)vars.BlockTable.Obj)[BlockTableRecord.ModelSpace];
        internal ObjectId PaperSpaceId => ((BlockTable)vars.BlockTable.Obj)[BlockTableRecord.PaperSpace];
        public ObjectId CurrentSpaceId { get => vars.CurrentSpace.IsNull || vars.CurrentSpace.IsErased ? ModelSpaceId : vars.CurrentSpace; internal set => vars.CurrentSpace = value; }
        public ObjectId Clayer { get => vars.Clayer; set => vars.Clayer = value; }
        public ObjectId Celtype { get => vars.Celtype; set => vars.Celtype = value; }
        public ObjectId Textstyle { get => vars.Textstyle; set => vars.Textstyle = value; }
        public Point3d Insbase { get => vars.Insbase; set => vars.Insbase = value; }
        public Point3d Extmin => vars.Extmin;
        public Point3d Extmax => vars.Extmax;
        public double Ltscale { get => vars.Ltscale; set => vars.Ltscale = value; }
        public double Celtscale { get => vars.Celtscale; set => vars.Celtscale = value; }
        public double Textsize { get => vars.Textsize; set => vars.Textsize = value; }
        public int Lunits { get => vars.Lunits; set => vars.Lunits = value; }
        public int Luprec { get => vars.Luprec; set => vars.Luprec = value; }
        public bool TileMode { get => vars.Tilemode != 0; set => vars.Tilemode = value ? 1 : 0; }
        public UnitsValue Insunits { get => (UnitsValue)vars.Insunits; set => vars.Insunits = (int)value; }
        public DatabaseSummaryInfo SummaryInfo { get => vars.Summary; set => vars.Summary = value; }
        public string Filename { get; internal set; } = "";
        public string OriginalFileName => Filename;
        public ObjectContextManager ObjectContextManager { get; } = new ObjectContextManager();
        public bool Modified_ => Modified;

        public void UpdateExt(bool findExtentsOfAll)
        {
            Extents3d e = Extents3d.Empty;
            foreach (ObjectId id in (BlockTableRecord)ModelSpaceId.Obj)
                if (id.Obj is Entity ent && ent.Visible && ent.TryGetExtents(out Extents3d x)) e.AddExtents(x);
            if (e.IsEmpty) return;
            vars.Extmin = e.MinPoint; vars.Extmax = e.MaxPoint;
        }

        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            if (slots.TryGetValue(objHandle.Value, out Slot s) && s.Obj != null) return new ObjectId(s);
            if (createIfNotFound) return new ObjectId(SlotFor(objHandle.Value));
            throw new AcException(ErrorStatus.KeyNotFound, "eUnknownHandle");
        }
        public bool TryGetObjectId(Handle objHandle, out ObjectId id)
        {
            id = slots.TryGetValue(objHandle.Value, out Slot s) && s.Obj != null ? new ObjectId(s) : ObjectId.Null;
            return !id.IsNull;
        }

        public void LoadLineTypeFile(string linetypeName, string filename)
        {
            string path = filename;
            try { path = HostApplicationServices.Current.FindFile(filename, this, FindFileHint.Default); } catch (AcException) { }
            LinetypeTable lt = (LinetypeTable)vars.LinetypeTable.Obj;
            bool any = false;
            if (System.IO.File.Exists(path))
            {
                string[] lines = System.IO.File.ReadAllLines(path);
                for (int i = 0; i < lines.Length; i++)
                {
                    string l = lines[i].Trim();
                    if (!l.StartsWith("*")) continue;
                    int comma = l.IndexOf(',');
                    string name = (comma < 0 ? l.Substring(1) : l.Substring(1, comma - 1)).Trim();
                    if (!(linetypeName == "*" || WildMatch(name, linetypeName))) continue;
                    any = true;
                    if (lt.Has(name)) continue;
                    LinetypeTableRecord r = new LinetypeTableRecord { Name = name, AsciiDescription = comma < 0 ? "" : l.Substring(comma + 1) };
                    if (i + 1 < lines.Length && lines[i + 1].TrimStart().StartsWith("A"))
                    {
                        foreach (string p in lines[i + 1].Split(',').Skip(1))
                            if (double.TryParse(p.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d)) r.dashes.Add(d);
                    }
                    lt.UpgradeOpen();
                    lt.Add(r);
                }
            }
            if (!any) throw new AcException(ErrorStatus.FileNotFound, "eUndefinedLineType");
        }
        internal static bool WildMatch(string s, string pattern) =>
            System.Text.RegularExpressions.Regex.IsMatch(s, "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        // ---- cloning between and within databases ----
        public void DeepCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, bool deferXlation)
        {
            mapping.OriginalDatabase = this; mapping.DestinationDatabase = this;
            Cloner c = new Cloner(this, this, mapping, DuplicateRecordCloning.Ignore);
            c.ClonePrimary(identifiers, id);
        }
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            Database dest = id.Database;
            // The objects' own database is the source, whichever database the call is made on.
            Database from = identifiers.Cast<ObjectId>().Select(x => x.Database).FirstOrDefault(d => d != null) ?? this;
            mapping.OriginalDatabase = from; mapping.DestinationDatabase = dest; mapping.DuplicateRecordCloning = cloning;
            Cloner c = new Cloner(from, dest, mapping, cloning);
            c.ClonePrimary(identifiers, id);
        }
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase) => Insert(blockName, blockName, dataBase, preserveSourceDatabase);
        public ObjectId Insert(string sourceBlockName, string destinationBlockName, Database dataBase, bool preserveSourceDatabase)
        {
            BlockTable bt = (BlockTable)vars.BlockTable.Obj;
            BlockTableRecord src = (BlockTableRecord)dataBase.ModelSpaceId.Obj;
            BlockTableRecord target;
            if (bt.Has(destinationBlockName))
            {
                target = (BlockTableRecord)bt[destinationBlockName].Obj;
                Transaction t = TopTransaction;
                t?.Snapshot(target);
                foreach (ObjectId e in target.entities.ToList()) { t?.Snapshot(e.Obj); e.Obj?.Erase(true); }
                target.entities.Clear();
            }
            else
            {
                target = new BlockTableRecord { Name = destinationBlockName };
                TopTransaction?.Snapshot(bt);
                bt.Add(target);
            }
            target.Origin = dataBase.Insbase;
            IdMapping map = new IdMapping { OriginalDatabase = dataBase, DestinationDatabase = this };
            Cloner c = new Cloner(dataBase, this, map, DuplicateRecordCloning.Ignore);
            c.ClonePrimary(new ObjectIdCollection(src.Cast<ObjectId>().ToArray()), target.ObjectId);
            return target.ObjectId;
        }
        public ObjectId Insert(Matrix3d transform, Database fromDatabase, bool preserveSourceDatabase)
        {
            BlockTableRecord src = (BlockTableRecord)fromDatabase.ModelSpaceId.Obj;
            IdMapping map = new IdMapping();
            fromDatabase.WblockCloneObjects(new ObjectIdCollection(src.Cast<ObjectId>().ToArray()), ModelSpaceId, map, DuplicateRecordCloning.Ignore, false);
            foreach (IdPair p in map) if (p.IsPrimary && p.Value.Obj is Entity e) e.TransformBy(transform);
            return ModelSpaceId;
        }
        public Database Wblock()
        {
            Database d = new Database(true, true);
            BlockTableRecord ms = (BlockTableRecord)ModelSpaceId.Obj;
            WblockCloneObjects(new ObjectIdCollection(ms.Cast<ObjectId>().ToArray()), d.ModelSpaceId, new IdMapping(), DuplicateRecordCloning.Ignore, false);
            d.Insbase = Insbase;
            return d;
        }
        public Database Wblock(ObjectId blockId)
        {
            Database d = new Database(true, true);
            BlockTableRecord b = (BlockTableRecord)blockId.Obj;
            WblockCloneObjects(new ObjectIdCollection(b.Cast<ObjectId>().ToArray()), d.ModelSpaceId, new IdMapping(), DuplicateRecordCloning.Ignore, false);
            d.Insbase = b.Origin;
            return d;
        }
        public Database Wblock(ObjectIdCollection outObjIds, Point3d basePoint)
        {
            Database d = new Database(true, true);
            WblockCloneObjects(outObjIds, d.ModelSpaceId, new IdMapping(), DuplicateRecordCloning.Ignore, false);
            d.Insbase = basePoint;
            return d;
        }

        // ---- files ----
        public void SaveAs(string fileName, DwgVersion version) { DbFile.Write(this, fileName); Filename = fileName; Modified = false; }
        public void SaveAs(string fileName, bool bBakAndRename, DwgVersion version, object security) => SaveAs(fileName, version);
        public void Save() => SaveAs(Filename, DwgVersion.Current);
        public void ReadDwgFile(string fileName, System.IO.FileShare mode, bool allowCPConversion, string password) => Read(fileName);
        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password) => Read(fileName);
        void Read(string fileName)
        {
            if (!System.IO.File.Exists(fileName)) throw new AcException(ErrorStatus.FileNotFound);
            DbFile.Read(this, fileName);
            Filename = fileName;
        }
        public void CloseInput(bool closeFile) { }
        public void DxfIn(string fileName, string logFilename) => Dxf.In(this, fileName);
        public void DxfOut(string fileName, int precision, DwgVersion dwgVer) => Dxf.Out(this, fileName, precision);
        public void DxfOut(string fileName, int precision, bool saveThumbnailImage) => Dxf.Out(this, fileName, precision);
    }

    public class ObjectErasedEventArgs : ObjectEventArgs
    {
        public bool Erased { get; }
        public ObjectErasedEventArgs(DBObject o, bool erased) : base(o) { Erased = erased; }
    }
    public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);

    public enum UnitsValue { Undefined = 0, Inches = 1, Feet = 2, Miles = 3, Millimeters = 4, Centimeters = 5, Meters = 6, Kilometers = 7 }

    // Copies objects (with what they own) inside a database or into another one; symbol records they
    // name (layers, linetypes, text styles, blocks) come along by name.
    internal class Cloner
    {
        readonly Database src, dst;
        readonly IdMapping map;
        readonly DuplicateRecordCloning drc;
        readonly List<DBObject> created = new List<DBObject>();
        internal Cloner(Database s, Database d, IdMapping m, DuplicateRecordCloning c) { src = s; dst = d; map = m; drc = c; }

        internal void ClonePrimary(ObjectIdCollection ids, ObjectId owner)
        {
            DBObject ownerObj = owner.Obj;
            foreach (ObjectId id in ids)
            {
                if (id.Obj == null) continue;
                if (id.Obj is SymbolTableRecord rec && src != dst && ownerObj is SymbolTable)
                {
                    map.Add(new IdPair(id, CloneRecord(rec), true, true, true));
                    continue;
                }
                ObjectId n = CloneTree(id, owner, true);
                if (ownerObj is BlockTableRecord btr) { dst.TopTransaction?.Snapshot(btr); btr.entities.Add(n); }
                else if (ownerObj is DBDictionary dd) { dst.TopTransaction?.Snapshot(dd); dd.SetAtId(UniqueKey(dd, id), n); }
            }
            Translate();
        }
        string UniqueKey(DBDictionary d, ObjectId id)
        {
            string key = id.Obj is DBObject o && o.ownerId.Obj is DBDictionary sd ? sd.NameOf(id) ?? "*A" : "*A";
            string k = key; int i = 1;
            while (d.Contains(k)) k = key + (i++);
            return k;
        }
        ObjectId CloneTree(ObjectId id, ObjectId owner, bool primary)
        {
            DBObject o = id.Obj;
            DBObject c = (DBObject)Fields.Copy(o);
            c.slot = null; c.erased = false;
            ObjectId nid = dst.AddObject(c, owner);
            created.Add(c);
            map.Add(new IdPair(id, nid, true, primary, true));
            foreach (ObjectId sub in o.OwnedIds().ToList())
                if (!sub.IsNull && sub.Obj != null && !sub.IsErased) CloneTree(sub, nid, false);
            return nid;
        }
        ObjectId CloneRecord(SymbolTableRecord rec)
        {
            SymbolTable st = (SymbolTable)rec.ownerId.Obj;
            SymbolTable dt = (SymbolTable)dst.AllObjects().First(x => x.GetType() == st.GetType() && x.ownerId.IsNull);
            if (map.pairs.TryGetValue(rec.ObjectId, out IdPair done)) return done.Value;
            if (dt.Has(rec.Name))
            {
                ObjectId existing = dt[rec.Name];
                bool replace = drc == DuplicateRecordCloning.Replace && !(rec is BlockTableRecord b0 && b0.IsLayout);
                map.Add(new IdPair(rec.ObjectId, existing, replace, false, true));
                if (replace) ReplaceRecord(rec, (SymbolTableRecord)existing.Obj);
                return existing;
            }
            dst.TopTransaction?.Snapshot(dt);
            SymbolTableRecord c = (SymbolTableRecord)rec.Clone();
            if (c is BlockTableRecord cb) cb.entities.Clear();
            ObjectId nid = dt.Add(c);
            created.Add(c);
            map.Add(new IdPair(rec.ObjectId, nid, true, false, true));
            if (rec is BlockTableRecord sb)
                foreach (ObjectId e in sb.entities) if (e.Obj != null && !e.IsErased) ((BlockTableRecord)c).entities.Add(CloneTree(e, nid, false));
            return nid;
        }
        void ReplaceRecord(SymbolTableRecord from, SymbolTableRecord to)
        {
            dst.TopTransaction?.Snapshot(to);
            if (to is BlockTableRecord tb && from is BlockTableRecord fb)
            {
                foreach (ObjectId e in tb.entities) e.Obj?.Erase(true);
                tb.entities.Clear();
                tb.Origin = fb.Origin;
                foreach (ObjectId e in fb.entities) if (e.Obj != null && !e.IsErased) tb.entities.Add(CloneTree(e, tb.ObjectId, false));
            }
            else if (to is LayerTableRecord tl && from is LayerTableRecord fl) { tl.Color = fl.Color; tl.IsOff = fl.IsOff; tl.IsFrozen = fl.IsFrozen; tl.IsLocked = fl.IsLocked; }
        }
        void Translate()
        {
            for (int i = 0; i < created.Count; i++)
            {
                DBObject c = created[i];
                c.ownerId = Map(c.ownerId);
                c.RemapIds(Map);
            }
            created.Clear();
        }
        ObjectId Map(ObjectId id)
        {
            if (id.IsNull) return id;
            if (map.pairs.TryGetValue(id, out IdPair p)) return p.Value;
            if (id.Database == dst) return id;
            if (id.Obj is SymbolTableRecord rec) return CloneRecord(rec);
            if (id.Obj is DBObject o && o.ownerId.Obj is DBDictionary d && d.ownerId == src.NamedObjectsDictionaryId.Obj?.ObjectId)
            {
                // an entry of a named dictionary (material, visual style): use the one of that name in the destination
                string dn = ((DBDictionary)src.vars.Nod.Obj).NameOf(d.ObjectId), en = d.NameOf(id);
                DBDictionary dnod = (DBDictionary)dst.vars.Nod.Obj;
                if (dn != null && en != null && dnod.Contains(dn) && dnod.GetAt(dn).Obj is DBDictionary dd && dd.Contains(en)) return dd.GetAt(en);
            }
            return ObjectId.Null;
        }
    }
}
