// Plain stand-in of devDept Eyeshot (no registry serves it): the file translators PartPreview uses. ReadDXF reads an
// ASCII DXF (layers; blocks; LINE, ARC, CIRCLE, LWPOLYLINE, POLYLINE incl. polyface/polygon meshes, TEXT, MTEXT,
// ATTRIB, INSERT, 3DFACE, POINT) into entities; WriteAutodesk writes DXF (R12) from the document. DWG, WebGL and
// 3D PDF writers are not available here: their work fails with a message saying so.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using devDept.Eyeshot.Collections;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot.Translators
{
    public abstract class ReadFileAsync : WorkUnit
    {
        public string FileName { get; }
        protected ReadFileAsync(string fileName) { FileName = fileName; }
        public List<Entity> Entities { get; } = new List<Entity>();
        public List<Block> Blocks { get; } = new List<Block>();
        public List<Layer> Layers { get; } = new List<Layer>();

        /// <summary>Adds what was read to the viewport: layers not there yet, blocks (replacing same-named ones), entities.</summary>
        public void AddToScene(Workspace workspace)
        {
            foreach (var l in Layers) if (!workspace.Layers.Contains(l.Name)) workspace.Layers.Add(l);
            foreach (var b in Blocks) { if (workspace.Blocks.Contains(b.Name)) workspace.Blocks.Remove(b.Name); workspace.Blocks.Add(b); }
            workspace.Document.Entities.AddRange(Entities);
        }
    }

    public class ReadDXF : ReadFileAsync
    {
        public ReadDXF(string fileName) : base(fileName) { }
        public override void DoWork() => Dxf.Read(this, FileName);
    }

    public abstract class WriteFileAsync : WorkUnit
    {
        public string FileName { get; }
        protected WriteFileAsync(string fileName) { FileName = fileName; }
    }

    public class WriteParams
    {
        public Document Document { get; }
        public WriteParams(Document document) { Document = document; }
    }

    public class WriteAutodeskParams : WriteParams { public WriteAutodeskParams(Document document) : base(document) { } }

    public class WriteParamsWithMaterials : WriteParams
    {
        public MaterialKeyedCollection Materials { get; set; }
        public WriteParamsWithMaterials(Workspace workspace, bool a2, bool a3) : base(workspace.Document) { Materials = workspace.Materials; }
        protected WriteParamsWithMaterials(Document document) : base(document) { }
    }

    public class Write3DPdfParams : WriteParamsWithMaterials
    {
        public Write3DPdfParams(Document document, bool a2, bool a3) : base(document) { }
    }

    /// <summary>DXF from the document; DWG is not available in the stand-in.</summary>
    public class WriteAutodesk : WriteFileAsync
    {
        readonly WriteAutodeskParams p;
        public WriteAutodesk(WriteAutodeskParams writeParams, string fileName) : base(fileName) { p = writeParams; }
        public override void DoWork()
        {
            if (!string.Equals(Path.GetExtension(FileName), ".dxf", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only DXF output is available in the Eyeshot stand-in: " + Path.GetFileName(FileName));
            Dxf.Write(p.Document, FileName);
        }
    }

    public class WriteWebGL : WriteFileAsync
    {
        public WriteWebGL(WriteParamsWithMaterials writeParams, string fileName, Color background, string htmlTemplate) : base(fileName) { }
        public override void DoWork() => throw new NotSupportedException("WebGL output is not available in the Eyeshot stand-in.");
    }

    public class Write3DPDF : WriteFileAsync
    {
        public Write3DPDF(Write3DPdfParams writeParams, string fileName) : base(fileName) { }
        public override void DoWork() => throw new NotSupportedException("3D PDF output is not available in the Eyeshot stand-in.");
    }

    internal static class Dxf
    {
        static readonly CultureInfo IC = CultureInfo.InvariantCulture;
        class G : List<KeyValuePair<int, string>>
        {
            public string Type => this[0].Value;
            public string S(int c, string d = "") { foreach (var x in this) if (x.Key == c) return x.Value; return d; }
            public double D(int c, double d = 0) { foreach (var x in this) if (x.Key == c) return double.Parse(x.Value, IC); return d; }
            public int I(int c, int d = 0) => (int)D(c, d);
            public bool Has(int c) => this.Any(x => x.Key == c);
            public Point3D P(int c) => new Point3D(D(c), D(c + 10), D(c + 20));
        }

        // ---------------- reading ----------------
        internal static void Read(ReadFileAsync r, string path)
        {
            var lines = File.ReadAllLines(path);
            var groups = new List<G>(); string section = null; var secs = new Dictionary<string, List<G>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, IC, out int code)) throw new InvalidDataException($"Not a DXF file (line {i + 1}): {path}");
                string val = lines[i + 1].Trim();
                if (code == 0)
                {
                    if (val == "SECTION") { section = null; continue; }
                    if (val == "ENDSEC") { section = null; continue; }
                    if (section != null) secs[section].Add(new G { new KeyValuePair<int, string>(0, val) });
                    continue;
                }
                if (code == 2 && section == null) { section = val; secs[section] = new List<G>(); continue; }
                if (section != null && secs[section].Count > 0) secs[section][secs[section].Count - 1].Add(new KeyValuePair<int, string>(code, val));
            }
            if (secs.TryGetValue("TABLES", out var tables))
                foreach (var g in tables.Where(g => g.Type == "LAYER"))
                {
                    int c = g.I(62, 7);
                    if (g.S(2) != "" && !r.Layers.Any(l => l.Name.Equals(g.S(2), StringComparison.OrdinalIgnoreCase)))
                        r.Layers.Add(new Layer(g.S(2), Aci(Math.Abs(c))) { Visible = c >= 0 });
                }
            if (secs.TryGetValue("BLOCKS", out var blocks))
            {
                Block cur = null; var body = new List<G>(); Point3D basePt = null;
                foreach (var g in blocks)
                {
                    if (g.Type == "BLOCK") { cur = new Block(g.S(2)); basePt = g.P(10); body.Clear(); }
                    else if (g.Type == "ENDBLK" && cur != null)
                    {
                        cur.Entities.AddRange(Entities(body, r));
                        foreach (var e in cur.Entities) e.TransformBy(Transformation.Translation(-basePt.X, -basePt.Y, -basePt.Z));
                        if (!cur.Name.StartsWith("*")) r.Blocks.Add(cur);
                        cur = null;
                    }
                    else if (cur != null) body.Add(g);
                }
            }
            if (secs.TryGetValue("ENTITIES", out var ents)) r.Entities.AddRange(Entities(ents, r));
        }

        static List<Entity> Entities(List<G> gs, ReadFileAsync r)
        {
            var list = new List<Entity>();
            for (int i = 0; i < gs.Count; i++)
            {
                var g = gs[i]; Entity e = null;
                switch (g.Type)
                {
                    case "LINE": e = new Line(g.P(10), g.P(11)); break;
                    case "CIRCLE": e = new Circle(g.P(10), g.D(40)); break;
                    case "ARC": e = new Arc(g.P(10), g.D(40), g.D(50) * Math.PI / 180, g.D(51) * Math.PI / 180); break;
                    case "POINT": e = new Entities.Point(g.P(10)); break;
                    case "3DFACE":
                        var p = new[] { g.P(10), g.P(11), g.P(12), g.P(13) };
                        e = Same(p[2], p[3]) ? (Entity)new Triangle(p[0], p[1], p[2]) : new Quad(p[0], p[1], p[2], p[3]);
                        break;
                    case "TEXT": case "MTEXT": case "ATTRIB":
                        e = new Text(g.P(10), g.S(1).Replace("\\P", " "), g.D(40, 1)) { Rotation = g.D(50) * Math.PI / 180 };
                        break;
                    case "INSERT":
                        e = new BlockReference(g.P(10), g.S(2), g.D(41, 1), g.D(42, 1), g.D(43, 1), g.D(50) * Math.PI / 180);
                        break;
                    case "LWPOLYLINE":
                        {
                            var xs = g.Where(x => x.Key == 10).Select(x => double.Parse(x.Value, IC)).ToList();
                            var ys = g.Where(x => x.Key == 20).Select(x => double.Parse(x.Value, IC)).ToList();
                            double z = g.D(38);
                            e = new LinearPath(xs.Select((x, k) => new Point3D(x, ys[k], z)).ToArray(), (g.I(70) & 1) != 0);
                            break;
                        }
                    case "POLYLINE":
                        {
                            var verts = new List<G>();
                            while (i + 1 < gs.Count && gs[i + 1].Type == "VERTEX") verts.Add(gs[++i]);
                            if (i + 1 < gs.Count && gs[i + 1].Type == "SEQEND") i++;
                            e = Polyline(g, verts);
                            break;
                        }
                }
                if (e == null) continue;
                e.LayerName = g.S(8, "0");
                if (!r.Layers.Any(l => l.Name.Equals(e.LayerName, StringComparison.OrdinalIgnoreCase))) r.Layers.Add(new Layer(e.LayerName, Color.Black));
                if (g.Has(420)) { int rgb = g.I(420); e.Color = Color.FromArgb((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255); e.ColorMethod = colorMethodType.byEntity; }
                else if (g.Has(62) && g.I(62) > 0 && g.I(62) < 256) { e.Color = Aci(g.I(62)); e.ColorMethod = colorMethodType.byEntity; }
                list.Add(e);
            }
            return list;
        }

        static Entity Polyline(G g, List<G> verts)
        {
            int flags = g.I(70);
            if ((flags & 64) != 0)
            {
                // polyface mesh: vertices (flag 64/192) then faces (flag 128, 1-based indices in 71..74)
                var pts = verts.Where(v => (v.I(70) & 64) != 0).Select(v => v.P(10)).ToArray();
                var tris = new List<IndexTriangle>();
                foreach (var f in verts.Where(v => (v.I(70) & 192) == 128))
                {
                    var idx = new[] { 71, 72, 73, 74 }.Select(c => Math.Abs(f.I(c))).Where(k => k > 0).Select(k => k - 1).ToArray();
                    for (int k = 1; k + 1 < idx.Length; k++) tris.Add(new RichSmoothTriangle(idx[0], idx[k], idx[k + 1]));
                }
                return new Mesh(Mesh.natureType.Plain) { Vertices = pts, Triangles = tris.ToArray() };
            }
            if ((flags & 16) != 0)
            {
                // polygon mesh of M x N vertices
                int m = g.I(71), n = g.I(72);
                var pts = verts.Select(v => v.P(10)).ToArray();
                var tris = new List<IndexTriangle>();
                for (int a = 0; a + 1 < m; a++)
                    for (int b = 0; b + 1 < n; b++)
                    {
                        int q = a * n + b;
                        tris.Add(new RichSmoothTriangle(q, q + n, q + 1)); tris.Add(new RichSmoothTriangle(q + 1, q + n, q + n + 1));
                    }
                return new Mesh(Mesh.natureType.Plain) { Vertices = pts, Triangles = tris.ToArray() };
            }
            double z = g.D(30);
            return new LinearPath(verts.Select(v => (flags & 8) != 0 ? v.P(10) : new Point3D(v.D(10), v.D(20), z)).ToArray(), (flags & 1) != 0);
        }

        static bool Same(Point3D a, Point3D b) => Math.Abs(a.X - b.X) < 1e-12 && Math.Abs(a.Y - b.Y) < 1e-12 && Math.Abs(a.Z - b.Z) < 1e-12;

        /// <summary>AutoCAD colour index to RGB (1-9 named, 10-249 by hue/shade, 250-255 greys; 7 drawn black on white).</summary>
        internal static Color Aci(int i)
        {
            switch (i)
            {
                case 1: return Color.FromArgb(255, 0, 0);
                case 2: return Color.FromArgb(255, 255, 0);
                case 3: return Color.FromArgb(0, 255, 0);
                case 4: return Color.FromArgb(0, 255, 255);
                case 5: return Color.FromArgb(0, 0, 255);
                case 6: return Color.FromArgb(255, 0, 255);
                case 8: return Color.FromArgb(128, 128, 128);
                case 9: return Color.FromArgb(192, 192, 192);
            }
            if (i >= 250 && i <= 255) { int v = 51 + (i - 250) * 204 / 5; return Color.FromArgb(v, v, v); }
            if (i < 10 || i > 249) return Color.FromArgb(0, 0, 0);
            double hue = (i / 10 - 1) * 15, val = new[] { 1.0, 1.0, 0.8, 0.8, 0.6, 0.6, 0.5, 0.5, 0.3, 0.3 }[i % 10], sat = i % 2 == 0 ? 1.0 : 0.5;
            double c = val * sat, x = c * (1 - Math.Abs(hue / 60 % 2 - 1)), m0 = val - c;
            double[] rgb = hue < 60 ? new[] { c, x, 0 } : hue < 120 ? new[] { x, c, 0 } : hue < 180 ? new[] { 0, c, x } : hue < 240 ? new[] { 0, x, c } : hue < 300 ? new[] { x, 0, c } : new[] { c, 0, x };
            return Color.FromArgb((int)((rgb[0] + m0) * 255), (int)((rgb[1] + m0) * 255), (int)((rgb[2] + m0) * 255));
        }

        static int NearestAci(Color c) => Enumerable.Range(1, 255).OrderBy(i => { var a = Aci(i); return Math.Pow(a.R - c.R, 2) + Math.Pow(a.G - c.G, 2) + Math.Pow(a.B - c.B, 2); }).First();

        // ---------------- writing (R12 ASCII) ----------------
        internal static void Write(Document doc, string path)
        {
            var w = new StringWriter(IC) { NewLine = "\r\n" };
            void P(int code, object v) { w.WriteLine(code.ToString().PadLeft(3)); w.WriteLine(v is double d ? d.ToString("0.0###############", IC) : Convert.ToString(v, IC)); }
            void Pt(int code, Point3D p) { P(code, p.X); P(code + 10, p.Y); P(code + 20, p.Z); }
            void Ents(IEnumerable<Entity> ents)
            {
                foreach (var e in ents)
                {
                    void Head(string type) { P(0, type); P(8, e.LayerName); if (e.ColorMethod == colorMethodType.byEntity) { P(62, NearestAci(e.Color)); P(420, e.Color.ToArgb() & 0xFFFFFF); } }
                    switch (e)
                    {
                        case Line l: Head("LINE"); Pt(10, l.StartPoint); Pt(11, l.EndPoint); break;
                        case Circle c: Head("CIRCLE"); Pt(10, c.Center); P(40, c.Radius); break;
                        case Arc a: Head("ARC"); Pt(10, a.Center); P(40, a.Radius); P(50, a.StartAngle * 180 / Math.PI); P(51, a.EndAngle * 180 / Math.PI); break;
                        case Entities.Point pt: Head("POINT"); Pt(10, pt.Position); break;
                        case Text t: Head("TEXT"); Pt(10, t.InsertionPoint); P(40, t.Height); P(1, t.TextString); P(50, t.Rotation * 180 / Math.PI); break;
                        case Face f: Head("3DFACE"); for (int k = 0; k < 4; k++) Pt(10 + k, f.Vertices[Math.Min(k, f.Vertices.Length - 1)]); break;
                        case BlockReference br:
                            {
                                var m = br.Transformation.M;
                                Head("INSERT"); P(2, br.BlockName); Pt(10, br.InsertionPoint);
                                P(41, Math.Sqrt(m[0, 0] * m[0, 0] + m[1, 0] * m[1, 0] + m[2, 0] * m[2, 0]));
                                P(42, Math.Sqrt(m[0, 1] * m[0, 1] + m[1, 1] * m[1, 1] + m[2, 1] * m[2, 1]));
                                P(43, Math.Sqrt(m[0, 2] * m[0, 2] + m[1, 2] * m[1, 2] + m[2, 2] * m[2, 2]));
                                P(50, Math.Atan2(m[1, 0], m[0, 0]) * 180 / Math.PI);
                                break;
                            }
                        case LinearPath lp:
                            Head("POLYLINE"); P(66, 1); Pt(10, new Point3D(0, 0, 0)); P(70, 8 | (lp.IsClosed ? 1 : 0));
                            foreach (var v in lp.Vertices) { P(0, "VERTEX"); P(8, e.LayerName); Pt(10, v); P(70, 32); }
                            P(0, "SEQEND"); P(8, e.LayerName);
                            break;
                        case Mesh ms:
                            Head("POLYLINE"); P(66, 1); Pt(10, new Point3D(0, 0, 0)); P(70, 64); P(71, ms.Vertices.Length); P(72, ms.Triangles.Length);
                            foreach (var v in ms.Vertices) { P(0, "VERTEX"); P(8, e.LayerName); Pt(10, v); P(70, 192); }
                            foreach (var t in ms.Triangles) { P(0, "VERTEX"); P(8, e.LayerName); Pt(10, new Point3D(0, 0, 0)); P(70, 128); P(71, t.V1 + 1); P(72, t.V2 + 1); P(73, t.V3 + 1); }
                            P(0, "SEQEND"); P(8, e.LayerName);
                            break;
                    }
                }
            }
            P(0, "SECTION"); P(2, "HEADER"); P(9, "$ACADVER"); P(1, "AC1009"); P(0, "ENDSEC");
            P(0, "SECTION"); P(2, "TABLES"); P(0, "TABLE"); P(2, "LAYER"); P(70, doc.Layers.Count);
            foreach (var l in doc.Layers) { P(0, "LAYER"); P(2, l.Name); P(70, 0); P(62, NearestAci(l.Color) * (l.Visible ? 1 : -1)); P(6, "CONTINUOUS"); }
            P(0, "ENDTAB"); P(0, "ENDSEC");
            P(0, "SECTION"); P(2, "BLOCKS");
            foreach (var b in doc.Blocks) { P(0, "BLOCK"); P(8, "0"); P(2, b.Name); P(70, 0); Pt(10, new Point3D(0, 0, 0)); P(3, b.Name); Ents(b.Entities); P(0, "ENDBLK"); P(8, "0"); }
            P(0, "ENDSEC");
            P(0, "SECTION"); P(2, "ENTITIES"); Ents(doc.Entities); P(0, "ENDSEC");
            P(0, "EOF");
            File.WriteAllText(path, w.ToString());
        }
    }
}
