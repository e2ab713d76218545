// Stand-in of the AutoCAD .NET API: Database.DxfIn / DxfOut for ASCII DXF, covering the tables
// (layers, linetypes, text styles, application ids), BLOCKS and the entities the parts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal static class Dxf
    {
        static readonly CultureInfo IC = CultureInfo.InvariantCulture;
        struct Pair { public int Code; public string Value; public double D => double.Parse(Value.Trim(), IC); public int I => (int)double.Parse(Value.Trim(), IC); }

        // ---------------- reading ----------------
        internal static void In(Database db, string path)
        {
            if (!File.Exists(path)) throw new AcException(Runtime.ErrorStatus.FileNotFound);
            string[] lines = File.ReadAllLines(path);
            List<Pair> pairs = new List<Pair>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, IC, out int code)) throw new AcException(Runtime.ErrorStatus.BadDxfSequence);
                pairs.Add(new Pair { Code = code, Value = lines[i + 1] });
            }
            int p = 0;
            while (p < pairs.Count)
            {
                if (pairs[p].Code == 0 && pairs[p].Value.Trim() == "SECTION" && p + 1 < pairs.Count)
                {
                    string name = pairs[p + 1].Value.Trim();
                    int end = p + 2;
                    while (end < pairs.Count && !(pairs[end].Code == 0 && pairs[end].Value.Trim() == "ENDSEC")) end++;
                    List<Pair> sec = pairs.GetRange(p + 2, end - p - 2);
                    if (name == "HEADER") Header(db, sec);
                    else if (name == "TABLES") Tables(db, sec);
                    else if (name == "BLOCKS") Blocks(db, sec);
                    else if (name == "ENTITIES") Entities(db, sec, (BlockTableRecord)db.ModelSpaceId.Obj);
                    p = end + 1;
                }
                else p++;
            }
        }

        static List<List<Pair>> Split(List<Pair> sec)
        {
            List<List<Pair>> r = new List<List<Pair>>();
            foreach (Pair x in sec)
            {
                if (x.Code == 0) r.Add(new List<Pair>());
                if (r.Count > 0) r[r.Count - 1].Add(x);
            }
            return r;
        }
        static string S(List<Pair> g, int code, string def = "") { foreach (Pair x in g) if (x.Code == code) return x.Value.Trim(); return def; }
        static double D(List<Pair> g, int code, double def = 0) { foreach (Pair x in g) if (x.Code == code) return x.D; return def; }
        static int I(List<Pair> g, int code, int def = 0) { foreach (Pair x in g) if (x.Code == code) return x.I; return def; }
        static Point3d P(List<Pair> g, int code) => new Point3d(D(g, code), D(g, code + 10), D(g, code + 20));
        static List<Point3d> Ps(List<Pair> g, int code)
        {
            List<Point3d> r = new List<Point3d>();
            for (int i = 0; i < g.Count; i++)
                if (g[i].Code == code)
                {
                    double x = g[i].D, y = 0, z = 0;
                    for (int j = i + 1; j < g.Count && j <= i + 3; j++) { if (g[j].Code == code + 10) y = g[j].D; else if (g[j].Code == code + 20) z = g[j].D; }
                    r.Add(new Point3d(x, y, z));
                }
            return r;
        }

        static void Header(Database db, List<Pair> sec)
        {
            for (int i = 0; i < sec.Count; i++)
                if (sec[i].Code == 9 && sec[i].Value.Trim() == "$INSBASE")
                {
                    List<Pair> g = sec.Skip(i + 1).TakeWhile(x => x.Code != 9).ToList();
                    db.Insbase = P(g, 10);
                }
        }

        static void Tables(Database db, List<Pair> sec)
        {
            foreach (List<Pair> g in Split(sec))
            {
                string type = g[0].Value.Trim(), name = S(g, 2);
                if (name.Length == 0) continue;
                if (type == "LAYER")
                {
                    LayerTable lt = (LayerTable)db.LayerTableId.Obj;
                    LayerTableRecord r = lt.Has(name) ? (LayerTableRecord)lt[name].Obj : null;
                    if (r == null) { r = new LayerTableRecord { Name = name }; lt.Add(r); }
                    int c = I(g, 62, 7), flags = I(g, 70);
                    r.Color = Color.FromColorIndex(ColorMethod.ByAci, (short)Math.Max(1, Math.Abs(c)));
                    r.IsOff = c < 0; r.IsFrozen = (flags & 1) != 0; r.IsLocked = (flags & 4) != 0;
                    string ltn = S(g, 6, "Continuous");
                    LinetypeTable ltt = (LinetypeTable)db.LinetypeTableId.Obj;
                    if (ltt.Has(ltn)) r.LinetypeObjectId = ltt[ltn];
                }
                else if (type == "LTYPE")
                {
                    LinetypeTable lt = (LinetypeTable)db.LinetypeTableId.Obj;
                    if (lt.Has(name)) continue;
                    LinetypeTableRecord r = new LinetypeTableRecord { Name = name, AsciiDescription = S(g, 3) };
                    foreach (Pair x in g) if (x.Code == 49) r.dashes.Add(x.D);
                    lt.Add(r);
                }
                else if (type == "STYLE")
                {
                    TextStyleTable st = (TextStyleTable)db.TextStyleTableId.Obj;
                    if (st.Has(name)) continue;
                    st.Add(new TextStyleTableRecord { Name = name, FileName = S(g, 3), TextSize = D(g, 40), XScale = D(g, 41, 1) });
                }
                else if (type == "APPID")
                {
                    RegAppTable rt = (RegAppTable)db.RegAppTableId.Obj;
                    if (!rt.Has(name)) rt.Add(new RegAppTableRecord { Name = name });
                }
            }
        }

        static void Blocks(Database db, List<Pair> sec)
        {
            List<List<Pair>> groups = Split(sec);
            BlockTable bt = (BlockTable)db.BlockTableId.Obj;
            // First define every block (so INSERTs inside blocks find their definitions), then fill them.
            List<KeyValuePair<BlockTableRecord, List<Pair>>> bodies = new List<KeyValuePair<BlockTableRecord, List<Pair>>>();
            for (int i = 0; i < groups.Count; i++)
            {
                if (groups[i][0].Value.Trim() != "BLOCK") continue;
                List<Pair> head = groups[i];
                string name = S(head, 2);
                int j = i + 1;
                List<Pair> body = new List<Pair>();
                while (j < groups.Count && groups[j][0].Value.Trim() != "ENDBLK") body.AddRange(groups[j++]);
                i = j;
                BlockTableRecord btr;
                if (bt.Has(name)) btr = (BlockTableRecord)bt[name].Obj;
                else { btr = new BlockTableRecord { Name = name }; bt.Add(btr); }
                btr.Origin = P(head, 10);
                bodies.Add(new KeyValuePair<BlockTableRecord, List<Pair>>(btr, body));
            }
            foreach (var kv in bodies) if (!kv.Key.IsLayout) Entities(db, kv.Value, kv.Key);
        }

        static void Entities(Database db, List<Pair> sec, BlockTableRecord owner)
        {
            List<List<Pair>> groups = Split(sec);
            for (int i = 0; i < groups.Count; i++)
            {
                List<Pair> g = groups[i];
                string type = g[0].Value.Trim();
                List<List<Pair>> subs = new List<List<Pair>>();
                if ((type == "POLYLINE") || (type == "INSERT" && I(g, 66) == 1))
                    while (i + 1 < groups.Count) { string t = groups[++i][0].Value.Trim(); if (t == "SEQEND") break; subs.Add(groups[i]); }
                Entity e = Make(db, type, g, subs);
                if (e == null) continue;
                Common(db, e, g);
                owner.AppendEntity(e);
                if (e is BlockReference br)
                    foreach (List<Pair> a in subs.Where(s => s[0].Value.Trim() == "ATTRIB"))
                    {
                        AttributeReference ar = new AttributeReference();
                        Text(ar, a);
                        ar.Tag = S(a, 2); ar.Invisible = (I(a, 70) & 1) != 0;
                        Common(db, ar, a);
                        br.AttributeCollection.AppendAttribute(ar);
                    }
            }
        }

        static Vector3d Ext(List<Pair> g) => new Vector3d(D(g, 210), D(g, 220), D(g, 230, 1));
        static Point3d Ocs(List<Pair> g, Point3d p) => p.TransformBy(Matrix3d.PlaneToWorld(Ext(g)));

        static void Text(DBText t, List<Pair> g)
        {
            t.Normal = Ext(g);
            t.TextString = S(g, 1); t.Height = D(g, 40, 0.2); t.Rotation = D(g, 50) * Math.PI / 180; t.WidthFactor = D(g, 41, 1);
            t.Oblique = D(g, 51) * Math.PI / 180;
            t.Position = Ocs(g, P(g, 10));
            t.HorizontalMode = (TextHorizontalMode)I(g, 72);
            t.VerticalMode = (TextVerticalMode)I(g, t is AttributeDefinition || t is AttributeReference ? 74 : 73);
            t.AlignmentPoint = g.Any(x => x.Code == 11) ? Ocs(g, P(g, 11)) : t.Position;
        }

        static Entity Make(Database db, string type, List<Pair> g, List<List<Pair>> subs)
        {
            switch (type)
            {
                case "LINE": return new Line(P(g, 10), P(g, 11)) { Normal = Ext(g), Thickness = D(g, 39) };
                case "POINT": return new DBPoint(P(g, 10));
                case "CIRCLE": return new Circle(Ocs(g, P(g, 10)), Ext(g), D(g, 40));
                case "ARC": return new Arc(Ocs(g, P(g, 10)), Ext(g), D(g, 40), D(g, 50) * Math.PI / 180, D(g, 51) * Math.PI / 180);
                case "LWPOLYLINE":
                    {
                        Polyline pl = new Polyline { Normal = Ext(g), Elevation = D(g, 38), Closed = (I(g, 70) & 1) != 0 };
                        int n = -1;
                        foreach (Pair x in g)
                        {
                            if (x.Code == 10) { n++; pl.AddVertexAt(n, new Point2d(x.D, 0), 0, 0, 0); }
                            else if (n >= 0 && x.Code == 20) pl.SetPointAt(n, new Point2d(pl.GetPoint2dAt(n).X, x.D));
                            else if (n >= 0 && x.Code == 42) pl.SetBulgeAt(n, x.D);
                            else if (n >= 0 && x.Code == 40) pl.SetStartWidthAt(n, x.D);
                            else if (n >= 0 && x.Code == 41) pl.SetEndWidthAt(n, x.D);
                        }
                        if (g.Any(x => x.Code == 43)) pl.ConstantWidth = D(g, 43);
                        return pl;
                    }
                case "POLYLINE":
                    {
                        int flags = I(g, 70);
                        List<List<Pair>> vs = subs.Where(s => s[0].Value.Trim() == "VERTEX").ToList();
                        if ((flags & 64) != 0)
                        {
                            PolyFaceMesh m = new PolyFaceMesh();
                            foreach (List<Pair> v in vs)
                            {
                                if ((I(v, 70) & 64) != 0) m.vertices.Add(P(v, 10));
                                else m.faceRecords.Add(new[] { (short)I(v, 71), (short)I(v, 72), (short)I(v, 73), (short)I(v, 74) });
                            }
                            return m;
                        }
                        if ((flags & 8) != 0) return new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(vs.Select(v => P(v, 10)).ToArray()), (flags & 1) != 0);
                        Polyline2d p2 = new Polyline2d(Poly2dType.SimplePoly, new Point3dCollection(vs.Select(v => P(v, 10)).ToArray()), P(g, 10).Z, (flags & 1) != 0,
                            D(g, 40), D(g, 41), new DoubleCollection(vs.Select(v => D(v, 42)).ToArray()));
                        p2.Normal = Ext(g);
                        return p2;
                    }
                case "TEXT": { DBText t = new DBText(); Text(t, g); return t; }
                case "ATTDEF":
                    {
                        AttributeDefinition a = new AttributeDefinition();
                        Text(a, g);
                        a.Tag = S(g, 2); a.Prompt = S(g, 3); int f = I(g, 70);
                        a.Invisible = (f & 1) != 0; a.Constant = (f & 2) != 0; a.Verifiable = (f & 4) != 0; a.Preset = (f & 8) != 0;
                        return a;
                    }
                case "MTEXT":
                    {
                        string s = string.Concat(g.Where(x => x.Code == 3).Select(x => x.Value)) + S(g, 1);
                        MText m = new MText { Contents = s, Location = P(g, 10), TextHeight = D(g, 40, 0.2), Width = D(g, 41), Attachment = (AttachmentPoint)I(g, 71, 1), Normal = Ext(g) };
                        m.Rotation = g.Any(x => x.Code == 11) ? Math.Atan2(D(g, 21), D(g, 11)) : D(g, 50) * Math.PI / 180;
                        return m;
                    }
                case "INSERT":
                    {
                        BlockTable bt = (BlockTable)db.BlockTableId.Obj;
                        string name = S(g, 2);
                        if (!bt.Has(name)) return null;
                        return new BlockReference(Ocs(g, P(g, 10)), bt[name])
                        {
                            Normal = Ext(g), Rotation = D(g, 50) * Math.PI / 180, ScaleFactors = new Scale3d(D(g, 41, 1), D(g, 42, 1), D(g, 43, 1))
                        };
                    }
                case "3DFACE": { int f = I(g, 70); return new Face(P(g, 10), P(g, 11), P(g, 12), P(g, 13), (f & 1) == 0, (f & 2) == 0, (f & 4) == 0, (f & 8) == 0); }
                case "SOLID":
                    {
                        Point3d a = Ocs(g, P(g, 10)), b = Ocs(g, P(g, 11)), c = Ocs(g, P(g, 12)), d = Ocs(g, P(g, 13));
                        return new Face(a, b, d, c, true, true, true, true);
                    }
                case "HATCH":
                    {
                        Hatch h = new Hatch();
                        h.SetHatchPattern(I(g, 76, 1) == 0 ? HatchPatternType.UserDefined : HatchPatternType.PreDefined, S(g, 2, "SOLID"));
                        h.Normal = Ext(g); h.Elevation = D(g, 30);
                        List<Point3d> pts = new List<Point3d>();
                        bool inLoop = false;
                        foreach (Pair x in g)
                        {
                            if (x.Code == 92) { if (pts.Count > 0) h.loops.Add(pts); pts = new List<Point3d>(); h.loopTypes.Add((HatchLoopTypes)x.I); h.loopIds.Add(new ObjectIdCollection()); inLoop = true; }
                            else if (x.Code == 97 || x.Code == 75) inLoop = false;
                            else if (inLoop && x.Code == 10) pts.Add(new Point3d(x.D, 0, 0));
                            else if (inLoop && x.Code == 20 && pts.Count > 0) pts[pts.Count - 1] = new Point3d(pts[pts.Count - 1].X, x.D, 0);
                        }
                        if (pts.Count > 0) h.loops.Add(pts);
                        Matrix3d ocs = Matrix3d.PlaneToWorld(h.Normal) * Matrix3d.Displacement(new Vector3d(0, 0, h.Elevation));
                        foreach (var l in h.loops) for (int i = 0; i < l.Count; i++) l[i] = l[i].TransformBy(ocs);
                        while (h.loopTypes.Count < h.loops.Count) { h.loopTypes.Add(HatchLoopTypes.External); h.loopIds.Add(new ObjectIdCollection()); }
                        while (h.loopTypes.Count > h.loops.Count) { h.loopTypes.RemoveAt(h.loopTypes.Count - 1); h.loopIds.RemoveAt(h.loopIds.Count - 1); }
                        return h;
                    }
                default: return null;
            }
        }

        static void Common(Database db, Entity e, List<Pair> g)
        {
            string layer = S(g, 8, "0");
            LayerTable lt = (LayerTable)db.LayerTableId.Obj;
            if (!lt.Has(layer)) lt.Add(new LayerTableRecord { Name = layer, LinetypeObjectId = ((LinetypeTable)db.LinetypeTableId.Obj)["Continuous"] });
            e.layerName = ((SymbolTableRecord)lt[layer].Obj).Name; e.layerId = lt[layer];
            string ltn = S(g, 6, "ByLayer");
            LinetypeTable ltt = (LinetypeTable)db.LinetypeTableId.Obj;
            if (ltt.Has(ltn)) { e.linetypeId = ltt[ltn]; e.linetypeName = ((SymbolTableRecord)ltt[ltn].Obj).Name; }
            int c = I(g, 62, 256);
            e.color = g.Any(x => x.Code == 420) ? Color.FromRgb((byte)(I(g, 420) >> 16), (byte)(I(g, 420) >> 8), (byte)I(g, 420))
                : Color.FromColorIndex(c == 256 ? ColorMethod.ByLayer : c == 0 ? ColorMethod.ByBlock : ColorMethod.ByAci, (short)Math.Abs(c));
            e.linetypeScale = D(g, 48, 1);
            if (g.Any(x => x.Code == 370)) e.lineWeight = (LineWeight)I(g, 370);
            e.visible = I(g, 60) == 0;
            if (e is DBText t)
            {
                TextStyleTable st = (TextStyleTable)db.TextStyleTableId.Obj;
                string sn = S(g, 7, "Standard");
                t.TextStyleId = st.Has(sn) ? st[sn] : db.Textstyle;
            }
            int xs = g.FindIndex(x => x.Code == 1001);
            if (xs >= 0)
            {
                RegAppTable rt = (RegAppTable)db.RegAppTableId.Obj;
                List<TypedValue> xd = new List<TypedValue>();
                for (int i = xs; i < g.Count; i++)
                {
                    Pair x = g[i];
                    if (x.Code == 1001) { string app = x.Value.Trim(); if (!rt.Has(app)) rt.Add(new RegAppTableRecord { Name = app }); xd.Add(new TypedValue(1001, app)); }
                    else if (x.Code >= 1010 && x.Code <= 1013)
                    {
                        double y = i + 1 < g.Count && g[i + 1].Code == x.Code + 10 ? g[++i].D : 0;
                        double z = i + 1 < g.Count && g[i + 1].Code == x.Code + 20 ? g[++i].D : 0;
                        xd.Add(new TypedValue(x.Code, new Point3d(x.D, y, z)));
                    }
                    else if (x.Code >= 1040 && x.Code <= 1042) xd.Add(new TypedValue(x.Code, x.D));
                    else if (x.Code == 1070) xd.Add(new TypedValue(x.Code, (short)x.I));
                    else if (x.Code == 1071) xd.Add(new TypedValue(x.Code, x.I));
                    else if (x.Code >= 1000) xd.Add(new TypedValue(x.Code, x.Value));
                }
                e.xdata = xd;
            }
        }

        // ---------------- writing ----------------
        internal static void Out(Database db, string path, int precision)
        {
            string fmt = "0." + new string('#', Math.Max(1, Math.Min(16, precision)));
            using (StreamWriter w = new StreamWriter(path))
            {
                void W(int code, object v) { w.WriteLine(code.ToString().PadLeft(3)); w.WriteLine(v is double d ? d.ToString(fmt, IC) : Convert.ToString(v, IC)); }
                void Pt(int code, Point3d p) { W(code, p.X); W(code + 10, p.Y); W(code + 20, p.Z); }
                void Nrm(Vector3d n) { if (!n.IsEqualTo(Vector3d.ZAxis)) { W(210, n.X); W(220, n.Y); W(230, n.Z); } }
                Point3d ToOcs(Point3d p, Vector3d n) => p.TransformBy(Matrix3d.WorldToPlane(n));
                void Head(Entity e, string type)
                {
                    W(0, type); W(5, e.Handle.ToString()); W(8, e.Layer);
                    if (!string.Equals(e.Linetype, "ByLayer", StringComparison.OrdinalIgnoreCase)) W(6, e.Linetype);
                    if (!e.Color.IsByLayer) W(62, e.Color.IsByBlock ? 0 : (int)e.Color.ColorIndex);
                    if (!e.Visible) W(60, 1);
                }
                void Xd(Entity e)
                {
                    foreach (TypedValue tv in e.xdata)
                    {
                        if (tv.Value is Point3d p) Pt(tv.TypeCode, p);
                        else W(tv.TypeCode, tv.Value);
                    }
                }
                void TextOut(DBText t, string type)
                {
                    Head(t, type);
                    Pt(10, ToOcs(t.Position, t.Normal)); W(40, t.Height); W(1, t.TextString);
                    if (t.Rotation != 0) W(50, t.Rotation * 180 / Math.PI);
                    if (t.WidthFactor != 1) W(41, t.WidthFactor);
                    W(7, t.TextStyleName);
                    if (t.HorizontalMode != 0) W(72, (int)t.HorizontalMode);
                    if (t.HorizontalMode != 0 || t.VerticalMode != 0) Pt(11, ToOcs(t.AlignmentPoint, t.Normal));
                    Nrm(t.Normal);
                    if (t is AttributeDefinition ad) { W(3, ad.Prompt); W(2, ad.Tag); W(70, (ad.Invisible ? 1 : 0) | (ad.Constant ? 2 : 0) | (ad.Verifiable ? 4 : 0) | (ad.Preset ? 8 : 0)); }
                    if (t is AttributeReference ar) { W(2, ar.Tag); W(70, ar.Invisible ? 1 : 0); }
                    if (t.VerticalMode != 0) W(t is AttributeDefinition || t is AttributeReference ? 74 : 73, (int)t.VerticalMode);
                    Xd(t);
                }
                void Ent(Entity e)
                {
                    if (e.IsErased) return;
                    switch (e)
                    {
                        case Line l: Head(l, "LINE"); Pt(10, l.StartPoint); Pt(11, l.EndPoint); Nrm(l.Normal); break;
                        case Arc a: Head(a, "ARC"); Pt(10, ToOcs(a.Center, a.Normal)); W(40, a.Radius); W(50, a.StartAngle * 180 / Math.PI); W(51, a.EndAngle * 180 / Math.PI); Nrm(a.Normal); break;
                        case Circle c: Head(c, "CIRCLE"); Pt(10, ToOcs(c.Center, c.Normal)); W(40, c.Radius); Nrm(c.Normal); break;
                        case Polyline p:
                            Head(p, "POLYLINE"); W(66, 1); Pt(10, new Point3d(0, 0, p.Elevation)); W(70, p.Closed ? 1 : 0); Nrm(p.Normal); Xd(p);
                            for (int i = 0; i < p.NumberOfVertices; i++)
                            {
                                W(0, "VERTEX"); W(8, p.Layer); Point2d v = p.GetPoint2dAt(i); Pt(10, new Point3d(v.X, v.Y, p.Elevation));
                                if (p.GetStartWidthAt(i) != 0) W(40, p.GetStartWidthAt(i));
                                if (p.GetEndWidthAt(i) != 0) W(41, p.GetEndWidthAt(i));
                                if (p.GetBulgeAt(i) != 0) W(42, p.GetBulgeAt(i));
                            }
                            W(0, "SEQEND"); W(8, p.Layer); return;
                        case Polyline2d p2:
                            {
                                Polyline p = p2.pl;
                                Head(p2, "POLYLINE"); W(66, 1); Pt(10, new Point3d(0, 0, p.Elevation)); W(70, p.Closed ? 1 : 0); Nrm(p.Normal); Xd(p2);
                                for (int i = 0; i < p.NumberOfVertices; i++) { W(0, "VERTEX"); W(8, p2.Layer); Point2d v = p.GetPoint2dAt(i); Pt(10, new Point3d(v.X, v.Y, p.Elevation)); if (p.GetBulgeAt(i) != 0) W(42, p.GetBulgeAt(i)); }
                                W(0, "SEQEND"); W(8, p2.Layer); return;
                            }
                        case Polyline3d p3:
                            Head(p3, "POLYLINE"); W(66, 1); Pt(10, Point3d.Origin); W(70, 8 | (p3.Closed ? 1 : 0)); Xd(p3);
                            foreach (Point3d v in p3.pts) { W(0, "VERTEX"); W(8, p3.Layer); Pt(10, v); W(70, 32); }
                            W(0, "SEQEND"); W(8, p3.Layer); return;
                        case PolyFaceMesh m:
                            Head(m, "POLYLINE"); W(66, 1); Pt(10, Point3d.Origin); W(70, 64); W(71, m.vertices.Count); W(72, m.faceRecords.Count); Xd(m);
                            foreach (Point3d v in m.vertices) { W(0, "VERTEX"); W(8, m.Layer); Pt(10, v); W(70, 192); }
                            foreach (short[] f in m.faceRecords) { W(0, "VERTEX"); W(8, m.Layer); Pt(10, Point3d.Origin); W(70, 128); W(71, f[0]); W(72, f[1]); W(73, f[2]); W(74, f[3]); }
                            W(0, "SEQEND"); W(8, m.Layer); return;
                        case AttributeReference _: return;
                        case DBText t: TextOut(t, t is AttributeDefinition ? "ATTDEF" : "TEXT"); return;
                        case MText mt:
                            Head(mt, "MTEXT"); Pt(10, mt.Location); W(40, mt.TextHeight); W(41, mt.Width); W(71, (int)mt.Attachment);
                            string s = mt.Contents;
                            while (s.Length > 250) { W(3, s.Substring(0, 250)); s = s.Substring(250); }
                            W(1, s); if (mt.Rotation != 0) W(50, mt.Rotation * 180 / Math.PI); Nrm(mt.Normal); break;
                        case DBPoint pt: Head(pt, "POINT"); Pt(10, pt.Position); break;
                        case Face f: Head(f, "3DFACE"); for (short i = 0; i < 4; i++) Pt(10 + i, f.GetVertexAt(i)); break;
                        case BlockReference br:
                            {
                                List<AttributeReference> atts = br.attributes.Select(id => id.Obj as AttributeReference).Where(a => a != null && !a.IsErased).ToList();
                                Head(br, "INSERT"); if (atts.Count > 0) W(66, 1); W(2, br.Name); Pt(10, ToOcs(br.Position, br.Normal));
                                W(41, br.ScaleFactors.X); W(42, br.ScaleFactors.Y); W(43, br.ScaleFactors.Z); W(50, br.Rotation * 180 / Math.PI); Nrm(br.Normal); Xd(br);
                                if (atts.Count > 0) { foreach (AttributeReference a in atts) TextOut(a, "ATTRIB"); W(0, "SEQEND"); W(8, br.Layer); }
                                return;
                            }
                        case Hatch h:
                            Head(h, "HATCH"); Pt(10, new Point3d(0, 0, h.Elevation)); Nrm(h.Normal); W(2, h.PatternName); W(70, h.IsSolidFill ? 1 : 0); W(71, 0); W(91, h.loops.Count);
                            Matrix3d toOcs = Matrix3d.WorldToPlane(h.Normal);
                            for (int i = 0; i < h.loops.Count; i++)
                            {
                                W(92, (int)h.loopTypes[i] | 2); W(72, 0); W(73, 1); W(93, h.loops[i].Count);
                                foreach (Point3d v in h.loops[i]) { Point3d o = v.TransformBy(toOcs); W(10, o.X); W(20, o.Y); }
                                W(97, 0);
                            }
                            W(75, 0); W(76, (int)h.PatternType); W(98, 0); break;
                        default: return;
                    }
                    Xd(e);
                }
                W(0, "SECTION"); W(2, "HEADER"); W(9, "$ACADVER"); W(1, "AC1009"); W(9, "$INSBASE"); Pt(10, db.Insbase); W(0, "ENDSEC");
                W(0, "SECTION"); W(2, "TABLES");
                W(0, "TABLE"); W(2, "LTYPE");
                foreach (ObjectId id in (SymbolTable)db.LinetypeTableId.Obj)
                {
                    LinetypeTableRecord r = (LinetypeTableRecord)id.Obj;
                    W(0, "LTYPE"); W(2, r.Name); W(70, 0); W(3, r.AsciiDescription); W(72, 65); W(73, r.dashes.Count); W(40, r.PatternLength);
                    foreach (double d in r.dashes) W(49, d);
                }
                W(0, "ENDTAB");
                W(0, "TABLE"); W(2, "LAYER");
                foreach (ObjectId id in (SymbolTable)db.LayerTableId.Obj)
                {
                    LayerTableRecord r = (LayerTableRecord)id.Obj;
                    W(0, "LAYER"); W(2, r.Name); W(70, (r.IsFrozen ? 1 : 0) | (r.IsLocked ? 4 : 0)); W(62, (r.IsOff ? -1 : 1) * r.Color.ColorIndex);
                    W(6, r.LinetypeObjectId.Obj is SymbolTableRecord lr ? lr.Name : "Continuous");
                }
                W(0, "ENDTAB");
                W(0, "TABLE"); W(2, "STYLE");
                foreach (ObjectId id in (SymbolTable)db.TextStyleTableId.Obj)
                {
                    TextStyleTableRecord r = (TextStyleTableRecord)id.Obj;
                    W(0, "STYLE"); W(2, r.Name); W(70, 0); W(40, r.TextSize); W(41, r.XScale); W(50, 0); W(71, 0); W(42, r.PriorSize); W(3, r.FileName); W(4, r.BigFontFileName);
                }
                W(0, "ENDTAB");
                W(0, "TABLE"); W(2, "APPID");
                foreach (ObjectId id in (SymbolTable)db.RegAppTableId.Obj) { W(0, "APPID"); W(2, ((SymbolTableRecord)id.Obj).Name); W(70, 0); }
                W(0, "ENDTAB");
                W(0, "ENDSEC");
                W(0, "SECTION"); W(2, "BLOCKS");
                foreach (ObjectId id in (SymbolTable)db.BlockTableId.Obj)
                {
                    BlockTableRecord b = (BlockTableRecord)id.Obj;
                    if (b.IsLayout) continue;
                    W(0, "BLOCK"); W(8, "0"); W(2, b.Name); W(70, b.HasAttributeDefinitions ? 2 : 0); Pt(10, b.Origin); W(3, b.Name);
                    foreach (ObjectId eid in b) Ent((Entity)eid.Obj);
                    W(0, "ENDBLK"); W(8, "0");
                }
                W(0, "ENDSEC");
                W(0, "SECTION"); W(2, "ENTITIES");
                foreach (ObjectId eid in (BlockTableRecord)db.ModelSpaceId.Obj) Ent((Entity)eid.Obj);
                W(0, "ENDSEC");
                W(0, "EOF");
            }
        }
    }
}
