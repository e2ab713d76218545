// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.EditorInput), written from the parts' calls:
// the Editor's prompts take their answers from the script that the stand-in host acad.exe runs (ScriptHost.NextInput);
// a script that has run out answers Cancel. Messages go to standard output. The view state lives here and in the
// database's "*Active" viewport record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { Other = -5008, Modeless = 5027, None = 5000, Error = -5001, Cancel = -5002, Keyword = -5005, OK = 5100 }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
        public override string ToString() => "(" + Status + "," + StringResult + ")";
    }
    public sealed class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus s, string text, Point3d value) : base(s, text) { Value = value; }
        public Point3d Value { get; }
    }
    public sealed class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus s, string text, double value) : base(s, text) { Value = value; }
        public double Value { get; }
    }
    public sealed class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus s, string text, int value) : base(s, text) { Value = value; }
        public int Value { get; }
    }
    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus s, string text, ObjectId id, Point3d picked) : base(s, text) { ObjectId = id; PickedPoint = picked; }
        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }
    public sealed class PromptNestedEntityResult : PromptEntityResult
    {
        internal PromptNestedEntityResult(PromptStatus s, string text, ObjectId id, Point3d picked, ObjectId[] containers) : base(s, text, id, picked)
        { containerIds = containers; }
        readonly ObjectId[] containerIds;
        public ObjectId[] GetContainers() => containerIds;
        public Matrix3d Transform => Matrix3d.Identity;
    }
    public sealed class PromptSelectionResult : PromptResult
    {
        internal PromptSelectionResult(PromptStatus s, SelectionSet value) : base(s, null) { Value = value; }
        public SelectionSet Value { get; }
    }

    public class Keyword
    {
        internal Keyword(string global, string local, string display) { GlobalName = global; LocalName = local; DisplayName = display; }
        public string GlobalName { get; set; }
        public string LocalName { get; set; }
        public string DisplayName { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
    }

    public sealed class KeywordCollection : IEnumerable<Keyword>
    {
        readonly List<Keyword> list = new List<Keyword>();
        public void Add(string globalName) => Add(globalName, globalName, globalName);
        public void Add(string globalName, string localName) => Add(globalName, localName, localName);
        public void Add(string globalName, string localName, string displayName) => list.Add(new Keyword(globalName, localName, displayName));
        public void Add(string globalName, string localName, string displayName, bool visible, bool enabled) => list.Add(new Keyword(globalName, localName, displayName) { Visible = visible, Enabled = enabled });
        public void Clear() => list.Clear();
        public int Count => list.Count;
        public Keyword this[int i] => list[i];
        public string Default { get; set; }
        public string GetDisplayString(bool showNoDefault) =>
            list.Count == 0 ? "" : "[" + string.Join("/", list.Where(k => k.Visible).Select(k => k.DisplayName)) + "]" + (Default != null && !showNoDefault ? " <" + Default + ">" : "");
        // The keyword a typed answer names: the whole local or global name, or the start of one (case ignored).
        internal Keyword Match(string input)
        {
            if (string.IsNullOrEmpty(input)) return null;
            string s = input.Trim().TrimStart('_');
            return list.FirstOrDefault(k => k.Enabled && (string.Equals(k.LocalName, s, StringComparison.OrdinalIgnoreCase) || string.Equals(k.GlobalName, s, StringComparison.OrdinalIgnoreCase)))
                ?? list.FirstOrDefault(k => k.Enabled && k.LocalName.StartsWith(s, StringComparison.OrdinalIgnoreCase));
        }
        public IEnumerator<Keyword> GetEnumerator() => list.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; } = true;
        public bool IsReadOnly => false;
        public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
        {
            Message = messageAndKeywords;
            Keywords.Clear();
            foreach (string k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
        }
        internal string FullMessage => Message + (AppendKeywordsToMessage && Keywords.Count > 0 && Message != null && !Message.Contains("[") ? " " + Keywords.GetDisplayString(true) + ": " : "");
    }

    public abstract class PromptEditorOptions : PromptOptions
    {
        protected PromptEditorOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }
    public abstract class PromptCornerOptionsBase : PromptEditorOptions
    {
        protected PromptCornerOptionsBase(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        public bool LimitsChecked { get; set; }
    }
    public class PromptPointOptions : PromptCornerOptionsBase
    {
        public PromptPointOptions(string message) : base(message) { }
        public PromptPointOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords) { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
    }
    public sealed class PromptCornerOptions : PromptCornerOptionsBase
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message) { BasePoint = basePoint; UseBasePoint = true; }
    }
    public abstract class PromptNumericalOptions : PromptEditorOptions
    {
        protected PromptNumericalOptions(string message) : base(message) { }
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public bool UseDefaultValue { get; set; }
    }
    public class PromptDoubleOptions : PromptNumericalOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public double DefaultValue { get; set; }
    }
    public class PromptDistanceOptions : PromptDoubleOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        public bool Only2d { get; set; }
    }
    public class PromptAngleOptions : PromptDoubleOptions
    {
        public PromptAngleOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        public bool UseAngleBase { get; set; }
    }
    public class PromptIntegerOptions : PromptNumericalOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public int DefaultValue { get; set; }
        public int LowerLimit { get; set; } = int.MinValue;
        public int UpperLimit { get; set; } = int.MaxValue;
    }
    public class PromptStringOptions : PromptEditorOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
        public string DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
    }
    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords) { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }
    public class PromptEntityOptions : PromptEditorOptions
    {
        public PromptEntityOptions(string message) : base(message) { }
        internal readonly List<Type> allowed = new List<Type>();
        internal readonly List<bool> exact = new List<bool>();
        internal string rejectMessage;
        public bool AllowObjectOnLockedLayer { get; set; }
        public void SetRejectMessage(string message) { rejectMessage = message; }
        public void AddAllowedClass(Type type, bool exactMatch) { allowed.Add(type); exact.Add(exactMatch); }
        public void RemoveAllowedClass(Type type) { int i = allowed.IndexOf(type); if (i >= 0) { allowed.RemoveAt(i); exact.RemoveAt(i); } }
        internal bool Allows(Type t)
        {
            if (allowed.Count == 0) return true;
            for (int i = 0; i < allowed.Count; i++) if (exact[i] ? t == allowed[i] : allowed[i].IsAssignableFrom(t)) return true;
            return false;
        }
    }
    public sealed class PromptNestedEntityOptions : PromptEntityOptions
    {
        public PromptNestedEntityOptions(string message) : base(message) { }
        public Point3d NonInteractivePickPoint { get; set; }
        public bool UseNonInteractivePickPoint { get; set; }
    }

    public sealed class Editor
    {
        readonly Document document;
        internal Editor(Document doc)
        {
            document = doc;
            ViewAspect = 1.6;
        }
        public Document Document => document;
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;
        public bool IsQuiescent => document.CommandInProgress.Length == 0;
        public bool IsDragging => false;
        public bool UseCommandLineInterface => true;
        public event PointMonitorEventHandler PointMonitor;
        public event PromptedForPointEventHandler PromptedForPoint;
        public event EventHandler EnteringQuiescentState;

        // The view of the current viewport (model space) and the paper-space switch, read by VIEWCTR, VIEWSIZE, CTAB, CVPORT.
        internal Point2d ViewCenter = new Point2d(0, 0);
        internal double ViewHeight = 10;
        internal double ViewAspect;
        internal Vector3d ViewDirection = new Vector3d(0, 0, 1);
        internal Point3d ViewTarget = new Point3d(0, 0, 0);
        internal double ViewTwist;
        internal bool InPaperSpace;
        internal bool Modified;
        internal SelectionSet ImpliedSelection;
        internal ObjectId LastEntity = ObjectId.Null;

        public void WriteMessage(string message) => Console.Write(message);
        public void WriteMessage(string message, params object[] parameter) => Console.Write(string.Format(message, parameter));
        public void Regen() { }
        public void UpdateScreen() { }
        public void PostCommandPrompt() => Console.Write("\nCommand: ");
        public void TurnForcedPickOn() { }
        public void TurnForcedPickOff() { }
        public void SetImpliedSelection(ObjectId[] ids) { ImpliedSelection = ids == null || ids.Length == 0 ? null : new SelectionSet(ids); }
        public void SetImpliedSelection(SelectionSet ss) { ImpliedSelection = ss; }

        // Editor.Command: runs an AutoCAD command at once with the given inputs (see ScriptHost).
        public void Command(params object[] parameter) => ScriptHost.RunNow(parameter);

        // ---- the view ----
        public ObjectId ActiveViewportId => ActiveViewportRecord();
        // In a layout with a paper-space viewport made current (CVPORT > 1): that Viewport entity; else the *Active record.
        public ObjectId CurrentViewportObjectId => InPaperSpace && !LayoutViewport.IsErased ? LayoutViewport : ActiveViewportRecord();
        internal ObjectId LayoutViewport;
        // CVPORT: 2 in model space; in a layout 1 (paper space) or the current viewport's number.
        internal short Cvport => (short)(!InPaperSpace ? 2 : LayoutViewport.IsErased ? 1 : LayoutViewports().FirstOrDefault(v => v.Value == LayoutViewport).Key);
        internal void SetCvport(int n)
        {
            LayoutViewport = ObjectId.Null;
            if (n == 1) { InPaperSpace = true; return; }
            if (InPaperSpace) LayoutViewport = LayoutViewports().FirstOrDefault(v => v.Key == n).Value;
            if (LayoutViewport.IsNull) InPaperSpace = false;
        }
        // The layout's viewports by number: Viewport.Number where set, else 2, 3, ... in drawing order.
        List<KeyValuePair<int, ObjectId>> LayoutViewports()
        {
            Database db = document.Database;
            var r = new List<KeyValuePair<int, ObjectId>>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                if (!space.IsLayout || space.Name.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase))
                    space = (BlockTableRecord)tr.GetObject(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))[BlockTableRecord.PaperSpace], OpenMode.ForRead);
                int next = 2;
                foreach (ObjectId id in space)
                    if (tr.GetObject(id, OpenMode.ForRead) is Viewport vp && vp.Number != 1)
                        r.Add(new KeyValuePair<int, ObjectId>(vp.Number > 1 ? vp.Number : next++, id));
                tr.Commit();
            }
            return r;
        }

        ObjectId ActiveViewportRecord()
        {
            Database db = document.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var vt = (ViewportTable)tr.GetObject(db.ViewportTableId, OpenMode.ForRead);
                ObjectId id;
                if (vt.Has("*Active")) id = vt["*Active"];
                else
                {
                    vt.UpgradeOpen();
                    var vtr = new ViewportTableRecord { Name = "*Active" };
                    id = vt.Add(vtr);
                    tr.AddNewlyCreatedDBObject(vtr, true);
                    WriteView(vtr);
                }
                tr.Commit();
                return id;
            }
        }
        void WriteView(AbstractViewTableRecord v)
        {
            v.CenterPoint = ViewCenter; v.Height = ViewHeight; v.Width = ViewHeight * ViewAspect;
            v.ViewDirection = ViewDirection; v.Target = ViewTarget; v.ViewTwist = ViewTwist;
        }
        void ReadView(AbstractViewTableRecord v)
        {
            // The window keeps its shape: the view fits the height and width asked for.
            ViewCenter = v.CenterPoint; ViewHeight = Math.Max(v.Height, v.Width / ViewAspect);
            if (ViewHeight <= 0) ViewHeight = 1;
            ViewDirection = v.ViewDirection; ViewTarget = v.Target; ViewTwist = v.ViewTwist;
            document.OnViewChanged();
        }
        public void UpdateTiledViewportsInDatabase()
        {
            ObjectId id = ActiveViewportRecord();
            using (Transaction tr = document.Database.TransactionManager.StartTransaction())
            {
                WriteView((ViewportTableRecord)tr.GetObject(id, OpenMode.ForWrite));
                tr.Commit();
            }
        }
        public void UpdateTiledViewportsFromDatabase()
        {
            ObjectId id = ActiveViewportRecord();
            using (Transaction tr = document.Database.TransactionManager.StartTransaction())
            {
                ReadView((ViewportTableRecord)tr.GetObject(id, OpenMode.ForRead));
                tr.Commit();
            }
        }
        public ViewTableRecord GetCurrentView()
        {
            var v = new ViewTableRecord();
            WriteView(v);
            return v;
        }
        public void SetCurrentView(ViewTableRecord value) => ReadView(value);

        // ---- prompts ----
        // Reads the next script line for a prompt: writes the prompt and the answer as AutoCAD's command line shows them.
        // null: the script has run out (Cancel).
        string Ask(string message)
        {
            Console.Write(message ?? "");
            string line = ScriptHost.NextInput();
            Console.WriteLine(line ?? "*Cancel*");
            return line;
        }
        static bool IsCancel(string line) => line == null || line == "\x03" || line.Trim().Equals("(command)", StringComparison.OrdinalIgnoreCase);

        internal static bool TryParsePoint(string s, Point3d basePoint, out Point3d p)
        {
            p = Point3d.Origin;
            s = s.Trim();
            bool rel = s.StartsWith("@");
            if (rel) s = s.Substring(1);
            if (s.Contains("<") && rel)
            {
                string[] pa = s.Split('<');
                if (pa.Length == 2 && double.TryParse(pa[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double d) && double.TryParse(pa[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double a))
                {
                    a *= Math.PI / 180;
                    p = new Point3d(basePoint.X + d * Math.Cos(a), basePoint.Y + d * Math.Sin(a), basePoint.Z);
                    return true;
                }
                return false;
            }
            string[] parts = s.Split(',');
            if (parts.Length < 2 || parts.Length > 3) return false;
            var v = new double[3];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
            p = rel ? new Point3d(basePoint.X + v[0], basePoint.Y + v[1], basePoint.Z + v[2]) : new Point3d(v[0], v[1], v[2]);
            return true;
        }
        static bool TryParseDouble(string s, out double d) => double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);

        internal Point3d LastPoint = Point3d.Origin;

        public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string line = Ask(options.FullMessage);
                if (IsCancel(line)) return new PromptPointResult(PromptStatus.Cancel, null, Point3d.Origin);
                if (line.Length == 0) return new PromptPointResult(PromptStatus.None, "", Point3d.Origin);
                Keyword k = options.Keywords.Match(line);
                if (k != null) return new PromptPointResult(PromptStatus.Keyword, k.GlobalName, Point3d.Origin);
                if (TryParsePoint(line, options.UseBasePoint ? options.BasePoint : LastPoint, out Point3d p))
                {
                    Point3d w = p.TransformBy(CurrentUserCoordinateSystem);
                    LastPoint = w;
                    RaisePointMonitor(w);
                    return new PromptPointResult(PromptStatus.OK, null, p);
                }
                if (options.AllowArbitraryInput) return new PromptPointResult(PromptStatus.Keyword, line, Point3d.Origin);
                WriteMessage("\nInvalid point.\n");
            }
        }
        public PromptPointResult GetCorner(string message, Point3d basePoint) => GetCorner(new PromptCornerOptions(message, basePoint));
        public PromptPointResult GetCorner(PromptCornerOptions options)
        {
            var o = new PromptPointOptions(options.Message) { BasePoint = options.BasePoint, UseBasePoint = true, AllowNone = options.AllowNone };
            foreach (Keyword k in options.Keywords) o.Keywords.Add(k.GlobalName, k.LocalName, k.DisplayName);
            return GetPoint(o);
        }

        PromptDoubleResult GetNumber(PromptDoubleOptions options, Func<string, double?> parse)
        {
            while (true)
            {
                string line = Ask(options.FullMessage);
                if (IsCancel(line)) return new PromptDoubleResult(PromptStatus.Cancel, null, 0);
                if (line.Length == 0)
                    return options.UseDefaultValue ? new PromptDoubleResult(PromptStatus.OK, null, options.DefaultValue) : new PromptDoubleResult(PromptStatus.None, "", 0);
                Keyword k = options.Keywords.Match(line);
                if (k != null) return new PromptDoubleResult(PromptStatus.Keyword, k.GlobalName, 0);
                double? d = parse(line);
                if (d == null) { if (options.AllowArbitraryInput) return new PromptDoubleResult(PromptStatus.Keyword, line, 0); WriteMessage("\nRequires numeric value.\n"); continue; }
                if (!options.AllowZero && d.Value == 0) { WriteMessage("\nValue must be nonzero.\n"); continue; }
                if (!options.AllowNegative && d.Value < 0) { WriteMessage("\nValue must be positive.\n"); continue; }
                return new PromptDoubleResult(PromptStatus.OK, null, d.Value);
            }
        }
        public PromptDoubleResult GetDouble(string message) => GetDouble(new PromptDoubleOptions(message));
        public PromptDoubleResult GetDouble(PromptDoubleOptions options) => GetNumber(options, s => TryParseDouble(s, out double d) ? d : (double?)null);
        public PromptDoubleResult GetDistance(string message) => GetDistance(new PromptDistanceOptions(message));
        // A distance is a number, or a point whose distance from the base point is taken.
        public PromptDoubleResult GetDistance(PromptDistanceOptions options) => GetNumber(options, s =>
        {
            if (TryParseDouble(s, out double d)) return d;
            if (options.UseBasePoint && TryParsePoint(s, options.BasePoint, out Point3d p)) return options.BasePoint.DistanceTo(p);
            return null;
        });
        public PromptDoubleResult GetAngle(string message) => GetAngle(new PromptAngleOptions(message));
        // Angles are typed in degrees and answered in radians; a point gives the angle from the base point.
        public PromptDoubleResult GetAngle(PromptAngleOptions options) => GetNumber(options, s =>
        {
            if (TryParseDouble(s, out double d)) return d * Math.PI / 180;
            if (options.UseBasePoint && TryParsePoint(s, options.BasePoint, out Point3d p)) return Math.Atan2(p.Y - options.BasePoint.Y, p.X - options.BasePoint.X);
            return null;
        });
        public PromptIntegerResult GetInteger(string message) => GetInteger(new PromptIntegerOptions(message));
        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            while (true)
            {
                string line = Ask(options.FullMessage);
                if (IsCancel(line)) return new PromptIntegerResult(PromptStatus.Cancel, null, 0);
                if (line.Length == 0)
                    return options.UseDefaultValue ? new PromptIntegerResult(PromptStatus.OK, null, options.DefaultValue) : new PromptIntegerResult(PromptStatus.None, "", 0);
                Keyword k = options.Keywords.Match(line);
                if (k != null) return new PromptIntegerResult(PromptStatus.Keyword, k.GlobalName, 0);
                if (!int.TryParse(line.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) { WriteMessage("\nRequires an integer value.\n"); continue; }
                if ((!options.AllowZero && i == 0) || (!options.AllowNegative && i < 0) || i < options.LowerLimit || i > options.UpperLimit) { WriteMessage("\nValue out of range.\n"); continue; }
                return new PromptIntegerResult(PromptStatus.OK, null, i);
            }
        }
        public PromptResult GetString(string message) => GetString(new PromptStringOptions(message));
        public PromptResult GetString(PromptStringOptions options)
        {
            string line = Ask(options.FullMessage);
            if (line == null || line == "\x03") return new PromptResult(PromptStatus.Cancel, null);
            if (line.Length == 0 && options.UseDefaultValue) return new PromptResult(PromptStatus.OK, options.DefaultValue);
            // Without AllowSpaces a space ends the answer, as it does on AutoCAD's command line.
            if (!options.AllowSpaces && line.IndexOf(' ') >= 0) line = line.Substring(0, line.IndexOf(' '));
            return new PromptResult(PromptStatus.OK, line);
        }
        public PromptResult GetKeywords(string message, params string[] globalKeywords)
        {
            var o = new PromptKeywordOptions(message);
            foreach (string k in globalKeywords) o.Keywords.Add(k);
            return GetKeywords(o);
        }
        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            while (true)
            {
                string line = Ask(options.FullMessage);
                if (IsCancel(line)) return new PromptResult(PromptStatus.Cancel, null);
                if (line.Length == 0)
                {
                    if (options.Keywords.Default != null) return new PromptResult(PromptStatus.OK, options.Keywords.Default);
                    if (options.AllowNone) return new PromptResult(PromptStatus.None, "");
                    continue;
                }
                Keyword k = options.Keywords.Match(line);
                if (k != null) return new PromptResult(PromptStatus.OK, k.GlobalName);
                if (options.AllowArbitraryInput) return new PromptResult(PromptStatus.OK, line);
                WriteMessage("\nInvalid option keyword.\n");
            }
        }

        // An entity answer: its handle (hex), or "last"; a point after it ("2A 1,2") is the picked point.
        internal ObjectId ResolveEntity(string token)
        {
            Database db = document.Database;
            if (token.Equals("last", StringComparison.OrdinalIgnoreCase) || token.Equals("l", StringComparison.OrdinalIgnoreCase))
                return LastEntityInSpace();
            if (!long.TryParse(token, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long h)) return ObjectId.Null;
            try
            {
                ObjectId id = db.GetObjectId(false, new Handle(h), 0);
                return id.IsNull || id.IsErased ? ObjectId.Null : id;
            }
            catch (System.Exception) { return ObjectId.Null; }
        }
        ObjectId LastEntityInSpace()
        {
            ObjectId last = ObjectId.Null;
            using (Transaction tr = document.Database.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(document.Database.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in space) if (!id.IsErased) last = id;
                tr.Commit();
            }
            return last;
        }

        public PromptEntityResult GetEntity(string message) => GetEntity(new PromptEntityOptions(message));
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string line = Ask(options.FullMessage);
                if (IsCancel(line)) return new PromptEntityResult(PromptStatus.Cancel, null, ObjectId.Null, Point3d.Origin);
                if (line.Length == 0) return new PromptEntityResult(options.AllowNone ? PromptStatus.None : PromptStatus.Error, "", ObjectId.Null, Point3d.Origin);
                Keyword k = options.Keywords.Match(line);
                if (k != null) return new PromptEntityResult(PromptStatus.Keyword, k.GlobalName, ObjectId.Null, Point3d.Origin);
                string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                ObjectId id = ResolveEntity(parts[0]);
                if (id.IsNull) { WriteMessage("\n*Invalid selection*\n"); continue; }
                Type t;
                using (Transaction tr = document.Database.TransactionManager.StartTransaction()) { t = tr.GetObject(id, OpenMode.ForRead).GetType(); tr.Commit(); }
                if (!options.Allows(t)) { WriteMessage((options.rejectMessage ?? "\nInvalid selection.") + "\n"); continue; }
                Point3d picked = Point3d.Origin;
                if (parts.Length > 1) TryParsePoint(parts[1], LastPoint, out picked);
                return new PromptEntityResult(PromptStatus.OK, null, id, picked);
            }
        }
        // A nested pick names the entity's handle and, for an entity inside a block, the handles of the block references outward.
        public PromptNestedEntityResult GetNestedEntity(string message) => GetNestedEntity(new PromptNestedEntityOptions(message));
        public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
        {
            string line = Ask(options.FullMessage);
            if (IsCancel(line)) return new PromptNestedEntityResult(PromptStatus.Cancel, null, ObjectId.Null, Point3d.Origin, new ObjectId[0]);
            if (line.Length == 0) return new PromptNestedEntityResult(PromptStatus.None, "", ObjectId.Null, Point3d.Origin, new ObjectId[0]);
            Keyword k = options.Keywords.Match(line);
            if (k != null) return new PromptNestedEntityResult(PromptStatus.Keyword, k.GlobalName, ObjectId.Null, Point3d.Origin, new ObjectId[0]);
            string[] tokens = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            ObjectId id = ResolveEntity(tokens[0]);
            if (id.IsNull) return new PromptNestedEntityResult(PromptStatus.Error, null, ObjectId.Null, Point3d.Origin, new ObjectId[0]);
            ObjectId[] containers = tokens.Skip(1).Select(ResolveEntity).Where(c => !c.IsNull).ToArray();
            return new PromptNestedEntityResult(PromptStatus.OK, null, id, options.UseNonInteractivePickPoint ? options.NonInteractivePickPoint : Point3d.Origin, containers);
        }

        // ---- selection ----
        // A selection answer is one line: handles, "all", "last", "previous", "w x1,y1 x2,y2" (window) or "c x1,y1 x2,y2" (crossing).
        public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions(), null);
        public PromptSelectionResult GetSelection(SelectionFilter filter) => GetSelection(new PromptSelectionOptions(), filter);
        public PromptSelectionResult GetSelection(PromptSelectionOptions options) => GetSelection(options, null);
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            while (true)
            {
                string line = Ask(string.IsNullOrEmpty(options.FullMessage) ? "\nSelect objects: " : options.FullMessage);
                if (IsCancel(line)) return new PromptSelectionResult(PromptStatus.Cancel, null);
                Keyword k = options.Keywords.Match(line);
                if (k != null && line.Trim().Length > 0 && !IsSelectionWord(line.Trim()))
                {
                    options.OnKeywordInput(k.GlobalName);
                    continue;
                }
                List<ObjectId> ids = SelectFromLine(line);
                ids = ids.Where(id => filter == null || filter.Matches(id)).Distinct().ToList();
                if (options.SingleOnly && ids.Count > 1) ids = ids.Take(1).ToList();
                if (ids.Count == 0) return new PromptSelectionResult(PromptStatus.Error, null);
                WriteMessage(ids.Count + " found\n");
                var ss = new SelectionSet(ids);
                previous = ss;
                return new PromptSelectionResult(PromptStatus.OK, ss);
            }
        }
        SelectionSet previous;
        static bool IsSelectionWord(string s) => new[] { "all", "last", "l", "previous", "p" }.Contains(s.ToLowerInvariant()) || s.StartsWith("w ", StringComparison.OrdinalIgnoreCase) || s.StartsWith("c ", StringComparison.OrdinalIgnoreCase);

        List<ObjectId> SelectFromLine(string line)
        {
            var ids = new List<ObjectId>();
            string[] tokens = line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            string t0 = tokens.Length > 0 ? tokens[0].ToLowerInvariant() : "";
            if ((t0 == "w" || t0 == "c") && tokens.Length == 5)
            {
                string[] pts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (pts.Length == 3 && TryParsePoint(pts[1], LastPoint, out Point3d a) && TryParsePoint(pts[2], LastPoint, out Point3d b))
                    return Selection.InWindow(document.Database, CurrentSpaceEntities(), a, b, t0 == "c");
            }
            foreach (string t in tokens)
            {
                switch (t.ToLowerInvariant())
                {
                    case "all": ids.AddRange(CurrentSpaceEntities()); break;
                    case "previous": case "p": if (previous != null) ids.AddRange(previous.GetObjectIds()); break;
                    default: ObjectId id = ResolveEntity(t); if (!id.IsNull) ids.Add(id); break;
                }
            }
            return ids;
        }
        internal List<ObjectId> CurrentSpaceEntities()
        {
            var ids = new List<ObjectId>();
            using (Transaction tr = document.Database.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(document.Database.CurrentSpaceId, OpenMode.ForRead);
                foreach (ObjectId id in space) if (!id.IsErased) ids.Add(id);
                tr.Commit();
            }
            return ids;
        }
        // Everything in model space and the paper-space layouts, as ssget "X" finds it.
        List<ObjectId> AllEntities()
        {
            var ids = new List<ObjectId>();
            Database db = document.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                foreach (ObjectId bid in bt)
                {
                    var btr = (BlockTableRecord)tr.GetObject(bid, OpenMode.ForRead);
                    if (!btr.IsLayout) continue;
                    foreach (ObjectId id in btr) if (!id.IsErased) ids.Add(id);
                }
                tr.Commit();
            }
            return ids;
        }
        static PromptSelectionResult Result(IEnumerable<ObjectId> ids)
        {
            var list = ids.ToList();
            return list.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(list));
        }
        public PromptSelectionResult SelectAll() => SelectAll(null);
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Result(AllEntities().Where(id => filter == null || filter.Matches(id)));
        public PromptSelectionResult SelectImplied() => ImpliedSelection == null ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, ImpliedSelection);
        public PromptSelectionResult SelectPrevious() => previous == null ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, previous);
        public PromptSelectionResult SelectLast() => Result(new[] { LastEntityInSpace() }.Where(i => !i.IsNull));
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2) => SelectWindow(pt1, pt2, null);
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter) =>
            Result(Selection.InWindow(document.Database, CurrentSpaceEntities(), pt1, pt2, false).Where(id => filter == null || filter.Matches(id)));
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2) => SelectCrossingWindow(pt1, pt2, null);
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter) =>
            Result(Selection.InWindow(document.Database, CurrentSpaceEntities(), pt1, pt2, true).Where(id => filter == null || filter.Matches(id)));
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon) => SelectCrossingPolygon(polygon, null);
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter) =>
            Result(Selection.InPolygon(document.Database, CurrentSpaceEntities(), polygon, true).Where(id => filter == null || filter.Matches(id)));
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon) => SelectWindowPolygon(polygon, null);
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter) =>
            Result(Selection.InPolygon(document.Database, CurrentSpaceEntities(), polygon, false).Where(id => filter == null || filter.Matches(id)));

        // ---- jigs and the point monitor ----
        public PromptResult Drag(Jig jig) => jig.Run(this);
        internal PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            string line = Ask(options.FullMessage);
            if (IsCancel(line)) return new PromptPointResult(PromptStatus.Cancel, null, Point3d.Origin);
            if (line.Length == 0)
                return new PromptPointResult((options.UserInputControls & UserInputControls.NullResponseAccepted) != 0 ? PromptStatus.None : PromptStatus.Cancel, "", Point3d.Origin);
            Keyword k = options.Keywords.Match(line);
            if (k != null) return new PromptPointResult(PromptStatus.Keyword, k.GlobalName, Point3d.Origin);
            if (!TryParsePoint(line, options.UseBasePoint ? options.BasePoint : LastPoint, out Point3d p))
                return new PromptPointResult(PromptStatus.Error, line, Point3d.Origin);
            p = p.TransformBy(CurrentUserCoordinateSystem);
            LastPoint = p;
            RaisePointMonitor(p);
            return new PromptPointResult(PromptStatus.OK, null, p);
        }
        internal void RaisePointMonitor(Point3d p)
        {
            var e = new PointMonitorEventArgs(new InputPointContext(document.Database, p, CurrentSpaceEntities()));
            PointMonitor?.Invoke(this, e);
            foreach (string tip in e.toolTips) Console.WriteLine("[tooltip] " + tip);   // the tooltip the cursor would show
        }
    }

    public delegate void PromptedForPointEventHandler(object sender, PromptPointResultEventArgs e);
    public class PromptPointResultEventArgs : EventArgs
    {
        internal PromptPointResultEventArgs(PromptPointResult r) { Result = r; }
        public PromptPointResult Result { get; }
    }
}
