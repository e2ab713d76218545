// Stand-in of the AutoCAD .NET API: the drawing file form of this stand-in. Database.SaveAs writes, and
// ReadDwgFile reads, a plain XML text of the stand-in's own (every object with its handle and fields);
// it is not the DWG format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal static class DbFile
    {
        static readonly CultureInfo IC = CultureInfo.InvariantCulture;

        internal static void Write(Database db, string path)
        {
            XElement root = new XElement("drawing", new XAttribute("format", "stand-in drawing 1"), new XAttribute("nexthandle", db.nextHandle.ToString("X")));
            XElement vars = new XElement("vars");
            Put(vars, db.vars, typeof(Database.Vars));
            root.Add(vars);
            foreach (Slot s in db.slots.Values.OrderBy(x => x.Handle))
            {
                if (s.Obj == null) continue;
                XElement o = new XElement("o", new XAttribute("h", s.Handle.ToString("X")), new XAttribute("t", s.Obj.GetType().FullName));
                Put(o, s.Obj, s.Obj.GetType());
                root.Add(o);
            }
            string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            if (!System.IO.Directory.Exists(dir)) throw new Runtime.Exception(Runtime.ErrorStatus.FileNotFound);
            new XDocument(root).Save(path);
        }

        internal static void Read(Database db, string path)
        {
            XElement root;
            try { root = XDocument.Load(path).Root; }
            catch (System.Xml.XmlException) { throw new Runtime.Exception(Runtime.ErrorStatus.FilerError, "eBadDwgHeader"); }
            if (root?.Name != "drawing") throw new Runtime.Exception(Runtime.ErrorStatus.FilerError, "eBadDwgHeader");
            db.slots = new Dictionary<long, Slot>();
            db.nextHandle = 1;
            foreach (XElement o in root.Elements("o"))
            {
                Type t = typeof(Database).Assembly.GetType((string)o.Attribute("t"), true);
                DBObject obj = (DBObject)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
                Slot s = db.SlotFor(long.Parse((string)o.Attribute("h"), NumberStyles.HexNumber));
                s.Obj = obj; obj.slot = s;
                Get(o, obj, t, db);
            }
            db.vars = (Database.Vars)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Database.Vars));
            Get(root.Element("vars"), db.vars, typeof(Database.Vars), db);
            long next = long.Parse((string)root.Attribute("nexthandle"), NumberStyles.HexNumber);
            if (next > db.nextHandle) db.nextHandle = next;
            foreach (long h in db.slots.Where(kv => kv.Value.Obj == null).Select(kv => kv.Key).ToList()) db.slots.Remove(h);
        }

        static void Put(XElement e, object o, Type t)
        {
            foreach (FieldInfo f in Fields.Of(t))
            {
                XElement fe = new XElement("f", new XAttribute("n", f.Name));
                Value(fe, f.GetValue(o), f.FieldType);
                e.Add(fe);
            }
        }
        static void Get(XElement e, object o, Type t, Database db)
        {
            Dictionary<string, XElement> byName = e.Elements("f").ToDictionary(x => (string)x.Attribute("n"));
            foreach (FieldInfo f in Fields.Of(t))
                if (byName.TryGetValue(f.Name, out XElement fe)) f.SetValue(o, Parse(fe, f.FieldType, db));
        }

        static void Value(XElement e, object v, Type declared)
        {
            if (v == null) { e.Add(new XAttribute("null", "1")); return; }
            Type t = v.GetType();
            if (declared == typeof(object) || declared.IsInterface || declared.IsAbstract || (t != declared && !declared.IsValueType))
                e.Add(new XAttribute("ty", t.Assembly == typeof(Database).Assembly ? t.FullName : t.AssemblyQualifiedName));
            if (v is string s) e.Value = s;
            else if (v is ObjectId id) e.Value = id.Obj == null ? "" : id.Handle.Value.ToString("X");
            else if (t.IsEnum) e.Value = Convert.ToInt64(v).ToString(IC);
            else if (v is double d) e.Value = d.ToString("R", IC);
            else if (v is float fl) e.Value = fl.ToString("R", IC);
            else if (t.IsPrimitive || v is decimal) e.Value = Convert.ToString(v, IC);
            else if (v is byte[] b) e.Value = Convert.ToBase64String(b);
            else if (v is IDictionary dict)
                foreach (DictionaryEntry de in dict) { XElement i = new XElement("i", new XAttribute("k", Convert.ToString(de.Key, IC))); Value(i, de.Value, ElementType(t, 1)); e.Add(i); }
            else if (v is IList list)
                foreach (object x in list) { XElement i = new XElement("i"); Value(i, x, ElementType(t, 0)); e.Add(i); }
            else Put(e, v, t);
        }
        static Type ElementType(Type t, int arg)
        {
            if (t.IsArray) return t.GetElementType();
            for (Type x = t; x != null; x = x.BaseType) if (x.IsGenericType) return x.GetGenericArguments()[arg];
            return typeof(object);
        }

        static object Parse(XElement e, Type declared, Database db)
        {
            if ((string)e.Attribute("null") == "1") return null;
            Type t = declared;
            string ty = (string)e.Attribute("ty");
            if (ty != null) t = typeof(Database).Assembly.GetType(ty) ?? Type.GetType(ty, true);
            string s = e.Value;
            if (t == typeof(string)) return s;
            if (t == typeof(ObjectId)) return s.Length == 0 ? ObjectId.Null : new ObjectId(db.SlotFor(long.Parse(s, NumberStyles.HexNumber)));
            if (t.IsEnum) return Enum.ToObject(t, long.Parse(s, IC));
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, IC);
            if (t == typeof(byte[])) return Convert.FromBase64String(s);
            if (t.IsArray)
            {
                XElement[] items = e.Elements("i").ToArray();
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Parse(items[i], t.GetElementType(), db), i);
                return a;
            }
            if (typeof(IDictionary).IsAssignableFrom(t))
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(t);
                foreach (XElement i in e.Elements("i")) d[(string)i.Attribute("k")] = Parse(i, ElementType(t, 1), db);
                return d;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (XElement i in e.Elements("i")) l.Add(Parse(i, ElementType(t, 0), db));
                return l;
            }
            object o = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            Get(e, o, t, db);
            return o;
        }
    }
}
