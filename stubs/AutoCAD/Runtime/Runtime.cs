// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.Runtime), written from the parts' calls:
// command/plug-in attributes, the exception type, RX classes, overrules, the progress meter and the distance converter.
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Runtime
{
    public delegate void CommandCallback();
    [Flags]
    public enum CommandFlags { Modal = 0, Transparent = 1, UsePickSet = 2, Redraw = 4, NoPerspective = 8, NoMultiple = 16, NoTileMode = 32, NoPaperSpace = 64, NoOem = 256, Undefined = 512, InProgress = 1024, Defun = 2048, NoNewStack = 65536, NoInternalLock = 131072, DocReadLock = 524288, DocExclusiveLock = 1048576, Session = 2097152, Interruptible = 4194304, NoHistory = 8388608, NoUndoMarker = 16777216, NoBlockEditor = 33554432 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public string GroupName { get; }
        public string GlobalName { get; }
        public string LocalizedNameId { get; }
        public CommandFlags Flags { get; }
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public CommandMethodAttribute(string globalName, CommandFlags flags) { GlobalName = globalName; Flags = flags; }
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags) { GroupName = groupName; GlobalName = globalName; Flags = flags; }
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags) { GroupName = groupName; GlobalName = globalName; LocalizedNameId = localizedNameId; Flags = flags; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class LispFunctionAttribute : Attribute
    {
        public string GlobalName { get; }
        public LispFunctionAttribute(string globalName) { GlobalName = globalName; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class CommandClassAttribute : Attribute
    {
        public Type Type { get; }
        public CommandClassAttribute(Type type) { Type = type; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ExtensionApplicationAttribute : Attribute
    {
        public Type Type { get; }
        public ExtensionApplicationAttribute(Type type) { Type = type; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public enum ErrorStatus
    {
        OK = 0, NotImplementedYet = 1, InvalidInput = 3, InvalidKey = 6, KeyNotFound = 8, NullObjectId = 11, NotApplicable = 12,
        WasErased = 20, NotOpenForWrite = 22, InvalidDxfCode = 44, DuplicateKey = 66, DuplicateRecordName = 67, ValueOutOfRange = 70,
        FileNotFound = 88, BadDxfSequence = 94, InvalidSymbolTableName = 130, WrongDatabase = 107, InvalidDwgVersion = 96, NotInDatabase = 80,
        FilerError = 90, BadSymbolTableName = 141,
    }

    public class Exception : System.Exception
    {
        public ErrorStatus ErrorStatus { get; }
        public Exception() : this(ErrorStatus.OK) { }
        public Exception(ErrorStatus status) : base("e" + status) { ErrorStatus = status; }
        public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
        public override string ToString() => "Autodesk.AutoCAD.Runtime.Exception: " + Message + Environment.NewLine + StackTrace;
    }

    public class RXObject : IDisposable
    {
        public bool IsDisposed { get; private set; }
        public static RXClass GetClass(Type type) => RXClass.For(type);
        public virtual object Clone() => MemberwiseClone();
        public virtual void CopyFrom(RXObject source) { }
        protected virtual void DeleteUnmanagedObject() { }
        protected virtual void Dispose(bool disposing) { }
        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            Dispose(true);
            DeleteUnmanagedObject();
        }
        public IntPtr UnmanagedObject => IntPtr.Zero;
    }

    public sealed class RXClass
    {
        static readonly Dictionary<Type, RXClass> cache = new Dictionary<Type, RXClass>();
        static readonly Dictionary<string, string[]> names = new Dictionary<string, string[]>
        {
            ["RXObject"] = new[] { "AcRxObject", "" }, ["Drawable"] = new[] { "AcGiDrawable", "" }, ["DBObject"] = new[] { "AcDbObject", "" },
            ["Entity"] = new[] { "AcDbEntity", "" }, ["Curve"] = new[] { "AcDbCurve", "" },
            ["Line"] = new[] { "AcDbLine", "LINE" }, ["Arc"] = new[] { "AcDbArc", "ARC" }, ["Circle"] = new[] { "AcDbCircle", "CIRCLE" },
            ["Polyline"] = new[] { "AcDbPolyline", "LWPOLYLINE" }, ["Polyline2d"] = new[] { "AcDb2dPolyline", "POLYLINE" },
            ["Polyline3d"] = new[] { "AcDb3dPolyline", "POLYLINE" }, ["BlockReference"] = new[] { "AcDbBlockReference", "INSERT" },
            ["DBText"] = new[] { "AcDbText", "TEXT" }, ["MText"] = new[] { "AcDbMText", "MTEXT" },
            ["AttributeDefinition"] = new[] { "AcDbAttributeDefinition", "ATTDEF" }, ["AttributeReference"] = new[] { "AcDbAttribute", "ATTRIB" },
            ["DBPoint"] = new[] { "AcDbPoint", "POINT" }, ["Hatch"] = new[] { "AcDbHatch", "HATCH" }, ["Solid3d"] = new[] { "AcDb3dSolid", "3DSOLID" },
            ["Region"] = new[] { "AcDbRegion", "REGION" }, ["Face"] = new[] { "AcDbFace", "3DFACE" }, ["PolyFaceMesh"] = new[] { "AcDbPolyFaceMesh", "POLYLINE" },
            ["Viewport"] = new[] { "AcDbViewport", "VIEWPORT" }, ["BlockTableRecord"] = new[] { "AcDbBlockTableRecord", "BLOCK_RECORD" },
            ["LayerTableRecord"] = new[] { "AcDbLayerTableRecord", "LAYER" }, ["LinetypeTableRecord"] = new[] { "AcDbLinetypeTableRecord", "LTYPE" },
            ["TextStyleTableRecord"] = new[] { "AcDbTextStyleTableRecord", "STYLE" }, ["RegAppTableRecord"] = new[] { "AcDbRegAppTableRecord", "APPID" },
            ["ViewTableRecord"] = new[] { "AcDbViewTableRecord", "VIEW" }, ["ViewportTableRecord"] = new[] { "AcDbViewportTableRecord", "VPORT" },
            ["DBDictionary"] = new[] { "AcDbDictionary", "DICTIONARY" }, ["Xrecord"] = new[] { "AcDbXrecord", "XRECORD" },
            ["Layout"] = new[] { "AcDbLayout", "LAYOUT" }, ["Material"] = new[] { "AcDbMaterial", "MATERIAL" }, ["DBVisualStyle"] = new[] { "AcDbVisualStyle", "VISUALSTYLE" },
            ["BlockTable"] = new[] { "AcDbBlockTable", "TABLE" }, ["LayerTable"] = new[] { "AcDbLayerTable", "TABLE" },
        };
        readonly Type type;
        RXClass(Type t)
        {
            type = t;
            if (names.TryGetValue(t.Name, out string[] n)) { Name = n[0]; DxfName = n[1]; }
            else { Name = "AcDb" + t.Name; DxfName = t.Name.ToUpperInvariant(); }
        }
        internal static RXClass For(Type t)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(t, out RXClass c)) cache[t] = c = new RXClass(t);
                return c;
            }
        }
        public string Name { get; }
        public string DxfName { get; }
        public string AppName => "ObjectDBX Classes";
        public RXClass MyParent => type.BaseType == null ? null : For(type.BaseType);
        public bool IsDerivedFrom(RXClass other) => other.type.IsAssignableFrom(type);
        internal Type Type => type;
        public override string ToString() => Name;
    }

    public abstract class Overrule : RXObject
    {
        internal static readonly List<KeyValuePair<RXClass, Overrule>> registered = new List<KeyValuePair<RXClass, Overrule>>();
        public static bool Overruling { get; set; }
        public static void AddOverrule(RXClass targetClass, Overrule overrule, bool addAtHead)
        {
            var pair = new KeyValuePair<RXClass, Overrule>(targetClass, overrule);
            if (addAtHead) registered.Insert(0, pair); else registered.Add(pair);
        }
        public static void RemoveOverrule(RXClass targetClass, Overrule overrule) =>
            registered.RemoveAll(p => p.Key == targetClass && p.Value == overrule);
        internal static IEnumerable<T> For<T>(object o) where T : Overrule
        {
            if (!Overruling) yield break;
            foreach (var p in registered.ToArray())
                if (p.Value is T t && p.Key.Type.IsInstanceOfType(o)) yield return t;
        }
    }

    public class ProgressMeter : IDisposable
    {
        int limit, pos;
        string text;
        public void SetLimit(int max) { limit = max; }
        public void Start() { Start(""); }
        public void Start(string displayString) { text = displayString; pos = 0; }
        public void MeterProgress() { pos++; }
        public void Stop() { }
        public void Dispose() { }
    }

    public enum DistanceUnitFormat { Current = -1, Scientific = 1, Decimal = 2, Engineering = 3, Architectural = 4, Fractional = 5 }

    public static class Converter
    {
        // Reads decimal, scientific, feet-inch and fractional forms: 12.5, 1.2E+01, 5'-6 1/2", 3 1/2.
        public static double StringToDistance(string value) => StringToDistance(value, DistanceUnitFormat.Current);
        public static double StringToDistance(string value, DistanceUnitFormat format)
        {
            string s = (value ?? "").Trim();
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (double.TryParse(s, NumberStyles.Float, ci, out double d)) return d;
            var m = System.Text.RegularExpressions.Regex.Match(s,
                @"^(?<neg>-)?\s*(?:(?<ft>\d+(?:\.\d+)?)\s*'\s*-?\s*)?(?:(?<in>\d+(?:\.\d+)?)(?:\s+|-)?)?(?:(?<num>\d+)\s*/\s*(?<den>\d+))?\s*(?:""|in)?$");
            if (!m.Success || s.Length == 0) throw new Exception(ErrorStatus.InvalidInput);
            double r = 0;
            if (m.Groups["ft"].Success) r += double.Parse(m.Groups["ft"].Value, ci) * 12;
            if (m.Groups["in"].Success) r += double.Parse(m.Groups["in"].Value, ci);
            if (m.Groups["num"].Success) r += double.Parse(m.Groups["num"].Value, ci) / double.Parse(m.Groups["den"].Value, ci);
            if (!m.Groups["ft"].Success && !m.Groups["in"].Success && !m.Groups["num"].Success) throw new Exception(ErrorStatus.InvalidInput);
            return m.Groups["neg"].Success ? -r : r;
        }
        public static string DistanceToString(double value) => DistanceToString(value, DistanceUnitFormat.Current, -1);
        public static string DistanceToString(double value, DistanceUnitFormat format, int precision)
        {
            if (format == DistanceUnitFormat.Current) format = DistanceUnitFormat.Decimal;
            if (precision < 0) precision = 4;
            CultureInfo ci = CultureInfo.InvariantCulture;
            switch (format)
            {
                case DistanceUnitFormat.Scientific: return value.ToString("0." + new string('0', precision) + "E+00", ci);
                case DistanceUnitFormat.Engineering:
                    {
                        double a = Math.Abs(value); int ft = (int)Math.Floor(a / 12); double inch = a - ft * 12;
                        return (value < 0 ? "-" : "") + (ft > 0 ? ft + "'-" : "") + inch.ToString("0." + new string('0', precision), ci) + "\"";
                    }
                case DistanceUnitFormat.Architectural:
                case DistanceUnitFormat.Fractional:
                    {
                        int den = 1 << Math.Min(precision, 8);
                        double a = Math.Abs(value);
                        long total = (long)Math.Round(a * den);
                        long whole = total / den, num = total % den;
                        int d = den;
                        while (num > 0 && num % 2 == 0) { num /= 2; d /= 2; }
                        string frac = num > 0 ? num + "/" + d : "";
                        string sign = value < 0 ? "-" : "";
                        if (format == DistanceUnitFormat.Fractional)
                            return sign + (whole > 0 || frac == "" ? whole.ToString(ci) : "") + (whole > 0 && frac != "" ? " " : "") + frac;
                        long ft = whole / 12, inch = whole % 12;
                        string inches = inch.ToString(ci) + (frac != "" ? " " + frac : "") + "\"";
                        return sign + (ft > 0 ? ft + "'-" + inches : inches);
                    }
                default: return value.ToString("0." + new string('0', precision), ci);
            }
        }
    }
}
