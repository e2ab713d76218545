// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.ApplicationServices and .Core), written from the parts' calls:
// the application object, the documents, the system variables and the dialogs, as the stand-in host acad.exe runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Window MainWindow { get; } = new Window(null);
        public static Version Version { get; } = new Version(24, 1);
        public static event SystemVariableChangedEventHandler SystemVariableChanged;

        public static object GetSystemVariable(string name) => SystemVariables.Get(name);
        public static void SetSystemVariable(string name, object value)
        {
            bool changed = SystemVariables.Set(name, value);
            OnSystemVariableChanged(name.ToUpperInvariant(), changed);
        }
        internal static void OnSystemVariableChanged(string name, bool changed = true) => SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name, changed));
        public static void ShowAlertDialog(string message) => Console.WriteLine("[alert] " + message);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static Window MainWindow => Core.Application.MainWindow;
        public static Version Version => Core.Application.Version;
        public static event SystemVariableChangedEventHandler SystemVariableChanged
        {
            add { Core.Application.SystemVariableChanged += value; }
            remove { Core.Application.SystemVariableChanged -= value; }
        }
        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);
        public static void SetSystemVariable(string name, object value) => Core.Application.SetSystemVariable(name, value);
        public static void ShowAlertDialog(string message) => Core.Application.ShowAlertDialog(message);

        // Modal forms take the script's next lines (set/click/close) while they are open: see ScriptHost.
        public static DialogResult ShowModalDialog(Form formToShow) => ScriptHost.ShowModal(formToShow);
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow) => ScriptHost.ShowModal(formToShow);
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow, bool persistSizeAndPosition) => ScriptHost.ShowModal(formToShow);
        public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition) => ScriptHost.ShowModal(formToShow);
        public static void ShowModelessDialog(Form formToShow) => formToShow.Show();
        public static void ShowModelessDialog(IWin32Window owner, Form formToShow) => formToShow.Show();
        public static void ShowModelessDialog(IWin32Window owner, Form formToShow, bool persistSizeAndPosition) => formToShow.Show();
        public static void ShowModelessDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition) => formToShow.Show();

        // A drop on the drawing area: the script has no mouse, so the drop target is told at once at the origin.
        public static void DoDragDrop(object source, object data, DragDropEffects allowedEffects, DropTarget target)
        {
            var dataObject = data as IDataObject ?? new DataObject(data);
            target?.OnDrop(new DragEventArgs(dataObject, 0, 0, 0, allowedEffects, allowedEffects & DragDropEffects.Copy));
        }
    }

    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);
    public class SystemVariableChangedEventArgs : EventArgs
    {
        public SystemVariableChangedEventArgs(string name, bool changed) { Name = name; Changed = changed; }
        public string Name { get; }
        public bool Changed { get; }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);
    public class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string globalCommandName) { GlobalCommandName = globalCommandName; }
        public string GlobalCommandName { get; }
    }

    public sealed class DocumentCollection : IEnumerable
    {
        readonly List<Document> documents = new List<Document>();
        Document active;
        public Document MdiActiveDocument
        {
            get => active;
            set
            {
                if (value == null || value == active) return;
                active = value;
                HostApplicationServices.WorkingDatabase = value.Database;
                DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(value));
                DocumentBecameCurrent?.Invoke(this, new DocumentCollectionEventArgs(value));
            }
        }
        public int Count => documents.Count;
        public bool IsApplicationContext => false;
        public event DocumentCollectionEventHandler DocumentCreated;
        public event DocumentCollectionEventHandler DocumentActivated;
        public event DocumentCollectionEventHandler DocumentBecameCurrent;
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;
        public IEnumerator GetEnumerator() => documents.GetEnumerator();

        // Opens a drawing file (the stand-in's text form) or, with no name, a new drawing, and makes it current.
        public Document Open(string fileName)
        {
            Database db;
            if (string.IsNullOrEmpty(fileName)) db = new Database(true, true);
            else
            {
                db = new Database(false, true);
                db.ReadDwgFile(fileName, FileOpenMode.OpenForReadAndAllShare, true, "");
            }
            return Add(db, fileName);
        }
        public Document Add(Database db, string fileName)
        {
            var doc = new Document(db, string.IsNullOrEmpty(fileName) ? "Drawing" + (documents.Count + 1) + ".dwg" : System.IO.Path.GetFullPath(fileName));
            documents.Add(doc);
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(doc));
            MdiActiveDocument = doc;
            return doc;
        }
        internal void CloseAll()
        {
            foreach (Document d in documents.ToArray()) DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(d));
            documents.Clear();
            active = null;
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public sealed class TransactionManager : DatabaseServices.TransactionManager
    {
        internal TransactionManager(Database db) : base(db) { }
    }

    public sealed class Document
    {
        internal Document(Database db, string name)
        {
            Database = db;
            Name = name;
            Editor = new Editor(this);
            TransactionManager = new TransactionManager(db);
            IsNamedDrawing = System.IO.Path.IsPathRooted(name);
        }
        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; internal set; }
        public bool IsNamedDrawing { get; internal set; }
        public TransactionManager TransactionManager { get; }
        public Hashtable UserData { get; } = new Hashtable();
        public Window Window { get; } = new Window(null);
        public string CommandInProgress { get; internal set; } = "";
        public GraphicsSystem.Manager GraphicsManager => new GraphicsSystem.Manager();
        public DocumentLock LockDocument() => new DocumentLock();
        public DocumentLock LockDocument(DocumentLockMode mode, string globalCommandName, string localCommandName, bool promptIfFails) => new DocumentLock();
        public event CommandEventHandler CommandWillStart;
        public event CommandEventHandler CommandEnded;
        public event CommandEventHandler CommandCancelled;
        public event CommandEventHandler CommandFailed;
        public event EventHandler ViewChanged;

        // Queued like typed input: runs when the running command has ended (see ScriptHost).
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) => ScriptHost.Queue(command);

        internal void OnCommandWillStart(string name) => CommandWillStart?.Invoke(this, new CommandEventArgs(name));
        internal void OnCommandEnded(string name) => CommandEnded?.Invoke(this, new CommandEventArgs(name));
        internal void OnCommandCancelled(string name) => CommandCancelled?.Invoke(this, new CommandEventArgs(name));
        internal void OnCommandFailed(string name) => CommandFailed?.Invoke(this, new CommandEventArgs(name));
        internal void OnViewChanged()
        {
            ViewChanged?.Invoke(this, EventArgs.Empty);
            // VIEWDIR follows the view: a new view direction is told as a change of that system variable.
            if (Editor.ViewDirection.Equals(viewDirection)) return;
            viewDirection = Editor.ViewDirection;
            Core.Application.OnSystemVariableChanged("VIEWDIR");
        }
        Geometry.Vector3d viewDirection = Geometry.Vector3d.ZAxis;
    }

    public enum DocumentLockMode { NotLocked = 0, Read = 1, ProtectedAutoWrite = 2, AutoWrite = 4, Write = 8, ExclusiveWrite = 16 }

    // The system variables: a table of their own values, and the ones that come from the current drawing and view.
    internal static class SystemVariables
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["ORTHOMODE"] = (short)0, ["POLARMODE"] = (short)0, ["AUTOSNAP"] = (short)63, ["OSMODE"] = (short)4133, ["ATTMODE"] = (short)1,
            ["PICKBOX"] = (short)3, ["AUPREC"] = (short)0, ["LUPREC"] = (short)4, ["FILEDIA"] = (short)1, ["CMDECHO"] = (short)1,
            ["RIBBONSTATE"] = (short)1, ["VIEWMODE"] = (short)0, ["TILEMODE"] = (short)1, ["ATTREQ"] = (short)1, ["ATTDIA"] = (short)0,
            ["PROGRAM"] = "acad", ["MENUNAME"] = "acad", ["CPROFILE"] = "<<Unnamed Profile>>", ["LASTPOINT"] = new Point3d(0, 0, 0),
            ["SCREENSIZE"] = new Point2d(1600, 1000), ["INSUNITS"] = (short)1, ["PDMODE"] = (short)0,
        };
        static Document Doc => Core.Application.DocumentManager.MdiActiveDocument;

        internal static object Get(string name)
        {
            Document doc = Doc;
            switch (name.ToUpperInvariant())
            {
                case "CLAYER":
                    using (var tr = doc.Database.TransactionManager.StartTransaction())
                        return ((SymbolTableRecord)tr.GetObject(doc.Database.Clayer, OpenMode.ForRead)).Name;
                case "DWGNAME": return System.IO.Path.GetFileName(doc.Name);
                case "DWGPREFIX": return doc.IsNamedDrawing ? System.IO.Path.GetDirectoryName(doc.Name) + System.IO.Path.DirectorySeparatorChar : Environment.CurrentDirectory + System.IO.Path.DirectorySeparatorChar;
                case "DWGTITLED": return (short)(doc.IsNamedDrawing ? 1 : 0);
                case "SAVENAME": return doc.IsNamedDrawing ? doc.Name : "";
                case "DBMOD": return (short)(doc.Editor.Modified ? 1 : 0);
                case "CTAB": return doc.Editor.InPaperSpace ? "Layout1" : "Model";
                case "CVPORT": return doc.Editor.Cvport;
                case "CMDACTIVE": return (short)(doc.CommandInProgress.Length > 0 ? 1 : 0);
                case "VIEWCTR": return new Point3d(doc.Editor.ViewCenter.X, doc.Editor.ViewCenter.Y, 0);
                case "VIEWSIZE": return doc.Editor.ViewHeight;
                case "VIEWDIR": return new Point3d(doc.Editor.ViewDirection.X, doc.Editor.ViewDirection.Y, doc.Editor.ViewDirection.Z);
                case "VSMIN":
                case "VSMAX":
                    {
                        double h = doc.Editor.ViewHeight, w = h * doc.Editor.ViewAspect, s = name.ToUpperInvariant() == "VSMIN" ? -1 : 1;
                        return new Point3d(doc.Editor.ViewCenter.X + s * 1.5 * w, doc.Editor.ViewCenter.Y + s * 1.5 * h, 0);
                    }
            }
            if (values.TryGetValue(name, out object v)) return v;
            throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
        }

        // Sets the value in the type the variable holds; answers whether the value changed.
        internal static bool Set(string name, object value)
        {
            Document doc = Doc;
            object old = Get(name);
            switch (name.ToUpperInvariant())
            {
                case "CLAYER":
                    using (var tr = doc.Database.TransactionManager.StartTransaction())
                    {
                        var lt = (LayerTable)tr.GetObject(doc.Database.LayerTableId, OpenMode.ForRead);
                        if (!lt.Has((string)value)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
                        doc.Database.Clayer = lt[(string)value];
                        tr.Commit();
                    }
                    break;
                case "VIEWSIZE": doc.Editor.ViewHeight = Convert.ToDouble(value); break;
                case "VIEWCTR": var c = (Point3d)value; doc.Editor.ViewCenter = new Point2d(c.X, c.Y); break;
                case "CTAB": doc.Editor.InPaperSpace = !string.Equals((string)value, "Model", StringComparison.OrdinalIgnoreCase); break;
                case "CVPORT": doc.Editor.SetCvport(Convert.ToInt32(value)); break;
                case "TILEMODE": doc.Editor.InPaperSpace = Convert.ToInt32(value) == 0; values[name] = Convert.ToInt16(value); break;
                default:
                    if (!values.ContainsKey(name)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
                    values[name] = old is IConvertible && value is IConvertible ? Convert.ChangeType(value, old.GetType()) : value;
                    break;
            }
            return !Equals(old, Get(name));
        }

        internal static bool Has(string name) => values.ContainsKey(name) || name.Equals("CLAYER", StringComparison.OrdinalIgnoreCase)
            || name.Equals("VIEWSIZE", StringComparison.OrdinalIgnoreCase) || name.Equals("CTAB", StringComparison.OrdinalIgnoreCase);
    }
}
