// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.Windows), written from the parts' calls:
// the application and document windows, the palette set as a plain form holding the controls added to it,
// the file, colour and linetype dialogs (answered from the script like any modal form), and the drop target.
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.Windows
{
    // A window of the host: a hidden form gives it a real handle for owners and message calls.
    public class Window : IWin32Window
    {
        Form form;
        internal Window(Form f) { form = f; }
        Form Form => form ?? (form = new Form { ShowInTaskbar = false, Text = "AutoCAD", Size = new Size(1600, 1000) });
        public IntPtr Handle => Form.Handle;
        public string Text { get => Form.Text; set => Form.Text = value; }
        public bool Visible { get => Form.Visible; set { } }
        public PointF DeviceIndependentLocation { get => Form.Location; set => Form.Location = Point.Round(value); }
        public SizeF DeviceIndependentSize { get => Form.Size; set => Form.Size = Size.Round(value); }
        public Point Location { get => Form.Location; set => Form.Location = value; }
        public Size Size { get => Form.Size; set => Form.Size = value; }
        public bool Focus() => true;
    }

    [Flags]
    public enum DockSides { None = 0, Left = 4096, Right = 8192, Top = 16384, Bottom = 32768 }
    public enum StateEventIndex { Show = 0, Hide = 1, ThemeChange = 2, ShowAuto = 3 }

    public sealed class PaletteSetStateEventArgs : EventArgs
    {
        internal PaletteSetStateEventArgs(StateEventIndex s) { NewState = s; }
        public StateEventIndex NewState { get; }
    }
    public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);
    public sealed class PaletteSetMoveEventArgs : EventArgs
    {
        internal PaletteSetMoveEventArgs(int x, int y) { X = x; Y = y; }
        public int X { get; }
        public int Y { get; }
    }
    public delegate void PaletteSetMoveEventHandler(object sender, PaletteSetMoveEventArgs e);

    public sealed class Palette
    {
        internal Palette(string name, Control c) { Name = name; Control = c; }
        public string Name { get; set; }
        internal Control Control { get; }
    }

    public class PaletteSet : Window
    {
        readonly Form form;
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        public PaletteSet(string name) : this(name, Guid.Empty) { }
        public PaletteSet(string name, Guid toolId) : this(name, toolId, new Form()) { }
        PaletteSet(string name, Guid toolId, Form f) : base(f)
        {
            form = f;
            form.Name = form.Text = name;
            form.ShowInTaskbar = false;
            form.Controls.Add(tabs);
            form.Move += (s, e) => PaletteSetMoved?.Invoke(this, new PaletteSetMoveEventArgs(form.Left, form.Top));
            form.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Visible = false; } };
        }
        public string Name { get => form.Text; set => form.Text = value; }
        public new bool Visible
        {
            get => form.Visible;
            set
            {
                if (value == form.Visible) return;
                form.Visible = value;
                StateChanged?.Invoke(this, new PaletteSetStateEventArgs(value ? StateEventIndex.Show : StateEventIndex.Hide));
            }
        }
        public new Size Size { get => form.Size; set => form.Size = value; }
        public Size MinimumSize { get => form.MinimumSize; set => form.MinimumSize = value; }
        public Icon Icon { get => form.Icon; set => form.Icon = value; }
        public DockSides Dock { get; set; }
        public DockSides DockEnabled { get; set; }
        public bool KeepFocus { get; set; }
        public int Count => tabs.TabPages.Count;
        public event PaletteSetStateEventHandler StateChanged;
        public event PaletteSetMoveEventHandler PaletteSetMoved;
        public Palette Add(string name, Control control)
        {
            var page = new TabPage(name);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
            return new Palette(name, control);
        }
        public void Activate(int index) { tabs.SelectedIndex = index; }
        public void SetLocation(Point pt) { form.Location = pt; }
        public void SetSize(Size size) { form.Size = size; }
        public void Close() { form.Hide(); }
    }

    // The file dialog: a modal form with the file name box; the script answers it with "file PATH" (or "set Filename PATH" and "click OK").
    public sealed class OpenFileDialog
    {
        [Flags]
        public enum OpenFileDialogFlags
        {
            DefaultIsFolder = 1, ForceDefaultFolder = 2, SearchPath = 4, AllowMultiple = 8, AllowAnyExtension = 16, NoUrls = 32,
            DoNotTransferRemoteFiles = 64, AllowFoldersOnly = 128, NoShellExtensions = 256, DoNotWarnIfFileExist = 512
        }
        readonly string title, defaultName, extension;
        readonly OpenFileDialogFlags flags;
        public OpenFileDialog() : this("Select File", null, "", "", 0) { }
        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
        { this.title = title; this.defaultName = defaultName; this.extension = extension; this.flags = flags; }
        public string Filename { get; private set; }
        public string[] GetFilenames() => Filename == null ? new string[0] : Filename.Split(';');
        public DialogResult ShowDialog()
        {
            using (var f = new FileNameForm(title, defaultName))
            {
                DialogResult r = ScriptHost.ShowModal(f);
                if (r == DialogResult.OK) Filename = f.FileName;
                return r;
            }
        }
    }

    // A plain dialog with one named value box, OK and Cancel: the file, colour and linetype dialogs use it.
    internal class FileNameForm : Form
    {
        readonly TextBox box;
        internal FileNameForm(string title, string value, string boxName = "Filename")
        {
            Text = title;
            box = new TextBox { Name = boxName, Text = value ?? "", Dock = DockStyle.Top };
            var ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(box); Controls.Add(ok); Controls.Add(cancel);
            AcceptButton = ok; CancelButton = cancel;
        }
        internal string FileName => box.Text;
    }

    // The colour dialog: "set Color N" answers an ACI number (256 ByLayer, 0 ByBlock) and "click OK".
    public sealed class ColorDialog
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        public bool IncludeByBlockByLayer { get; set; } = true;
        public bool SetDialogTabs(ColorTabs tabs) => true;
        [Flags] public enum ColorTabs { ACITab = 1, TrueColorTab = 2, ColorBookTab = 4 }
        public DialogResult ShowDialog()
        {
            using (var f = new FileNameForm("Select Color", Color.ColorIndex.ToString(), "Color"))
            {
                DialogResult r = ScriptHost.ShowModal(f);
                if (r != DialogResult.OK) return r;
                short aci = short.Parse(f.FileName.Trim());
                Color = aci == 256 ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByLayer, 256)
                    : aci == 0 ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByBlock, 0)
                    : Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, aci);
                return r;
            }
        }
    }

    // The linetype dialog: "set Linetype NAME" answers a linetype of the current drawing and "click OK".
    public sealed class LinetypeDialog
    {
        public DatabaseServices.ObjectId Linetype { get; set; }
        public bool IncludeByBlockByLayer { get; set; } = true;
        public DialogResult ShowDialog()
        {
            using (var f = new FileNameForm("Select Linetype", "Continuous", "Linetype"))
            {
                DialogResult r = ScriptHost.ShowModal(f);
                if (r != DialogResult.OK) return r;
                DatabaseServices.Database db = ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                using (DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var lt = (DatabaseServices.LinetypeTable)tr.GetObject(db.LinetypeTableId, DatabaseServices.OpenMode.ForRead);
                    if (!lt.Has(f.FileName.Trim())) return DialogResult.Cancel;
                    Linetype = lt[f.FileName.Trim()];
                    tr.Commit();
                }
                return r;
            }
        }
    }

    public abstract class DropTarget
    {
        public virtual void OnDragEnter(DragEventArgs e) { }
        public virtual void OnDragLeave() { }
        public virtual void OnDragOver(DragEventArgs e) { }
        public virtual void OnDrop(DragEventArgs e) { }
    }
}
