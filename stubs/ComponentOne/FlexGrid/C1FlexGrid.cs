// Replacement of the ComponentOne FlexGrid control (C1FlexGrid), written from the parts' calls only.
// A grid of rows and columns (fixed header row and column included in the indexes, as the parts count them)
// shown through a WinForms DataGridView in virtual mode: it shows its data source, edits go into the source,
// subtotal nodes group rows into a tree. Built twice: as C1.Win.FlexGrid (ComponentOne.csproj) and, for the
// older namespace C1.Win.C1FlexGrid, by OldFlexGrid/ComponentOne.C1FlexGrid.csproj (symbol C1FLEXGRID_OLD).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#if C1FLEXGRID_OLD
namespace C1.Win.C1FlexGrid
#else
namespace C1.Win.FlexGrid
#endif
{
    public enum AllowDraggingEnum { None, Columns, Rows, Both }
    public enum AllowMergingEnum { None, Free, RestrictRows, RestrictCols, RestrictAll, Fixed, Spill, Nodes }
    public enum AllowSortingEnum { None, SingleColumn, MultiColumn }
    public enum AutoSearchEnum { None, FromTop, FromCursor }
    public enum ColumnPickerSearchMode { None, Contains }
    public enum DragModeEnum { Manual, Automatic }
    public enum DropModeEnum { None, Manual, Automatic }
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum FocusRectEnum { None, Light, Heavy, Solid }
    public enum HighLightEnum { Never, Always, WithFocus }
    public enum KeyActionEnum { None, MoveDown, MoveAcross }
    public enum ShowThemedHeadersEnum { None, Columns, Rows, Both }
    public enum CellStyleEnum { Normal, Fixed, Highlight, SelectedRowHeader, Subtotal0, Subtotal1, Subtotal2, Subtotal3, Subtotal4, Subtotal5 }
    public enum AggregateEnum { None, Clear, Count }
    public enum GridChangedTypeEnum { None, AddRows, RemoveRows, AddCols, RemoveCols, RowMoved, ColMoved }
    public enum SortFlags { None = 0, Ascending = 1, Descending = 2 }
    [Flags] public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, Complete = Lines | Symbols }
    [Flags] public enum DrawCellFlags { Background = 1, Border = 2, Content = 4, All = 7 }

    public struct CellRange
    {
        public int r1, c1, r2, c2;
        public CellRange(int row1, int col1, int row2, int col2) { r1 = row1; c1 = col1; r2 = row2; c2 = col2; }
        public bool IsSingleCell => r1 == r2 && c1 == c2;
    }

    public class CellStyle
    {
        readonly C1FlexGrid _grid;
        Color _back, _fore; Font _font;
        internal CellStyle(C1FlexGrid grid, Color back, Color fore) { _grid = grid; _back = back; _fore = fore; }
        public Color BackColor { get => _back; set { _back = value; _grid.ApplyStyles(); } }
        public Color ForeColor { get => _fore; set { _fore = value; _grid.ApplyStyles(); } }
        public Font Font { get => _font; set { _font = value; _grid.ApplyStyles(); } }
    }

    public class CellStyleCollection
    {
        readonly Dictionary<CellStyleEnum, CellStyle> _styles = new Dictionary<CellStyleEnum, CellStyle>();
        internal CellStyleCollection(C1FlexGrid g)
        {
            _styles[CellStyleEnum.Normal] = new CellStyle(g, SystemColors.Window, SystemColors.WindowText);
            _styles[CellStyleEnum.Fixed] = new CellStyle(g, SystemColors.Control, SystemColors.ControlText);
            _styles[CellStyleEnum.Highlight] = new CellStyle(g, SystemColors.Highlight, SystemColors.HighlightText);
            _styles[CellStyleEnum.SelectedRowHeader] = new CellStyle(g, SystemColors.ControlDark, SystemColors.ControlText);
            for (var s = CellStyleEnum.Subtotal0; s <= CellStyleEnum.Subtotal5; s++)
                _styles[s] = new CellStyle(g, SystemColors.ControlLight, SystemColors.ControlText);
        }
        public CellStyle this[CellStyleEnum s] => _styles[s];
        public CellStyle Normal => _styles[CellStyleEnum.Normal];
        public CellStyle Fixed => _styles[CellStyleEnum.Fixed];
        public CellStyle Highlight => _styles[CellStyleEnum.Highlight];
        public CellStyle SelectedRowHeader => _styles[CellStyleEnum.SelectedRowHeader];
    }

    public abstract class RowCol
    {
        internal C1FlexGrid _grid;
        internal int _index;
        bool _visible = true;
        internal RowCol(C1FlexGrid grid) { _grid = grid; }
        public C1FlexGrid Grid => _grid;
        public int Index => _index;
        public object UserData { get; set; }
        public bool Visible { get => _visible; set { _visible = value; _grid.SyncDisplay(); } }
    }

    public class Row : RowCol
    {
        internal DataRowView _drv;
        internal readonly Dictionary<Column, object> _values = new Dictionary<Column, object>();
        internal int _level = -1;
        internal bool _collapsed;
        internal Row(C1FlexGrid grid) : base(grid) { }
        public object DataSource => _drv;
        public bool IsNode => _level >= 0;
        public object this[string col] { get => _grid[_index, col]; set => _grid[_index, col] = value; }
        public object this[int col] { get => _grid[_index, col]; set => _grid[_index, col] = value; }
        public void Move(int index) => _grid.Rows.MoveItem(this, index, GridChangedTypeEnum.RowMoved);
    }

    public class Column : RowCol
    {
        string _name, _caption;
        int _width = -1;
        internal bool _bound;
        internal Type _type = typeof(object);
        internal Column(C1FlexGrid grid) : base(grid) { }
        public string Name { get => _name; set { _name = value; _grid.SyncDisplay(); } }
        public string Caption { get => _caption ?? _name ?? ""; set { _caption = value; _grid.SyncDisplay(); } }
        public Type DataType { get => _type; set { _type = value ?? typeof(object); _grid.SyncDisplay(); } }
        public int SafeIndex => _index;
        public int Width
        {
            get => _grid.ColumnView(this)?.Width ?? (_width > 0 ? _width : 100);
            set { _width = value; var v = _grid.ColumnView(this); if (v != null) v.Width = Math.Max(2, value); }
        }
        public void Move(int index) => _grid.Cols.MoveItem(this, index, GridChangedTypeEnum.ColMoved);
    }

    public abstract class RowColCollection : IEnumerable
    {
        protected readonly C1FlexGrid _grid;
        internal RowColCollection(C1FlexGrid grid) { _grid = grid; }
        internal abstract IList Items { get; }
        public C1FlexGrid Grid => _grid;
        public int Fixed { get; set; } = 1;
        public int Frozen { get; set; }
        public int Count { get => Items.Count; set => SetCount(value); }
        internal abstract void SetCount(int count);
        public IEnumerator GetEnumerator() => Items.Cast<object>().ToList().GetEnumerator();
        internal void Renumber() { for (int i = 0; i < Items.Count; i++) ((RowCol)Items[i])._index = i; }
        internal void MoveItem(RowCol item, int index, GridChangedTypeEnum change)
        {
            int from = Items.IndexOf(item);
            Items.RemoveAt(from);
            Items.Insert(Math.Max(0, Math.Min(index, Items.Count)), item);
            Renumber();
            _grid.SyncDisplay();
            _grid.RaiseGridChanged(change, from, index);
        }
    }

    public class RowCollection : RowColCollection
    {
        internal readonly List<Row> _list = new List<Row>();
        int _defaultSize = 19;
        internal RowCollection(C1FlexGrid grid) : base(grid) { }
        internal override IList Items => _list;
        public Row this[int index] => _list[index];
        public int DefaultSize { get => _defaultSize; set { _defaultSize = value; _grid.SyncDisplay(); } }
        public Row Add()
        {
            var row = new Row(_grid);
            _list.Add(row);
            Renumber();
            _grid.SyncDisplay();
            _grid.RaiseGridChanged(GridChangedTypeEnum.AddRows, row.Index, row.Index);
            return row;
        }
        internal override void SetCount(int count)
        {
            int old = _list.Count;
            while (_list.Count > count) _list.RemoveAt(_list.Count - 1);
            while (_list.Count < count) _list.Add(new Row(_grid));
            Renumber();
            _grid.SyncDisplay();
            if (count > old) _grid.RaiseGridChanged(GridChangedTypeEnum.AddRows, old, count - 1);
            if (count < old) _grid.RaiseGridChanged(GridChangedTypeEnum.RemoveRows, count, old - 1);
        }
    }

    public class ColumnCollection : RowColCollection
    {
        internal readonly List<Column> _list = new List<Column>();
        internal ColumnCollection(C1FlexGrid grid) : base(grid) { }
        internal override IList Items => _list;
        public Column this[int index] => _list[index];
        public Column this[string name] => _list.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("No column named '" + name + "'.");
        public Column Insert(int index)
        {
            var col = new Column(_grid);
            _list.Insert(index, col);
            Renumber();
            _grid.SyncDisplay();
            _grid.RaiseGridChanged(GridChangedTypeEnum.AddCols, index, index);
            return col;
        }
        public void Remove(int index)
        {
            _list.RemoveAt(index);
            Renumber();
            _grid.SyncDisplay();
            _grid.RaiseGridChanged(GridChangedTypeEnum.RemoveCols, index, index);
        }
        internal override void SetCount(int count)
        {
            int old = _list.Count;
            while (_list.Count > count) _list.RemoveAt(_list.Count - 1);
            while (_list.Count < count) _list.Add(new Column(_grid));
            Renumber();
            _grid.SyncDisplay();
            if (count > old) _grid.RaiseGridChanged(GridChangedTypeEnum.AddCols, old, count - 1);
            if (count < old) _grid.RaiseGridChanged(GridChangedTypeEnum.RemoveCols, count, old - 1);
        }
    }

    public class GridTree
    {
        readonly C1FlexGrid _grid;
        int _column = -1;
        internal GridTree(C1FlexGrid grid) { _grid = grid; }
        public int Column { get => _column; set { _column = value; _grid.SyncDisplay(); } }
        public int Indent { get; set; } = 15;
        public Color LineColor { get; set; } = Color.DarkGray;
        public TreeStyleFlags Style { get; set; } = TreeStyleFlags.Complete;
        public void Show(int level)
        {
            foreach (var r in _grid.Rows._list) if (r.IsNode) r._collapsed = r._level >= level;
            _grid.SyncDisplay();
        }
    }

    public class ColumnPickerInfo
    {
        public ColumnPickerSearchMode SearchMode { get; set; }
        public bool ShowColumnMenuItem { get; set; }
        public bool ShowToolButton { get; set; }
    }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }
    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange) { OldRange = oldRange; NewRange = newRange; }
        public CellRange OldRange { get; }
        public CellRange NewRange { get; }
    }
    public class ValidateEditEventArgs : EventArgs
    {
        public ValidateEditEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }
    public class DragRowColEventArgs : EventArgs
    {
        public DragRowColEventArgs(int rowCol, int position) { Row = Col = rowCol; Position = position; }
        public int Row { get; }
        public int Col { get; }
        public int Position { get; set; }
        public bool Cancel { get; set; }
    }
    public class SortColEventArgs : EventArgs
    {
        public SortColEventArgs(int col, SortFlags order) { Col = col; Order = order; }
        public int Col { get; }
        public SortFlags Order { get; }
        public bool Cancel { get; set; }
    }
    public class GridChangedEventArgs : EventArgs
    {
        public GridChangedEventArgs(GridChangedTypeEnum type, int row1, int col1, int row2, int col2)
        { GridChangedType = type; r1 = row1; c1 = col1; r2 = row2; c2 = col2; }
        public GridChangedTypeEnum GridChangedType { get; }
        public int r1, c1, r2, c2;
    }
    public class OwnerDrawCellEventArgs : EventArgs
    {
        readonly DataGridViewCellPaintingEventArgs _paint;
        internal bool _drawn;
        internal OwnerDrawCellEventArgs(DataGridViewCellPaintingEventArgs paint, int row, int col) { _paint = paint; Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Measuring => false;
        public Graphics Graphics => _paint.Graphics;
        public Rectangle Bounds => _paint.CellBounds;
        public void DrawCell(DrawCellFlags flags)
        {
            var parts = DataGridViewPaintParts.None;
            if ((flags & DrawCellFlags.Background) != 0) parts |= DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground;
            if ((flags & DrawCellFlags.Border) != 0) parts |= DataGridViewPaintParts.Border;
            if ((flags & DrawCellFlags.Content) != 0) parts |= DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon;
            _paint.Paint(_paint.ClipBounds, parts);
            _drawn = true;
        }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
    public delegate void DragRowColEventHandler(object sender, DragRowColEventArgs e);
    public delegate void SortColEventHandler(object sender, SortColEventArgs e);
    public delegate void GridChangedEventHandler(object sender, GridChangedEventArgs e);
    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

    public class C1FlexGrid : UserControl, ISupportInitialize
    {
        readonly DataGridView _view;
        object _dataSource;
        DataView _dataView;
        int _updating, _syncing;
        bool _dirty;
        string _columnInfo;
        CellRange _lastRange = new CellRange(-1, -1, -1, -1);
        int _dragFrom = -1; bool _dragRow;
        bool _allowEditing = true, _extendLastCol;
        HighLightEnum _highLight = HighLightEnum.Always;

        public C1FlexGrid()
        {
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Styles = new CellStyleCollection(this);
            Tree = new GridTree(this);
            _view = new DataGridView
            {
                Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, EnableHeadersVisualStyles = false, BorderStyle = BorderStyle.FixedSingle,
                BackgroundColor = SystemColors.Window, RowHeadersWidth = 22, ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable,
            };
            _view.CellValueNeeded += (s, e) => e.Value = DisplayValue(e.RowIndex + Rows.Fixed, ColOf(e.ColumnIndex));
            _view.CellValuePushed += (s, e) => SetData(e.RowIndex + Rows.Fixed, ColOf(e.ColumnIndex), e.Value);
            _view.CellValidating += View_CellValidating;
            _view.CellBeginEdit += (s, e) => e.Cancel = !AllowEditing || Rows[e.RowIndex + Rows.Fixed].IsNode;
            _view.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (_view.IsCurrentCellDirty && _view.CurrentCell is DataGridViewCheckBoxCell) _view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            _view.CellFormatting += View_CellFormatting;
            _view.CellPainting += View_CellPainting;
            _view.CellClick += View_CellClick;
            _view.SelectionChanged += (s, e) =>
            {
                if (_syncing > 0) return;
                var range = Selection;
                BeforeSelChange?.Invoke(this, new RangeEventArgs(_lastRange, range));
                _lastRange = range;
            };
            _view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
            _view.CellMouseDown += (s, e) =>
            {
                _dragRow = e.ColumnIndex < 0 && e.RowIndex >= 0;
                _dragFrom = _dragRow ? e.RowIndex + Rows.Fixed : e.RowIndex < 0 && e.ColumnIndex >= 0 ? ColOf(e.ColumnIndex) : -1;
            };
            _view.CellMouseUp += View_CellMouseUp;
            _view.KeyDown += View_KeyDown;
            _view.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(_view);
            Cols.Count = 10;
            Rows.Count = 50;
        }

        [Browsable(false)] public RowCollection Rows { get; }
        [Browsable(false)] public ColumnCollection Cols { get; }
        [Browsable(false)] public CellStyleCollection Styles { get; }
        [Browsable(false)] public GridTree Tree { get; }
        public ColumnPickerInfo ColumnPickerInfo { get; } = new ColumnPickerInfo();
        public bool AllowDelete { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; } = AllowDraggingEnum.Columns;
        public bool AllowEditing { get => _allowEditing; set { _allowEditing = value; _view.ReadOnly = !value; } }
        public AllowMergingEnum AllowMerging { get; set; }
        public AllowMergingEnum AllowMergingFixed { get; set; }
        public bool AllowNodeCellCheck { get; set; } = true;
        public AllowSortingEnum AllowSorting { get; set; } = AllowSortingEnum.SingleColumn;
        public bool AutoClipboard
        {
            get => _view.ClipboardCopyMode != DataGridViewClipboardCopyMode.Disable;
            set => _view.ClipboardCopyMode = value ? DataGridViewClipboardCopyMode.EnableWithoutHeaderText : DataGridViewClipboardCopyMode.Disable;
        }
        public bool AutoResize { get; set; } = true;
        public AutoSearchEnum AutoSearch { get; set; }
        public DragModeEnum DragMode { get; set; }
        public DropModeEnum DropMode { get; set; }
        public DrawModeEnum DrawMode { get; set; }
        public bool EmptyAsNull { get; set; }
        public bool ExtendLastCol { get => _extendLastCol; set { _extendLastCol = value; ExtendLast(); } }
        public FocusRectEnum FocusRect { get; set; } = FocusRectEnum.Light;
        public HighLightEnum HighLight { get => _highLight; set { _highLight = value; ApplyStyles(); } }
        public KeyActionEnum KeyActionTab { get; set; }
        public ShowThemedHeadersEnum ShowThemedHeaders { get; set; }
        public string StyleInfo { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        [Browsable(false)] public Column SortColumn { get; private set; }
        [Browsable(false)] public Control Editor => _view.EditingControl;

        public event RowColEventHandler AfterAddRow;
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event RangeEventHandler BeforeSelChange;
        public event GridChangedEventHandler GridChanged;
        public event SortColEventHandler BeforeSort, AfterSort;
        public event EventHandler AfterFilter;
        public event ValidateEditEventHandler ValidateEdit;
        public event DragRowColEventHandler BeforeDragRow, BeforeDragColumn;

        protected virtual void OnBeforeDragColumn(DragRowColEventArgs e) => BeforeDragColumn?.Invoke(this, e);
        protected virtual void OnBeforeDragRow(DragRowColEventArgs e) => BeforeDragRow?.Invoke(this, e);
        protected virtual void OnGridChanged(object sender, GridChangedEventArgs e) => GridChanged?.Invoke(sender, e);
        protected virtual void OnBeforeSort(SortColEventArgs e) => BeforeSort?.Invoke(this, e);
        protected virtual void OnAfterSort(SortColEventArgs e) => AfterSort?.Invoke(this, e);
        protected virtual void OnAfterFilter(EventArgs e) => AfterFilter?.Invoke(this, e);
        protected virtual void OnValidateEdit(ValidateEditEventArgs e) => ValidateEdit?.Invoke(this, e);

        // Column layout written by the designer: "count,fixed,...,Columns:index{Name:"x";Caption:"y";Width:n;Visible:False;}\t..."
        public string ColumnInfo
        {
            get => _columnInfo;
            set
            {
                _columnInfo = value;
                if (string.IsNullOrEmpty(value)) return;
                BeginUpdate();
                var head = value.Split(',');
                if (int.TryParse(head[0], out int count)) Cols.Count = count;
                if (head.Length > 1 && int.TryParse(head[1], out int fix)) Cols.Fixed = fix;
                int at = value.IndexOf("Columns:", StringComparison.Ordinal);
                if (at >= 0)
                    foreach (Match m in Regex.Matches(value.Substring(at + 8), @"(\d+)\{([^}]*)\}"))
                    {
                        int i = int.Parse(m.Groups[1].Value);
                        if (i >= Cols.Count) continue;
                        var col = Cols[i];
                        foreach (Match p in Regex.Matches(m.Groups[2].Value, "(\\w+):(\"[^\"]*\"|[^;]*);"))
                        {
                            string v = p.Groups[2].Value.Trim('"');
                            switch (p.Groups[1].Value)
                            {
                                case "Name": col.Name = v; break;
                                case "Caption": col.Caption = v; break;
                                case "Width": col.Width = int.Parse(v); break;
                                case "Visible": col.Visible = bool.Parse(v); break;
                            }
                        }
                    }
                EndUpdate();
            }
        }

        public object DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataView != null) _dataView.ListChanged -= DataView_ListChanged;
                _dataSource = value;
                _dataView = value as DataView ?? (value as DataTable)?.DefaultView;
                BeginUpdate();
                Cols._list.RemoveRange(Math.Min(Cols.Fixed, Cols._list.Count), Math.Max(0, Cols._list.Count - Cols.Fixed));
                while (Cols._list.Count < Cols.Fixed) Cols._list.Add(new Column(this));
                if (_dataView != null)
                {
                    foreach (DataColumn dc in _dataView.Table.Columns)
                        Cols._list.Add(new Column(this) { Name = dc.ColumnName, Caption = dc.Caption, _bound = true, _type = dc.DataType });
                    _dataView.ListChanged += DataView_ListChanged;
                }
                Cols.Renumber();
                SortColumn = null;
                LoadRows();
                EndUpdate();
                if (AutoResize) AutoSizeCols();
            }
        }

        void DataView_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { _view.Invalidate(); return; }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged) return;
            LoadRows();
            SyncDisplay();
        }

        void LoadRows()
        {
            var fixedRows = Rows._list.Take(Rows.Fixed).ToList();
            while (fixedRows.Count < Rows.Fixed) fixedRows.Add(new Row(this));
            Rows._list.Clear();
            Rows._list.AddRange(fixedRows);
            if (_dataView != null)
                foreach (DataRowView drv in _dataView) Rows._list.Add(new Row(this) { _drv = drv });
            Rows.Renumber();
        }

        public object this[int row, int col] { get => GetData(row, col); set => SetData(row, col, value); }
        public object this[int row, string col] { get => GetData(row, Cols[col].Index); set => SetData(row, Cols[col].Index, value); }

        public object GetData(int row, int col)
        {
            var r = Rows[row]; var c = Cols[col];
            if (row == 0 && Rows.Fixed > 0) return c.Caption;
            if (r._drv != null && c._bound) { var v = r._drv[c.Name]; return v is DBNull ? null : v; }
            return r._values.TryGetValue(c, out var o) ? o : null;
        }

        public virtual bool SetData(int row, int col, object value) => SetData(row, col, value, true);

        public bool SetData(int row, int col, object value, bool coerce)
        {
            var r = Rows[row]; var c = Cols[col];
            if (row == 0 && Rows.Fixed > 0) { c.Caption = Convert.ToString(value); return true; }
            if (EmptyAsNull && value is string s && s.Length == 0) value = null;
            var type = r._drv != null && c._bound ? r._drv.Row.Table.Columns[c.Name].DataType : c.DataType;
            if (coerce && value != null && type != typeof(object) && !type.IsInstanceOfType(value))
            {
                try { value = Convert.ChangeType(value, type, CultureInfo.CurrentCulture); }
                catch (Exception) when (!(value is string str) || str.Length > 0) { return false; }
                catch (Exception) { value = null; }
            }
            if (r._drv != null && c._bound) r._drv.Row[c.Name] = value ?? DBNull.Value;
            else r._values[c] = value;
            _view.Invalidate();
            return true;
        }

        [Browsable(false)]
        public CellRange Selection
        {
            get
            {
                var cur = _view.CurrentCell;
                if (cur == null) return new CellRange(-1, -1, -1, -1);
                int r1 = cur.RowIndex + Rows.Fixed, c1 = ColOf(cur.ColumnIndex), r2 = r1, c2 = c1;
                foreach (DataGridViewCell cell in _view.SelectedCells)
                {
                    int r = cell.RowIndex + Rows.Fixed, c = ColOf(cell.ColumnIndex);
                    if (Math.Abs(r - r1) > Math.Abs(r2 - r1)) r2 = r;
                    if (Math.Abs(c - c1) > Math.Abs(c2 - c1)) c2 = c;
                }
                return new CellRange(r1, c1, r2, c2);
            }
        }

        public void RemoveItem(int row)
        {
            var r = Rows[row];
            if (r._drv != null && !r.IsNode) { r._drv.Row.Delete(); }
            else { Rows._list.Remove(r); Rows.Renumber(); SyncDisplay(); }
            RaiseGridChanged(GridChangedTypeEnum.RemoveRows, row, row);
        }

        public void Subtotal(AggregateEnum function) => Subtotal(function, 0, null, null, null);

        public void Subtotal(AggregateEnum function, int level, string groupOn, string totalOn, string caption)
        {
            if (function == AggregateEnum.Clear)
            {
                Rows._list.RemoveAll(r => r.IsNode);
                Rows.Renumber();
                SyncDisplay();
                return;
            }
            var group = Cols[groupOn]; var total = Cols[totalOn];
            var list = Rows._list.Take(Rows.Fixed).ToList();
            Row node = null; object key = null; int count = 0;
            foreach (var r in Rows._list.Skip(Rows.Fixed))
            {
                if (r.IsNode && r._level < level) { Close(); node = null; list.Add(r); continue; }
                var v = GetData(r._index, group._index);
                if (!r.IsNode && (node == null || !Equals(v, key)))
                {
                    Close();
                    node = new Row(this) { _level = level };
                    node._values[group] = string.Format(caption ?? "{0}", v);
                    key = v; count = 0;
                    list.Add(node);
                }
                if (!r.IsNode && GetData(r._index, total._index) != null) count++;
                list.Add(r);
            }
            Close();
            Rows._list.Clear();
            Rows._list.AddRange(list);
            Rows.Renumber();
            SyncDisplay();
            void Close() { if (node != null) node._values[total] = count; }
        }

        public void AutoSizeCols() => AutoSizeCols(Cols.Fixed, Cols.Count - 1, 0);
        public void AutoSizeCols(int col1, int col2, int extraSpace) { for (int c = col1; c <= col2; c++) AutoSizeCol(c, extraSpace); }
        public void AutoSizeCol(int col) => AutoSizeCol(col, 0);
        public void AutoSizeCol(int col, int extraSpace)
        {
            var v = col >= 0 && col < Cols.Count ? ColumnView(Cols[col]) : null;
            if (v == null) return;
            _view.AutoResizeColumn(v.Index, DataGridViewAutoSizeColumnMode.AllCells);
            v.Width += extraSpace;
            ExtendLast();
        }
        public void AutoSizeRow(int row)
        {
            if (row >= Rows.Fixed && row - Rows.Fixed < _view.RowCount) _view.AutoResizeRow(row - Rows.Fixed);
        }

        public void BeginUpdate() { _updating++; }
        public void EndUpdate() { if (_updating > 0 && --_updating == 0 && _dirty) SyncDisplay(); }
        void ISupportInitialize.BeginInit() => BeginUpdate();
        void ISupportInitialize.EndInit() => EndUpdate();

        internal void RaiseGridChanged(GridChangedTypeEnum type, int from, int to)
        {
            bool rows = type == GridChangedTypeEnum.AddRows || type == GridChangedTypeEnum.RemoveRows || type == GridChangedTypeEnum.RowMoved;
            OnGridChanged(this, rows ? new GridChangedEventArgs(type, from, -1, to, -1) : new GridChangedEventArgs(type, -1, from, -1, to));
        }

        internal DataGridViewColumn ColumnView(Column col) =>
            _view.Columns.Cast<DataGridViewColumn>().FirstOrDefault(v => v.Tag == col);

        int ColOf(int viewColumn) => viewColumn < 0 ? 0 : ((Column)_view.Columns[viewColumn].Tag).Index;

        // Rebuilds the view's columns and rows from the grid's own lists.
        internal void SyncDisplay()
        {
            if (_updating > 0 || _syncing > 0) { _dirty = true; return; }
            _dirty = false;
            _syncing++;
            try
            {
                var widths = _view.Columns.Cast<DataGridViewColumn>().ToDictionary(v => v.Tag, v => v.Width);
                _view.RowCount = 0;
                _view.Columns.Clear();
                _view.ColumnHeadersVisible = Rows.Fixed > 0;
                _view.RowHeadersVisible = Cols.Fixed > 0;
                foreach (var c in Cols._list.Skip(Cols.Fixed))
                {
                    DataGridViewColumn v = c.DataType == typeof(bool) ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    v.Tag = c; v.Name = c.Name; v.HeaderText = c.Caption; v.Visible = c.Visible;
                    v.SortMode = DataGridViewColumnSortMode.Programmatic;
                    v.Frozen = c.Index < Cols.Fixed + Cols.Frozen;
                    v.Width = widths.TryGetValue(c, out int w) ? w : c.Width;
                    _view.Columns.Add(v);
                }
                _view.RowTemplate.Height = Rows.DefaultSize;
                if (_view.Columns.Count > 0) _view.RowCount = Math.Max(0, Rows.Count - Rows.Fixed);
                bool hidden = false; int hiddenLevel = int.MaxValue;
                for (int i = Rows.Fixed; i < Rows.Count; i++)
                {
                    var r = Rows[i];
                    if (r.IsNode && r._level <= hiddenLevel) { hidden = false; hiddenLevel = int.MaxValue; }
                    bool visible = r.Visible && !hidden;
                    if (r.IsNode && r._collapsed && !hidden) { hidden = true; hiddenLevel = r._level; }
                    if (!visible && i - Rows.Fixed < _view.RowCount) _view.Rows[i - Rows.Fixed].Visible = false;
                }
                ApplyStyles();
                ExtendLast();
            }
            finally { _syncing--; }
        }

        internal void ApplyStyles()
        {
            if (_view == null) return;
            bool highlight = HighLight != HighLightEnum.Never;
            var normal = Styles.Normal;
            _view.DefaultCellStyle.BackColor = normal.BackColor;
            _view.DefaultCellStyle.ForeColor = normal.ForeColor;
            _view.DefaultCellStyle.SelectionBackColor = highlight ? Styles.Highlight.BackColor : normal.BackColor;
            _view.DefaultCellStyle.SelectionForeColor = highlight ? Styles.Highlight.ForeColor : normal.ForeColor;
            _view.ColumnHeadersDefaultCellStyle.BackColor = Styles.Fixed.BackColor;
            _view.ColumnHeadersDefaultCellStyle.ForeColor = Styles.Fixed.ForeColor;
            _view.RowHeadersDefaultCellStyle.BackColor = Styles.Fixed.BackColor;
            _view.RowHeadersDefaultCellStyle.SelectionBackColor = Styles.SelectedRowHeader.BackColor;
            _view.Invalidate();
        }

        void ExtendLast()
        {
            if (!_extendLastCol || _view == null) return;
            var last = _view.Columns.Cast<DataGridViewColumn>().Where(v => v.Visible).OrderBy(v => v.DisplayIndex).LastOrDefault();
            if (last == null) return;
            int others = _view.Columns.Cast<DataGridViewColumn>().Where(v => v.Visible && v != last).Sum(v => v.Width);
            int room = ClientSize.Width - others - (_view.RowHeadersVisible ? _view.RowHeadersWidth : 0) - SystemInformation.VerticalScrollBarWidth - 2;
            if (room > last.Width) last.Width = room;
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); ExtendLast(); }
        protected override void OnContextMenuStripChanged(EventArgs e) { base.OnContextMenuStripChanged(e); _view.ContextMenuStrip = ContextMenuStrip; }

        object DisplayValue(int row, int col)
        {
            var r = Rows[row];
            var v = GetData(row, col);
            if (r.IsNode && col == Tree.Column && (Tree.Style & TreeStyleFlags.Symbols) != 0)
                return new string(' ', r._level * Math.Max(1, Tree.Indent / 8)) + (r._collapsed ? "+ " : "- ") + v;
            return v;
        }

        void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!_view.IsCurrentCellInEditMode) return;
            var a = new ValidateEditEventArgs(e.RowIndex + Rows.Fixed, ColOf(e.ColumnIndex));
            OnValidateEdit(a);
            e.Cancel = a.Cancel;
        }

        void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var r = Rows[e.RowIndex + Rows.Fixed];
            if (!r.IsNode) return;
            var s = Styles[CellStyleEnum.Subtotal0 + Math.Min(r._level, 5)];
            e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = s.BackColor;
            e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = s.ForeColor;
            if (s.Font != null) e.CellStyle.Font = s.Font;
        }

        void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && _view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && Rows[e.RowIndex + Rows.Fixed].IsNode)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border);
                e.Handled = true;
                return;
            }
            if (DrawMode != DrawModeEnum.OwnerDraw || OwnerDrawCell == null) return;
            int row = e.RowIndex < 0 ? 0 : e.RowIndex + Rows.Fixed;
            if (e.ColumnIndex < 0 && Cols.Fixed == 0) return;
            var a = new OwnerDrawCellEventArgs(e, row, ColOf(e.ColumnIndex));
            OwnerDrawCell(this, a);
            e.Handled = a._drawn;
        }

        void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var r = Rows[e.RowIndex + Rows.Fixed];
            if (r.IsNode && ColOf(e.ColumnIndex) == Tree.Column) { r._collapsed = !r._collapsed; SyncDisplay(); }
        }

        void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (AllowSorting == AllowSortingEnum.None || e.Button != MouseButtons.Left) return;
            var col = Cols[ColOf(e.ColumnIndex)];
            var order = SortColumn == col && _view.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending ? SortFlags.Descending : SortFlags.Ascending;
            var a = new SortColEventArgs(col.Index, order);
            OnBeforeSort(a);
            if (a.Cancel) return;
            if (_dataView != null && col._bound)
                _dataView.Sort = "[" + col.Name + "]" + (order == SortFlags.Descending ? " DESC" : "");
            else
            {
                var data = Rows._list.Skip(Rows.Fixed).ToList();
                var sorted = data.OrderBy(r => GetData(r._index, col.Index) as IComparable, Comparer<IComparable>.Create((x, y) => x == null ? (y == null ? 0 : -1) : y == null ? 1 : x.CompareTo(y))).ToList();
                if (order == SortFlags.Descending) sorted.Reverse();
                Rows._list.RemoveRange(Rows.Fixed, data.Count);
                Rows._list.AddRange(sorted);
                Rows.Renumber();
                SyncDisplay();
            }
            SortColumn = col;
            var v = ColumnView(col);
            if (v != null) v.HeaderCell.SortGlyphDirection = order == SortFlags.Descending ? SortOrder.Descending : SortOrder.Ascending;
            OnAfterSort(a);
        }

        void View_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            int from = _dragFrom; _dragFrom = -1;
            if (from < 0 || e.Button != MouseButtons.Left) return;
            if (_dragRow && e.ColumnIndex < 0 && e.RowIndex >= 0 && (AllowDragging == AllowDraggingEnum.Rows || AllowDragging == AllowDraggingEnum.Both))
            {
                int to = e.RowIndex + Rows.Fixed;
                if (to == from) return;
                var a = new DragRowColEventArgs(from, to);
                OnBeforeDragRow(a);
                if (!a.Cancel) Rows[from].Move(a.Position);
            }
            else if (!_dragRow && e.RowIndex < 0 && e.ColumnIndex >= 0 && (AllowDragging == AllowDraggingEnum.Columns || AllowDragging == AllowDraggingEnum.Both))
            {
                int to = ColOf(e.ColumnIndex);
                if (to == from) return;
                var a = new DragRowColEventArgs(from, to);
                OnBeforeDragColumn(a);
                if (!a.Cancel) Cols[from].Move(a.Position);
            }
        }

        void View_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || !AllowDelete || _view.SelectedRows.Count == 0) return;
            foreach (int r in _view.SelectedRows.Cast<DataGridViewRow>().Select(v => v.Index + Rows.Fixed).OrderByDescending(i => i).ToList())
                RemoveItem(r);
            e.Handled = true;
        }
    }
}
