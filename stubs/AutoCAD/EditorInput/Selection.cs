// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.EditorInput), written from the parts' calls:
// selection sets, selection options, and SelectionFilter evaluated over the DXF codes of each entity
// (0 type with wildcards and comma lists, 2 block name, 5 handle, 6 linetype, 8 layer, 62 colour, 66 attributes follow,
// 1001 xdata application; -4 <OR/<AND/<NOT/<XOR groups and relational tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
        public SelectionMethod SelectionMethod => SelectionMethod.PickPoint;
    }
    public enum SelectionMethod { NonGraphical = 0, PickPoint = 1, Window = 2, Crossing = 3, Fence = 4, SubEntity = 5, Unavailable = 6 }

    public sealed class SelectionSet : IEnumerable
    {
        readonly ObjectId[] ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToArray(); }
        public int Count => ids.Length;
        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
        public SelectedObject this[int index] => new SelectedObject(ids[index]);
        public IEnumerator GetEnumerator() => ids.Select(i => new SelectedObject(i)).GetEnumerator();
        public static SelectionSet FromObjectIds(ObjectId[] ids) => new SelectionSet(ids);
    }

    public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);
    public sealed class SelectionTextInputEventArgs : EventArgs
    {
        internal SelectionTextInputEventArgs(string input) { Input = input; }
        public string Input { get; }
        internal readonly List<ObjectId> added = new List<ObjectId>();
        public void AddObjects(ObjectId[] ids) => added.AddRange(ids);
    }

    public sealed class PromptSelectionOptions : PromptOptions
    {
        public PromptSelectionOptions() : base(null) { }
        public string MessageForAdding { get => Message; set => Message = value; }
        public string MessageForRemoval { get; set; }
        public bool AllowDuplicates { get; set; }
        public bool SingleOnly { get; set; }
        public bool SinglePickInSpace { get; set; }
        public bool RejectObjectsOnLockedLayers { get; set; }
        public bool RejectObjectsFromNonCurrentSpace { get; set; }
        public bool AllowSubSelections { get; set; }
        public event SelectionTextInputEventHandler KeywordInput;
        public event SelectionTextInputEventHandler UnknownInput;
        internal void OnKeywordInput(string keyword) => KeywordInput?.Invoke(this, new SelectionTextInputEventArgs(keyword));
    }

    public sealed class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value ?? new TypedValue[0]; }
        public TypedValue[] GetFilter() => values;

        internal bool Matches(ObjectId id)
        {
            List<KeyValuePair<int, object>> pairs;
            using (Transaction tr = id.Database.TransactionManager.StartTransaction())
            {
                var ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                if (ent == null) return false;
                pairs = Selection.DxfPairs(ent, tr);
                tr.Commit();
            }
            int pos = 0;
            return EvalSequence(pairs, ref pos, null, "AND");
        }

        // Evaluates the items from pos up to the closing operator: AND (all), OR (any), XOR (exactly one of two), NOT (not the one).
        bool EvalSequence(List<KeyValuePair<int, object>> pairs, ref int pos, string closing, string mode)
        {
            var results = new List<bool>();
            string relation = null;
            while (pos < values.Length)
            {
                TypedValue tv = values[pos++];
                if (tv.TypeCode == -4)
                {
                    string op = Convert.ToString(tv.Value, CultureInfo.InvariantCulture).Trim().ToUpperInvariant();
                    if (op.StartsWith("<")) { results.Add(EvalSequence(pairs, ref pos, op.Substring(1) + ">", op.Substring(1))); continue; }
                    if (op.EndsWith(">") && op == closing) break;
                    relation = op;
                    continue;
                }
                results.Add(Test(pairs, tv, relation));
                relation = null;
            }
            switch (mode)
            {
                case "OR": return results.Any(r => r);
                case "XOR": return results.Count(r => r) == 1;
                case "NOT": return !results.All(r => r);
                default: return results.All(r => r);
            }
        }

        static bool Test(List<KeyValuePair<int, object>> pairs, TypedValue tv, string relation)
        {
            int code = tv.TypeCode;
            var found = pairs.Where(p => p.Key == code).Select(p => p.Value).ToList();
            if (found.Count == 0) return relation == "!=" || relation == "/=" || relation == "<>";
            foreach (object v in found)
            {
                if (tv.Value is string pattern && !IsNumber(v))
                {
                    if (WcMatch(Convert.ToString(v), pattern)) return relation != "!=" && relation != "/=" && relation != "<>";
                    continue;
                }
                if (IsNumber(v) && IsNumber(tv.Value))
                {
                    double a = Convert.ToDouble(v, CultureInfo.InvariantCulture), b = Convert.ToDouble(tv.Value, CultureInfo.InvariantCulture);
                    switch (relation)
                    {
                        case null: case "=": case "*": if (relation == "*" || a == b) return true; break;
                        case "!=": case "/=": case "<>": if (a != b) return true; break;
                        case "<": if (a < b) return true; break;
                        case "<=": if (a <= b) return true; break;
                        case ">": if (a > b) return true; break;
                        case ">=": if (a >= b) return true; break;
                        case "&": if (((long)a & (long)b) != 0) return true; break;
                        case "&=": if (((long)a & (long)b) == (long)b) return true; break;
                    }
                    continue;
                }
                if (Equals(v, tv.Value)) return true;
            }
            return false;
        }
        static bool IsNumber(object o) => o is short || o is int || o is long || o is double || o is float || o is byte;

        // AutoCAD's wcmatch: comma-separated patterns, * ? # @ . ~ [..] and ` as escape; names compare without case.
        internal static bool WcMatch(string s, string pattern)
        {
            foreach (string p in SplitPatterns(pattern))
            {
                bool negate = p.StartsWith("~");
                bool m = Regex.IsMatch(s ?? "", "^" + ToRegex(negate ? p.Substring(1) : p) + "$", RegexOptions.IgnoreCase);
                if (m != negate) return true;
            }
            return false;
        }
        static IEnumerable<string> SplitPatterns(string pattern)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] == '`' && i + 1 < pattern.Length) { sb.Append(pattern[i]).Append(pattern[++i]); continue; }
                if (pattern[i] == ',') { yield return sb.ToString(); sb.Clear(); continue; }
                sb.Append(pattern[i]);
            }
            yield return sb.ToString();
        }
        static string ToRegex(string p)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                switch (c)
                {
                    case '`': if (i + 1 < p.Length) sb.Append(Regex.Escape(p[++i].ToString())); break;
                    case '*': sb.Append(".*"); break;
                    case '?': sb.Append('.'); break;
                    case '#': sb.Append("[0-9]"); break;
                    case '@': sb.Append("[A-Za-z]"); break;
                    case '.': sb.Append("[^A-Za-z0-9]"); break;
                    case '[':
                        int end = p.IndexOf(']', i + 1);
                        if (end < 0) { sb.Append("\\["); break; }
                        string set = p.Substring(i + 1, end - i - 1);
                        sb.Append(set.StartsWith("~") ? "[^" + set.Substring(1).Replace("\\", "\\\\") + "]" : "[" + set.Replace("\\", "\\\\") + "]");
                        i = end;
                        break;
                    default: sb.Append(Regex.Escape(c.ToString())); break;
                }
            }
            return sb.ToString();
        }
    }

    internal static class Selection
    {
        // The DXF group codes a filter tests, as the entity would write them.
        internal static List<KeyValuePair<int, object>> DxfPairs(Entity ent, Transaction tr)
        {
            var l = new List<KeyValuePair<int, object>>();
            void Add(int code, object v) => l.Add(new KeyValuePair<int, object>(code, v));
            Add(0, Runtime.RXObject.GetClass(ent.GetType()).DxfName);
            Add(5, ent.Handle.ToString());
            Add(8, ent.Layer);
            Add(6, ent.Linetype);
            Add(62, (short)ent.ColorIndex);
            if (ent is BlockReference br)
            {
                Add(2, br.Name);
                Add(66, (short)(br.AttributeCollection.Count > 0 ? 1 : 0));
            }
            if (ent is DBText text) { Add(1, text.TextString); }
            if (ent is MText mtext) { Add(1, mtext.Contents); }
            ResultBuffer xd = ent.XData;
            if (xd != null)
                foreach (TypedValue tv in xd.AsArray()) if (tv.TypeCode == 1001) Add(1001, tv.Value);
            return l;
        }

        static bool TryExtents(ObjectId id, out Extents3d ext)
        {
            ext = new Extents3d();
            try
            {
                using (Transaction tr = id.Database.TransactionManager.StartTransaction())
                {
                    var ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                    if (ent == null) return false;
                    ext = ent.GeometricExtents;
                    tr.Commit();
                    return true;
                }
            }
            catch (System.Exception) { return false; }
        }

        // Window: the entity's extents lie inside; crossing: they overlap (a line's or polyline's own segments meet the window).
        internal static List<ObjectId> InWindow(Database db, IEnumerable<ObjectId> ids, Point3d a, Point3d b, bool crossing)
        {
            double x0 = Math.Min(a.X, b.X), x1 = Math.Max(a.X, b.X), y0 = Math.Min(a.Y, b.Y), y1 = Math.Max(a.Y, b.Y);
            var box = new List<Point2d> { new Point2d(x0, y0), new Point2d(x1, y0), new Point2d(x1, y1), new Point2d(x0, y1) };
            var r = new List<ObjectId>();
            foreach (ObjectId id in ids)
            {
                if (!TryExtents(id, out Extents3d e)) continue;
                bool inside = e.MinPoint.X >= x0 && e.MaxPoint.X <= x1 && e.MinPoint.Y >= y0 && e.MaxPoint.Y <= y1;
                bool overlap = e.MinPoint.X <= x1 && e.MaxPoint.X >= x0 && e.MinPoint.Y <= y1 && e.MaxPoint.Y >= y0 && (!crossing || Meets(id, box));
                if (crossing ? overlap : inside) r.Add(id);
            }
            return r;
        }

        // Polygon: inside = the extents' corners all lie in the polygon; crossing = the extents' rectangle and the polygon meet
        // (and a line's or polyline's own segments meet the polygon).
        internal static List<ObjectId> InPolygon(Database db, IEnumerable<ObjectId> ids, Point3dCollection polygon, bool crossing)
        {
            var poly = new List<Point2d>();
            for (int i = 0; i < polygon.Count; i++) poly.Add(new Point2d(polygon[i].X, polygon[i].Y));
            var r = new List<ObjectId>();
            foreach (ObjectId id in ids)
            {
                if (!TryExtents(id, out Extents3d e)) continue;
                var rect = new[] { new Point2d(e.MinPoint.X, e.MinPoint.Y), new Point2d(e.MaxPoint.X, e.MinPoint.Y), new Point2d(e.MaxPoint.X, e.MaxPoint.Y), new Point2d(e.MinPoint.X, e.MaxPoint.Y) };
                bool allIn = rect.All(p => Inside(poly, p));
                if (allIn) { r.Add(id); continue; }
                if (!crossing) continue;
                bool meet = rect.Any(p => Inside(poly, p))
                    || poly.Any(p => p.X >= e.MinPoint.X && p.X <= e.MaxPoint.X && p.Y >= e.MinPoint.Y && p.Y <= e.MaxPoint.Y)
                    || Enumerable.Range(0, poly.Count).Any(i => Enumerable.Range(0, 4).Any(j => Cross(poly[i], poly[(i + 1) % poly.Count], rect[j], rect[(j + 1) % 4])));
                if (meet && Meets(id, poly)) r.Add(id);
            }
            return r;
        }
        // A line or polyline (arcs by 32 chords) meets the area where a vertex lies inside or a segment crosses an edge; other entities pass.
        static bool Meets(ObjectId id, List<Point2d> poly)
        {
            if (!(id.Obj is Line || id.Obj is Polyline || id.Obj is Polyline2d || id.Obj is Polyline3d)) return true;
            foreach (Seg s in ((Curve)id.Obj).Segs())
                for (int i = 0, n = s.IsArc ? 32 : 1; i < n; i++)
                {
                    Point3d p = s.At((double)i / n), q = s.At((double)(i + 1) / n);
                    Point2d a = new Point2d(p.X, p.Y), b = new Point2d(q.X, q.Y);
                    if (Inside(poly, a) || Inside(poly, b) || Enumerable.Range(0, poly.Count).Any(j => Cross(poly[j], poly[(j + 1) % poly.Count], a, b))) return true;
                }
            return false;
        }
        static bool Inside(List<Point2d> poly, Point2d p)
        {
            bool c = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) && p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X) c = !c;
            return c;
        }
        static double Orient(Point2d a, Point2d b, Point2d c) => (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        // Segments on one line cross only where they overlap: a point of one lies within the other.
        static bool Cross(Point2d a, Point2d b, Point2d c, Point2d d) =>
            Orient(a, b, c) * Orient(a, b, d) <= 0 && Orient(c, d, a) * Orient(c, d, b) <= 0
            && (Orient(a, b, c) != 0 || Orient(a, b, d) != 0 || Within(a, b, c) || Within(a, b, d) || Within(c, d, a));
        static bool Within(Point2d a, Point2d b, Point2d p) =>
            p.X >= Math.Min(a.X, b.X) && p.X <= Math.Max(a.X, b.X) && p.Y >= Math.Min(a.Y, b.Y) && p.Y <= Math.Max(a.Y, b.Y);
    }
}
