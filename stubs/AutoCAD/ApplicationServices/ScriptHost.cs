// Stand-in of the AutoCAD host program (acad.exe runs ScriptHost.Run): it opens a drawing (the stand-in's text form)
// or a new one, reads a script a line at a time and runs it the way AutoCAD runs a script:
//   a command name runs the command; the lines after it answer its prompts (see Editor); a script that runs out answers Cancel;
//   NETLOAD <path> loads a plug-in assembly (IExtensionApplication.Initialize, [CommandMethod]s, [LispFunction]s);
//   built-in commands: NETLOAD, DELAY, LIST, SAVEAS, SAVE, OPEN, QUIT, SETVAR, a system variable's name, SELECT (objects picked
//   before a command: the next command's pick-first set, cleared when that command ends), and the AutoCAD commands
//   the parts send themselves (-INSERT, BLOCKICON, PLAN, VPOINT, ZOOM, REGEN, CUILOAD/CUIUNLOAD, RIBBON, VSCURRENT, -LAYER ?,
//   -PURGE, UNDO Mark/Back/BEgin/End: Back undoes what the transactions committed after the mark);
//   a modal form takes the next lines: "set NAME VALUE", "click NAME" (a button without a name by its text; a tab page is shown;
//   "click LIST ITEM" picks and clicks a list box's item), "close" (NAME[row,col] for a grid cell); "set TREE A/B/C" picks a
//   tree view's node by its texts (opening the nodes on the way), "set TREE A/B/C true|false" ticks or unticks it in a tree
//   with check boxes; "dclick NAME [TEXT]" double-clicks (a list view's item or a tree view's node whose text starts with TEXT, a
//   child of the picked node or else at the top; without TEXT a tree view's picked node); a message box's text is written
//   out as "[message] TEXT";
//   an open/save file or folder dialog, and AutoCAD's open-file dialog, takes "file PATH" (answers OK with that file or
//   folder) or "close" (Cancel); AutoCAD's colour dialog "set Color N" (ACI) and linetype dialog "set Linetype NAME", then "click OK";
//   at the command prompt the same lines go to an open modeless form or palette.
// Messages go to standard output. Native calls (accore.dll!acedCmd, acdb19.dll, kernel32 INI, user32) reach the small
// library libacadstub.so through the dllmap in AutoCAD.dll.config, which Run hands to Mono.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using WinApp = System.Windows.Forms.Application;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class ScriptHost
    {
        sealed class CommandEntry
        {
            internal string Name;
            internal MethodInfo Method;
            internal CommandFlags Flags;
            internal bool Lisp;
            internal CommandCallback Callback;
        }

        static readonly LinkedList<string> input = new LinkedList<string>();
        static readonly List<string> pending = new List<string>();
        static readonly Dictionary<string, CommandEntry> commands = new Dictionary<string, CommandEntry>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, CommandEntry> lispFunctions = new Dictionary<string, CommandEntry>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<Type, object> sessionInstances = new Dictionary<Type, object>();
        static readonly Dictionary<Document, Dictionary<Type, object>> documentInstances = new Dictionary<Document, Dictionary<Type, object>>();
        static readonly HashSet<string> loaded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static bool quit;
        static Timer formTimer;

        static Document Doc => Core.Application.DocumentManager.MdiActiveDocument;

        // acad.exe [drawing] [/b script.scr]: answers 0 when the script ran to its end or QUIT.
        public static int Run(string[] args)
        {
            string drawing = null, script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Equals("/b", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length) script = args[++i];
                else if (args[i].StartsWith("/") && args[i].IndexOf('/', 1) < 0 && !File.Exists(args[i])) { if (i + 1 < args.Length && !args[i + 1].StartsWith("/") && args[i].Equals("/p", StringComparison.OrdinalIgnoreCase)) i++; }
                else drawing = args[i];
            }
            return Run(drawing, script == null ? new string[0] : File.ReadAllLines(script));
        }

        public static int Run(string drawing, IEnumerable<string> scriptLines)
        {
            Reset();
            RegisterNative();
            ComAttach.Register();
            // Windows always has USERPROFILE, and the parts build paths on it.
            if (Environment.GetEnvironmentVariable("USERPROFILE") == null)
                Environment.SetEnvironmentVariable("USERPROFILE", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            foreach (string l in scriptLines) input.AddLast(l.TrimEnd('\r'));
            if (formTimer == null)
            {
                formTimer = new Timer { Interval = 20 };
                formTimer.Tick += (s, e) => DriveModalForm();
            }
            formTimer.Start();
            try
            {
                Core.Application.DocumentManager.Open(drawing);
                Console.WriteLine(drawing == null ? "New drawing." : "Opened " + drawing + ".");
                while (!quit)
                {
                    FlushPending();
                    WinApp.DoEvents();
                    string line = NextInput();
                    if (line == null) break;
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith(";")) continue;
                    Console.WriteLine("\nCommand: " + line);
                    if (TryModelessFormLine(line)) continue;
                    if (line.StartsWith("(")) { RunLisp(line); continue; }
                    string[] words = line.Split(new[] { ' ' }, 2);
                    if (words.Length > 1) input.AddFirst(words[1]);   // "NETLOAD path" on one line: the rest answers the prompt
                    RunCommand(words[0]);
                }
            }
            finally { formTimer.Stop(); }
            return 0;
        }

        static void Reset()
        {
            input.Clear(); pending.Clear(); quit = false; queuedAhead = 0;
            documentInstances.Clear();
            Core.Application.DocumentManager.CloseAll();
        }

        // The next script line (an answer to a prompt), or null when the script has run out.
        internal static string NextInput()
        {
            while (input.Count > 0)
            {
                string l = input.First.Value;
                input.RemoveFirst();
                if (queuedAhead > 0) queuedAhead--;
                if (l.TrimStart().StartsWith(";")) continue;
                return l;
            }
            return null;
        }

        // SendStringToExecute: the text is typed input; a space or a new line ends each item (not inside quotes).
        internal static void Queue(string text) => pending.AddRange(Tokens(text));
        static IEnumerable<string> Tokens(string text)
        {
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in text)
            {
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (c == '\x03') { if (any) yield return sb.ToString(); sb.Clear(); any = false; yield return "\x03"; continue; }
                if (!quoted && (c == ' ' || c == '\n' || c == '\r')) { yield return sb.ToString(); sb.Clear(); any = false; continue; }
                sb.Append(c); any = true;
            }
            if (any) yield return sb.ToString();
        }
        // Sent input goes before the script's next lines, after what was sent earlier and is still unread (AutoCAD queues it).
        static int queuedAhead;
        static void FlushPending()
        {
            if (pending.Count == 0) return;
            LinkedListNode<string> after = null;
            for (int i = 0; i < queuedAhead && (after == null ? input.First : after.Next) != null; i++) after = after == null ? input.First : after.Next;
            foreach (string s in pending) after = after == null ? input.AddFirst(s) : input.AddAfter(after, s);
            queuedAhead += pending.Count;
            pending.Clear();
        }

        // Editor.Command and acedCmd: the first item names the command, the rest answer its prompts; it runs at once.
        internal static void RunNow(object[] items)
        {
            if (items == null || items.Length == 0) return;
            var added = new List<LinkedListNode<string>>();
            LinkedListNode<string> after = null;
            foreach (object o in items.Skip(1))
            {
                string s = ToInput(o);
                after = after == null ? input.AddFirst(s) : input.AddAfter(after, s);
                added.Add(after);
            }
            string name = ToInput(items[0]);
            if (name == "\x03") { Doc.OnCommandCancelled(Doc.CommandInProgress); return; }
            int queued = queuedAhead;
            queuedAhead = 0;
            RunCommand(name);
            queuedAhead = queued;
            foreach (var n in added) if (n.List != null) input.Remove(n);
        }
        static string ToInput(object o)
        {
            switch (o)
            {
                case null: return "";
                case TypedValue tv: return ToInput(tv.Value);
                case Point3d p: return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z);
                case Point2d p: return string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.X, p.Y);
                case ObjectId id: return id.Handle.ToString();
                case SelectionSet ss: return string.Join(" ", ss.GetObjectIds().Select(i => i.Handle.ToString()));
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return o.ToString();
            }
        }

        // The native acedCmd hands over the ResultBuffer's handle.
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate int CmdHandler(IntPtr resbuf);
        static CmdHandler cmdHandler;
        static int OnAcedCmd(IntPtr resbuf)
        {
            try
            {
                var rb = (ResultBuffer)GCHandle.FromIntPtr(resbuf).Target;
                RunNow(rb.AsArray().Cast<object>().ToArray());
                return 5100;   // RTNORM
            }
            catch (System.Exception ex) { Console.WriteLine(ex); return -5001; }   // RTERROR
        }
        [DllImport("__Internal")] static extern void mono_config_parse(string filename);
        [DllImport("accore.dll", EntryPoint = "acad_set_cmd_handler", CallingConvention = CallingConvention.Cdecl)]
        static extern void acad_set_cmd_handler(CmdHandler handler);
        static bool nativeDone;
        static void RegisterNative()
        {
            if (nativeDone || Type.GetType("Mono.Runtime") == null) return;
            nativeDone = true;
            string dir = Path.GetDirectoryName(typeof(ScriptHost).Assembly.Location);
            string config = Path.Combine(dir, "AutoCAD.dll.config");
            if (!File.Exists(config) || !File.Exists(Path.Combine(dir, "libacadstub.so"))) return;
            string temp = Path.Combine(Path.GetTempPath(), "acad-dllmap-" + Environment.UserName + ".config");
            File.WriteAllText(temp, File.ReadAllText(config).Replace("\"libacadstub.so\"", "\"" + Path.Combine(dir, "libacadstub.so") + "\""));
            mono_config_parse(temp);
            cmdHandler = OnAcedCmd;
            acad_set_cmd_handler(cmdHandler);
        }

        // ---- commands ----
        public static void RunCommand(string typed)
        {
            string name = typed.TrimStart('.', '_');
            if (name.Length == 0) return;
            if (name == "\x03") { Doc.OnCommandCancelled(Doc.CommandInProgress); return; }
            Document doc = Doc;
            string previous = doc.CommandInProgress;
            doc.CommandInProgress = name.ToUpperInvariant();
            doc.OnCommandWillStart(doc.CommandInProgress);
            bool ok = true;
            try
            {
                if (commands.TryGetValue(name, out CommandEntry c)) Invoke(c, null);
                else if (!BuiltIn(name.ToUpperInvariant()))
                {
                    Console.WriteLine("Unknown command \"" + name.ToUpperInvariant() + "\".  Press F1 for help.");
                    ok = false;
                }
            }
            catch (System.Exception ex)
            {
                ok = false;
                System.Exception e = ex is TargetInvocationException t && t.InnerException != null ? t.InnerException : ex;
                Console.WriteLine("\nUnhandled exception in command " + name.ToUpperInvariant() + ":\n" + e);
            }
            if (ok) doc.OnCommandEnded(doc.CommandInProgress); else doc.OnCommandFailed(doc.CommandInProgress);
            // The pick-first set serves the one command after SELECT: a command's end clears it.
            if (doc.CommandInProgress != "SELECT") doc.Editor.ImpliedSelection = null;
            doc.CommandInProgress = previous;
        }

        static object Invoke(CommandEntry c, ResultBuffer args)
        {
            if (c.Callback != null) { c.Callback(); return null; }
            object target = null;
            if (!c.Method.IsStatic)
            {
                Type t = c.Method.DeclaringType;
                Dictionary<Type, object> instances = sessionInstances;
                if ((c.Flags & CommandFlags.Session) == 0)
                {
                    if (!documentInstances.TryGetValue(Doc, out instances)) documentInstances[Doc] = instances = new Dictionary<Type, object>();
                }
                if (!instances.TryGetValue(t, out target)) instances[t] = target = Activator.CreateInstance(t, true);
            }
            return c.Method.Invoke(target, c.Lisp ? new object[] { args } : new object[0]);
        }

        // "(name arg ...)": calls a [LispFunction] with its arguments as text; prints what it answers.
        static void RunLisp(string line)
        {
            string[] items = Tokens(line.Trim().TrimStart('(').TrimEnd(')')).Where(s => s.Length > 0).ToArray();
            if (items.Length == 0) return;
            if (!lispFunctions.TryGetValue(items[0], out CommandEntry c)) { Console.WriteLine("; error: no function definition: " + items[0].ToUpperInvariant()); return; }
            var rb = new ResultBuffer(items.Skip(1).Select(s => new TypedValue((int)LispDataType.Text, s)).ToArray());
            try { Console.WriteLine(Invoke(c, rb)?.ToString() ?? "nil"); }
            catch (TargetInvocationException ex) { Console.WriteLine("; error: " + ex.InnerException); }
        }

        // NETLOAD: loads the assembly, registers its commands and Lisp functions, and calls its IExtensionApplication.Initialize.
        public static void NetLoad(string path)
        {
            string full = Path.GetFullPath(path.Trim().Trim('"'));
            Assembly asm = Assembly.LoadFrom(full);
            if (!loaded.Add(asm.FullName)) { Console.WriteLine("\nAssembly " + Path.GetFileName(full) + " is already loaded."); return; }
            var classes = asm.GetCustomAttributes(typeof(CommandClassAttribute), false).Cast<CommandClassAttribute>().Select(a => a.Type).ToList();
            IEnumerable<Type> types;
            try { types = classes.Count > 0 ? classes : asm.GetExportedTypes(); }
            catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null && t.IsPublic); }
            foreach (Type t in types)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                {
                    foreach (CommandMethodAttribute a in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                        Register(commands, new CommandEntry { Name = a.GlobalName, Method = m, Flags = a.Flags }, "Command");
                    foreach (LispFunctionAttribute a in m.GetCustomAttributes(typeof(LispFunctionAttribute), false))
                    {
                        Register(lispFunctions, new CommandEntry { Name = a.GlobalName, Method = m, Lisp = true }, "Lisp function");
                        if (a.GlobalName.StartsWith("c:", StringComparison.OrdinalIgnoreCase))
                            Register(commands, new CommandEntry { Name = a.GlobalName.Substring(2), Method = m, Lisp = true }, "Command");
                    }
                }
            var ext = asm.GetCustomAttributes(typeof(ExtensionApplicationAttribute), false).Cast<ExtensionApplicationAttribute>().Select(a => a.Type).ToList();
            if (ext.Count == 0)
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(t => t != null).ToArray(); }
                ext = all.Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface).ToList();
            }
            foreach (Type t in ext)
            {
                if (!sessionInstances.TryGetValue(t, out object app)) sessionInstances[t] = app = Activator.CreateInstance(t, true);
                ((IExtensionApplication)app).Initialize();
            }
        }
        // Utils.AddCommand / RemoveCommand: a command defined at run time.
        internal static void AddCommand(string name, CommandFlags flags, CommandCallback func) => commands[name] = new CommandEntry { Name = name, Flags = flags, Callback = func };
        internal static void RemoveCommand(string name) => commands.Remove(name);
        static void Register(Dictionary<string, CommandEntry> table, CommandEntry c, string what)
        {
            if (table.ContainsKey(c.Name)) { Console.WriteLine("\n" + what + " " + c.Name.ToUpperInvariant() + " is already defined: eDuplicateKey"); return; }
            table[c.Name] = c;
        }

        static string Ask(string prompt)
        {
            Console.Write(prompt);
            string l = NextInput();
            Console.WriteLine(l ?? "*Cancel*");
            return l;
        }

        static bool BuiltIn(string name)
        {
            Document doc = Doc;
            Editor ed = doc.Editor;
            switch (name)
            {
                case "NETLOAD":
                    {
                        string p = Ask("Assembly file name: ");
                        if (!string.IsNullOrEmpty(p)) NetLoad(p);
                        return true;
                    }
                case "QUIT": case "EXIT": quit = true; return true;
                case "DELAY":
                    {
                        // A pause in the script, as AutoCAD's DELAY: windows that open meanwhile take the lines after it.
                        var clock = System.Diagnostics.Stopwatch.StartNew();
                        int.TryParse(Ask("Enter delay time (in milliseconds): "), out int ms);
                        while (clock.ElapsedMilliseconds < ms) { WinApp.DoEvents(); System.Threading.Thread.Sleep(20); }
                        return true;
                    }
                case "REGEN": case "REGENALL": case "REDRAW": case "RIBBON": case "RIBBONCLOSE": return true;
                case "CUILOAD": case "CUIUNLOAD": case "VSCURRENT": Ask("Enter a value: "); return true;
                case "SETVAR":
                    {
                        string v = Ask("Enter variable name: ");
                        if (!string.IsNullOrEmpty(v)) SetVariable(v);
                        return true;
                    }
                case "LIST": List(ed.GetSelection()); return true;
                case "SELECT":
                    {
                        // Objects selected before a command (noun-verb): the next command finds them as its pick-first set.
                        PromptSelectionResult s = ed.GetSelection();
                        if (s.Status == PromptStatus.OK) ed.SetImpliedSelection(s.Value);
                        return true;
                    }
                case "SAVEAS": case "SAVE":
                    {
                        string p = Ask("Save drawing as: ");
                        if (string.IsNullOrEmpty(p)) { if (!doc.IsNamedDrawing) return true; p = doc.Name; }
                        p = Path.GetFullPath(p.Trim('"'));
                        doc.Database.SaveAs(p, DwgVersion.Current);
                        doc.Name = p; doc.IsNamedDrawing = true; ed.Modified = false;
                        Console.WriteLine("Saved " + p + ".");
                        return true;
                    }
                case "OPEN":
                    {
                        string p = Ask("Enter name of drawing to open: ");
                        if (string.IsNullOrEmpty(p)) return true;
                        Core.Application.DocumentManager.Open(p.Trim('"'));
                        return true;
                    }
                case "NEW": Core.Application.DocumentManager.Open(null); return true;
                case "PLAN":
                    {
                        string k = Ask("Enter an option [Current ucs/Ucs/World] <Current>: ");
                        if (k == null) return true;
                        ed.ViewDirection = Vector3d.ZAxis; ed.ViewTwist = 0;
                        ZoomExtents(ed);
                        return true;
                    }
                case "VPOINT": case "-VPOINT":
                    {
                        string k = Ask("Specify a view point or [Rotate] <display compass and tripod>: ");
                        if (k == null || !Editor.TryParsePoint(k, Point3d.Origin, out Point3d p) || p.GetAsVector().IsZeroLength()) return true;
                        ed.ViewDirection = p.GetAsVector().GetNormal();
                        ZoomExtents(ed);
                        return true;
                    }
                case "ZOOM":
                    {
                        string k = Ask("Specify corner of window, enter a scale factor (nX or nXP), or [All/Center/Dynamic/Extents/Previous/Scale/Window/Object] <real time>: ");
                        if (k == null) return true;
                        switch (k.Trim().ToUpperInvariant())
                        {
                            case "E": case "EXTENTS": case "A": case "ALL": ZoomExtents(ed); break;
                            case "W": case "WINDOW":
                                {
                                    PromptPointResult a = ed.GetPoint("Specify first corner: ");
                                    if (a.Status != PromptStatus.OK) break;
                                    PromptPointResult b = ed.GetCorner("Specify opposite corner: ", a.Value);
                                    if (b.Status != PromptStatus.OK) break;
                                    ZoomWindow(ed, a.Value, b.Value);
                                    break;
                                }
                            case "O": case "OBJECT":
                                {
                                    PromptSelectionResult s = ed.GetSelection();
                                    if (s.Status != PromptStatus.OK) break;
                                    Extents3d? e = ExtentsOf(s.Value.GetObjectIds());
                                    if (e != null) ZoomWindow(ed, e.Value.MinPoint, e.Value.MaxPoint);
                                    break;
                                }
                            default:
                                if (k.EndsWith("x", StringComparison.OrdinalIgnoreCase) && double.TryParse(k.TrimEnd('x', 'X'), NumberStyles.Float, CultureInfo.InvariantCulture, out double f) && f > 0)
                                { ed.ViewHeight /= f; doc.OnViewChanged(); }
                                break;
                        }
                        return true;
                    }
                case "BLOCKICON":
                    {
                        string b = Ask("Enter block names <*>: ");
                        if (b == null) return true;
                        BlockIcon(doc.Database, b.Length == 0 ? "*" : b);
                        return true;
                    }
                case "-LAYER":
                    {
                        // Only the ? option (list); an empty answer ends the command.
                        string o;
                        while (!string.IsNullOrEmpty(o = Ask("Enter an option [?/Make/Set/New/ON/OFF/Freeze/Thaw/LOck/Unlock]: ")))
                            if (o.TrimStart('_') == "?") ListLayers(doc.Database, Ask("Enter layer name(s) to list <*>: "));
                        return true;
                    }
                case "-PURGE":
                    {
                        string o = Ask("Enter type of unused objects to purge [Blocks/LAyers/All]: ")?.TrimStart('_').ToUpperInvariant();
                        if (string.IsNullOrEmpty(o)) return true;
                        Ask("Enter name(s) to purge <*>: ");
                        Ask("Verify each name to be purged? [Yes/No] <Y>: ");
                        Purge(doc.Database, o != "LA" && o != "LAYERS", o != "B" && o != "BLOCKS");
                        return true;
                    }
                case "UNDO":
                    {
                        string o = Ask("Enter the number of operations to undo or [Auto/Control/BEgin/End/Mark/Back] <1>: ")?.Trim().TrimStart('_').ToUpperInvariant();
                        if (string.IsNullOrEmpty(o)) return true;
                        Undo(doc.Database, o);
                        return true;
                    }
                case "-INSERT": case "INSERT":
                    {
                        string b = Ask("Enter block name or [?]: ");
                        if (string.IsNullOrEmpty(b)) return true;
                        if (!InsertDefinition(doc.Database, b)) return true;
                        PromptPointResult p = ed.GetPoint("Specify insertion point or [Basepoint/Scale/X/Y/Z/Rotate]: ");
                        if (p.Status != PromptStatus.OK) return true;
                        string blockName = b.Split('=')[0];
                        using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                        {
                            var bt = (BlockTable)tr.GetObject(doc.Database.BlockTableId, OpenMode.ForRead);
                            var space = (BlockTableRecord)tr.GetObject(doc.Database.CurrentSpaceId, OpenMode.ForWrite);
                            var br = new BlockReference(p.Value.TransformBy(ed.CurrentUserCoordinateSystem), bt[blockName]);
                            space.AppendEntity(br);
                            tr.AddNewlyCreatedDBObject(br, true);
                            tr.Commit();
                        }
                        ed.Modified = true;
                        return true;
                    }
            }
            if (SystemVariables.Has(name) || IsVariable(name)) { SetVariable(name); return true; }
            return false;
        }
        static bool IsVariable(string name)
        {
            try { Core.Application.GetSystemVariable(name); return true; } catch (Runtime.Exception) { return false; }
        }
        static void SetVariable(string name)
        {
            object old = Core.Application.GetSystemVariable(name);
            string v = Ask("Enter new value for " + name.ToUpperInvariant() + " <" + ToInput(old) + ">: ");
            if (string.IsNullOrEmpty(v)) return;
            object value = v;
            if (old is Point3d)
            {
                Editor.TryParsePoint(v, Point3d.Origin, out Point3d p);
                value = p;
            }
            else if (old is short || old is int) value = short.Parse(v, CultureInfo.InvariantCulture);
            else if (old is double) value = double.Parse(v, CultureInfo.InvariantCulture);
            Core.Application.SetSystemVariable(name, value);
        }

        // UNDO Mark / BEgin start a record of what the outermost transactions change from then on; End joins a group's record
        // to the one before it; Back aborts the records back to and including the last mark, which undoes those changes.
        static readonly HashSet<Transaction> undoGroups = new HashSet<Transaction>();
        static void Undo(Database db, string option)
        {
            List<Transaction> marks = db.undoMarks;
            switch (option)
            {
                case "M": case "MARK": case "BE": case "BEGIN":
                    Transaction record = new Transaction(db.TransactionManager);
                    if (option.StartsWith("BE")) undoGroups.Add(record);
                    marks.Add(record);
                    return;
                case "E": case "END":
                    {
                        int i = marks.FindLastIndex(undoGroups.Contains);
                        if (i < 0) return;
                        if (i > 0) marks[i].MergeInto(marks[i - 1]);
                        undoGroups.Remove(marks[i]);
                        marks.RemoveAt(i);
                        return;
                    }
                case "B": case "BACK":
                    if (!marks.Any(m => !undoGroups.Contains(m))) { Console.WriteLine("No mark to go back to."); return; }
                    while (marks.Count > 0)
                    {
                        Transaction last = marks[marks.Count - 1];
                        marks.RemoveAt(marks.Count - 1);
                        last.Abort();
                        if (!undoGroups.Remove(last)) break;
                    }
                    Console.WriteLine("Mark encountered");
                    db.MarkModified();
                    return;
                default:
                    Console.WriteLine("UNDO " + option + " is not kept by this host.");
                    return;
            }
        }

        // "-INSERT name=file": the block's definition comes (again) from the file; "-INSERT name" needs it in the drawing.
        static bool InsertDefinition(Database db, string answer)
        {
            string[] parts = answer.Split(new[] { '=' }, 2);
            if (parts.Length == 2)
            {
                string file = parts[1].Trim('"');
                if (!File.Exists(file) && File.Exists(file + ".dwg")) file += ".dwg";
                using (var src = new Database(false, true))
                {
                    src.ReadDwgFile(file, FileOpenMode.OpenForReadAndAllShare, true, "");
                    bool exists;
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        exists = ((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead)).Has(parts[0]);
                        tr.Commit();
                    }
                    if (exists)
                    {
                        string redefine = Ask("Block \"" + parts[0] + "\" already exists. Redefine it? [Yes/No] <No>: ");
                        if (redefine == null || !redefine.Trim().StartsWith("y", StringComparison.OrdinalIgnoreCase)) return redefine != null;
                    }
                    db.Insert(parts[0], src, true);
                }
                return true;
            }
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                bool has = ((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead)).Has(answer);
                tr.Commit();
                if (!has) Console.WriteLine("Unknown block name \"" + answer + "\".");
                return has;
            }
        }

        // BLOCKICON: gives each named block (wildcards allowed) a preview image drawn from its entities' extents.
        static void BlockIcon(Database db, string names)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                int n = 0;
                foreach (ObjectId id in bt)
                {
                    var btr = (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    if (btr.IsLayout || btr.Name.StartsWith("*") || !SelectionFilter.WcMatch(btr.Name, names)) continue;
                    btr.UpgradeOpen();
                    btr.PreviewIcon = new System.Drawing.Bitmap(32, 32);
                    n++;
                }
                tr.Commit();
                Console.WriteLine(n + " blocks updated.");
            }
        }

        static Extents3d? ExtentsOf(IEnumerable<ObjectId> ids)
        {
            Extents3d? r = null;
            foreach (ObjectId id in ids)
            {
                using (Transaction tr = id.Database.TransactionManager.StartTransaction())
                {
                    try
                    {
                        Extents3d e = ((Entity)tr.GetObject(id, OpenMode.ForRead)).GeometricExtents;
                        if (r == null) r = e; else { Extents3d x = r.Value; x.AddExtents(e); r = x; }
                    }
                    catch (System.Exception) { }
                    tr.Commit();
                }
            }
            return r;
        }
        static void ZoomExtents(Editor ed)
        {
            Extents3d? e = ExtentsOf(ed.CurrentSpaceEntities());
            if (e != null) ZoomWindow(ed, e.Value.MinPoint, e.Value.MaxPoint);
        }
        static void ZoomWindow(Editor ed, Point3d a, Point3d b)
        {
            double w = Math.Abs(b.X - a.X), h = Math.Abs(b.Y - a.Y);
            ed.ViewCenter = new Point2d((a.X + b.X) / 2, (a.Y + b.Y) / 2);
            ed.ViewHeight = Math.Max(h, w / ed.ViewAspect);
            if (ed.ViewHeight <= 0) ed.ViewHeight = 1;
            ed.Document.OnViewChanged();
        }

        // LIST: each selected entity's type, handle, layer, colour and geometry; a block reference's name and attributes.
        // -LAYER ?: each layer whose name matches the pattern (wildcards, commas), with its state, color and linetype.
        static void ListLayers(Database db, string pattern)
        {
            if (string.IsNullOrEmpty(pattern)) pattern = "*";
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                Console.WriteLine("\nLayer name           State       Color  Linetype");
                foreach (ObjectId id in lt)
                {
                    var l = (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    if (!SelectionFilter.WcMatch(l.Name, pattern)) continue;
                    var ltr = l.LinetypeObjectId.IsNull ? null : (LinetypeTableRecord)tr.GetObject(l.LinetypeObjectId, OpenMode.ForRead);
                    Console.WriteLine(string.Format("{0,-20} {1,-3} {2,-1} {3,-4} {4,6}  {5}", l.Name, l.IsOff ? "Off" : "On", l.IsFrozen ? "F" : ".", l.IsLocked ? "L" : ".", l.Color.ColorIndex, ltr?.Name ?? "Continuous"));
                }
                tr.Commit();
            }
        }

        // -PURGE: erases the blocks no block reference uses and the layers no entity is on (not 0, Defpoints or the current one),
        // again until nothing more goes, as erasing a block can leave its layers unused.
        static void Purge(Database db, bool blocks, bool layers)
        {
            for (bool more = true; more;)
            {
                more = false;
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var usedBlocks = new HashSet<ObjectId>();
                    var usedLayers = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "0", "Defpoints" };
                    var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                    foreach (ObjectId bid in bt)
                        foreach (ObjectId eid in (BlockTableRecord)tr.GetObject(bid, OpenMode.ForRead))
                        {
                            var e = (Entity)tr.GetObject(eid, OpenMode.ForRead);
                            usedLayers.Add(e.Layer);
                            if (e is BlockReference br) usedBlocks.Add(br.BlockTableRecord);
                        }
                    usedLayers.Add(((LayerTableRecord)tr.GetObject(db.Clayer, OpenMode.ForRead)).Name);
                    if (blocks) foreach (ObjectId bid in bt)
                    {
                        var b = (BlockTableRecord)tr.GetObject(bid, OpenMode.ForRead);
                        if (b.IsLayout || b.IsAnonymous || usedBlocks.Contains(bid)) continue;
                        b.UpgradeOpen(); b.Erase(); more = true;
                        Console.WriteLine("Deleting block \"" + b.Name + "\".");
                    }
                    var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                    if (layers) foreach (ObjectId lid in lt)
                    {
                        var l = (LayerTableRecord)tr.GetObject(lid, OpenMode.ForRead);
                        if (usedLayers.Contains(l.Name)) continue;
                        l.UpgradeOpen(); l.Erase(); more = true;
                        Console.WriteLine("Deleting layer \"" + l.Name + "\".");
                    }
                    tr.Commit();
                }
            }
        }

        static void List(PromptSelectionResult sel)
        {
            if (sel.Status != PromptStatus.OK) return;
            CultureInfo ci = CultureInfo.InvariantCulture;
            string P(Point3d p) => string.Format(ci, "X={0:0.0000}  Y={1:0.0000}  Z={2:0.0000}", p.X, p.Y, p.Z);
            string D(double d) => d.ToString("0.0000", ci);
            foreach (ObjectId id in sel.Value.GetObjectIds())
            {
                using (Transaction tr = id.Database.TransactionManager.StartTransaction())
                {
                    var e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    var o = new StringBuilder();
                    o.AppendLine(string.Format("                  {0,-10} Layer: \"{1}\"", RXObject.GetClass(e.GetType()).DxfName, e.Layer));
                    var owner = (BlockTableRecord)tr.GetObject(e.OwnerId, OpenMode.ForRead);
                    o.AppendLine("                            Space: " + (owner.Name.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase) ? "Model space" : owner.Name));
                    o.AppendLine("                   Color: " + (e.ColorIndex == 256 ? "BYLAYER" : e.ColorIndex == 0 ? "BYBLOCK" : e.ColorIndex.ToString(ci)) + "    Linetype: \"" + e.Linetype + "\"");
                    o.AppendLine("                   Handle = " + e.Handle.ToString().ToLowerInvariant());
                    switch (e)
                    {
                        case Line l: o.AppendLine("              from point, " + P(l.StartPoint)); o.AppendLine("                to point, " + P(l.EndPoint)); o.AppendLine("                  Length = " + D(l.Length)); break;
                        case Arc a: o.AppendLine("            center point, " + P(a.Center)); o.AppendLine("                  radius " + D(a.Radius)); o.AppendLine("             start angle " + D(a.StartAngle * 180 / Math.PI)); o.AppendLine("               end angle " + D(a.EndAngle * 180 / Math.PI)); break;
                        case Circle c: o.AppendLine("            center point, " + P(c.Center)); o.AppendLine("                  radius " + D(c.Radius)); break;
                        case Polyline pl:
                            o.AppendLine("                  " + (pl.Closed ? "Closed" : "Open"));
                            for (int i = 0; i < pl.NumberOfVertices; i++) o.AppendLine("              at point, " + P(pl.GetPoint3dAt(i)));
                            break;
                        case AttributeReference ar: o.AppendLine("                     Tag: " + ar.Tag + "   Value: " + ar.TextString); break;
                        case DBText t: o.AppendLine("                   Style = \"Standard\""); o.AppendLine("                  text: " + t.TextString); o.AppendLine("          start point, " + P(t.Position)); o.AppendLine("                  height " + D(t.Height)); break;
                        case MText m: o.AppendLine("                Contents: " + m.Contents); o.AppendLine("                Location: " + P(m.Location)); break;
                        case DBPoint pt: o.AppendLine("                at point, " + P(pt.Position)); break;
                        case Viewport vp:
                            o.AppendLine("            center point, " + P(vp.CenterPoint));
                            o.AppendLine("                   width " + D(vp.Width) + "   height " + D(vp.Height));
                            o.AppendLine("             view center " + string.Format(ci, "X={0:0.0000}  Y={1:0.0000}", vp.ViewCenter.X, vp.ViewCenter.Y));
                            o.AppendLine("             view height " + D(vp.ViewHeight));
                            break;
                        case BlockReference br:
                            o.AppendLine("                   Block Name: \"" + br.Name + "\"");
                            o.AppendLine("                at point, " + P(br.Position));
                            o.AppendLine(string.Format(ci, "   X scale factor: {0:0.0000}  Y scale factor: {1:0.0000}  Z scale factor: {2:0.0000}", br.ScaleFactors.X, br.ScaleFactors.Y, br.ScaleFactors.Z));
                            o.AppendLine("         rotation angle " + D(br.Rotation * 180 / Math.PI));
                            foreach (ObjectId aid in br.AttributeCollection)
                            {
                                var att = (AttributeReference)tr.GetObject(aid, OpenMode.ForRead);
                                o.AppendLine("                   ATTRIBUTE  Tag: " + att.Tag + "   Value: " + att.TextString);
                            }
                            break;
                    }
                    Console.Write(o.ToString());
                    tr.Commit();
                }
            }
        }

        // ---- forms ----
        // A modal form shown while the script runs: the timer hands it the script's next lines until it closes.
        internal static DialogResult ShowModal(Form form)
        {
            formTimer?.Start();
            return form.ShowDialog();
        }
        static readonly HashSet<Form> busy = new HashSet<Form>();
        static void DriveModalForm()
        {
            Form top = null;
            foreach (Form f in WinApp.OpenForms) if (f.Modal && f.Visible) top = f;
            if (top == null || busy.Contains(top)) return;
            busy.Add(top);
            string line = NextInput();
            if (top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(top) is string message)
                Console.WriteLine("[message] " + message);
            Console.WriteLine("[" + top.Name + "] " + (line ?? "*Cancel*"));
            // Run from the message loop, not inside the tick: Mono's timer does not tick again until its handler returns,
            // so a dialog that the line opens (a nested modal form) could not be driven otherwise.
            top.BeginInvoke((Action)(() =>
            {
                try
                {
                    if (line == null) { top.DialogResult = DialogResult.Cancel; top.Close(); return; }
                    FormLine(top, line.Trim());
                }
                catch (System.Exception ex) { Console.WriteLine(ex); }
                finally { busy.Remove(top); }
            }));
        }

        static bool TryModelessFormLine(string line)
        {
            string verb = line.Split(' ')[0].ToLowerInvariant();
            if (verb != "set" && verb != "click" && verb != "dclick" && verb != "close") return false;
            Form[] open = WinApp.OpenForms.Cast<Form>().Where(f => f.Visible && !f.Modal).ToArray();
            if (open.Length == 0) return false;
            if (verb == "close") { open.Last().Close(); return true; }
            string name = line.Split(new[] { ' ' }, 3).ElementAtOrDefault(1) ?? "";
            Form target = open.LastOrDefault(f => Find(f, BaseName(name)) != null) ?? open.Last();
            FormLine(target, line);
            return true;
        }

        static string BaseName(string name) => name.Contains("[") ? name.Substring(0, name.IndexOf('[')) : name;

        static void FormLine(Form form, string line)
        {
            string[] w = line.Split(new[] { ' ' }, 3);
            string verb = w[0].ToLowerInvariant();
            if (verb == "close") { if (form.Modal && form.DialogResult == DialogResult.None) form.DialogResult = DialogResult.Cancel; form.Close(); return; }
            if (verb == "file") { FileAnswer(form, line.Substring(4).Trim()); return; }
            if ((verb != "set" && verb != "click" && verb != "dclick") || w.Length < 2) { Console.WriteLine("Unknown form line: " + line); return; }
            object target = Find(form, BaseName(w[1]));
            if (target == null) { Console.WriteLine("No control named \"" + w[1] + "\" on " + form.Name + "."); return; }
            if (verb == "click") { Click(target, w.Length > 2 ? w[2] : ""); return; }
            if (verb == "dclick") { DoubleClick(target, w.Length > 2 ? w[2] : ""); return; }
            SetValue(target, w[1], w.Length > 2 ? w[2] : "");
        }

        // Mono's common dialogs (open/save file, folder) show a form of their own whose controls have no names:
        // "file PATH" sets the dialog's file name or folder and answers OK; so it does on AutoCAD's open-file dialog.
        static void FileAnswer(Form form, string path)
        {
            switch (form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form))
            {
                case null when form is Windows.FileNameForm && form.Controls["Filename"] is TextBox box: box.Text = path; break;
                case FileDialog fd:
                    fd.FileName = path;
                    // Mono's file dialog answers Cancel when its form closes other than by its own OK button.
                    typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(fd, true);
                    break;
                case FolderBrowserDialog fb: fb.SelectedPath = path; break;
                default: Console.WriteLine("No file dialog on " + form.Name + "."); return;
            }
            form.DialogResult = DialogResult.OK;
        }

        // A control by name: in the form's controls, its menus and tool strips, or a field of the form that holds it.
        static object Find(Form form, string name)
        {
            Control[] found = form.Controls.Find(name, true);
            if (found.Length > 0) return found[0];
            foreach (Control c in All(form))
                if (c is ToolStrip ts)
                    foreach (ToolStripItem i in Items(ts.Items)) if (i.Name == name) return i;
            FieldInfo fi = form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
            object v = fi?.GetValue(form);
            if (v is Control || v is ToolStripItem) return v;
            // A button without a name (a message box's Yes, No, OK) by its text.
            return All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == name);
        }
        static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; }
        }
        static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem i in items)
            {
                yield return i;
                if (i is ToolStripDropDownItem d) foreach (ToolStripItem j in Items(d.DropDownItems)) yield return j;
            }
        }
        // A click; with TEXT on a list box its item of that text is picked and clicked (Click and MouseClick).
        static void Click(object target, string text = "")
        {
            switch (target)
            {
                case ListBox lb when text.Length > 0:
                    int i = lb.FindStringExact(text);
                    if (i < 0) { Console.WriteLine("No item \"" + text + "\" in " + lb.Name + "."); return; }
                    lb.SelectedIndex = i;
                    Raise(lb, "OnClick", EventArgs.Empty);
                    Raise(lb, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    break;
                case Button b: b.PerformClick(); break;
                case RadioButton r: r.Checked = true; break;
                case CheckBox cb: cb.Checked = !cb.Checked; break;
                case ToolStripItem ti: ti.PerformClick(); break;
                case TabPage tp when tp.Parent is TabControl tc: tc.SelectedTab = tp; break;   // a tab is clicked to show its page
                default:
                    Raise(target, "OnClick", EventArgs.Empty);
                    break;
            }
        }
        // A double-click raises DoubleClick and MouseDoubleClick, on a tree view also NodeMouseDoubleClick for its picked node.
        static void DoubleClick(object target, string text)
        {
            switch (target)
            {
                case ListView lv when text.Length > 0:
                    ListViewItem item = lv.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text.StartsWith(text));
                    if (item == null) { Console.WriteLine("No item \"" + text + "\" in " + lv.Name + "."); return; }
                    lv.SelectedItems.Clear();
                    item.Selected = true;
                    break;
                case TreeView tv:
                    if (text.Length > 0)
                    {
                        TreeNode node = (tv.SelectedNode?.Nodes.Cast<TreeNode>() ?? new TreeNode[0]).Concat(tv.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Text.StartsWith(text));
                        if (node == null) { Console.WriteLine("No node \"" + text + "\" in " + tv.Name + "."); return; }
                        tv.SelectedNode = node;
                    }
                    if (tv.SelectedNode != null) Raise(tv, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(tv.SelectedNode, MouseButtons.Left, 2, 0, 0));
                    break;
            }
            Raise(target, "OnDoubleClick", EventArgs.Empty);
            Raise(target, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        static void Raise(object target, string method, EventArgs e) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        // A tree view's node by its texts from the top, opened on the way, then picked as a click picks it; on a tree
        // with check boxes "PATH true|false" ticks or unticks the node as a click on its box does (AfterCheck by mouse).
        static void SelectNode(TreeView tv, string name, string path)
        {
            string tick = path.Substring(path.LastIndexOf(' ') + 1).ToLowerInvariant();
            bool check = tv.CheckBoxes && path.Contains(" ") && (tick == "true" || tick == "false");
            if (check) path = path.Substring(0, path.LastIndexOf(' '));
            TreeNodeCollection nodes = tv.Nodes;
            TreeNode node = null;
            foreach (string text in path.Split('/'))
            {
                node?.Expand();
                node = nodes.Cast<TreeNode>().FirstOrDefault(n => string.Equals(n.Text, text, StringComparison.OrdinalIgnoreCase));
                if (node == null) { Console.WriteLine("No node \"" + path + "\" in " + name + "."); return; }
                nodes = node.Nodes;
            }
            if (check)
            {
                if (node.Checked == (tick == "true")) return;
                // The action that Mono's own click on the box gives AfterCheck.
                typeof(TreeNode).GetField("check_reason", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(node, TreeViewAction.ByMouse);
                node.Checked = tick == "true";
                return;
            }
            tv.SelectedNode = node;
            Raise(tv, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }
        static void SetValue(object target, string name, string value)
        {
            int[] cell = null;
            if (name.Contains("["))
                cell = name.Substring(name.IndexOf('[') + 1).TrimEnd(']').Split(',').Select(s => int.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
            switch (target)
            {
                case DataGridView g when cell != null:
                    g.Rows[cell[0]].Cells[cell[1]].Value = value;
                    // A bound grid's edit reaches its data source's row once the user leaves the row.
                    if (g.DataSource != null && g.BindingContext != null) g.BindingContext[g.DataSource, g.DataMember].EndCurrentEdit();
                    return;
                case CheckBox cb: cb.Checked = IsTrue(value); return;
                case RadioButton rb: rb.Checked = IsTrue(value); return;
                case NumericUpDown n: n.Value = decimal.Parse(value, CultureInfo.InvariantCulture); return;
                case TrackBar t:
                    t.Value = int.Parse(value, CultureInfo.InvariantCulture);
                    // The user moves the slider: it scrolls.
                    Raise(t, "OnScroll", EventArgs.Empty);
                    return;
                case DateTimePicker d: d.Value = DateTime.Parse(value, CultureInfo.InvariantCulture); return;
                case ListBox lb:
                    {
                        int i = lb.FindStringExact(value);
                        if (i < 0) { Console.WriteLine("No item \"" + value + "\" in " + name + "."); return; }
                        lb.SelectedIndex = i;
                        return;
                    }
                case ComboBox c:
                    {
                        int i = c.FindStringExact(value);
                        if (i >= 0) c.SelectedIndex = i;
                        else if (c.DropDownStyle == ComboBoxStyle.DropDownList) Console.WriteLine("No item \"" + value + "\" in " + name + ".");
                        else c.Text = value;
                        return;
                    }
                case ToolStripItem ti: ti.Text = value; return;
                case TreeView tv: SelectNode(tv, name, value); return;
            }
            // A grid of another kind: its [row, col] indexer.
            if (cell != null)
            {
                PropertyInfo indexer = target.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 2 && p.GetIndexParameters().All(x => x.ParameterType == typeof(int)));
                if (indexer != null) { indexer.SetValue(target, value, new object[] { cell[0], cell[1] }); return; }
            }
            ((Control)target).Text = value;
        }
        static bool IsTrue(string v) => new[] { "1", "true", "yes", "on", "checked" }.Contains(v.Trim().ToLowerInvariant());
    }
}
